/*
 * Holds one job entry: its name, an active flag and its category. Because it is a class, lists
 * that hold the same instance see each other's changes to Actiu.
 */
using UnityEngine;
[System.Serializable]
public class FeinaStruct
{
    private string feina = "";
    private bool actiu;
    private EnumFeina tipusFeina = EnumFeina.Basica;
    public FeinaStruct()
    {
    }
    public FeinaStruct(string _feina, bool _actiu, EnumFeina _tipusFeina)
    {
        feina = _feina;
        actiu = _actiu;
        tipusFeina = _tipusFeina;
    }
    public void CanviarAtributs(string _feina, bool _actiu, EnumFeina _tipusFeina)
    {
        feina = _feina;
        actiu = _actiu;
        tipusFeina = _tipusFeina;
    }

    public string Feina { get => feina; set => feina = value; }
    public bool Actiu { get => actiu; set => actiu = value; }
    public EnumFeina TipusFeina { get => tipusFeina; set => tipusFeina = value; }
}
