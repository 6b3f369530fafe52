/*
 * Tracks which garment occupies each armour slot of a wearer, keyed by the garment's generic
 * location, starting with every garment found among its children. Equipping replaces any garment
 * already in that slot: the old garment's parts are undressed through their Equipar components and
 * the new garment's parts are dressed, with the garment objects reparented. The thermal total adds
 * up the textile attribute of the slotted garments. It is recomputed on unequip or on explicit
 * recalculation, and TermicActual returns the last computed value. ObtenirVestimentesUbicacio
 * gathers the parts of all slotted garments that can sit at a given body location into one list,
 * which GetPartsTalladesUbicacio reads back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe que gestiona l'equipament de la vestimenta.
/// </summary>
public class VestimentaController : MonoBehaviour
{
    private Dictionary<TipusArmadura, Vestimenta> vestimentaEquipada = new Dictionary<TipusArmadura, Vestimenta>();
    /// <summary>
    /// The parts found by the last call to ObtenirVestimentesUbicacio.
    /// </summary>
    private List<PartVestimenta> engantxaParts = new List<PartVestimenta>();
    Vestimenta[] vestimenta;
    EsserViuController evc;
    float termic;
    private void Awake()
    {
        vestimenta = GetComponentsInChildren<Vestimenta>();

        foreach (Vestimenta item in vestimenta)
        {
            // Dictionary.Add throws if two child garments share a ubicacioGenerica, so each slot
            // can hold at most one garment at start.
            vestimentaEquipada.Add(item.ubicacioGenerica, item);
        }
        evc = GetComponentInParent<EsserViuController>();
      
    }

    /// <summary>
    /// Returns null for an empty slot instead of throwing.
    /// </summary>
    public Vestimenta GetPartVestimenta(TipusArmadura tVestimenta)
    {
        if (vestimentaEquipada.ContainsKey(tVestimenta))
        {
            return vestimentaEquipada[tVestimenta];
        }
        return null;
    }

    public List<PartVestimenta> GetPartsTalladesUbicacio()
    {
        return engantxaParts;
    }
    public bool ExisteixPartVestimenta(TipusArmadura tVestimenta)
    {
        if (vestimentaEquipada.ContainsKey(tVestimenta))
        {
            return true;
        }
        return false;
    }

    public void EquiparVestimentaSeleccionada(Vestimenta ve)
    {
        Debug.Log("Armadura de la part de cos: " + ve.ubicacioGenerica.ToString() + ", existeix? " + vestimentaEquipada.ContainsKey(ve.ubicacioGenerica));
        if (vestimentaEquipada.ContainsKey(ve.ubicacioGenerica))
        {
            // The occupant's parts are undressed and its slot removed before the new garment is
            // dressed, so the Add below does not throw on an existing key.
            foreach (PartVestimenta item in vestimentaEquipada[ve.ubicacioGenerica].GetPartsPerVestir())
            {
                item.GetPartPerEquipar().Despullar();
                item.GetPartPerEquipar().estaEquipada = false;
            }
            vestimentaEquipada[ve.ubicacioGenerica].transform.SetParent(null);
            vestimentaEquipada.Remove(ve.ubicacioGenerica);
        }

        foreach (PartVestimenta item in ve.GetPartsPerVestir())
        {
            item.GetPartPerEquipar().Vestir();
            item.GetPartPerEquipar().estaEquipada = true;
        }
        vestimentaEquipada.Add(ve.ubicacioGenerica, ve);
        // Parenting moves the garment with the wearer; unequipping or replacing it sets the parent
        // back to null.
        ve.transform.SetParent(this.transform);
    }
    public void DesequiparVestimentaSeleccionada(Vestimenta ve)
    {
        foreach (PartVestimenta item in ve.GetPartsPerVestir())
        {
            item.GetPartPerEquipar().Despullar();
            item.GetPartPerEquipar().estaEquipada = false;
        }
        // Remove does nothing if the slot is missing.
        vestimentaEquipada.Remove(ve.ubicacioGenerica);
        ve.transform.SetParent(null);
        CalculaTermicVestimenta();
    }
    public float TermicActual()
    {
        return termic;
    }
    public float TermicVestimentaRecalculant()
    {
        CalculaTermicVestimenta();
        return termic;
    }
    private void CalculaTermicVestimenta()
    {
        // Reset first so an empty slot set yields 0; for example, two garments with textil 3 and 5
        // give a total of 8.
        termic = 0;
        if(vestimentaEquipada.Count > 0)
        {
            foreach (KeyValuePair<TipusArmadura, Vestimenta> item in vestimentaEquipada)
            {
                termic += item.Value.GetAtributsVestimenta().textil;
            }
            Debug.Log("Termic Total: " + termic);
        }
    }
    public void ObtenirVestimentesUbicacio(TipusArmadura armaduraCos)
    {
        // Cleared first so the result holds only the parts for this call's location.
        engantxaParts.Clear();
        foreach (KeyValuePair<TipusArmadura, Vestimenta> item in vestimentaEquipada)
        {
            // This clears and refills that garment's own found list with the parts whose possible
            // locations include armaduraCos.
            item.Value.DetectaVestimentaUbicacio(armaduraCos);
            List<PartVestimenta> parts = new List<PartVestimenta>();
            foreach (PartVestimenta part in item.Value.GetVestimentaTrobat())
            {
                Debug.Log("Afegint la part de la vestimenta retornada...: " + part.name);
                parts.Add(part);
            }
            if (parts.Count > 0)
            {
                foreach (PartVestimenta itemPart in parts)
                {
                    engantxaParts.Add(itemPart);
                    Debug.Log("Afegint la part: " + itemPart.name + " a les vestimentes a tallar...");
                }
            }
        }
    }
}
