/*
 * Keeps the character's jobs in three lists, one per category, with each entry identified by its
 * exact, case-sensitive name. The constructor seeds every known job as inactive. Later code reads
 * or sets Actiu by name, and CopiaTotesFeines merges another instance's lists into these;
 * AtributsPersonatge uses that merge to copy jobs in both directions. Lookups are linear scans.
 * The Get*Feines methods return the live lists, so changes made through them alter this object.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FeinesPersonatge
{
    /// <summary>
    /// Field initializers run before the constructor body, so the Existeix* calls there see empty
    /// lists rather than null.
    /// </summary>
    private List<FeinaStruct> basica = new List<FeinaStruct>();
    private List<FeinaStruct> avançada = new List<FeinaStruct>();
    private List<FeinaStruct> corrupte = new List<FeinaStruct>();

    /// <summary>
    /// Seeds 4 basic, 11 advanced and 5 corrupt jobs, all inactive. Each Add is guarded by the
    /// matching Existeix check, so a repeated name would not create a second entry; with the
    /// distinct names here, all twenty are added.
    /// </summary>
    public FeinesPersonatge()
    {
        FeinaStruct feina = new FeinaStruct("llenyetaire", false, EnumFeina.Basica);
        if (!ExisteixFeinaBasica(feina.Feina))
        {
            basica.Add(feina);
        }
        feina = new FeinaStruct("miner", false, EnumFeina.Basica);
        if (!ExisteixFeinaBasica(feina.Feina))
        {
            basica.Add(feina);
        }
        feina = new FeinaStruct("ramader", false, EnumFeina.Basica);
        if (!ExisteixFeinaBasica(feina.Feina))
        {
            basica.Add(feina);
        }
        feina = new FeinaStruct("agricultor", false, EnumFeina.Basica);
        if (!ExisteixFeinaBasica(feina.Feina))
        {
            basica.Add(feina);
        }
        feina = new FeinaStruct("fuster", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("sastre", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("ferrer", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("cuiner", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("constructor", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("alquimista", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("metge", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("seguretat", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("viatjant", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("taberner", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("caçador", false, EnumFeina.Avançada);
        if (!ExisteixFeinaAvançada(feina.Feina))
        {
            avançada.Add(feina);
        }
        feina = new FeinaStruct("traficant", false, EnumFeina.Corrupte);
        if (!ExisteixFeinaCorrupte(feina.Feina))
        {
            corrupte.Add(feina);
        }
        feina = new FeinaStruct("manipulador", false, EnumFeina.Corrupte);
        if (!ExisteixFeinaCorrupte(feina.Feina))
        {
            corrupte.Add(feina);
        }
        feina = new FeinaStruct("enginyer", false, EnumFeina.Corrupte);
        if (!ExisteixFeinaCorrupte(feina.Feina))
        {
            corrupte.Add(feina);
        }
        feina = new FeinaStruct("lladre", false, EnumFeina.Corrupte);
        if (!ExisteixFeinaCorrupte(feina.Feina))
        {
            corrupte.Add(feina);
        }
        feina = new FeinaStruct("mercenari", false, EnumFeina.Corrupte);
        if (!ExisteixFeinaCorrupte(feina.Feina))
        {
            corrupte.Add(feina);
        }
    }

    /// <summary>
    /// Reads Actiu at the index found by the matching scan. The name must be present: for an absent
    /// name the index equals Count, and the list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public bool GetFeinaActivaBasica(string nom)
    {
        return basica[GetIndexFeinaBasica(nom)].Actiu;
    }
    public bool GetFeinaActivaAvançada(string nom)
    {
        return avançada[GetIndexFeinaAvançada(nom)].Actiu;
    }
    public bool GetFeinaActivaCorrupte(string nom)
    {
        return corrupte[GetIndexFeinaCorrupte(nom)].Actiu;
    }
    /// <summary>
    /// Returns the position of the first entry with that name. If nothing matches, the loop runs to
    /// the end and returns Count, for example 4 for the seeded basic list. CopiaLlista* calls these
    /// scans only after an Existeix check succeeded.
    /// </summary>
    private int GetIndexFeinaBasica(string nom)
    {
        int index = 0;
        foreach (FeinaStruct f in basica)
        {
            if (f.Feina == nom) break;
            index++;
        }
        return index;
    }
    /// <summary>
    /// Same scan as GetIndexFeinaBasica, over the advanced list.
    /// </summary>
    private int GetIndexFeinaAvançada(string nom)
    {
        int index = 0;
        foreach (FeinaStruct f in avançada)
        {
            if (f.Feina == nom) break;
            index++;
        }
        return index;
    }
    private int GetIndexFeinaCorrupte(string nom)
    {
        int index = 0;
        foreach (FeinaStruct f in corrupte)
        {
            if (f.Feina == nom) break;
            index++;
        }
        return index;
    }
    /// <summary>
    /// Returns true at the first entry with exactly that name, and false for an empty list or no
    /// match.
    /// </summary>
    public bool ExisteixFeinaBasica(string nom)
    {
        bool existeix = false;
        foreach (FeinaStruct f in basica)
        {
            if (f.Feina == nom)
            {
                existeix = true;
                break;
            }
        }
        return existeix;
    }
    public bool ExisteixFeinaAvançada(string nom)
    {
        bool existeix = false;
        foreach (FeinaStruct f in avançada)
        {
            if (f.Feina == nom)
            {
                existeix = true;
                break;
            }
        }
        return existeix;
    }
    public bool ExisteixFeinaCorrupte(string nom)
    {
        bool existeix = false;
        foreach (FeinaStruct f in corrupte)
        {
            if (f.Feina == nom)
            {
                existeix = true;
                break;
            }
        }
        return existeix;
    }
    /// <summary>
    /// Builds a new list holding the same FeinaStruct objects as the chosen category. Adding or
    /// removing items in the result leaves this object's lists alone, but setting Actiu on an item
    /// changes the stored job. Any other enum value gives an empty list.
    /// </summary>
    public List<FeinaStruct> GetTipusFeina(EnumFeina tipusFeina)
    {
        List<FeinaStruct> feinaReturn = new List<FeinaStruct>();
        switch (tipusFeina)
        {
            case EnumFeina.Basica:
                CopyList(basica, feinaReturn);
                break;
            case EnumFeina.Avançada:
                CopyList(avançada, feinaReturn);
                break;
            case EnumFeina.Corrupte:
                CopyList(corrupte, feinaReturn);
                break;
            default:
                feinaReturn = new List<FeinaStruct>();
                break;
        }
        return feinaReturn;
    }
    /// <summary>
    /// Sets Actiu on every entry in the given category whose name matches; an unknown name or
    /// category changes nothing. The write goes to a FeinaStruct rather than to the list, so the
    /// running foreach is not disturbed. IndexOf compares references, because FeinaStruct does not
    /// override Equals.
    /// </summary>
    public void ModificarFeina(string feina, EnumFeina tipusFeina, bool actiu)
    {
        switch (tipusFeina)
        {
            case EnumFeina.Basica:
                foreach (FeinaStruct f in basica)
                {
                    if (f.Feina == feina)
                    {
                        basica[basica.IndexOf(f)].Actiu = actiu;
                    }
                }
                break;
            case EnumFeina.Avançada:
                foreach (FeinaStruct f in avançada)
                {
                    if (f.Feina == feina)
                    {
                        avançada[avançada.IndexOf(f)].Actiu = actiu;
                    }
                }
                break;
            case EnumFeina.Corrupte:
                foreach (FeinaStruct f in corrupte)
                {
                    if (f.Feina == feina)
                    {
                        corrupte[corrupte.IndexOf(f)].Actiu = actiu;
                    }
                }
                break;
            default:
                break;
        }
    }
    private void CopyList(List<FeinaStruct> source, List<FeinaStruct> destination)
    {
        foreach (FeinaStruct s in source)
        {
            destination.Add(s);
        }
    }
    /// <summary>
    /// Merges the three source lists in basic, advanced, corrupt order. For each source entry, an
    /// existing name only takes over Actiu, while a new name is appended as the same FeinaStruct
    /// object, which both instances then share. Example: a source basic list with miner active sets
    /// the local miner to true, and the local list stays at 4 entries.
    /// </summary>
    public void CopiaTotesFeines(List<FeinaStruct> bas, List<FeinaStruct> ava, List<FeinaStruct> cor)
    {
        CopiaLlistaBasica(bas);
        CopiaLlistaAvançada(ava);
        CopiaLlistaCorrupte(cor);

    }
    /// <summary>
    /// The local entry object is kept and only its flag changes. If the source names the same job
    /// twice, the later entry's Actiu wins.
    /// </summary>
    private void CopiaLlistaBasica(List<FeinaStruct> source)
    {
        foreach (FeinaStruct f in source)
        {
            if (ExisteixFeinaBasica(f.Feina))
            {
                basica[GetIndexFeinaBasica(f.Feina)].Actiu = f.Actiu;
            }
            else
            {
                basica.Add(f);
            }
        }
    }
    /// <summary>
    /// Same merge as CopiaLlistaBasica, for the advanced list.
    /// </summary>
    private void CopiaLlistaAvançada(List<FeinaStruct> source)
    {
        foreach (FeinaStruct f in source)
        {
            if (ExisteixFeinaAvançada(f.Feina))
            {
                avançada[GetIndexFeinaAvançada(f.Feina)].Actiu = f.Actiu;
            }
            else
            {
                avançada.Add(f);
            }
        }
    }
    /// <summary>
    /// Same merge as CopiaLlistaBasica, for the corrupt list.
    /// </summary>
    private void CopiaLlistaCorrupte(List<FeinaStruct> source)
    {
        foreach (FeinaStruct f in source)
        {
            if (ExisteixFeinaCorrupte(f.Feina))
            {
                corrupte[GetIndexFeinaCorrupte(f.Feina)].Actiu = f.Actiu;
            }
            else
            {
                corrupte.Add(f);
            }
        }
    }
    /// <summary>
    /// Returns the stored list itself, not a copy, so callers iterating or passing it on work on
    /// this object's data.
    /// </summary>
    public List<FeinaStruct> GetFeinesBasica()
    {
        return basica;
    }
    public List<FeinaStruct> GetFeinesAvançada()
    {
        return avançada;
    }
    public List<FeinaStruct> GetFeinesCorrupte()
    {
        return corrupte;
    }

}
