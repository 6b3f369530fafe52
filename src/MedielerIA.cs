/*
 * Enemy AI loop. Start maps the creature's attitude to a turn sign and reads the view radius as
 * its range. In each LateUpdate where the two-second counter fires, a non-passive AI either asks
 * FieldOfView for a target, which comes back through TargetInRange, or follows the current one.
 * Following sets the movement state from the distance band and turns the body. Leaving the range
 * drops the target and switches back to searching.
 */
using UnityEngine;

public class MedielerIA : MonoBehaviour
{

    private EsserViuController targetFocused;
    private MedielerEnemicController medController;
    private ControlAtributs attr;
    private int range;
    private EsserViuController selfEsserVius;
    private bool seguirTarget, posAtacActivat;
    private FieldOfView fovMedieler;
    public bool searchForEnemies;
    /// <summary>
    /// Set to -1 for aggressive, 1 for fugitive and 0 for passive. It scales the turn in
    /// CalcularAngle, and 0 also stops all searching and following.
    /// </summary>
    private int actitud;
    private EnumEstatMoviment estatAnterior, estatActual;
    // Kept between frames, so the search starts once its 2 s have passed.
    private ContaTemps contador = new ContaTemps();
    // Start is called before the first frame update
    void Start()
    {
        medController = GetComponent<MedielerEnemicController>();
        selfEsserVius = GetComponent<EsserViuController>();
        fovMedieler = GetComponentInChildren<FieldOfView>();

        if (selfEsserVius.tActitud == TipusActitud.Agressiu)
        {
            actitud = -1;
            medController.SetMovimentMedieler(EnumEstatMoviment.LluitarEnemic);
        }
        if (selfEsserVius.tActitud == TipusActitud.Fugitiu)
        {
            actitud = 1;
        }
        if (selfEsserVius.tActitud == TipusActitud.Passiu)
        {
            actitud = 0;
            Debug.Log("Actitud passiva! ");
        }

        // Truncated to whole units, so a radius of 12.7 gives 12.
        range = (int)fovMedieler.viewRadius;

    }


    /// <summary>
    /// Switches from searching to following; FieldOfView calls this when it sees a target.
    /// </summary>
    public void TargetInRange(EsserViuController objectiusDetectats)
    {
        targetFocused = objectiusDetectats;
        seguirTarget = true;
        searchForEnemies = false;
    }

    private void LateUpdate()
    {
        if (contador.ContaSegons(2))
        {
            if (actitud != 0)
            {
                SearchForEnemies();
                ComprovarDistanciaEnemic();
            }

        }

    }

    private void SearchForEnemies()
    {
        if (searchForEnemies)
        {
            if (!medController.RagdollPhysics().IsDead)
            {
                fovMedieler.FindVisibleTargets();
            }
        }
    }

    public void ComprovarDistanciaEnemic()
    {
        if (seguirTarget)
        {
            if (!medController.RagdollPhysics().IsDead)
            {
                ComprovaPosicioAtac();
                CheckRangeTarget();
            }
        }
    }

    /// <summary>
    /// Sends the attack position check once per followed target; posAtacActivat is cleared when the
    /// target is lost.
    /// </summary>
    private void ComprovaPosicioAtac()
    {
        if (!posAtacActivat)
        {
            medController.PosicioAtacCheck(false);
            posAtacActivat = true;
        }
    }

    private void CalcularAngle()
    {
        // Signed angle from the direction to the target to the body's forward. Turning by angle
        // times actitud per second makes an aggressive enemy (-1) turn toward the target and a
        // fugitive one (1) turn away. At 30 degrees and 60 fps, an aggressive enemy turns 0.5
        // degrees that frame.
        float angle = Vector3.SignedAngle((targetFocused.transform.position - medController.transform.position), medController.transform.forward, medController.transform.up);

        if (angle < 0)
        {
            medController.transform.RotateAround(medController.transform.position, medController.transform.up, (angle * actitud) * Time.deltaTime);
        }
        else if (angle > 0)
        {
            medController.transform.RotateAround(medController.transform.position, medController.transform.up, (angle * actitud) * Time.deltaTime);
        }

    }

    public void CheckRangeTarget()
    {

        if (IsTargetInRange())
        {
            if (!medController.RagdollPhysics().IsDead)
            {
                CalcularAngle();
            }
        }
    }

    private bool IsTargetInRange()
    {
        // While regaining breath the enemy neither moves nor turns. Each check adds the recovery
        // value to stamina; only once stamina reaches 1000 is it capped, the tired state cleared
        // and the check passed.
        if (selfEsserVius.AtributController().SkillsMedieler().EstatPersonatge.restoreBreath)
        {
            selfEsserVius.AtributController().SkillsMedieler().EstatPersonatge.Aguante += selfEsserVius.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.recuperacio).ValorFinal;
            if (selfEsserVius.AtributController().SkillsMedieler().EstatPersonatge.Aguante >= 1000)
            {
                selfEsserVius.AtributController().SkillsMedieler().EstatPersonatge.Aguante = 1000;
                selfEsserVius.AtributController().SkillsMedieler().EstatPersonatge.restoreBreath = false;
                medController.EstaCansat(0);
                return true;
            }
            return false;
        }

        float distancia = Vector3.Distance(medController.transform.position, this.targetFocused.transform.position);
        // With range 20: up to 2 the enemy fights, up to 7 it walks, up to 17 it trots, and up to
        // 20 it stands idle. Each of these lets CalcularAngle turn the body.
        if (distancia <= range)
        {
            if (distancia <= range * 0.1)
            {
                estatActual = EnumEstatMoviment.LluitarEnemic;
                medController.SetMovimentMedieler(EnumEstatMoviment.LluitarEnemic);


                return true;
            }
            else
            {
                if (distancia <= range * 0.35)
                {
                    estatActual = EnumEstatMoviment.Caminar;
                    medController.SetMovimentMedieler(EnumEstatMoviment.Caminar);

                    return true;
                }
                else
                {
                    if (distancia <= range * 0.85)
                    {
                        estatActual = EnumEstatMoviment.Trotar;
                        medController.SetMovimentMedieler(EnumEstatMoviment.Trotar);
                        return true;
                    }
                    else
                    {
                        estatActual = EnumEstatMoviment.Idle;
                        medController.SetMovimentMedieler(EnumEstatMoviment.Idle);
                        return true;
                    }
                }
            }
        }

        else
        {
            // Beyond range the target is dropped: movement goes idle, searching resumes,
            // FieldOfView may take a new target and the attack position is reset.
            medController.SetMovimentMedieler(EnumEstatMoviment.Idle);
            searchForEnemies = true;
            seguirTarget = false;
            fovMedieler.TargetLost();
            medController.PosicioAtacCheck(false);
            posAtacActivat = false;
            return false;
        }

    }
}
