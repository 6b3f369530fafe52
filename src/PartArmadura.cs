using UnityEngine;

/// <summary>
/// Root of one armour piece: the body zone it covers, its figures and the meshes (Equipar) that are
/// bound to the wearer's skeleton.
/// </summary>
[RequireComponent(typeof(AtMaterialItems))]
public class PartArmadura : MonoBehaviour
{
    /// <summary>
    /// Zone the piece covers; its name is also the body blend shape that Equipar sets to 100.
    /// </summary>
    public TipusArmadura tArmadura;
    private Equipar[] partsEquipar;
    private AtMaterialItems atrArmadura;

    private void Awake()
    {
        partsEquipar = GetComponentsInChildren<Equipar>();
        atrArmadura = GetComponent<AtMaterialItems>();
    }

    public Equipar[] GetPartsPerEquipar()
    {
        return partsEquipar;
    }

    public AtMaterialItems GetAtributsArmadura()
    {
        return atrArmadura;
    }

    /// <summary>
    /// Points every Equipar of the piece at the given skinned mesh, as Vestimenta does.
    /// </summary>
    public void SkinnedMeshEquipar(SkinnedMeshRenderer target)
    {
        foreach (Equipar item in partsEquipar)
        {
            item.targetMeshRenderer = target;
        }
    }

    /// <summary>
    /// Binds every Equipar of the piece to its target mesh (e.g. the mesh of a severed limb).
    /// </summary>
    public void EquiparDesti()
    {
        foreach (Equipar item in partsEquipar)
        {
            item.EquiparDesti();
        }
    }
}
