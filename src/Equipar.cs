/*
 * Moves a skinned mesh between its own skeleton and the skeleton of targetMeshRenderer. Awake
 * caches the mesh's own bones, the colliders below it, and the Rigidbody and PartArmadura above
 * it, and binds at once when perDefecte is set. Vestir rebinds bones by name onto the target, sets
 * the target's blend shapes, and attaches each RootBoneCloth to the part that evc returns; when
 * engantxarEsquelet is set, binding also turns the piece's physics off. Despullar restores the
 * cached bones and turns physics back on. When equiparCristall is set, the RobaCristall entries
 * receive this object's target and settings and bind the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.VFX;

public class Equipar : MonoBehaviour
{
    public SkinnedMeshRenderer targetMeshRenderer;
    public bool engantxarEsquelet = true;
    public bool blendShapes = true;
    private SkinnedMeshRenderer clothMeshRenderer;
    /// <summary>
    /// Filled in Awake before any rebinding, so it keeps the mesh's own bones for DesequiparRoba to
    /// put back.
    /// </summary>
    private Transform[] ossosPropis;

    public Equipar[] RobaCristall;
    public bool equiparCristall;

    private Collider[] collidersRoba;
    private Rigidbody rbPartArmadura;


    private RootBoneCloth[] equiparRoba;

    private PartArmadura partArmaduraMedieler;

    public EsserViuController evc;

    public bool EsRoba;
    public bool estaEquipada;
    public bool perDefecte;

    private void Awake()
    {
        try
        {
            rbPartArmadura = GetComponentInParent<Rigidbody>();
        }
        catch
        {
        }

        partArmaduraMedieler = GetComponentInParent<PartArmadura>();
        collidersRoba = GetComponentsInChildren<Collider>();
        clothMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        ossosPropis = clothMeshRenderer.bones;
        equiparRoba = GetComponentsInChildren<RootBoneCloth>();
        // Binds the skeleton and blend shapes only; the pieces stay unattached and estaEquipada
        // stays false.
        if (perDefecte) EquiparRoba();
    }

    /// <summary>
    /// true hides the GameObject of the PartArmadura above, and false shows it again.
    /// </summary>
    public void GuardarInventari(bool pGuardatInventari)
    {
        if (!pGuardatInventari)
        {
            partArmaduraMedieler.gameObject.SetActive(true);
        }
        else
        {
            partArmaduraMedieler.gameObject.SetActive(false);
        }
    }
    public void Vestir()
    {
        EquiparRoba();
        VestirPedaços();
        estaEquipada = true;
    }
    public void Despullar()
    {
        DesequiparRoba();
        VestirPedaços(false);
        estaEquipada = false;
    }

    /// <summary>
    /// With vestirse, each RootBoneCloth below is attached to the transform of the collider that
    /// evc returns for its tPartCos, and then VestirRoba runs, so evc must be set. With false, each
    /// one only gets resetParent.
    /// </summary>
    public void VestirPedaços(bool vestirse = true)
    {
        if (equiparRoba.Length > 0)
        {
            foreach(RootBoneCloth r in equiparRoba)
            {
                TipusPartCos tRoba = r.tPartCos;
                if (vestirse)
                {
                    r.SetClothAttachToBone(evc.GetTipusPartsRobaColliders(tRoba).transform);
                    r.VestirRoba();
                }
                else
                {
                    r.resetParent();
                }
            }
        }

    }


    internal void EquiparDesti()
    {
        EquiparRoba();
    }

    /// <summary>
    /// false disables every collider below and makes the Rigidbody above kinematic, so physics
    /// stops moving the piece; true undoes both.
    /// </summary>
    private void OnOffColliders(bool activar)
    {
        if (collidersRoba != null && collidersRoba.Length > 0)
        {
            foreach (Collider col in collidersRoba)
            {
                col.enabled = activar;
            }
        }
        try
        {
            rbPartArmadura.isKinematic = !activar;

        }
        catch
        {
        }
    }
    /// <summary>
    /// Each entry gets this object's target, evc and settings before its EquiparDesti runs
    /// EquiparRoba with them; its own equiparCristall is left as it was.
    /// </summary>
    private void EquiparCristall()
    {
        for (int i = 0; i < RobaCristall.Length; i++)
        {
            RobaCristall[i].targetMeshRenderer = targetMeshRenderer;
            RobaCristall[i].evc = evc;
            RobaCristall[i].engantxarEsquelet = engantxarEsquelet;
            RobaCristall[i].estaEquipada = estaEquipada;
            RobaCristall[i].perDefecte = perDefecte;
            RobaCristall[i].EquiparDesti();

        }

    }
    private void EquiparRoba()
    {
        if (engantxarEsquelet)
        {
            OnOffColliders(false);
            // Maps target bones by name; if two share a name, the later one wins.
            Dictionary<string, Transform> boneMap = new Dictionary<string, Transform>();
            foreach (Transform bone in targetMeshRenderer.bones)
            {
                if (bone != null)
                {
                    boneMap[bone.name] = bone;
                }
            }

            var svr = gameObject.GetComponent<SkinnedMeshRenderer>();
            // Index i is kept so the mesh's bone weights still point at the same slots. Example:
            // own bones [Hips, Spine, Tail] against a target that has Hips and Spine give [target
            // Hips, target Spine, null], and Tail is logged.
            Transform[] newBones = new Transform[svr.bones.Length];
            for (int i = 0; i < svr.bones.Length; ++i)
            {
                if (svr.bones[i] != null)
                {
                    GameObject bone = svr.bones[i].gameObject;
                    if (!boneMap.TryGetValue(bone.name, out newBones[i]))
                    {
                        Debug.Log("Unable to map bone \"" + bone.name + "\" to target skeleton.");
                    }
                }
            }
            svr.bones = newBones;
            if (equiparCristall)
            {
                EquiparCristall();
            }
        }
        // Runs even when engantxarEsquelet is off, so blend shapes are set without any rebinding.
        ReduirBlendMesh();
    }
    /// <summary>
    /// Puts physics back on and gives the mesh its own bones back, so it can be worn again.
    /// </summary>
    private void DesequiparRoba()
    {
        OnOffColliders(true);
        Dictionary<string, Transform> boneMap = new Dictionary<string, Transform>();
        foreach (Transform bone in clothMeshRenderer.bones)
        {
            // Bones left unmatched by EquiparRoba are null.
            if (bone != null)
                boneMap[bone.gameObject.name] = null;
        }
        gameObject.GetComponent<SkinnedMeshRenderer>().bones = ossosPropis;
    }

    /// <summary>
    /// Sets weight 100 on every target shape named exactly as the PartArmadura's tArmadura value;
    /// other shapes keep their weights.
    /// </summary>
    public void ReduirBlendMesh()
    {
        if (blendShapes)
        {
            Mesh mesh = targetMeshRenderer.sharedMesh;
            for (int i = 0; i < mesh.blendShapeCount; i++)
            {
                if (mesh.GetBlendShapeName(i) == partArmaduraMedieler.tArmadura.ToString())
                {
                    targetMeshRenderer.SetBlendShapeWeight(i, 100);
                }
            }
        }
    }

    /// <summary>
    /// Puts every blend shape of the target back to 0, including ones this piece did not raise.
    /// </summary>
    public void AugmentarBlendMesh()
    {
        if (blendShapes)
        {
            var blendCount = targetMeshRenderer.sharedMesh.blendShapeCount;
            for (int i = 0; i < blendCount; i++)
            {
                targetMeshRenderer.SetBlendShapeWeight(i, 0);
            }
        }
    }
}
