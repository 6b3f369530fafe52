/*
 * Holds the six attributes of the Corrupte skill group, each an AtributsStruct built in the
 * constructor from one shared base modifier. ObtenirValor maps an attribute type to its slot.
 * AssignarValor writes into that slot's ExperienciaAcumulada. Both switches handle only these six
 * types; any other type logs a message, and ObtenirValor then returns null, so callers must allow
 * for null.
 */
using UnityEngine;

[System.Serializable]
public class AtCorruptes
{
    private AtributsStruct traficant, mercenari, manipulador, explotador, enginyer, lladre;
    public AtributsStruct Traficant { get => traficant; set => traficant = value; }
    public AtributsStruct Mercenari { get => mercenari; set => mercenari = value; }
    public AtributsStruct Manipulador { get => manipulador; set => manipulador = value; }
    public AtributsStruct Explotador { get => explotador; set => explotador = value; }
    public AtributsStruct Enginyer { get => enginyer; set => enginyer = value; }
    public AtributsStruct Lladre { get => lladre; set => lladre = value; }

    public AtCorruptes()
    {
        // Every slot gets the same base settings (id -1, name "base", value 0, level 1, duration
        // -1). Only atributSkill is changed before each AtributsStruct constructor call, and each
        // call also passes 1 as its first argument.
        modificadors atribut = new modificadors();
        atribut.idModificador = -1;
        atribut.modificadorNom = "base";
        atribut.grupSkill = TipusGrupSkill.Corrupte;
        atribut.valor = 0;
        atribut.nivell = 1;
        atribut.duracio = -1;

        atribut.atributSkill = TipusAtributsEsserViu.traficant;
        traficant = new AtributsStruct(1, atribut);

        atribut.atributSkill = TipusAtributsEsserViu.mercenari;
        mercenari = new AtributsStruct(1, atribut);


        atribut.atributSkill = TipusAtributsEsserViu.manipulador;
        manipulador = new AtributsStruct(1, atribut);

        atribut.atributSkill = TipusAtributsEsserViu.explotador;
        explotador = new AtributsStruct(1, atribut);

        atribut.atributSkill = TipusAtributsEsserViu.enginyer;
        enginyer = new AtributsStruct(1, atribut);

        atribut.atributSkill = TipusAtributsEsserViu.lladre;
        lladre = new AtributsStruct(1, atribut);

    }

    /** Obté el valor del grup escollit.*/
    public AtributsStruct ObtenirValor(TipusAtributsEsserViu tHabilitat)
    {
        // The case order differs from the field order, but each type still returns its same-named
        // slot.
        switch (tHabilitat)
        {
            case TipusAtributsEsserViu.traficant:
                return Traficant;

            case TipusAtributsEsserViu.mercenari:
                return Mercenari;

            case TipusAtributsEsserViu.manipulador:
                return Manipulador;

            case TipusAtributsEsserViu.enginyer:
                return Enginyer;

            case TipusAtributsEsserViu.explotador:
                return Explotador;

            case TipusAtributsEsserViu.lladre:
                return Lladre;

        }
        // Reached for any type outside the six Corrupte attributes. The caller then gets null
        // rather than a default slot.
        Debug.Log("No s'ha trobat l'habilitat...");
        return null;
    }

    /// <summary>
    /// punts becomes the slot's ExperienciaAcumulada through the property setter. This method does
    /// not add it to what the slot already holds.
    /// </summary>
    public void AssignarValor(TipusAtributsEsserViu tHabilitat, int punts)
    {

        switch (tHabilitat)
        {
            case TipusAtributsEsserViu.traficant:
                Traficant.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.mercenari:
                Mercenari.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.manipulador:
                Manipulador.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.explotador:
                Explotador.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.enginyer:
                Enginyer.ExperienciaAcumulada = punts;
                break;

            case TipusAtributsEsserViu.lladre:
                Lladre.ExperienciaAcumulada = punts;
                break;

            default:
                Debug.Log("No s'ha trobat l'habilitat...");
                break;
        }

    }
}
