using UnityEngine;
[System.Serializable]
public class HabilitatsPers
{
    private AtFisiques aFisiques;
    private AtLaborals aLaborals;
    private AtCorruptes aCorruptes;

    /* ****************************
     *          Constructor
     * ***************************/
    public HabilitatsPers()
    {
        aFisiques = new AtFisiques();
        aLaborals = new AtLaborals();
        aCorruptes = new AtCorruptes();


    }

    /* ***********************************
     * ***********************************
     *                Funcions
     * **********************************
     * ********************************** */

    public AtributsStruct ObtenirSkill(TipusGrupSkill grupHabilitat, TipusAtributsEsserViu tHabilitat)
    {
        switch (grupHabilitat)
        {
            case TipusGrupSkill.Fisica:
                return ObtenirPuntsHabilitatFisiques(tHabilitat);
            case TipusGrupSkill.Laboral:
                return ObtenirPuntsHabilitatLaborals(tHabilitat);
            case TipusGrupSkill.Corrupte:
                return ObtenirPuntsHabilitatCorruptes(tHabilitat);
            default:
                // A group outside the three known ones returns null, so callers must check before
                // use.
                return null;
        }
    }

    /// <summary>
    ///     Retornar el valor de l'habilitat física del personatge
    /// </summary>
    /// <param name="tHabilitat"> El tipus de l'habilitat </param>
    /// <returns></returns>
    public AtributsStruct ObtenirPuntsHabilitatFisiques(TipusAtributsEsserViu tHabilitat)
    {
        return aFisiques.ObtenirValor(tHabilitat);
    }
    /// <summary>
    ///     Retornar el valor de l'habilitat laboral del personatge
    /// </summary>
    /// <param name="tHabilitat"> El tipus de l'habilitat </param>
    /// <returns></returns>
    public AtributsStruct ObtenirPuntsHabilitatLaborals(TipusAtributsEsserViu tHabilitat)
    {
        return aLaborals.ObtenirValor(tHabilitat);
    }
    /// <summary>
    ///     Retornar el valor de l'habilitat corrupte del personatge
    /// </summary>
    /// <param name="tHabilitat"> El tipus de l'habilitat </param>
    /// <returns></returns>
    public AtributsStruct ObtenirPuntsHabilitatCorruptes(TipusAtributsEsserViu tHabilitat)
    {
        return aCorruptes.ObtenirValor(tHabilitat);
    }

    /// <summary>
    /// Sumar els punts d'habilitat, depenent de l'habilitat
    /// </summary>
    /// <param name="grupHabilitat">Grup Habilitat</param>
    /// <param name="tHabilitat">Atribut concret dins l'habilitat</param>
    /// <param name="xp">Experiencia a sumar al valor total</param>
    public void SumarSkill(TipusGrupSkill grupHabilitat, TipusAtributsEsserViu tHabilitat, int xp)
    {
        switch (grupHabilitat)
        {
            case TipusGrupSkill.Fisica:
                SumarHabilitatFisica(tHabilitat, xp);
                break;
            case TipusGrupSkill.Laboral:
                SumarHabilitatLaboral(tHabilitat, xp);
                break;
            case TipusGrupSkill.Corrupte:
                SumarHabilitatCorrupte(tHabilitat, xp);
                break;
        }
    }

    /// <summary>
    ///     Sumar la habilitat física del personatge
    /// </summary>
    /// <param name="tHabilitat"> El tipus de l'habilitat </param>
    /// <param name="exp"> Els punts que es necessiten per actualitzar l'habilitat </param>
    private void SumarHabilitatFisica(TipusAtributsEsserViu tHabilitat, int exp)
    {
        aFisiques.AssignarValor(tHabilitat, exp);
    }
    /// <summary>
    ///     Sumar la habilitat laboral del personatge
    /// </summary>
    /// <param name="tHabilitat"> El tipus de l'habilitat </param>
    /// <param name="exp"> Els punts que es necessiten per actualitzar l'habilitat </param>
    private void SumarHabilitatLaboral(TipusAtributsEsserViu tHabilitat, int exp)
    {
        aLaborals.AssignarValor(tHabilitat, exp);
    }
    /// <summary>
    ///     Sumar la habilitat corrupte del personatge
    /// </summary>
    /// <param name="tHabilitat"> El tipus de l'habilitat </param>
    /// <param name="exp"> Els punts que es necessiten per actualitzar l'habilitat </param>
    private void SumarHabilitatCorrupte(TipusAtributsEsserViu tHabilitat, int exp)
    {
        aCorruptes.AssignarValor(tHabilitat, exp);
    }
    /* ***********************************
     * ***********************************
     *              Propietats
     * **********************************
     * ********************************** */

    /// <summary>
    ///     Obtenir els valors dels atributs físics
    /// </summary>
    /// <returns></returns>
    public AtFisiques AtFisiquesPersonatge { get => aFisiques; set => aFisiques = value; }

    /// <summary>
    ///     Obtenir els valors dels atributs laborals
    /// </summary>
    /// <returns></returns>
    public AtLaborals AtLaboralsPersonatge { get => aLaborals; set => aLaborals = value; }

    /// <summary>
    ///     Obtenir els valors dels atributs corruptes
    /// </summary>
    /// <returns></returns>
    public AtCorruptes AtCorruptesPersonatge { get => aCorruptes; set => aCorruptes = value; }

}
