using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One modifier applied to an attribute. Its key joins the id and name as text, so id 1 with name
/// "12" and id 11 with name "2" both give "112".
/// </summary>
[System.Serializable]
public struct modificadors
{
    public TipusAtributsEsserViu atributSkill;
    public TipusGrupSkill grupSkill;
    public int nivell;
    public int valor;
    public float duracio;
    public int idModificador;
    public string modificadorNom;
    public string key
    {
        get
        {
            
            return (idModificador.ToString() + modificadorNom);
        }
    }
}
[System.Serializable]
public class AtributsStruct
{
    private int valorBase;
    private int bonificador = 0;

    private int expAcumulada = 0;
    private int expNecessaria;
    private int nousNivells = 0;

    private Dictionary<string, modificadors> modList = new Dictionary<string, modificadors>();

    /* ****************************
     *          Funcions
     * ***************************/
    public AtributsStruct(int _valor)
    {
        valorBase = _valor;
        // The experience needed steps up every ten levels: base 0 to 9 needs 10, base 25 needs 30.
        ExperienciaNecessaria = (valorBase / 10 + 1) * 10;
    }

    public AtributsStruct(int _valor,modificadors _modificadors)
    {
        valorBase = _valor;
        ExperienciaNecessaria = (valorBase / 10 + 1) * 10;
        // Adding goes through Dictionary.Add, which throws if the key is already present.
        modList.Add(_modificadors.key, _modificadors);
    }

    /// <summary>
    /// Afegir un modificador a la llista.
    /// Les key dels modificadors, indica el grup de modificadors 
    /// </summary>
    /// <param name="_modKey"> Key pel modificadors </param>
    /// <param name="_mod"> Modificador </param>
    public void AfegirModificador(string _modKey, modificadors _mod)
    {
        Debug.Log(" Modificadors a eliminar: " + _mod.modificadorNom);
        if (modList.ContainsKey(_modKey))
        {
            modificadors mod = new modificadors();
            if (modList.TryGetValue(_modKey, out mod))
            {
                mod.nivell += _mod.nivell;
                mod.valor += _mod.valor;
                modList[_modKey] = mod;
            }
        }
        else
        {
            modList.Add(_modKey, _mod);
        }
    }

    public void EliminarModificador(string _modKey, modificadors _mod)
    {
        if (modList.ContainsKey(_modKey))
        {
            modList.Remove(_modKey);
        }
    }


    /* *************************************
     * ******************************************
     *             Propietats
     * ******************************************
     **************************************** */
    /// <summary>
    /// Bonificador del 0 al 100, referent al valor base %100
    /// </summary>
    public int Bonificador
    {
        get { return bonificador; }
        set { bonificador = value; }
    }
    /// <summary>
    /// Experiència Necessaria per pujar al següent nivell
    /// </summary>
    public int ExperienciaNecessaria
    {
        get { return expNecessaria; }
        set {  expNecessaria = value; }
    }
    /// <summary>
    /// La experiencia d'aquest atribut guardat a un valor
    /// </summary>
    public int ExperienciaAcumulada
    {
        get { return expAcumulada; }
        // Assigning adds to the stored total instead of replacing it, then converts any surplus
        // into levels; for example setting 25 on a base of 5 (needs 10) gives base 7 with 5 left
        // over.
        set { expAcumulada += value; SumarExperiencia(); }
    }
    private void SumarExperiencia()
    {
        if(expAcumulada >= expNecessaria)                                       //Si l'experiencia acumulda es superior a l'experiencia necessaria...
        {
            // Each level gained goes through ValorBase, which raises the requirement, so large
            // gains climb across the ten-level steps correctly.
            while(expAcumulada >= expNecessaria)
            {
                expAcumulada -= expNecessaria;                                  //l'experiència acumulada es igual a l'experiència necessaria restada
                ValorBase += 1;                                                 //i s'afegeix un nivell extra
                nousNivells++;                                                  //Es suma un nou nivell per l'atribut
            }
        }
    }
    /// <summary>
    /// Obtenir els nous nivells conseguits de l'atribut, un sols cop
    /// </summary>
    /// <returns></returns>
    public int GetNivellsNous()
    {
        int nivells = nousNivells;
        nousNivells = 0;
        return nivells;
    }
    /// <summary>
    /// El valor base que l'atribut té sense cap modificació (quan es converteix en aquest, es calcula l'experiencia que es necessari per pujar al següent nivell)
    /// </summary>
    public int ValorBase
    {
        get { return valorBase; }
        set { valorBase = value; ExperienciaNecessaria = (valorBase / 10 + 1) * 10; }
    }
    /// <summary>
    /// Obtenir la llista de modificadors a utilitzar 
    /// </summary>
    public Dictionary<string, modificadors> GetModificadors
    {
        get { return modList; }
        set { modList = value; }
    }
    /// <summary>
    /// True when the modifier values add up to zero or more; an empty set counts as positive.
    /// </summary>
    public bool signeModificacorsPositiu()
    {
        bool _isPositive = true;
        int totalValors = 0;
        foreach (KeyValuePair<string, modificadors> elemnts in modList)
        {
            totalValors += elemnts.Value.valor;
        }
        if (totalValors < 0) _isPositive = false;
        return _isPositive;
    }
    /// <summary>
    /// Valor Final de l'atribut, sumant el valor base + el bonus + el valor dels modificadors
    /// </summary>
    public int ValorFinal
    {
        get {
            int ValorFinal = 0;
            ValorFinal += valorBase;
            // The bonus is a percent of the base and is rounded up: base 15 with bonus 10 gives 15
            // + 2 = 17, and modifier values are then added without scaling.
            ValorFinal += Mathf.CeilToInt(ValorFinal * (bonificador / 100f));
            if(modList != null)
            {
                foreach (KeyValuePair<string, modificadors> e in modList)
                {
                    ValorFinal += e.Value.valor;
                }

            }
            return ValorFinal; 
        }
    }

}
