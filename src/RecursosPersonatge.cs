/*
 * Keeps a character's resource records in six lists, one per EnumMaterial kind, each holding at
 * most one record per idRecurs. AfegirRecurs and EliminarRecurs both pick the list with a switch
 * on tipusMaterial and match records by idRecurs alone, not by reference. A kind with no case only
 * writes a log line and changes nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RecursosPersonatge
{

    #region Variables

    List<DataRecurs> fusta;
    List<DataRecurs> minerals;
    List<DataRecurs> termic;

    List<DataRecurs> carn;
    List<DataRecurs> agricultor;
    List<DataRecurs> peix;
    #endregion


    /// <summary>
    /// All six lists start empty here, so the switch branches never meet a null list.
    /// </summary>
    public RecursosPersonatge()
    {
        fusta = new List<DataRecurs>();
        minerals = new List<DataRecurs>();
        termic = new List<DataRecurs>();

        carn = new List<DataRecurs>();
        agricultor = new List<DataRecurs>();
        peix = new List<DataRecurs>();
    }

    /// <summary>
    /// A record whose idRecurs is already in that kind's list is dropped, not merged or replaced,
    /// even when its other fields differ. Example: fusta holds id 7; adding another id 7 as Fusta
    /// returns with fusta unchanged.
    /// </summary>
    public void AfegirRecurs(EnumMaterial tipusMaterial, DataRecurs recurs)
    {
        // The lists are separate per kind, so the same idRecurs can sit in fusta and in minerals
        // at once.
        switch (tipusMaterial)
        {
            case (EnumMaterial.Fusta):
                if (fusta.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    fusta.FindIndex(r => r.idRecurs == recurs.idRecurs);
                    return;
                }
                fusta.Add(recurs);
                break;

            case (EnumMaterial.Termic):
                if (termic.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    termic.FindIndex(r => r.idRecurs == recurs.idRecurs);
                    return;
                }
                termic.Add(recurs);
                break;

            case (EnumMaterial.Carn):
                if (carn.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    carn.FindIndex(r => r.idRecurs == recurs.idRecurs);
                    return;
                }
                carn.Add(recurs);
                break;
            case (EnumMaterial.Mineral):
                if (minerals.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    minerals.FindIndex(r => r.idRecurs == recurs.idRecurs);
                    return;
                }
                minerals.Add(recurs);
                break;

            case (EnumMaterial.Agricultor):
                if (agricultor.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    agricultor.FindIndex(r => r.idRecurs == recurs.idRecurs);
                    return;
                }
                agricultor.Add(recurs);
                break;

            case (EnumMaterial.Peix):
                if (peix.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    peix.FindIndex(r => r.idRecurs == recurs.idRecurs);
                    return;
                }
                peix.Add(recurs);
                break;

            // Reached for any EnumMaterial value without a case; the record is not stored
            // anywhere.
            default:
                Debug.Log("Error on adding recurs...");
                break;
        }
    }

    /// <summary>
    /// Removes at most one record, the first with a matching idRecurs; if none matches, the case
    /// breaks and nothing changes. Example: peix holds ids 3 and 5; removing id 5 as Peix finds
    /// index 1 and leaves [3].
    /// </summary>
    public void EliminarRecurs(EnumMaterial tipusMaterial, DataRecurs recurs)
    {
        switch (tipusMaterial)
        {
            case (EnumMaterial.Fusta):
                // Exists runs before FindIndex, so RemoveAt is never handed -1.
                if (fusta.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    fusta.RemoveAt(fusta.FindIndex(r => r.idRecurs == recurs.idRecurs));

                    return;
                }

                break;

            case (EnumMaterial.Termic):
                if (termic.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    termic.RemoveAt(termic.FindIndex(r => r.idRecurs == recurs.idRecurs));
                    return;
                }

                break;

            case (EnumMaterial.Carn):
                if (carn.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    carn.RemoveAt(carn.FindIndex(r => r.idRecurs == recurs.idRecurs));
                    return;
                }

                break;
            case (EnumMaterial.Mineral):
                if (minerals.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    minerals.RemoveAt(minerals.FindIndex(r => r.idRecurs == recurs.idRecurs));
                    return;
                }

                break;

            case (EnumMaterial.Agricultor):
                if (agricultor.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    agricultor.RemoveAt(agricultor.FindIndex(r => r.idRecurs == recurs.idRecurs));
                    return;
                }

                break;

            case (EnumMaterial.Peix):
                if (peix.Exists(r => r.idRecurs == recurs.idRecurs))
                {
                    peix.RemoveAt(peix.FindIndex(r => r.idRecurs == recurs.idRecurs));
                    return;
                }

                break;

            default:
                Debug.Log("Error on adding recurs...");
                break;
        }
    }
}
