using UnityEngine.Rendering;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Controlador d'impactes del recurs a targets.
/// Controla el diagnostic d'impactes detecta si impacta contra objectes o enemics controlables pel jugador.
/// </summary>
public class RecursHitted : MonoBehaviour
{
    /// <summary>
    /// Classe que gestiona la comprovació d'impacte d'un targetHitted amb un Rigidbody.
    /// Per tant, on sigui que l'instànciem, ens faci la comprovació de si el nostre arma pot impactar o no.
    /// </summary>
    ImpacteArma impArmaRecurs;
    /// <summary>
    /// Referència del rigidBody de l'arma.
    /// </summary>
    private Rigidbody rbRecurs;
    /// <summary>
    /// Referència de l'equip de l'arma
    /// per controlar a la ultima anàlisi de l'objecte si pot impactar.
    /// </summary>
    EquiparArma equip;
    /// <summary>
    /// Array per a canviar el material de l'arma.
    /// </summary>
    ChangeColorArmadura[] cca;

    /// <summary>
    /// Classe per a controlar les propietats de l'esser viu que s'està impactant.
    /// </summary>
    EsserViuController evc;

    DestruibleController dc;
    EsserViuController guerrer;
    EsserViuController llençador;
    AtMaterialItems atributArma;

    public CameraShake cShake;
    ThrowWeapon llen;

    public AdaptativeSkillParameter[] habilitatsPersonatge;
    public AdaptativeSkillParameter[] habilitatsEnemic;

    void Awake()
    {
        cca = GetComponentsInChildren<ChangeColorArmadura>();
        equip = GetComponent<EquiparArma>();
        impArmaRecurs = GetComponent<ImpacteArma>();
        rbRecurs = GetComponent<Rigidbody>();
        // Searched upward, so the weapon's stats can live on a parent object.
        atributArma = GetComponentInParent<AtMaterialItems>();
        guerrer = GetComponentInParent<EsserViuController>();
        // The thrower starts out as the same wielder; AssignarLlençador can change it later.
        llençador = guerrer;
        llen = GetComponent<ThrowWeapon>();
    }
    /// <summary>
    /// Funció per obtenir l'objecte ImpacteArma associat a l'objecte de l'arma.
    /// </summary>
    /// <returns>retorna l'ImpacteArma</returns>
    public ImpacteArma GetImpacte()
    {
        return impArmaRecurs;
    }
    /// <summary>
    /// Funció per obtenir els atributs del material del recurs.
    /// </summary>
    public AtMaterialItems GetAtributsArma()
    {
        return atributArma;
    }

    /// <summary>
    /// Funció que gestiona el dany de l'arma impactada
    /// </summary>
    /// <param name="dany">Dany que rebrà l'arma</param>
    public void DanyarArma(int dany)
    {
        // Wear at or above the remaining durability clamps durability to 0 instead of going
        // negative. Example: durability 10 and damage 12 give 0, while damage 4 gives 6.
        int danyfinal = dany - atributArma.durabilitat;
        // This branch and the next do the same thing.
        if (danyfinal == 0)
        {
            atributArma.durabilitat = 0;
            SetGrauDestruccioArma();
            return;
        }
        if (danyfinal > 0)
        {
            atributArma.durabilitat = 0;
            SetGrauDestruccioArma();
            return;
        }

        atributArma.durabilitat -= dany;
        SetGrauDestruccioArma();
    }
    private void SetGrauDestruccioArma()
    {
        foreach (ChangeColorArmadura item in cca)
        {
            item.SetLevelOfDamage(atributArma.GrauDestruccio);
        }
        // At zero durability the wielder falls back to fists and the weapon object is destroyed,
        // so nothing should use this component after this call.
        if (atributArma.durabilitat <= 0)
        {
            // guerrer is read here; if an earlier thrown hit set it to null, this line fails.
            guerrer.GetMedielerController().ActivarPunysArmes(true);
            Destroy(gameObject);
            return;
        }
    }
    public void AssignarGuerrer(EsserViuController esser)
    {
        guerrer = esser;
        // The impact helper is told who holds the weapon, so the wielder, the trap flag and the
        // camera shake change together.
        impArmaRecurs.mySelf = guerrer;
        impArmaRecurs.itsatrap = guerrer == null;
        cShake = esser.GetMedielerController().CShake;
    }
    public void AssignarLlençador(EsserViuController esser)
    {
        llençador = esser;
    }

    /// <summary>
    /// Funció que gestiona si per dany podríem aplicar l'estona.
    /// </summary>
    private float EficaciaImpacte()
    {
        float efficiency = 0;
        // The sum of strength, dexterity and precision, divided by 30. Example: 10+10+10 gives 1.
        efficiency = (
            guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal
            + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.destresa).ValorFinal
            + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.precisio).ValorFinal) / 30f;
        return efficiency;
    }

    /// <summary>
    /// Funció que gestiona si podem impactar gràcies a la força de l'arma i el guerrer.
    /// </summary>
    private float EficaciaForçaArma()
    {
        float eficiencia = 0;
        // Example: weapon strength 5 plus skills 30, times weight 2, times quality 50/100, gives
        // 35.
        eficiencia = atributArma.força +
                        guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal
                     + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.destresa).ValorFinal
                     + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.precisio).ValorFinal;
        eficiencia *= atributArma.pes;
        eficiencia *= atributArma.qualitat/100f;
        Debug.Log("Eficacia de la força: " + eficiencia);
        return eficiencia;
    }
    
    /// <summary>
    /// Funció que gestiona l'eficència del desgast de l'arma.
    /// </summary>
    private float EficaciaDesgastArma()
    {
        float eficiencia = 0;
        // The same as EficaciaForçaArma but without the weapon's own strength, so it gives how
        // much the weapon wears.
        eficiencia =
                        guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal
                     + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.destresa).ValorFinal
                     + guerrer.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.precisio).ValorFinal;
        eficiencia *= atributArma.pes;
        eficiencia *= atributArma.qualitat/100f;
        Debug.Log("Eficacia de la força: " + eficiencia);
        return eficiencia;
    }
    
    void OnCollisionEnter(Collision collision)
    {
        // Hits count only while the weapon is active, meaning held or thrown and not yet on the
        // ground.
        if (equip.EstaArmaActivada() == true)
        {
            // COnsiderem arma activada quan: 
            // Està equipada i es manté en possessió
            // O Està llençada i no ha tocat el terra (per que sino s'apagaria)

            if (guerrer == null) return;
            // The layer is tested as a bit in the wielder's monster mask.
            if ((guerrer.monstresCapa.value & (1 << collision.gameObject.layer)) > 0)
            {
                ///Per a la capa de monstre
                ///
                if (guerrer != null)
                {
                    if (equip.Llençant == true)
                    {

                        ///Per a la capa de monstre que es
                        ///retorna el valor del seu esser gràcies
                        ///a les lamines / prefabs que en defineixen
                        ///el seu comportament.
                        ///
                        evc = collision.gameObject.GetComponentInParent<EsserViuController>();
                        // Self-hits and dashing targets are skipped; evc is used without a null
                        // check, so a monster-layer object must have an EsserViuController above
                        // it.
                        if (evc.GetRagdollController().name != guerrer.name && !evc.GetMedielerController().IsDashing())
                        {
                            AdaptativeSkillParameter attack;
                            attack.tGrupHabilitat = TipusGrupSkill.Fisica;
                            attack.tHabilitatAfectada = TipusAtributsEsserViu.precisio;
                            attack.experienciaHabilitat = 1;
                            guerrer.AtributController().AdquirirPuntsHabilitat(attack);
                            /// Atribució de dany a l'enemic.
                            AdaptativeSkillParameter defensar;
                            defensar.tGrupHabilitat = TipusGrupSkill.Fisica;
                            defensar.tHabilitatAfectada = TipusAtributsEsserViu.resistencia;
                            defensar.experienciaHabilitat = 1;
                            evc.AtributController().AdquirirPuntsHabilitat(defensar);

                            /// obtenim la força de l'arma per a tal de poder despatxar el valor d'aquesta al target impactat.
                            float eficaciaDesgasta = EficaciaDesgastArma();
                            // Damage grows with impact speed: at 100 the force is used unchanged,
                            // and armour may then reduce it.
                            float eficaciaForçaArma = EficaciaForçaArma() * (impArmaRecurs.CalcularVelocitatImpacte(collision.rigidbody).magnitude / 100);
                            eficaciaForçaArma = evc.armaduraController.ImpacteArmadura(collision.rigidbody, eficaciaForçaArma);
                            if (eficaciaForçaArma > 0)
                            {
                                evc.GetFloodies().RestaFloodies(eficaciaForçaArma);
                                impArmaRecurs.TargetHitted(collision.rigidbody, impArmaRecurs.CalcularVelocitatImpacte(collision.rigidbody),
                                    impArmaRecurs.CalcularRotacioImpacte(), EficaciaImpacte(), true);
                                DanyarArma(Mathf.RoundToInt(eficaciaDesgasta));
                            }
                            // The enclosing branch runs only while Llençant is true, so this takes
                            // the else path: a thrown weapon gives up its owner after the first
                            // hit.
                            if (equip.Llençant == false)
                            {
                                return;
                            }
                            else
                            {
                                llençador = null;
                                // With guerrer null, later collisions leave early at the null
                                // check.
                                guerrer = null;
                            }
                        }
                    }
                    else
                    {
                        if (!guerrer.GetRagdollController().IsDead && guerrer.GetMedielerController().GetActivantArma())
                        {
                            ///Per a la capa de monstre que es
                            ///retorna el valor del seu esser gràcies
                            ///a les lamines / prefabs que en defineixen
                            ///el seu comportament.
                            ///
                            evc = collision.gameObject.GetComponentInParent<EsserViuController>();
                            // Each target is hit at most once per swing, tracked by the wielder's
                            // list.
                            if (!guerrer.GetMedielerController().BuscaTargetHitted(evc))
                            {
                                guerrer.GetMedielerController().AddTargetHitted(evc);
                                if (evc.GetRagdollController().name != guerrer.name)
                                {
                                    guerrer.AtributController().AdquirirVarisPuntsHabilitat(this.habilitatsPersonatge);
                                    guerrer.GetMedielerController().EfecteImpactaEnemic();
                                    // A defending target takes no damage and instead gains
                                    // resistance experience.
                                    if (evc.GetEstatMedieler() != EnumEstatMoviment.Defensar)
                                    {
                                        if (!evc.GetRagdollController().IsDead && !evc.GetMedielerController().IsDashing())
                                        {
                                            /// Atribució de dany a l'enemic.
                                            if (cShake != null)
                                            {
                                                cShake.ShakingCamera(0.2f, 0.6f);
                                            }

                                            // Friendly fire is blocked: a thrown weapon must not
                                            // hit its thrower and a held weapon must not hit its
                                            // wielder; a null thrower blocks all damage.
                                            if (equip != null && evc != null &&
                                                guerrer != null && llençador != null &&
                                                ((equip.Llençant == true && evc.name != llençador.name) ||
                                                (equip.EstaEquipada() == true && evc.name != guerrer.name)))
                                            {
                                                guerrer.GetMedielerController().GetUltimateAttack().CarregarAttackDefinitiu(1);
                                                evc.AtributController().AdquirirVarisPuntsHabilitat(this.habilitatsEnemic);
                                                float eficaciaDesgasta = EficaciaDesgastArma();
                                                float eficaciaForçaArma = EficaciaForçaArma() * (impArmaRecurs.CalcularVelocitatImpacte(collision.rigidbody).magnitude / 100);
                                                eficaciaForçaArma = evc.armaduraController.ImpacteArmadura(collision.rigidbody, eficaciaForçaArma);
                                                // Damage is applied only if something gets past the
                                                // armour and the target has floodies.
                                                if (eficaciaForçaArma > 0 && evc.GetFloodies() != null)
                                                {
                                                    evc.GetFloodies().RestaFloodies(eficaciaForçaArma);
                                                    evc.GetFloodies().CalculaFloodiesEnemic();
                                                    evc.GetFloodies().GetCurrentFloodies();
                                                }
                                                MediepolysAnalytics.AnalisiHits(collision.rigidbody.ToString());
                                                impArmaRecurs.TargetHitted(collision.rigidbody, impArmaRecurs.CalcularVelocitatImpacte(collision.rigidbody),
                                                    impArmaRecurs.CalcularRotacioImpacte(), EficaciaImpacte(), false);
                                                // The weapon wears on every hit that reaches this
                                                // point, even one the armour fully blocked.
                                                DanyarArma(Mathf.RoundToInt(eficaciaDesgasta));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        AdaptativeSkillParameter defensar;
                                        defensar.tGrupHabilitat = TipusGrupSkill.Fisica;
                                        defensar.tHabilitatAfectada = TipusAtributsEsserViu.resistencia;
                                        defensar.experienciaHabilitat = 1;
                                        evc.AtributController().AdquirirPuntsHabilitat(defensar);
                                        evc.GetMedielerController().DefensaHit();
                                    }

                                }
                            }
                        }
                    }
                }


            }
            ///Per a la capa d'objectes
            ///Aquests objectes canviaran de color i tindran un valor de xivarrada
            ///que es calcularà segons la força del jugador (o puny) enfadat amb la seva força
            ///lliure.
            ///La funció atacarTarget ho dictaminarà.
            ///
            ///
            else if ((guerrer.objectesCapa.value & (1 << collision.gameObject.layer)) > 0)
            {
                if (guerrer != null)
                {
                    // Any hit on an object fills the ultimate attack, even before the checks
                    // below.
                    guerrer.GetMedielerController().GetUltimateAttack().CarregarAttackDefinitiu(1);                    
                    if (equip.Llençant == true)
                    {
                        dc = collision.gameObject.GetComponentInParent<DestruibleController>();

                        if (dc != null)
                        {
                            if (!dc.alreadyDestruit)
                            {
                                
                                guerrer.GetMedielerController().EfecteImpactaEnemic();
                                if (cShake != null)
                                {
                                    cShake.ShakingCamera(0.2f, 0.6f);
                                }
                                // The first contact point is used as the place the object was
                                // struck.
                                impArmaRecurs.AtacarObjecte(dc, collision.contacts[0].point, EficaciaImpacte(), false);
                                if (equip.Llençant)
                                {
                                    llençador = null;
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!guerrer.GetRagdollController().IsDead && guerrer.GetMedielerController().GetActivantArma())
                        {

                            dc = collision.gameObject.GetComponentInParent<DestruibleController>();
                            guerrer.GetMedielerController().EfecteImpactaEnemic();
                            // Each breakable object is hit at most once per swing, as with
                            // creatures.
                            if (dc != null && !guerrer.GetMedielerController().BuscaObjecteHitted(dc))
                            {
                                guerrer.GetMedielerController().AddDestruibleHitted(dc);
                                if (!dc.alreadyDestruit)
                                {
                                    if (cShake != null)
                                    {
                                        cShake.ShakingCamera(0.2f, 0.6f);
                                    }

                                    impArmaRecurs.AtacarObjecte(dc, collision.contacts[0].point, EficaciaImpacte(), false);
                                }


                            }
                        }
                    }

                }
            }
        }
    }
}
