using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ragdoll bone: a hit pushes its Rigidbody and the push flows to the neighbouring bones, halved
/// at each step, for as many levels as remain. While activateBone is off the push stays in the
/// bone it reaches (RagdollController.DesactivarAutomaticFlowBone).
/// </summary>
public class BoneController : MonoBehaviour
{
    public bool activateBone = true;

    private Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Pushes this bone, then the bones above it while nivell is above 0.
    /// </summary>
    public void applyForcesPare(Vector3 dir, float força, int deepness, int nivell)
    {
        rb.AddForce(dir.normalized * força);
        if (!activateBone || nivell <= 0 || transform.parent == null)
        {
            return;
        }
        BoneController pare = transform.parent.GetComponentInParent<BoneController>();
        if (pare != null)
        {
            pare.applyForcesPare(dir, força / 2, deepness, nivell - 1);
        }
    }

    /// <summary>
    /// Pushes the bones below this one while nivell is above 0; this bone itself is pushed by
    /// applyForcesPare.
    /// </summary>
    public void applyForcesFills(Vector3 dir, float força, int deepness, int nivell)
    {
        if (!activateBone || nivell <= 0)
        {
            return;
        }
        List<BoneController> fills = new List<BoneController>();
        BuscarFills(transform, fills);
        foreach (BoneController fill in fills)
        {
            fill.rb.AddForce(dir.normalized * (força / 2));
            fill.applyForcesFills(dir, força / 2, deepness, nivell - 1);
        }
    }

    /// <summary>
    /// The nearest bones below t, skipping transforms that are not bones.
    /// </summary>
    private void BuscarFills(Transform t, List<BoneController> fills)
    {
        foreach (Transform fill in t)
        {
            BoneController bc = fill.GetComponent<BoneController>();
            if (bc != null)
            {
                fills.Add(bc);
            }
            else
            {
                BuscarFills(fill, fills);
            }
        }
    }
}
