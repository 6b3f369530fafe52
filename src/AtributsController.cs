/*
 * MonoBehaviour that owns a character's attribute data and connects it to the on-screen numbers, a
 * level-up sound and short-lived 3D markers. InicialitzaAtributs builds the data lazily, Awake and
 * ObtenirHabilitats both call it, and a flag stops it running twice. Its EsserViuController picks
 * the enemy or player preset and later limits UI effects to the player. Experience flows into
 * PujarDeNivell, which compares levels before and after, then plays a sound and shows one marker
 * at a time.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AtributsController : MonoBehaviour
{
    /// <summary>
    /// Created only in InicialitzaAtributs. Every other method except ObtenirHabilitats reads it
    /// without initializing first, so that method must already have run.
    /// </summary>
    protected AtributsPersonatge atributsMedieler;
    /// <summary>
    /// Assigned only inside InicialitzaAtributs. Awake, PujarDeNivell and AdquirirPuntsHabilitat
    /// read tMonstre from it.
    /// </summary>
    private EsserViuController evc;
    /// <summary>
    /// Handle of the marker coroutine started last. QuinaHabilitatHaMillorat keeps it so it can
    /// stop that coroutine before starting another.
    /// </summary>
    private Coroutine skillCo;
    /// <summary>
    /// The marker shown by the latest habilitatVisible run. QuinaHabilitatHaMillorat hides it when
    /// it stops that run early.
    /// </summary>
    private SkillsUIObjects skillUI3d;
    /// <summary>
    /// Inspector-assigned label and marker pairs, one per physical attribute shown on screen.
    /// UpdateAtributsFisicsMedielerActual writes to every label, and each marker is used unchecked
    /// once its attribute levels up.
    /// </summary>
    public Text numCardio;
    public SkillsUIObjects cardioUI3d;
    public Text numConstitucio;
    public SkillsUIObjects constitucioUI3d;
    public Text numDestresa;
    public SkillsUIObjects destresaUI3d;
    public Text numForça;
    public SkillsUIObjects forçaUI3d;
    public Text numInteligencia;
    public SkillsUIObjects inteligenciaUI3d;
    public Text numPrecisio;
    public SkillsUIObjects precisioUI3d;
    public Text numRecuperaçao;
    public SkillsUIObjects recuperacioUI3d;
    public Text numResistencia;
    public SkillsUIObjects resistenciaUI3d;
    public Text numSensibilitat;
    public SkillsUIObjects sensibilitatUI3d;

    public GameObject atrSkillsMedielerUI;
    public GameObject nArmadures;
    public Text numArmadura;

    /// <summary>
    /// Guards InicialitzaAtributs, so repeated calls keep the existing data and its accumulated
    /// experience instead of building new data.
    /// </summary>
    private bool atributsInit = false;

    /// <summary>
    /// Overwritten in Awake with the component found on the same GameObject, so any Inspector
    /// assignment is replaced.
    /// </summary>
    public SonsMedielerController sonsMedieler;
    /// <summary>
    /// Builds the data first because the check below reads evc, which InicialitzaAtributs sets. For
    /// the player, it hides the skills panel and the cardio marker at start. For other characters,
    /// the UI stays as placed.
    /// </summary>
    private void Awake()
    {
        sonsMedieler = GetComponent<SonsMedielerController>();
        InicialitzaAtributs();
        if (evc.tMonstre == TipusMonstre.myself)
        {
            SkillsUIMedieler(false);
            if (cardioUI3d != null) cardioUI3d.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Any TipusMonstre other than NonPlayer, including myself, gets the player preset values.
    /// </summary>
    public void InicialitzaAtributs()
    {
        if (!atributsInit)
        {
            atributsMedieler = new AtributsPersonatge();
            evc = GetComponent<EsserViuController>();

            if (evc.tMonstre == TipusMonstre.NonPlayer)
                atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.InicialitzaValorsEnemic();
            else
                atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.InicialitzaValorsPlayer();

            atributsInit = true;
        }
    }
    /// <summary>
    /// Returns the held data without initializing it, unlike ObtenirHabilitats.
    /// </summary>
    public AtributsPersonatge SkillsMedieler() => atributsMedieler;


    /// <summary>
    /// Adds the modifier when add is true and removes it otherwise, on the physical attribute named
    /// by _mod.atributSkill, using _mod.key as its identity. Ten attributes have cases. Carisma,
    /// negociacio, impacte or a laboral value match none of them, and the call then does nothing
    /// and logs nothing.
    /// </summary>
    public void AfegirModificadorMedieler(modificadors _mod, bool add)
    {
        switch (_mod.atributSkill)
        {
            case TipusAtributsEsserViu.cardio:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Cardio.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Cardio.EliminarModificador(_mod.key, _mod);
                break;


            case TipusAtributsEsserViu.constitucio:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Constitucio.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Constitucio.EliminarModificador(_mod.key, _mod);
                break;


            case TipusAtributsEsserViu.destresa:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Destresa.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Destresa.EliminarModificador(_mod.key, _mod);
                break;


            case TipusAtributsEsserViu.força:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Força.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Força.EliminarModificador(_mod.key, _mod);
                break;

            case TipusAtributsEsserViu.inteligencia:

                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Inteligencia.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Inteligencia.EliminarModificador(_mod.key, _mod);
                break;

            case TipusAtributsEsserViu.precisio:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Precisio.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Precisio.EliminarModificador(_mod.key, _mod);
                break;

            case TipusAtributsEsserViu.recuperacio:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Recuperacio.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Recuperacio.EliminarModificador(_mod.key, _mod);
                break;

            case TipusAtributsEsserViu.resistencia:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Resistencia.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Resistencia.EliminarModificador(_mod.key, _mod);
                break;

            case TipusAtributsEsserViu.sensibilitat:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Sensibilitat.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Sensibilitat.EliminarModificador(_mod.key, _mod);
                break;

            case TipusAtributsEsserViu.visibilitat:
                if (add)
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Visibilitat.AfegirModificador(_mod.key, _mod);
                else
                    atributsMedieler.HabilitatsPersonatge.AtFisiquesPersonatge.Visibilitat.EliminarModificador(_mod.key, _mod);
                break;
        }
    }

    /// <summary>
    /// Only a positive duration starts the timer. The base modifiers built in AtFisiques use -1,
    /// and a duration of 0 also skips it.
    /// </summary>
    private void CheckDuracioModificador(modificadors pMod)
    {
        if (pMod.duracio > 0)
            StartCoroutine(BonusModificador(pMod));
    }


    /// <summary>
    /// Adds Time.deltaTime each frame until duracio seconds have passed. The inner check skips the
    /// yield on the frame that crosses the limit, so the lookup below runs in that same frame. For
    /// example, with duracio 2 and 0.7 s frames, the sum goes 0.7, 1.4, 2.1, and the loop exits at
    /// 2.1 after two yields.
    /// </summary>
    private IEnumerator BonusModificador(modificadors pMod)
    {
        float tempsPassat = 0;
        while (tempsPassat < pMod.duracio)
        {
            tempsPassat += Time.deltaTime;

            if (tempsPassat <= pMod.duracio)
                yield return null;
        }
        modificadors auxMod = new modificadors();
        if (atributsMedieler.HabilitatsPersonatge.ObtenirSkill(pMod.grupSkill, pMod.atributSkill).GetModificadors.TryGetValue(pMod.key, out auxMod))
            auxMod.nivell -= pMod.nivell;
    }


    /// <summary>
    /// Writes the final value of nine physical attributes to their labels; visibilitat has no
    /// label. Each label must be assigned, or the first missing one throws and the labels after it
    /// keep their old text.
    /// </summary>
    public void UpdateAtributsFisicsMedielerActual()
    {
        numCardio.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.cardio).ValorFinal.ToString();
        numConstitucio.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.constitucio).ValorFinal.ToString();
        numDestresa.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.destresa).ValorFinal.ToString();
        numForça.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal.ToString();
        numInteligencia.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.inteligencia).ValorFinal.ToString();
        numPrecisio.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.precisio).ValorFinal.ToString();
        numRecuperaçao.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.recuperacio).ValorFinal.ToString();
        numResistencia.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.resistencia).ValorFinal.ToString();
        numSensibilitat.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.sensibilitat).ValorFinal.ToString();
    }

    /// <summary>
    /// Only atrSkillsMedielerUI is null-checked. When it is set, nArmadures must be set too,
    /// because the two are toggled together.
    /// </summary>
    public void SkillsUIMedieler(bool activar)
    {
        if (atrSkillsMedielerUI != null)
        {
            atrSkillsMedielerUI.SetActive(activar);
            nArmadures.SetActive(activar);
        }
    }

    /// <summary>
    /// Levels up first so the label shows the value after the new experience. Only the player's
    /// labels change. Impacte, visibilitat, carisma, negociacio and any laboral skill have no label
    /// and are skipped.
    /// </summary>
    public void AdquirirPuntsHabilitat(AdaptativeSkillParameter asp)
    {
        PujarDeNivell(asp);

        if (evc.tMonstre == TipusMonstre.myself)
        {
            switch (asp.tHabilitatAfectada)
            {
                case TipusAtributsEsserViu.cardio:
                    numCardio.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.constitucio:
                    numConstitucio.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.destresa:
                    numDestresa.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.força:
                    numForça.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.impacte:
                    break;

                case TipusAtributsEsserViu.inteligencia:
                    numInteligencia.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.visibilitat:
                    break;

                case TipusAtributsEsserViu.precisio:
                    numPrecisio.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.recuperacio:
                    numRecuperaçao.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.resistencia:
                    numResistencia.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.sensibilitat:
                    numSensibilitat.text = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).ValorFinal.ToString();
                    break;

                case TipusAtributsEsserViu.carisma:
                    break;

                case TipusAtributsEsserViu.negociacio:
                    break;
            }
        }
    }

    /// <summary>
    /// Reads the new-levels count before and after SumarSkill adds asp.experienciaHabilitat. For
    /// example, 2 before and 3 after makes the player hear the level-up sound and see that
    /// attribute's marker. Equal counts, or any non-player character, give no feedback, but the
    /// experience is still added.
    /// </summary>
    public void PujarDeNivell(AdaptativeSkillParameter asp)
    {
        int nivellAnterior = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).GetNivellsNous();

        atributsMedieler.HabilitatsPersonatge.SumarSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada, asp.experienciaHabilitat);

        int nivellActual = atributsMedieler.HabilitatsPersonatge.ObtenirSkill(asp.tGrupHabilitat, asp.tHabilitatAfectada).GetNivellsNous();

        if (evc.tMonstre == TipusMonstre.myself)
        {
            if (nivellActual > nivellAnterior)
            {
                sonsMedieler.PujantDeNivell();
                QuinaHabilitatHaMillorat(asp.tHabilitatAfectada);
            }
        }
    }
    /// <summary>
    /// Stores ui3d so it can be hidden if this run is stopped. It then shows the marker, calls
    /// InitTarget, and hides it again after three seconds of scaled game time.
    /// </summary>
    private IEnumerator habilitatVisible(SkillsUIObjects ui3d)
    {
        skillUI3d = ui3d;
        ui3d.gameObject.SetActive(true);
        ui3d.InitTarget();
        float tempsPassat = 0;
        const int tempsVisible = 3;
        while (tempsPassat < tempsVisible)
        {
            tempsPassat += Time.deltaTime;
            yield return null;
        }

        ui3d.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the marker for the attribute that levelled up. An attribute without a marker, such as
    /// visibilitat or a laboral skill, matches no case: the previous marker is still stopped and
    /// hidden, but no new one starts. The chosen marker field must be assigned, because
    /// habilitatVisible uses it without a check.
    /// </summary>
    public void QuinaHabilitatHaMillorat(TipusAtributsEsserViu taev)
    {
        // Only one marker coroutine runs at a time; the one it stops has its marker hidden here.
        if (skillCo != null)
        {
            StopCoroutine(skillCo);
            skillUI3d.gameObject.SetActive(false);
        }

        switch (taev)
        {
            case TipusAtributsEsserViu.cardio:
                skillCo = StartCoroutine(habilitatVisible(cardioUI3d));
                break;

            case TipusAtributsEsserViu.constitucio:
                skillCo = StartCoroutine(habilitatVisible(constitucioUI3d));
                break;

            case TipusAtributsEsserViu.destresa:
                skillCo = StartCoroutine(habilitatVisible(destresaUI3d));
                break;

            case TipusAtributsEsserViu.força:
                skillCo = StartCoroutine(habilitatVisible(forçaUI3d));
                break;

            case TipusAtributsEsserViu.inteligencia:
                skillCo = StartCoroutine(habilitatVisible(inteligenciaUI3d));
                break;

            case TipusAtributsEsserViu.precisio:
                skillCo = StartCoroutine(habilitatVisible(precisioUI3d));
                break;

            case TipusAtributsEsserViu.recuperacio:
                skillCo = StartCoroutine(habilitatVisible(recuperacioUI3d));
                break;

            case TipusAtributsEsserViu.resistencia:
                skillCo = StartCoroutine(habilitatVisible(resistenciaUI3d));
                break;

            case TipusAtributsEsserViu.sensibilitat:
                skillCo = StartCoroutine(habilitatVisible(sensibilitatUI3d));
                break;
        }
    }

    /// <summary>
    /// Calls PujarDeNivell directly, so the player still gets the level-up sound and marker, but
    /// the number labels are not refreshed. If several entries level up in one batch, each restarts
    /// the marker, so only the last one's marker stays visible.
    /// </summary>
    public void AdquirirVarisPuntsHabilitat(AdaptativeSkillParameter[] grupHabilitats)
    {
        for (int i = 0; i < grupHabilitats.Length; i++)
        {
            PujarDeNivell(grupHabilitats[i]);
        }
    }
    /// <summary>
    /// Initializes on demand, so other components can read skills even before this object's Awake
    /// has run.
    /// </summary>
    public AtributsStruct ObtenirHabilitats(TipusGrupSkill grupHab, TipusAtributsEsserViu tAtr)
    {
        InicialitzaAtributs();

        return atributsMedieler.HabilitatsPersonatge.ObtenirSkill(grupHab, tAtr);
    }
}
