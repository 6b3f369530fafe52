/*
 * Enemy version of MedielerController. Input and player movement are left empty, and movement
 * state, combo chains and stamina come from AI calls. An object whose name contains DESMEMBRAT is
 * a severed part: it goes straight to a dead ragdoll and is destroyed five seconds later. Any
 * other enemy gets random armour.
 */
using System.Collections;
using UnityEngine;

public class MedielerEnemicController : MedielerController
{
    #region VARIABLES GLOBALS
    public GameObject target;
    private FieldOfView visio;
    public TipusMonstre tMonstre;
    public EsserViuController esserEnemic;
    private SpawnArmadures sa;


    #endregion
    #region METODES
    private void Awake()
    {
        visio = GetComponentInChildren<FieldOfView>();

        InicialitzarVariables();
        if (this.gameObject.name.ToUpper().Contains("DESMEMBRAT"))
        {
            ragDoll.ActivarFloodies = true;
            MediepolysAnalytics.AnalisiKills();
            ragDoll.EnableRagdollDead();
            StartCoroutine(EliminarRagdoll());
        }
        else
        {
            sa = GetComponent<SpawnArmadures>();
            sa.IniciaSpawnArmadures();
            sa.GenerarArmaduraRandom();
        }

        if (comboEnemic == 0)
        {
            // The int form of Random.Range excludes the upper bound, so a combo is 3, 4 or 5 hits.
            comboEnemic = Random.Range(3, 6);
        }
    }

    private IEnumerator EliminarRagdoll()
    {
        yield return new WaitForSeconds(5);
        Destroy(this.gameObject);

    }

    protected override void InicialitzarVariables()
    {
        base.InicialitzarVariables();
        // Enemies run their animator at twenty times normal speed.
        anim.speed = 20f;
    }

    protected override void TeclesPolsades()
    {

    }
    protected override void MoureJugador()
    {
    }

    protected override void CheckComboChain(int encadena)
    {
        // A chain value of 0 means the chain ended. With no stamina left, the enemy's stamina is
        // clamped to 0, it starts regaining breath and it is marked tired.
        if (encadena == 0)
        {
            if (esserEnemic.AtributController().SkillsMedieler().EstatPersonatge.Aguante <= 0)
            {
                esserEnemic.AtributController().SkillsMedieler().EstatPersonatge.Aguante = 0;
                esserEnemic.AtributController().SkillsMedieler().EstatPersonatge.restoreBreath = true;

                EstaCansat(1);
            }
        }
        else
        {
            if (comboAttack < comboEnemic)
            {
                comboAttack++;
                encadenarCombo = false;
                anim.SetInteger("ComboLluita", comboAttack);

                // Each hit costs 20 minus the physical resistance value, so resistance 5 costs 15
                // stamina.
                esserEnemic.AtributController().SkillsMedieler().EstatPersonatge.Aguante -= 20 - esserEnemic.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.resistencia).ValorFinal;

                // After the last hit of a combo the counter goes back to 0.
                if (comboAttack == comboEnemic)
                {
                    comboAttack = 0;
                }
            }
        }

    }

    public override void SetMovimentMedieler(EnumEstatMoviment estat)
    {
        base.SetMovimentMedieler(estat);
        ComprovarEstatMoviment();
        // Eases the blend value toward the sum of walk, trot and sprint speeds, using
        // smoothDeltaTime as the smoothing time.
        movimentMedieler = Mathf.SmoothDamp(movimentMedieler, caminarJugador + trotarJugador + esprintarJugador, ref velocitatMoviment, Time.smoothDeltaTime);
        anim.SetFloat("MovimentNormal", movimentMedieler);

    }

    private void Update()
    {
        if (ragDoll.IsDead)
        {
            StartCoroutine(EliminarRagdoll());
        }
    }


    #endregion METODES

}
