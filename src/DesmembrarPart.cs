using UnityEngine;

/// <summary>
/// Bone of a limb that can be cut off. The severed piece is a separate hidden object ("DESMEMBRAT",
/// with MedielerControllerDesmembrat and RagdollController) that takes the limb's place when cut.
/// </summary>
public class DesmembrarPart : MonoBehaviour
{
    /// <summary>
    /// Cut level a weapon needs to cut this limb.
    /// </summary>
    public int nivellTall;
    /// <summary>
    /// Armour and garment zone of the limb.
    /// </summary>
    public TipusArmadura armaduraCos;
    /// <summary>
    /// Mesh of the severed piece, to which the limb's armour and garments are bound.
    /// </summary>
    public SkinnedMeshRenderer PartTalladaSkinnedMesh;
    /// <summary>
    /// The severed piece, inactive until the cut.
    /// </summary>
    public GameObject membreDesmembrat;
    private Rigidbody membreTallat;

    /// <summary>
    /// The piece leaves the body and falls as a ragdoll, the limb is hidden on the body (its bone
    /// scaled to nothing), the garments over the zone move to the piece and the cut sounds. A limb is
    /// cut once. The armour of the zone is moved by the caller (ImpacteArma).
    /// </summary>
    public void TallarMembre()
    {
        if (membreTallat != null)
        {
            return;
        }
        membreDesmembrat.transform.SetParent(null);
        membreDesmembrat.SetActive(true);
        RagdollController ragdoll = membreDesmembrat.GetComponent<RagdollController>();
        ragdoll.SetKinematic(false);
        ragdoll.SetGravity(true);
        membreTallat = membreDesmembrat.GetComponentInChildren<Rigidbody>();
        transform.localScale = Vector3.zero;

        VestimentaController vc = GetComponentInParent<EsserViuController>().GetComponentInChildren<VestimentaController>();
        vc.ObtenirVestimentesUbicacio(armaduraCos);
        // Only this zone's parts not yet bound to this piece are moved.
        foreach (PartVestimenta part in vc.GetPartsTalladesUbicacio())
        {
            if (part.ContePartEspecifica(armaduraCos) && part.GetPartPerEquipar().targetMeshRenderer != PartTalladaSkinnedMesh)
            {
                part.GetPartPerEquipar().targetMeshRenderer = PartTalladaSkinnedMesh;
                part.GetPartPerEquipar().EquiparDesti();
            }
        }

        SoDesmembrat so = GetComponentInParent<SoDesmembrat>();
        if (so != null)
        {
            so.PlayDestruccio();
        }
    }

    /// <summary>
    /// Rigidbody of the severed piece (null before the cut).
    /// </summary>
    public Rigidbody GetMembreTallat()
    {
        return membreTallat;
    }
}
