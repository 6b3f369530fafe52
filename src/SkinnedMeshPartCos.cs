/*
 * Caches this object's SkinnedMeshRenderer in Awake for GetSkinnedMeshPart, alongside
 * inspector-set tGenere and tArmadura.
 */
using UnityEngine;

public class SkinnedMeshPartCos : MonoBehaviour
{
    public TipusGenere tGenere;
    public TipusArmadura tArmadura;

    private SkinnedMeshRenderer skin;

    private void Awake()
    {
        skin = GetComponent<SkinnedMeshRenderer>();
    }

    public SkinnedMeshRenderer GetSkinnedMeshPart()
    {
        return skin;
    }
}
