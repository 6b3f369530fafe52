/*
 * Tints every MeshRenderer and SkinnedMeshRenderer under this object once, at Awake. Each
 * renderer's material takes colorElement's properties, then its NewMatColor becomes colorElement's
 * RGB scaled by a random factor, with alpha kept.
 */
using UnityEngine;

public class PintarElements : MonoBehaviour
{
    public Material colorElement;
    [Range(0f, 1f)] public float diversitatColors =0.5f;
    private float range;
    private float percent;

    private void Awake()
    {

        Pintar();

    }

    public void Pintar()
    {
        var meshlist = GetComponentsInChildren<MeshRenderer>();


        foreach (MeshRenderer item in meshlist)
        {
            // Pintar Meshs
            item.material.CopyPropertiesFromMaterial(colorElement);
            // For meshes the factor lies in 0.01..diversitatColors: with 0.5, a roll of 0.3 gives
            // RGB × 0.3.
            range = Random.Range(0.01f, diversitatColors);
            item.material.SetColor("NewMatColor", new Color(colorElement.color.r * range, colorElement.color.g * range, colorElement.color.b * range, colorElement.color.a));
        }


        var skinMeshlist = GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach (SkinnedMeshRenderer item in skinMeshlist)
        {

            //Pintar SkinnedMesh's
            item.material.CopyPropertiesFromMaterial(colorElement);
            range = Random.Range(0, diversitatColors);
            percent = Mathf.Clamp01(range);
            // For skinned meshes the factor is 1 − roll: with 0.5, a roll of 0.3 gives RGB × 0.7,
            // so at least half the base colour remains.
            item.material.SetColor("NewMatColor", new Color(colorElement.color.r * (1 - percent), colorElement.color.g * (1 - percent), colorElement.color.b * (1 - percent), colorElement.color.a));
        }
    }
}
