using UnityEngine;

/**
 * Gestiona les floodies dels Player
 * NOMÉS aplicable pel player.
 * */
public class FloodSandTime : MonoBehaviour
{

    Material sand;
    public float maxFloodiesLevel = 100;
    [Range(500, 2000)]
    public float desgastFloodiesCombat = 1; //Perdua de vida degut a combat.
    public float desgastFloodiesMod = 1; //Perdua de vida degut a combat.
    float FloodiesBase = 10000;
    float maxFloodies = 10000;
    float floodiesActual = 10000;

    public float minFloodiesLevel = 0;
    private float fullFloodiesLevel;

    float sandOriginal;
    float amountToAdd;
    float danyAcumulat;

    public float rapidesaConsumStandard = 1; //Afecta a com es consumeix la barra de floodies. Lerp entre el nivell de floodies i el final.
    float floodiesConsum;

    public bool isFloodiesSandTime = false;

    public Tics tic;

    public EsserViuController myself;

    void Awake()
    {

        floodiesConsum = rapidesaConsumStandard;

        myself = GetComponentInParent<EsserViuController>();

        // Only the last material whose shader name contains "Floodies" is kept; every read and
        // write of the gauge goes through its "Liquid" float.
        foreach (Material shaderType in tic.GetComponent<SkinnedMeshRenderer>().materials)
        {
            if (shaderType.shader.name.Contains("Floodies"))
            {
                sand = shaderType;
            }
        }

        // Capacity scales with constitution, e.g. 10000 × 1.5 = 15000.
        maxFloodies =
        FloodiesBase *  myself.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.constitucio).ValorFinal;

        //En comptes de posar directament el valor a la sorra, primer s'ha de calcular el seu maxim 
        // ja que el rang de valors no és el mateix en una animació
        //que en l'altre
        fullFloodiesLevel = maxFloodiesLevel - minFloodiesLevel;//Calcula el tram per on el personatge va perdent sang lineal-ment.

        amountToAdd = maxFloodiesLevel;
        ChangeSandLevel(maxFloodiesLevel);

    }

    /// <summary>
    /// FixedUpdate reports the fixed step as Time.deltaTime, so the lerp below advances per physics
    /// step. In floodies view, damage grows by desgastFloodiesCombat each step. Outside it, sand
    /// refills while the shader level is below maxFloodiesLevel.
    /// </summary>
    void FixedUpdate()
    {
        sandOriginal = GetSandLevel();

        if (myself.GetMedielerController().IsInFloodiesView())
        {
            // Once floodiesActual is clamped to the minimum, damage stops accumulating here.
            if (floodiesActual > minFloodiesLevel)
            {
                danyAcumulat += desgastFloodiesCombat;
                amountToAdd = CalculaPercentatge(danyAcumulat);
                CanviarNivellArena(amountToAdd);
                CalcularFloodiesSandTime();

            }
        }
        else
        {
            if (sandOriginal < maxFloodiesLevel)
            {
                ModificarArena();
            }
        }
    }

    private void CalcularFloodiesSandTime()
    {
        floodiesActual = maxFloodies - danyAcumulat;
        // Reaching the minimum clamps the value and fires FloodSandTimeFin.
        if (floodiesActual <= minFloodiesLevel)
        {
            floodiesActual = minFloodiesLevel;
            myself.FloodEsenceMedieler().ActivarEvent(TipusEventMedieler.FloodSandTimeFin);
        }


    }

    /**Redueix linealment la sang fins el minim permès */
    private void ModificarArena()
    {
        // Outside the view each step removes desgastFloodiesCombat of accumulated damage.
        SumaFloodies(desgastFloodiesCombat);
        CanviarNivellArena(amountToAdd);
        CalcularFloodiesSandTime();
    }

    /**Regenera sang depenent de la velocitat i el limit de sang. */
    private void CanviarNivellArena(float sandFinal = 1000)
    {
        // Lerp moves a fraction of the remaining gap per call, so the level eases toward the
        // target instead of jumping.
        ChangeSandLevel(Mathf.Lerp(sandOriginal, sandFinal, Time.deltaTime * floodiesConsum));

    }

    /** Donem floodies*/
    public void SumaFloodies(float vida)
    {
        // Healing lowers accumulated damage, clamped at zero so the target never exceeds the full
        // level.
        danyAcumulat -= vida;
        if (danyAcumulat < 0)
        {
            danyAcumulat = 0;
        }
        amountToAdd = CalculaPercentatge(danyAcumulat);
    }

    /**
    * Calcula el manco de floodies, en % del total
    * 
    * FORMULA:
    * 
    * ((TotalFloodies - MinimaSorra) * (PercentatgeMinim - (1 - PercentatgeBase))) +  MinimaSorra
    * 
    * FLOODIES QUE TE EN BASE: TotalFloodies - DanyAcumulat * MenysPercentatgeBase
    */
    private float CalculaPercentatge(float quantitatSand)
    {
        // Maps damage 0..maxFloodies onto shader level max..min. With max 100, min 20: full is 80,
        // and 2500 damage of 10000 gives 80 × 0.75 + 20 = 80.
        return fullFloodiesLevel * (1f - (quantitatSand / maxFloodies)) - (Mathf.Abs(fullFloodiesLevel) - Mathf.Abs(maxFloodiesLevel));
    }

    public void ChangeSandLevel(float value)
    {
        sand.SetFloat("Liquid", value);
    }

    public float GetSandLevel()
    {
        return sand.GetFloat("Liquid");
    }

}
