using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger on the medieler that keeps the loose armour pieces and garments in reach, outlined, and
/// picks one up: an armour piece goes to the inventory, a garment is put on.
/// </summary>
public class pickUpRobaArmadura : MonoBehaviour
{
    private List<PartArmadura> armaduresAbast = new List<PartArmadura>();
    private List<Vestimenta> vestimentesAbast = new List<Vestimenta>();
    private EsserViuController evc;

    private void Awake()
    {
        evc = GetComponentInParent<EsserViuController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Pieces the medieler already carries are not in reach.
        if (other.transform.IsChildOf(evc.transform))
        {
            return;
        }
        PartArmadura part = other.GetComponentInParent<PartArmadura>();
        Vestimenta vestimenta = other.GetComponentInParent<Vestimenta>();
        if (part != null && !armaduresAbast.Contains(part))
        {
            armaduresAbast.Add(part);
            Iluminar(part, 1);
        }
        else if (vestimenta != null && !vestimentesAbast.Contains(vestimenta))
        {
            vestimentesAbast.Add(vestimenta);
            Iluminar(vestimenta, 1);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        PartArmadura part = other.GetComponentInParent<PartArmadura>();
        Vestimenta vestimenta = other.GetComponentInParent<Vestimenta>();
        if (part != null && armaduresAbast.Remove(part))
        {
            Iluminar(part, 0);
        }
        if (vestimenta != null && vestimentesAbast.Remove(vestimenta))
        {
            Iluminar(vestimenta, 0);
        }
    }

    private static void Iluminar(Component objecte, int onOff)
    {
        objecte.GetComponent<ObjecteSeleccionable>().ActivarOutline(onOff);
    }

    /// <summary>
    /// Picks up the first armour piece in reach into the inventory (if its zone has room), or else
    /// puts on the first garment in reach, bound to the body mesh of its zone, in place of the one
    /// worn there.
    /// </summary>
    public void RecollirRobaArmadura()
    {
        armaduresAbast.RemoveAll(x => x == null);
        vestimentesAbast.RemoveAll(x => x == null);
        if (armaduresAbast.Count > 0)
        {
            PartArmadura part = armaduresAbast[0];
            if (evc.armaduraController.GuardarArmadura(part))
            {
                Iluminar(part, 0);
                armaduresAbast.Remove(part);
            }
        }
        else if (vestimentesAbast.Count > 0)
        {
            Vestimenta vestimenta = vestimentesAbast[0];
            Iluminar(vestimenta, 0);
            vestimentesAbast.Remove(vestimenta);
            vestimenta.SkinnedMeshEquipar(evc.GetPartSkinnedMeshVestimenta(vestimenta.ubicacioGenerica).GetSkinnedMeshPart());
            foreach (PartVestimenta item in vestimenta.GetPartsPerVestir())
            {
                item.GetPartPerEquipar().evc = evc;
            }
            VestimentaController vc = evc.GetComponentInChildren<VestimentaController>();
            // The garment it replaces is unparented there and left on the floor.
            vc.EquiparVestimentaSeleccionada(vestimenta);
            vc.TermicVestimentaRecalculant();
        }
    }
}
