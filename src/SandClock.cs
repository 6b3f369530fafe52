using UnityEngine;

/**
 * Gestiona les floodies dels Player
 * NOMÉS aplicable pel player.
 * */
public class SandClock : MonoBehaviour
{

    Material sand;
    public float maxFloodiesLevel = 100;
    [Range(0, 1000)]
    public float desgastFloodiesCombat = 1; //Perdua de vida degut a combat.
    public float desgastFloodiesMod = 1; //Perdua de vida degut a combat.
    float FloodiesBase = 10000;
    float maxFloodies = 10000;
    float floodiesActual = 10000;
    public float minFloodiesLevel = 0;
    public bool consumeixArena = true;
    private float fullFloodiesLevel;

    bool mortPerCop;
    float temps;

    float sandOriginal;
    float sandRestat;
    bool addingExtraSand;
    bool hitted;
    float amountToAdd;
    float danyAcumulat;

    public float rapidesaConsumStandard = 1; //Afecta a com es consumeix la barra de floodies. Lerp entre el nivell de floodies i el final.
    float floodiesConsum;

    public EsserViuController myself;

    void Awake()
    {

        floodiesConsum = rapidesaConsumStandard;

        myself = GetComponentInParent<EsserViuController>();

        // Only the last material whose shader name contains "Floodies" is used for the gauge.
        foreach (Material shaderType in GetComponent<Renderer>().materials)
        {
            if (shaderType.shader.name.Contains("Floodies"))
            {
                sand = shaderType;
            }
        }

        // Capacity scales with constitution, e.g. 10000 × 2 = 20000.
        maxFloodies =
        FloodiesBase *  myself.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.constitucio).ValorFinal;

        //En comptes de posar directament el valor a la sorra, primer s'ha de calcular el seu maxim 
        // ja que el rang de valors no és el mateix en una animació
        //que en l'altre
        fullFloodiesLevel = maxFloodiesLevel - minFloodiesLevel;//Calcula el tram per on el personatge va perdent sang lineal-ment.

        amountToAdd = maxFloodiesLevel;
        ChangeSandLevel(maxFloodiesLevel);
        // No damage yet, so current floodies start at maxFloodies.
        CalculaFloodies();
    }

    /// <summary>
    /// Nothing runs once the ragdoll is dead. Priority order: a hit drain first, then extra sand
    /// after healing, then the player's steady drain. Death is checked after each of these.
    /// </summary>
    void Update()
    {
        sandOriginal = GetSandLevel();

        if (!myself.GetRagdollController().IsDead)
        {
            // Bandits only run the hit drain and the death check, then return; they never refill
            // or drain steadily.
            if (myself.tag == "Bandit" && hitted)
            {
                // The hit drain runs until the shader level is no larger in magnitude than the new
                // target.
                if (Mathf.Abs(sandOriginal) > Mathf.Abs(amountToAdd))
                {
                    CanviarNivellArena(amountToAdd);
                }
                else
                {
                    hitted = false;
                }

                CalculaFloodiesEnemic();

                return;
            }

            if (hitted)
            {
                if (Mathf.Abs(sandOriginal) > Mathf.Abs(amountToAdd))
                {
                    //Regeneració normal fins a arribar al nivell indicat.
                    CanviarNivellArena(amountToAdd);
                    // The lerp never quite reaches its target: the drain ends once the level stops moving.
                    hitted = GetSandLevel() != sandOriginal;
                }
                else
                {
                    hitted = false;
                }
            }
            else if (addingExtraSand)
            {
                CanviarNivellArena(amountToAdd);
            }
            else if (myself.tag == "Player" && consumeixArena)
            {
                ModificarArena();
            }

            CalculaFloodies();
        }
    }

    /// <summary>
    /// Accumulated damage is kept, so after raising constitution the same damage is a smaller share
    /// of the new maximum.
    /// </summary>
    public void CalcularMaxFloodies()
    {
        maxFloodies =
        FloodiesBase *  myself.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.constitucio).ValorFinal;
    }

    public float MaxFloodies {
        get => maxFloodies;
        set => maxFloodies = value;
       }

    public float GetCurrentFloodies()
    {
        return floodiesActual;
    }

    public float GetPerCentCurrentFloodies()
    {
        // E.g. 7500 of 10000 gives 75.
        return (floodiesActual / maxFloodies) * 100;
    }


    public bool StillFloodiesIn()
    {
        // Tests against zero, not minFloodiesLevel.
        return GetCurrentFloodies() > 0;
    }

    /***
     * Calcula les floodies actuals que pot tenir el personatge.
     * Afegim un extra a la sang, per quan el personatge es recuperi, no es quedi mort per salt de diferencia de sang entre 0 i l'actual.
     */
    private void CalculaFloodies()
    {
        // Not clamped; it goes negative once damage exceeds the maximum.
        floodiesActual = maxFloodies - danyAcumulat;
        if (floodiesActual <= 0)
        {
            
            // With the hit animation flag set, the death is marked as by blow and mortPerCop
            // blocks the plain IsDead call. Otherwise IsDead(1) runs on every Update while the
            // value stays at zero or below.
            if (myself.GetMedielerController().GetAnimatorPlayer().GetBool("isHitted"))
            {
                myself.GetMedielerController().killing = true;
                mortPerCop = true;
            }
            else if (!mortPerCop)
            {
                myself.GetMedielerController().IsDead(1);
            }
            myself.dissolveHit.AnularDisolucio();
        }

        if (floodiesActual >= amountToAdd)
        {
            addingExtraSand = false; //Si ningu li treu floodies, no li donesis en temps infinit.
        }
    }


    /**
     * Prova la mort de l'enemic per desgast de sang*/
    public void CalculaFloodiesEnemic()
    {
        CalculaFloodies();
    }

    /**Redueix linealment la floodies fins el minim permès */
    private void ModificarArena()
    {
        // Damage is added once per Update call, so drain per second follows the frame rate.
        danyAcumulat += desgastFloodiesCombat;
        amountToAdd = CalculaPercentatge(danyAcumulat);
        CanviarNivellArena(amountToAdd);
    }

    /**Regenera floodies depenent de la velocitat i el limit de floodies. */
    private void CanviarNivellArena(float sandFinal = 1000)
    {
        ChangeSandLevel(Mathf.Lerp(sandOriginal, sandFinal, Time.deltaTime * floodiesConsum));

    }

    public float GetMinFloodieLevel {
        get {
            return minFloodiesLevel;
        }
        }
        public float GetMaxSandLevel {
            get {
                return maxFloodiesLevel;
            }
        }

    /// <summary>
    /// Donem floodies
    /// </summary>
    /// <param name="vida"></param>
    public void SumaFloodies(float vida)
    {
        // Healing cancels a pending hit drain and starts the extra-sand refill. Damage is clamped
        // at zero.
        hitted = false;
        addingExtraSand = true;
        danyAcumulat -= vida;
        if (danyAcumulat < 0)
        {
            danyAcumulat = 0;
        }
        amountToAdd = CalculaPercentatge(danyAcumulat);
    }

    /// <summary>
    /// Treiem floodies
    /// </summary>
    /// <param name="dany">Dany inflixit </param>
    public void RestaFloodies(float dany)
    {
        // dany is a positive amount. Damage has no upper clamp, so the next Update's death check
        // sees the value at zero or below.
        if(myself != null)
        {
            myself.DisoldreHit().SetActiveFloodiesSlowDown(false);
            myself.DisoldreHit().DissolveEffect();
        }        
        hitted = true;
        addingExtraSand = false;
        danyAcumulat += dany;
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
        // Same mapping as above: max 100, min 0 and 2500 damage of 10000 give 75.
        return fullFloodiesLevel * (1 - (quantitatSand / maxFloodies)) - (Mathf.Abs(fullFloodiesLevel) - Mathf.Abs(maxFloodiesLevel));
    }

    private float PercentatgeDecreixent()
    {
        // Level the mapping gives after exactly one desgastFloodiesCombat of damage.
        return fullFloodiesLevel * (1 - desgastFloodiesCombat / maxFloodies) - (fullFloodiesLevel - maxFloodiesLevel);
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
