using UnityEngine;
/// <summary>
/// Classe que gestió el material del outline.
/// </summary>
public class OutlineMaterial : MonoBehaviour
{
    /// <summary>
    /// referencia de tipus shader de l'outline del personatge.
    /// </summary>
    public Shader OutlineMat;
    /// <summary>
    /// Classe que modifica el material del meshrender de l'outline.
    /// </summary>
    MeshRenderer ren;
    /// <summary>
    /// Classe que modifica el material del skinmeshrenderer de l'outline.
    /// </summary>
    SkinnedMeshRenderer skin;
    /// <summary>
    /// Variable indispensable per controlar la cerca correcte de meshrenders / skinnedmeshrenders.
    /// </summary>
    public bool isSkin = false;
    /// <summary>
    /// Funció que defineix el material de l'outline inicialitzant les variables d'aquest, com el color base de l'element.
    /// </summary>
    public void DefinirMaterials()
    {
        // Only the first material slot (sharedMaterial) is copied and replaced; any other slots
        // keep their original shader.
        if (isSkin)
        {
            skin = GetComponent<SkinnedMeshRenderer>();
            // The copy lets the outline shader be set without changing the asset shared by other
            // renderers.
            Material newMat = Instantiate(skin.sharedMaterial);
            newMat.CopyPropertiesFromMaterial(skin.sharedMaterial);
            newMat.shader = OutlineMat;
            // The original base colour is saved under _ColorBase, since changing the shader can
            // drop the old colour property.
            newMat.SetColor("_ColorBase", skin.sharedMaterial.color);
            skin.sharedMaterial = newMat;
            return;
        }
        ren = GetComponent<MeshRenderer>();
        // Creació d'un material nou i equiparlo a la part.
        Material nouMaterial = Instantiate(ren.sharedMaterial);
        nouMaterial.CopyPropertiesFromMaterial(ren.sharedMaterial);
        nouMaterial.shader = OutlineMat;
        nouMaterial.SetColor("_ColorBase", ren.sharedMaterial.color);
        ren.sharedMaterial = nouMaterial;
    }
}
