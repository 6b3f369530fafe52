/*
 * Fist hits are detected on collision, only while the owner is alive and its medieler is swinging.
 * The contact's layer sorts it into a creature or a breakable object, and the medieler's hit lists
 * stop repeat hits within a swing. Against a guarding creature the hit either breaks the guard or
 * trains the defender's resistance. Against an open creature, damage scales with impact speed,
 * armour reduces it, and whatever gets through comes off the target's floodies before the push.
 * Breakable objects are handed to ImpacteArma at the contact point.
 */
using UnityEngine;

/// <summary>
/// Hit collider of a fist (or foot): the unarmed version of RecursHitted. While the fists are armed
/// and the owner's swing is active, it hits each creature or breakable object once per swing,
/// through the ImpacteArma on the same object.
/// </summary>
public class DetectarCollisions : MonoBehaviour
{
    public CameraShake CamShake;
    public bool activarArma = true;

    private EsserViuController guerrer;
    private ImpacteArma impacte;

    void Awake()
    {
        guerrer = GetComponentInParent<EsserViuController>();
        impacte = GetComponent<ImpacteArma>();
    }

    /// <summary>
    /// The sum of strength, dexterity and precision, as a weapon's without the weapon's own stats.
    /// </summary>
    private float ForçaPuny()
    {
        return guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal
            + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.destresa).ValorFinal
            + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.precisio).ValorFinal;
    }

    /// <summary>
    /// Adds one point of physical experience in the given skill to esser, which may be either the
    /// attacker or the defender.
    /// </summary>
    private void Experiencia(EsserViuController esser, TipusAtributsEsserViu habilitat)
    {
        AdaptativeSkillParameter punts;
        punts.tGrupHabilitat = TipusGrupSkill.Fisica;
        punts.tHabilitatAfectada = habilitat;
        punts.experienciaHabilitat = 1;
        esser.AtributController().AdquirirPuntsHabilitat(punts);
    }

    void OnCollisionEnter(Collision collision)
    {
        MedielerController med = guerrer.GetMedielerController();
        if (!activarArma || guerrer.GetRagdollController().IsDead || !med.GetActivantArma())
        {
            return;
        }
        // Single-bit mask of the hit layer, tested against the owner's layer masks; layer 9 gives
        // 512.
        int capa = 1 << collision.gameObject.layer;
        if ((guerrer.monstresCapa.value & capa) > 0)
        {
            EsserViuController evc = collision.gameObject.GetComponentInParent<EsserViuController>();
            // Also skips the owner's own body, so a fist touching its wielder does nothing.
            if (evc == guerrer || med.BuscaTargetHitted(evc))
            {
                return;
            }
            med.AddTargetHitted(evc);
            med.EfecteImpactaEnemic();
            med.SoMedielerCopPunys();
            if (evc.GetEstatMedieler() == EnumEstatMoviment.Defensar)
            {
                // A guard break shows its effect at the contact; otherwise the guard holds and
                // the defender gains resistance.
                if (med.EstaTrencantLaDefensa())
                {
                    evc.TrencarDefensa(collision.contacts[0], transform.forward);
                }
                else
                {
                    Experiencia(evc, TipusAtributsEsserViu.resistencia);
                }
                // Runs whether the guard broke or held.
                evc.GetMedielerController().DefensaHit();
            }
            else if (!evc.GetRagdollController().IsDead && !evc.GetMedielerController().IsDashing())
            {
                if (CamShake != null)
                {
                    CamShake.ShakingCamera(0.2f, 0.6f);
                }
                med.GetUltimateAttack().CarregarAttackDefinitiu(1);
                // The attacker gains strength experience only on an unguarded hit.
                Experiencia(guerrer, TipusAtributsEsserViu.força);
                Vector3 velocitat = impacte.CalcularVelocitatImpacte(collision.rigidbody);
                float força = ForçaPuny();
                // The base damage scales with impact speed over 100. A stat sum of 30 at speed 200
                // gives 60, and a worn piece with resistance 40 lets 20 through.
                float dany = evc.armaduraController.ImpacteArmadura(collision.rigidbody, força * (velocitat.magnitude / 100));
                if (dany > 0 && evc.GetFloodies() != null)
                {
                    evc.GetFloodies().RestaFloodies(dany);
                }
                MediepolysAnalytics.AnalisiHits(collision.rigidbody.ToString());
                // The push strength is the stat sum divided by 30, so a sum of 30 gives 1.
                impacte.TargetHitted(collision.rigidbody, velocitat, impacte.CalcularRotacioImpacte(), força / 30f, false);
            }
        }
        else if ((guerrer.objectesCapa.value & capa) > 0)
        {
            // This runs on any contact with the objects layer, before checking for a breakable or
            // a repeat.
            med.GetUltimateAttack().CarregarAttackDefinitiu(1);
            DestruibleController dc = collision.gameObject.GetComponentInParent<DestruibleController>();
            if (dc != null && !dc.alreadyDestruit && !med.BuscaObjecteHitted(dc))
            {
                med.AddDestruibleHitted(dc);
                med.EfecteImpactaEnemic();
                med.SoMedielerCopPunys();
                if (CamShake != null)
                {
                    CamShake.ShakingCamera(0.2f, 0.6f);
                }
                impacte.AtacarObjecte(dc, collision.contacts[0].point, ForçaPuny() / 30f, false);
            }
        }
    }
}
