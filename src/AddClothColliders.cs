/*
 * Feeds the colliders of body parts into the Cloth on this object as they enter its trigger. Awake
 * sizes a sphere array and a capsule array to NumberOfColliders. OnTriggerEnter filters by
 * robaColliderLayer and TipusColisioRoba, writes the part's collider into the next free slot of
 * the matching array, and hands that whole array to the Cloth again. llistaRoba remembers each
 * part taken, so a part that enters again is ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Rigidbody))]
public class AddClothColliders : MonoBehaviour
{
    private Cloth roba;
    /// <summary>
    /// Next free index in robSphere and the count of filled slots; nCapsule does the same for
    /// robCollider.
    /// </summary>
    private int nSphere;
    private int nCapsule;

    public int radi = 3;
    public int NumberOfColliders = 500;
    public LayerMask robaColliderLayer;

    ClothSphereColliderPair[] robSphere;
    CapsuleCollider[] robCollider;

    private List<TipusColisioRoba> llistaRoba = new List<TipusColisioRoba>();
    private Dictionary<TipusPartCos, TipusColisioRoba> colsRoba = new Dictionary<TipusPartCos, TipusColisioRoba>();

    private void Awake()
    {
        roba = GetComponent<Cloth>();
        robSphere = new ClothSphereColliderPair[NumberOfColliders];
        robCollider = new CapsuleCollider[NumberOfColliders];

    }

    private void OnTriggerEnter(Collider cols)
    {
        // Shifts the layer index into a mask bit: a collider on layer 9 gives 1 << 9 = 512 and
        // passes only if that bit is set in robaColliderLayer.
        if ((robaColliderLayer.value & (1 << cols.gameObject.layer)) > 0 && cols.GetComponent<TipusColisioRoba>())
        {
            TipusColisioRoba cRoba = cols.GetComponent<TipusColisioRoba>();

            if (cRoba.RobaPartCos != TipusPartCos.Objecte && !llistaRoba.Contains(cRoba))
            {
                if (cRoba.esfera)
                {
                    if (nSphere < robSphere.Length)
                    {
                        // An esfera part must carry a SphereCollider, or this cast throws.
                        robSphere[nSphere] = new ClothSphereColliderPair((SphereCollider)cRoba.ColliderPartCos());
                        roba.sphereColliders = robSphere;
                        nSphere++;
                    }
                }
                else
                {
                    if (nCapsule < robCollider.Length)
                    {
                        robCollider[nCapsule] = (CapsuleCollider)cRoba.ColliderPartCos();
                        roba.capsuleColliders = robCollider;
                        nCapsule++;
                    }

                }
            // Added even when the array was full, so a part refused for lack of room is never
            // offered again.
            llistaRoba.Add(cRoba);
            }
        }
    }
}
