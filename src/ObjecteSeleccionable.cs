using UnityEngine;

[RequireComponent(typeof(CategoriaObjecte))]
/// <summary>
/// Classe que gestiona la seleccio d'objectes
/// i també el canvi de categories del mesh que té.
/// </summary>
public class ObjecteSeleccionable : MonoBehaviour
{
    /// <summary>
    /// referncia a la categoria del mesh.
    /// </summary>
    private CategoriaObjecte catObj;
    /// <summary>
    /// Array mitjançant el qual el script 
    /// conté els meshrenders de cada part corpòria.
    /// </summary>
    private MeshRenderer[] rendersMesh;
    /// <summary>
    /// Array mitjançant el qual el script 
    /// conté els meshrenders Skinned de cada part corpòria.
    /// </summary>
    private SkinnedMeshRenderer[] skinMesh;
    /// <summary>
    /// Array mitjançant el qual el script 
    /// conté els outline materials de cada part corpòria.
    /// </summary>
    private OutlineMaterial[] om;
    /// <summary>
    /// Referència a l'script per canviar el color de l'armadura.
    /// </summary>
    private ChangeColorArmadura[] cc;
    /// <summary>
    /// Variable indispensable per controlar la cerca correcte de meshrenders / skinnedmeshrenders.
    /// </summary>
    public bool esSkin;
    /// <summary>
    /// Variable indispensable per controlar l'activació de l'objecte seleccionat.
    /// </summary>
    public bool activarOutline;

    /// <summary>
    /// Funció que llegeix mitjançant la cerca del seu meshrender els components inicials del script.
    /// </summary>
    public void LlegeixComponentsInicials()
    {
        // Only one of skinMesh or rendersMesh is filled, chosen by esSkin, so esSkin must not
        // change between this call and InicialitzarFills or ActivarOutline, or those loops hit a
        // null array.
        if (esSkin) skinMesh = GetComponentsInChildren<SkinnedMeshRenderer>();
        else rendersMesh = GetComponentsInChildren<MeshRenderer>();
        // Searched upward, so the category can sit on this object or any ancestor;
        // RequireComponent guarantees at least the one on this object.
        catObj = GetComponentInParent<CategoriaObjecte>();
        om = GetComponentsInChildren<OutlineMaterial>();
        for (int cont=0; cont<om.Length;cont++)
        {
            // Each outline must know the renderer kind before DefinirMaterials runs, because that
            // flag picks which renderer component it reads.
            om[cont].isSkin = esSkin;
            // This swaps each part's shared material for an outline copy, so it has to run before
            // InicialitzarFills writes colours into sharedMaterials.
            om[cont].DefinirMaterials();
        }
        cc = GetComponentsInChildren<ChangeColorArmadura>();
        for (int cont = 0; cont < cc.Length; cont++)
        {
            cc[cont].skinnedMaterial = esSkin;
        }
    }
    /// <summary>
    /// Funció que inicialitza les variables per poder portar 
    /// a terme el canvi de materials, assignant el color del shader depenent de la seva categoria.
    /// </summary>
    public void InicialitzarFills()
    {
        // Writes go to sharedMaterials, so every renderer sharing one of these materials gets the
        // same category colour and strength.
        if (esSkin)
        {
            for (int i = 0; i < skinMesh.Length; i++)
            {
                for (int j = 0; j < skinMesh[i].sharedMaterials.Length; j++)
                {
                    // The category colour is read again for every material; calling GetColorClasse
                    // once before the loops would give the same result.
                    skinMesh[i].sharedMaterials[j].SetColor("_ColorObject", catObj.GetColorClasse());
                    skinMesh[i].sharedMaterials[j].SetFloat("_Potencia", 0.8f);
                }
            }
        }
        else
        {
            for (int i = 0; i < rendersMesh.Length; i++)
            {
                for (int j = 0; j < rendersMesh[i].sharedMaterials.Length; j++)
                {
                    rendersMesh[i].sharedMaterials[j].SetColor("_ColorObject", catObj.GetColorClasse());
                    rendersMesh[i].sharedMaterials[j].SetFloat("_Potencia", 0.8f);
                }
            }
        }
        
        // Outline starts off; 0 is written to the shader's _ActivarOutline as an int flag.
        ActivarOutline(0);
    }
    /// <summary>
    /// Funció que activa el outline del objecte seleccionat.
    /// </summary>
    /// <param name="activar">valor que s'assigna a l'outline dels materials.</param>
    public void ActivarOutline(int activar)
    {
        // Same shared-material rule: turning the outline on here turns it on for every other
        // object that shares these materials.
        if (esSkin)
        {
            for (int i = 0; i < skinMesh.Length; i++)
            {
                for (int j = 0; j < skinMesh[i].sharedMaterials.Length; j++)
                {
                    skinMesh[i].sharedMaterials[j].SetInt("_ActivarOutline", activar);
                }
            }
        }
        else
        {
            for (int i = 0; i < rendersMesh.Length; i++)
            {
                for (int j = 0; j < rendersMesh[i].sharedMaterials.Length; j++)
                {
                    rendersMesh[i].sharedMaterials[j].SetInt("_ActivarOutline", activar);
                }
            }
        }
        
    }
}
