/*
 * Stores an item's material stats. Awake resets current durability to the original value and
 * counts the instance in a static counter. ClonarAtributs copies every stat into another instance.
 * RestaurarAtributs takes stats from another instance but sets durability to that instance's
 * original value.
 */
using UnityEngine;
using System;

[Serializable]
public class AtMaterialItems : MonoBehaviour
{
    public int textil = -1;

    /// <summary>
    /// Shared by all instances. Each Awake adds one, and nothing here resets it.
    /// </summary>
    public static int idItem = 0;

    public int força = 0;

    public int impacte = 0;
    public int resistencia = 0;
    public int durabilitat = 0;
    public int durabilitatOriginal = 0;
    public int pes = 0;
    public int qualitat = 0;

    void Awake()
    {
        durabilitat = durabilitatOriginal;
        idItem += 1;
    }

    public int DurabilitatOriginal
    {
        get
        {
            return durabilitatOriginal;
        }
    }

    public float GrauDestruccio
    {
        get
        {
            // Gives the fraction of durability lost. For example, durabilitat 30 of 120 gives 1 -
            // 0.25 = 0.75, and an intact item gives 0.
            return (1 - (float)durabilitat / durabilitatOriginal);
        }
    }

    /**
     * Calcula la resistencia final en funció del material i de la seva qualitat. Aquesta indica el percentatge del material que conserva*/
    public int ResistenciaFinal()
    {
        // qualitat is read as a percentage of resistencia. For example, 80 at qualitat 75 gives
        // 60. The int cast truncates, so 80 at qualitat 33 gives 26.4, which becomes 26.
        return (int)(resistencia * (qualitat/100f));
    }

    public void ClonarAtributs(AtMaterialItems clon)
    {
        clon.força = força;
        clon.impacte = impacte;
        clon.resistencia = resistencia;
        clon.durabilitat = durabilitat;
        clon.durabilitatOriginal = durabilitatOriginal;
        clon.textil = textil;
        clon.pes = pes;
        clon.qualitat = qualitat;

    }

    /// <summary>
    /// durabilitatOriginal is not copied here. It only supplies the restored durability, so this
    /// instance keeps its own original value.
    /// </summary>
    public void RestaurarAtributs(AtMaterialItems restaurar)
    {

        força = restaurar.força;
        impacte = restaurar.impacte;
        resistencia = restaurar.resistencia;
        durabilitat = restaurar.durabilitatOriginal;
        textil = restaurar.textil;
        pes = restaurar.pes;
        qualitat = restaurar.qualitat;
    }
}
