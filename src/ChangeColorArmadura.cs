using System.Collections.Generic;

using UnityEngine;

public class ChangeColorArmadura : MonoBehaviour
{
    public Material armaduraMat;
    Material matAssignat;
    public Material destroyedMat;
    List<Material> materials = new List<Material>();

    public Renderer ren;

    MeshRenderer mr;
    SkinnedMeshRenderer smr;

    public bool skinnedMaterial = false;

    private Color currentColor;
    private Color healthyColor;
    private Color destroyedColor;

    /// <summary>
    /// Set new material
    /// </summary>
    private void SetNewMaterial()
    {
        // A copy is made so that changes to shader settings do not affect the shared material
        // asset.
        matAssignat = Instantiate(armaduraMat);
        if (skinnedMaterial)
        {
            smr = GetComponent<SkinnedMeshRenderer>();
        }
        else
        {
            mr = GetComponent<MeshRenderer>();
        }
        AssignarMatFloodieObjecte(false);

    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {

        //From 0,60,0 to 60,0,0
        healthyColor = new Color(0, 60, 0, 0);

        // HDR values above 1 for emission, scaled by 0.09, so the channels run up to 5.4.
        destroyedColor = new Color(60, 0, 0, 0);

        healthyColor *= Mathf.Pow(0.3f, 2);

        destroyedColor *= Mathf.Pow(0.3f, 2);

        currentColor = healthyColor;

        SetNewMaterial();

        // The colour is set on the copy and painted on the renderer's materials, which receive
        // the copy's shader.
        matAssignat.SetColor("EmissionArmadura", currentColor);
        matAssignat.SetFloat("FresnelPower", 9);
        PintarGrauDestruccio(0);

    }

    /// <summary>
    /// Changes only the shader of each renderer material, keeping their own textures. It fills materials,
    /// which PintarGrauDestruccio later tints.
    /// </summary>
    void AssignarMatFloodieObjecte(bool destruit)
    {
        if (skinnedMaterial)
        {
            smr.GetMaterials(materials);
            foreach (Material r in materials)
            {
                if (destruit)
                    r.shader = destroyedMat.shader;
                else
                    r.shader = matAssignat.shader;
            }
        }
        else
        {
            mr.GetMaterials(materials);
            foreach (Material r in materials)
            {
                if (destruit)
                    r.shader = destroyedMat.shader;
                else
                    r.shader = matAssignat.shader;
            }
        }
    }

    /// <summary>
    /// Restaurar arma armadura
    /// </summary>
    /// <param name="grauDestruccio"></param>
    public void RestaurarArmaArmadura(float grauDestruccio = 0)
    {
        AssignarMatFloodieObjecte(false);
        PintarGrauDestruccio(grauDestruccio);
    }

    /// <summary>
    /// Pinta el color
    /// </summary>
    /// <param name="grauDestruccio"></param>
    public void PintarGrauDestruccio(float grauDestruccio)
    {
        // grauDestruccio runs from 0 to 1. For example, 0.5 gives a mix with 2.7 red and 2.7
        // green.
        currentColor = Color.Lerp(healthyColor, destroyedColor, grauDestruccio);
        foreach (Material r in materials)
        {
            r.SetColor("EmissionArmadura", currentColor);
            
        }
    }

    /// <summary>
    /// change the color from the equipment
    /// </summary>
    /// <param name="grauDestruccio">from 0 to 1</param>
    public void SetLevelOfDamage(float grauDestruccio)
    {
        // Only exactly 1 switches to the destroyed shader; any other value just tints.
        if (grauDestruccio == 1)
        {
            AssignarMatFloodieObjecte(true);
        }
        else
        {
            PintarGrauDestruccio(grauDestruccio);
        }
    }
}
