/*
 * Attaches a clothing piece to a character bone and can return it to where it started. Awake
 * remembers the original parent; VestirRoba snaps to the bone set by SetClothAttachToBone and
 * becomes its child, and resetParent snaps back to the remembered parent.
 */
using UnityEngine;

public class RootBoneCloth : MonoBehaviour
{
    public Transform rootBoneClothing;
    public TipusPartCos tPartCos;
    Transform parentPosition;


    void Awake()
    {
        parentPosition = transform.parent;
    }

    public void SetClothAttachToBone(Transform boneAttach)
    {
        rootBoneClothing = boneAttach;
    }

    public void VestirRoba()
    {
        if (rootBoneClothing != null)
        {
            this.transform.position = rootBoneClothing.position;
            this.transform.rotation = rootBoneClothing.rotation;
            this.transform.SetParent(rootBoneClothing);
        }
    }

    public void resetParent()
    {
        if (rootBoneClothing != null)
        {   
            this.transform.position = parentPosition.position;
            this.transform.rotation = parentPosition.rotation;
            this.transform.SetParent(parentPosition);
        }
    }
}
