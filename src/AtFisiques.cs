/*
 * Holds a living being's twelve physical and social attribute records and lets callers reach them
 * by name or by TipusAtributsEsserViu value. The constructor builds every record from one shared
 * base modifier template. After that, one of the two preset methods can overwrite seven base
 * values for an enemy or for a player. ObtenirValor and AssignarValor map an enum value to the
 * matching record, either to read it or to set its accumulated experience. Impacte has no stored
 * record and is rebuilt from força on each read.
 */
using UnityEngine;

[System.Serializable]
public class AtFisiques
{
    /// <summary>
    /// One record per attribute. ObtenirValor can return null, so these are reference objects:
    /// edits made through a getter or through ObtenirValor change the stored record itself.
    /// </summary>
    private AtributsStruct cardio, recuperacio, força, resistencia, constitucio, destresa, precisio,
    visibilitat, sensibilitat, carisma, negociacio, inteligencia;

    public AtFisiques()
    {
        // tAux is a value-type template reused for all twelve records. Its id -1, name "base",
        // group Fisica, value 0, level 1 and duration -1 stay fixed. Only atributSkill is set
        // again before each record is built, so each record gets the template with its own enum
        // value.
        modificadors tAux; tAux.idModificador = -1; tAux.modificadorNom = "base"; tAux.grupSkill = TipusGrupSkill.Fisica; tAux.valor = 0;
        tAux.nivell = 1; tAux.duracio = -1; tAux.atributSkill = TipusAtributsEsserViu.cardio; cardio = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.recuperacio; recuperacio = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.força; força = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.resistencia; resistencia = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.constitucio; constitucio = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.destresa; destresa = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.precisio; precisio = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.visibilitat; visibilitat = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.sensibilitat; sensibilitat = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.carisma; carisma = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.negociacio; negociacio = new AtributsStruct(1, tAux);
        tAux.atributSkill = TipusAtributsEsserViu.inteligencia; inteligencia = new AtributsStruct(1, tAux);
    }

    /// <summary>
    /// The enemy preset overwrites ValorBase on seven attributes: cardio, recuperacio, força,
    /// destresa, resistencia, constitucio and precisio. The other five keep what the constructor
    /// gave them. Calling it after the player preset replaces those seven values again, so the last
    /// preset called wins.
    /// </summary>
    public void InicialitzaValorsEnemic()
    {
        Cardio.ValorBase = 30;
        Recuperacio.ValorBase = 10;
        Força.ValorBase = 55;
        Destresa.ValorBase = 10;
        Resistencia.ValorBase = 25;
        Constitucio.ValorBase = 10;
        Precisio.ValorBase = 30;
    }

    /// <summary>
    /// The player preset covers the same seven attributes as the enemy one, with higher numbers for
    /// all of them except força (35 against the enemy's 55).
    /// </summary>
    public void InicialitzaValorsPlayer()
    {
        Cardio.ValorBase = 40;
        Constitucio.ValorBase = 70;
        Destresa.ValorBase = 35;
        Força.ValorBase = 35;
        Recuperacio.ValorBase = 60;
        Resistencia.ValorBase = 70;
        Precisio.ValorBase = 75;
    }

    /// <summary>
    /// Maps an attribute enum to its record through the properties. Impacte is the only case
    /// answered with a newly built object. Any value not listed, such as a laboral skill, logs a
    /// message and returns null, so callers must check the result before using it.
    /// </summary>
    public AtributsStruct ObtenirValor(TipusAtributsEsserViu tHabilitat)
    {
        switch (tHabilitat)
        {
            case TipusAtributsEsserViu.cardio:
                return Cardio;

            case TipusAtributsEsserViu.carisma:
                return Carisma;

            case TipusAtributsEsserViu.constitucio:
                return Constitucio;

            case TipusAtributsEsserViu.destresa:
                return Destresa;

            case TipusAtributsEsserViu.força:
                return Força;

            case TipusAtributsEsserViu.impacte:
                return Impacte;

            case TipusAtributsEsserViu.inteligencia:
                return Inteligencia;

            case TipusAtributsEsserViu.negociacio:
                return Negociacio;

            case TipusAtributsEsserViu.precisio:
                return Precisio;

            case TipusAtributsEsserViu.recuperacio:
                return Recuperacio;

            case TipusAtributsEsserViu.resistencia:
                return Resistencia;

            case TipusAtributsEsserViu.sensibilitat:
                return Sensibilitat;

            case TipusAtributsEsserViu.visibilitat:
                return Visibilitat;

            default:
                Debug.Log("No s'ha trobat l'habilitat...");
                return null;
        }
    }

    /// <summary>
    /// Assigns exp to the chosen record's ExperienciaAcumulada. Impacte has no case here because it
    /// has no stored record, so, like any unlisted value, it goes to the default branch, only logs,
    /// and changes nothing.
    /// </summary>
    public void AssignarValor(TipusAtributsEsserViu tHabilitat, int exp)
    {
        switch (tHabilitat)
        {
            case TipusAtributsEsserViu.cardio:
                Cardio.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.recuperacio:
                Recuperacio.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.força:
                Força.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.resistencia:
                Resistencia.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.constitucio:
                Constitucio.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.destresa:
                Destresa.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.visibilitat:
                Visibilitat.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.sensibilitat:
                Sensibilitat.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.precisio:
                Precisio.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.carisma:
                Carisma.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.negociacio:
                Negociacio.ExperienciaAcumulada = exp;
                break;

            case TipusAtributsEsserViu.inteligencia:
                Inteligencia.ExperienciaAcumulada = exp;
                break;

            default:
                Debug.Log("No s'ha trobat l'habilitat...");
                break;
        }
    }

    /// <summary>
    /// Each getter returns the stored record itself. Each setter replaces the whole record, so a
    /// replaced record no longer carries what the constructor or a preset put on the old one.
    /// </summary>
    public AtributsStruct Força
    {
        get => força;
        set => força = value;
    }

    /// <summary>
    /// Built from half of força's ValorBase; ValorFinal is not read. Each read creates a new
    /// object, so anything written to it is not kept. With the enemy preset, for example, it is
    /// built from 55 / 2.
    /// </summary>
    public AtributsStruct Impacte => new AtributsStruct(força.ValorBase / 2);

    public AtributsStruct Recuperacio
    {
        get => recuperacio;
        set => recuperacio = value;
    }

    public AtributsStruct Resistencia
    {
        get => resistencia;
        set => resistencia = value;
    }

    public AtributsStruct Constitucio
    {
        get => constitucio;
        set => constitucio = value;
    }

    public AtributsStruct Destresa
    {
        get => destresa;
        set => destresa = value;
    }

    public AtributsStruct Visibilitat
    {
        get => visibilitat;
        set => visibilitat = value;
    }

    public AtributsStruct Sensibilitat
    {
        get => sensibilitat;
        set => sensibilitat = value;
    }

    public AtributsStruct Cardio
    {
        get => cardio;
        set => cardio = value;
    }

    public AtributsStruct Precisio
    {
        get => precisio;
        set => precisio = value;
    }

    public AtributsStruct Carisma
    {
        get => carisma;
        set => carisma = value;
    }

    public AtributsStruct Negociacio
    {
        get => negociacio;
        set => negociacio = value;
    }

    public AtributsStruct Inteligencia
    {
        get => inteligencia;
        set => inteligencia = value;
    }
}
