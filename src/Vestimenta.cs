using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe que gestiona el comportament de la peça de vestir i les seves parts.
/// </summary>
[RequireComponent(typeof(AtMaterialItems))]
public class Vestimenta : MonoBehaviour
{
    /// <summary>
    /// Parts de la arnadura.
    /// </summary>
    PartVestimenta[] partsVestimenta;

    /// <summary>
    /// The dictionary key VestimentaController uses to file this garment; only one garment can be
    /// filed under each slot.
    /// </summary>
    public TipusArmadura ubicacioGenerica;
    AtMaterialItems atrVestimenta;
    public bool vestimentaEquipada = false;

    /// <summary>
    /// The parts found by the last call to DetectaVestimentaUbicacio.
    /// </summary>
    List<PartVestimenta> vestTrobat = new List<PartVestimenta>();
    private void Awake()
    {
        partsVestimenta = GetComponentsInChildren<PartVestimenta>();
        atrVestimenta = GetComponent<AtMaterialItems>();

    }
    public int GetNumPartsVestimenta()
    {
        return partsVestimenta.Length;
    }

    public void DetectaVestimentaUbicacio(TipusArmadura ubic)
    {
        // cont is counted but never read.
        int cont = 0;
        vestTrobat.Clear();
        for (int i = 0; i < partsVestimenta.Length; i++)
        {
            if (partsVestimenta[i].ContePartEspecifica(ubic))
            {
                vestTrobat.Add(partsVestimenta[i]);
                cont++;
            }
        }

    }
    public List<PartVestimenta> GetVestimentaTrobat()
    {
        return vestTrobat;
    }
    public PartVestimenta[] GetPartsPerVestir()
    {
        return partsVestimenta;
    }

    public AtMaterialItems GetAtributsVestimenta()
    {
        return atrVestimenta;
    }
    /// <summary>
    /// Points every part's Equipar at the given skinned mesh so Vestir and Despullar use that body.
    /// </summary>
    public void SkinnedMeshEquipar(SkinnedMeshRenderer target)
    {
        foreach (PartVestimenta item in partsVestimenta)
        {
            item.GetPartPerEquipar().targetMeshRenderer = target;
        }

    }
}
