/*
 * Reads a character's data through the inspector-assigned esserViuMedieler and prepares its status
 * timing. Start first logs the character's three job lists, then derives tempsReduirEstats as an
 * integer from three physical skill values. ReduirEstats switches on the movement state that
 * GetMedielerController reports. The public Slider and Text fields are inspector references for
 * the status bars and temperature label. esserViuMedieler must be set before Start, because every
 * method reaches the character through it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ControlAtributs : MonoBehaviour
{
    //--------------------
    //       Esserviu
    //--------------------
    public EsserViuController esserViuMedieler;

    //----------------------------
    //      Estat Personatge
    //----------------------------
    private int tempsReduirEstats = 0;

    //----------------------------
    //      Per les Barres d'estat
    //----------------------------
    public Slider GanaSlider;
    public Text GanaText;
    public Slider SetSlider;
    public Text SetText;
    public Slider SonSlider;
    public Text SonText;
    public Slider FelicitatSlider;
    public Text FelicitatText;

    public Text TemperaturaText;

    GuardarDadesChar loadCar = new GuardarDadesChar();

    /// <summary>
    /// Logs each job as "n: name -&gt; active" for the basic, advanced and corrupt lists in that
    /// order, with numbering restarting at 1 for each list; for the freshly seeded lists that is 4,
    /// 11 and 5 lines.
    /// </summary>
    public void CarregarJugadorMediepolys()
    {
        int i = 1;
        foreach (FeinaStruct f in esserViuMedieler.AtributController().SkillsMedieler().FeinesDelPersonatge.GetFeinesBasica())
        {
            Debug.Log(i.ToString() + ": " + f.Feina + " -> " + f.Actiu.ToString());
            i++;
        }
        i = 1;
        foreach (FeinaStruct f in esserViuMedieler.AtributController().SkillsMedieler().FeinesDelPersonatge.GetFeinesAvançada())
        {
            Debug.Log(i.ToString() + ": " + f.Feina + " -> " + f.Actiu.ToString());
            i++;
        }
        i = 1;
        foreach (FeinaStruct f in esserViuMedieler.AtributController().SkillsMedieler().FeinesDelPersonatge.GetFeinesCorrupte())
        {
            Debug.Log(i.ToString() + ": " + f.Feina + " -> " + f.Actiu.ToString());
            i++;
        }
    }

    /// <summary>
    /// Obtenir els colors del jugador. 
    /// </summary>
    /// <param name="pant"> Obtenir el color dels pantalons </param>
    /// <returns></returns>
    private Color GetColorPantalonsPell(bool pant)
    {
        int i = 0;            //Comptador per anar sumant posicions a l'array amb els colors a l'sring color                       
        Color color = new Color(0, 0, 0, 0);
        string colorString;     //Color en format string, capturat al personatge esserviu
        if (pant) colorString = esserViuMedieler.AtributController().SkillsMedieler().ColorPantalons;
        else colorString = esserViuMedieler.AtributController().SkillsMedieler().ColorPell;

        // Splits a colon-separated string and assigns the parts in order to r, g, b and a, with i
        // tracking which channel comes next. Example: "1:0.5:0:1" gives (1, 0.5, 0, 1). With fewer
        // than four parts, the missing channels stay 0 from the initial Color; for example "1:1"
        // gives (1, 1, 0, 0).
        foreach (string coloStrings in colorString.Split(':'))      //Fem split a l'string amb format "1:1:1:0"
        {
            Debug.Log("Traient el color: " + float.Parse(coloStrings));
            switch (i)
            {
                //Agafem els dígits i el convertim en floats valors del color
                case 0:
                    color.r = float.Parse(coloStrings);
                    i++;
                    break;
                case 1:
                    color.g = float.Parse(coloStrings);
                    i++;
                    break;
                case 2:
                    color.b = float.Parse(coloStrings);
                    i++;
                    break;
                case 3:
                    color.a = float.Parse(coloStrings);
                    i++;
                    break;
                // A fifth or later part resets the whole color to (0,0,0,0); i is not incremented
                // here, so every further part lands in this case again.
                default:
                    color = new Color(0, 0, 0, 0);
                    break;
            }
        }
        return color;
    }

    /// <summary>
    /// The jobs are logged before the timing is computed.
    /// </summary>
    private void Start()
    {
        CarregarJugadorMediepolys();
        CalcularTempsReduirEstat();
        
    }
    private void CalcularTempsReduirEstat()
    {
        // Integer arithmetic, and only destresa and força are divided by 10 before resistencia is
        // added. Example: resistencia 30, destresa 20, força 40 gives (20+40)/10 = 6, then 30+6 =
        // 36, then 36/2 = 18.
        tempsReduirEstats = ((esserViuMedieler.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.resistencia).ValorFinal +
            (esserViuMedieler.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.destresa).ValorFinal +
            esserViuMedieler.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal) / 10) / 2);
    }

    private void ReduirEstats()
    {
        if(Time.deltaTime % tempsReduirEstats == 0)
        {
            switch (esserViuMedieler.GetMedielerController().EstatMoviment())
            {
                case EnumEstatMoviment.Acotxar:
                    break;
                case EnumEstatMoviment.AcotxarRapid:
                    break;
                case EnumEstatMoviment.Caminar:
                    break;
                case EnumEstatMoviment.Trotar:
                    break;
                case EnumEstatMoviment.Correr:
                    break;
                case EnumEstatMoviment.LluitarEnemic:
                    break;
                case EnumEstatMoviment.LluitarMedieler:
                    break;
                case EnumEstatMoviment.Defensar:
                    break;
                default:
                    break;
            }
        }
    }


    private void ReduirTemperatura()
    {

    }
}
