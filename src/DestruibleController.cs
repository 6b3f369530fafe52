using UnityEngine;

/// <summary>
/// A breakable world object: hits wear its durability, tint it and sound; at zero it is destroyed
/// and shatters.
/// </summary>
[RequireComponent(typeof(AtMaterialItems))]
[RequireComponent(typeof(SoDestruccio))]
public class DestruibleController : MonoBehaviour
{
    public bool alreadyDestruit;

    private AtMaterialItems atributs;
    private ChangeColorArmadura[] cca;
    private SoDestruccio so;
    private SmashElement smash;

    void Awake()
    {
        atributs = GetComponent<AtMaterialItems>();
        cca = GetComponentsInChildren<ChangeColorArmadura>();
        so = GetComponent<SoDestruccio>();
        smash = GetComponent<SmashElement>();
    }

    public AtMaterialItems CaracteristiquesObjecte()
    {
        return atributs;
    }

    /// <summary>
    /// A hit of dany points at punt; zero or negative damage (the resistance held) does nothing.
    /// </summary>
    public void HitttingObjecte(int dany, Vector3 punt)
    {
        if (alreadyDestruit || dany <= 0)
        {
            return;
        }
        atributs.durabilitat -= dany;
        if (atributs.durabilitat < 0)
        {
            atributs.durabilitat = 0;
        }
        foreach (ChangeColorArmadura item in cca)
        {
            item.SetLevelOfDamage(atributs.GrauDestruccio);
        }
        so.PlayColpeja();
        if (atributs.durabilitat == 0)
        {
            DestruirObjecte();
        }
    }

    public void DestruirObjecte()
    {
        if (alreadyDestruit)
        {
            return;
        }
        alreadyDestruit = true;
        so.PlayDestruir();
        smash.Esmicolar();
    }
}
