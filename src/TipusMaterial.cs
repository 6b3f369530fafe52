/*
 * Derives the comestible and construccio flags from an EnumMaterial: at Awake from the inspector
 * value, and again whenever CanviaTipus is called.
 */
using UnityEngine;

public class TipusMaterial : MonoBehaviour
{
    public EnumMaterial tipusMaterial;


    public bool comestible;
    public bool construccio;

    private void Awake()
    {
        CanviaTipus(tipusMaterial);
    }

    /// <summary>
    /// Overwrites both flags on every call, replacing any inspector values. Agricultor, Carn and
    /// Peix are edible only, Fusta and Mineral are building-only, and Termic and any other value
    /// get neither.
    /// </summary>
    public void CanviaTipus(EnumMaterial eMat)
    {
        switch (eMat)
        {
            case EnumMaterial.Agricultor:
                construccio = false;
                comestible = true;
                break;
            case EnumMaterial.Carn:
                construccio = false;
                comestible = true;
                break;
            case EnumMaterial.Fusta:
                construccio = true;
                comestible = false;
                break;
            case EnumMaterial.Mineral:
                construccio = true;
                comestible = false;
                break;
            case EnumMaterial.Peix:
                construccio = false;
                comestible = true;
                break;
            case EnumMaterial.Termic:
                construccio = false;
                comestible = false;
                break;
            default:
                construccio = false;
                comestible = false;
                break;
        }
    }
}
