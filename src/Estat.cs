using UnityEngine;
[System.Serializable]
public class Estat
{
    private int salut = 1000;
    [Range(0,1000)] private int gana = 1000;
    [Range(0,1000)] private int beure = 1000;
    [Range(0,1000)] private int son = 1000;
    [Range(30,50)] private int tcorporal = 37;
    [Range(0, 1000)] private int aguante = 1000;

    public bool restoreBreath;
    /// <summary>
    /// Obtenir la informació del Estat i Salut del personatge
    /// </summary>
    public int Salut
    {
        get { return salut; }
        set { salut = value; }
    }
    /// <summary>
    /// Obtenir la informació del Estat i Aguante del personatge
    /// </summary>
    public int Aguante
    {
        get { return aguante; }
        set { aguante = value; }
    }

    /// <summary>
    /// A plain average of hunger, thirst, sleep and body temperature: at full needs and 37 degrees
    /// it is (1000 + 1000 + 1000 + 37) / 4 = 759.
    /// </summary>
    public int Felicitat { get => (gana + beure + son + tcorporal)/4; }
    public int Gana { get => gana; set => gana = value; }
    public int Beure { get => beure; set => beure = value; }
    public int Son { get => son; set => son = value; }
    public int TemperaturaCorporal { get => tcorporal; set => tcorporal = value; }

}
