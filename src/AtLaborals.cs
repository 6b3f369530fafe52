/*
 * Holds eighteen work and craft skill records for a living being and lets callers reach them
 * through named properties or by TipusAtributsEsserViu value. The constructor builds each record
 * from a shared base modifier template tagged with the Laboral group. There is no preset method,
 * so every skill starts from that constructor state. ObtenirValor returns the stored record for
 * reading or for changing in place, and AssignarValor sets its accumulated experience. Both
 * switches cover the same eighteen values and treat any other enum value as not found.
 */
using UnityEngine;

[System.Serializable]
public class AtLaborals
{
    /// <summary>
    /// Eighteen reference records, one per skill. Callers that keep a record taken from a getter or
    /// from ObtenirValor share it with this object until a setter replaces it.
    /// </summary>
    private AtributsStruct llenyetaire, mineral, cultiu, criança, confeccio, cuina,
      construccio, metalls, fusta, seguretat, comerciant, caçador, alquimista, medicina, oci, artista, monjo, professor;



    /// <summary>
    /// This is the only constructor, so every instance has all eighteen records before any getter
    /// or switch can be reached.
    /// </summary>
    public AtLaborals()
    {
        // The same value-type template is reused for all eighteen records, with group Laboral,
        // value 0, level 1 and duration -1. Only atributSkill is set again before each record is
        // built, so each record's base modifier names the skill it is stored under. Changing a
        // template field here changes the base modifier of every laboral skill.
        modificadors tAux; tAux.idModificador = -1; tAux.modificadorNom = "base"; tAux.grupSkill = TipusGrupSkill.Laboral; tAux.valor = 0;
        tAux.nivell = 1; tAux.duracio = -1; tAux.atributSkill = TipusAtributsEsserViu.llenyetaire; llenyetaire = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.mineral; mineral = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.cultiu; cultiu = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.criança; criança = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.confeccio; confeccio = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.cuina; cuina = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.construccio; construccio = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.metalls; metalls = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.fusta; fusta = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.seguretat; seguretat = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.comerciant; comerciant = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.caçador; caçador = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.medicina; medicina = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.oci; oci = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.alquimista; alquimista = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.artista; artista = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.monjo; monjo = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.professor; professor = new AtributsStruct(1, tAux);
    }

    /// <summary>
    /// Returns the stored record for a laboral skill. Physical values such as cardio or força have
    /// no case here. They fall to the default, which returns null without logging, unlike
    /// AtFisiques.ObtenirValor, so a caller that asks the wrong group gets null with no message.
    /// </summary>
    public AtributsStruct ObtenirValor(TipusAtributsEsserViu tHabilitat)
    {
        switch (tHabilitat)
        {
            case TipusAtributsEsserViu.caçador:
                return Caçador;

            case TipusAtributsEsserViu.alquimista:
                return Alquimista;

            case TipusAtributsEsserViu.metalls:
                return Metalls;

            case TipusAtributsEsserViu.fusta:
                return Fusta;

            case TipusAtributsEsserViu.seguretat:
                return Seguretat;

            case TipusAtributsEsserViu.comerciant:
                return Comerciant;

            case TipusAtributsEsserViu.medicina:
                return Medicina;

            case TipusAtributsEsserViu.oci:
                return Oci;

            case TipusAtributsEsserViu.llenyetaire:
                return Llenyetaire;

            case TipusAtributsEsserViu.mineral:
                return Mineral;

            case TipusAtributsEsserViu.cultiu:
                return Cultiu;

            case TipusAtributsEsserViu.criança:
                return Criança;

            case TipusAtributsEsserViu.confeccio:
                return Confeccio;

            case TipusAtributsEsserViu.cuina:
                return Cuina;

            case TipusAtributsEsserViu.construccio:
                return Construccio;

            case TipusAtributsEsserViu.artista:
                return Artista;

            case TipusAtributsEsserViu.monjo:
                return Monjo;

            case TipusAtributsEsserViu.professor:
                return Professor;

            // Null is the only signal of an unknown skill here.
            default:
                return null;
        }
    }
    /// <summary>
    /// Assigns punts to the chosen skill's ExperienciaAcumulada through its property. The record
    /// returned by the getter is changed in place, so any caller holding that record sees the new
    /// amount.
    /// </summary>
    public void AssignarValor(TipusAtributsEsserViu tHabilitat, int punts)
    {

        switch (tHabilitat)
        {
            case TipusAtributsEsserViu.caçador:
                Caçador.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.alquimista:
                Alquimista.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.metalls:
                Metalls.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.fusta:
                Fusta.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.seguretat:
                Seguretat.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.comerciant:
                Comerciant.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.medicina:
                Medicina.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.oci:
                Oci.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.llenyetaire:
                Llenyetaire.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.mineral:
                Mineral.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.cultiu:
                Cultiu.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.criança:
                Criança.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.confeccio:
                Confeccio.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.cuina:
                Cuina.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.construccio:
                Construccio.ExperienciaAcumulada = punts;
                break;
            case TipusAtributsEsserViu.artista:
                Artista.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.monjo:
                Monjo.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.professor:
                Professor.ExperienciaAcumulada = punts;
                break;

            // Any value outside the eighteen laboral skills, physical attributes included, only
            // logs a message and leaves every record unchanged.
            default:
                Debug.Log("NO S'HA TROBAT L'HABILITAT...");
                break;
        }
    }

    /// <summary>
    /// Getters hand out the stored record so callers can change its fields in place. Setters swap
    /// the whole record, dropping the base modifier the constructor gave it.
    /// </summary>
    public AtributsStruct Artista
    {
        get => artista;
        set => artista = value;
    }

    public AtributsStruct Monjo
    {
        get => monjo;
        set => monjo = value;
    }

    public AtributsStruct Caçador
    {
        get => caçador;
        set => caçador = value;
    }

    public AtributsStruct Alquimista
    {
        get => alquimista;
        set => alquimista = value;
    }

    public AtributsStruct Confeccio
    {
        get => confeccio;
        set => confeccio = value;
    }

    public AtributsStruct Cultiu
    {
        get => cultiu;
        set => cultiu = value;
    }

    public AtributsStruct Criança
    {
        get => criança;
        set => criança = value;
    }

    public AtributsStruct Cuina
    {
        get => cuina;
        set => cuina = value;
    }

    public AtributsStruct Construccio
    {
        get => construccio;
        set => construccio = value;
    }

    public AtributsStruct Metalls
    {
        get => metalls;
        set => metalls = value;
    }

    public AtributsStruct Mineral
    {
        get => mineral;
        set => mineral = value;
    }

    public AtributsStruct Llenyetaire
    {
        get => llenyetaire;
        set => llenyetaire = value;
    }

    public AtributsStruct Fusta
    {
        get => fusta;
        set => fusta = value;
    }

    public AtributsStruct Medicina
    {
        get => medicina;
        set => medicina = value;
    }

    public AtributsStruct Seguretat
    {
        get => seguretat;
        set => seguretat = value;
    }

    public AtributsStruct Oci
    {
        get => oci;
        set => oci = value;
    }

    public AtributsStruct Comerciant
    {
        get => comerciant;
        set => comerciant = value;
    }

    public AtributsStruct Professor
    {
        get => professor;
        set => professor = value;
    }
}
