using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Armour of a creature: the pieces kept in the inventory for each body zone, the one worn in each
/// zone, and the damage that the worn pieces stop.
/// </summary>
public class ArmaduraController : MonoBehaviour
{
    /// <summary>
    /// Panel with the figures of the selected piece (only the player has one).
    /// </summary>
    public UIArmadura uiArmadura;
    /// <summary>
    /// Pieces each zone can keep, the MaxInventari of MedielerController.
    /// </summary>
    public int maxInventari = 5;

    private Dictionary<TipusArmadura, List<PartArmadura>> inventari = new Dictionary<TipusArmadura, List<PartArmadura>>();
    private Dictionary<TipusArmadura, PartArmadura> armaduraEquipada = new Dictionary<TipusArmadura, PartArmadura>();
    private EsserViuController evc;

    private void Awake()
    {
        evc = GetComponentInParent<EsserViuController>();
    }

    /// <summary>
    /// Both enums list the same zones in the same order.
    /// </summary>
    private static TipusArmadura Zona(PosicioArmaduraInventari posicio)
    {
        return (TipusArmadura)posicio;
    }

    private List<PartArmadura> Llista(TipusArmadura zona)
    {
        if (!inventari.ContainsKey(zona))
        {
            inventari.Add(zona, new List<PartArmadura>());
        }
        return inventari[zona];
    }

    /// <summary>
    /// Keeps the piece in its zone's inventory, hidden and carried by this creature. Returns false
    /// when the zone is full.
    /// </summary>
    public bool GuardarArmadura(PartArmadura part)
    {
        List<PartArmadura> llista = Llista(part.tArmadura);
        if (llista.Count >= maxInventari)
        {
            return false;
        }
        llista.Add(part);
        part.transform.SetParent(transform);
        foreach (Equipar item in part.GetPartsPerEquipar())
        {
            item.evc = evc;
            item.GuardarInventari(true);
        }
        return true;
    }

    /// <summary>
    /// Keeps the piece and wears it at once (armour given to an enemy).
    /// </summary>
    public void EquiparArmadura(PartArmadura part)
    {
        if (GuardarArmadura(part))
        {
            Vestir(part);
        }
    }

    /// <summary>
    /// Binds the piece to the body mesh of its zone; Equipar maps its bones and sets the zone's blend
    /// shape to 100. The piece worn before in the zone goes back to the inventory.
    /// </summary>
    private void Vestir(PartArmadura part)
    {
        if (armaduraEquipada.ContainsKey(part.tArmadura))
        {
            Despullar(armaduraEquipada[part.tArmadura], true);
        }
        part.SkinnedMeshEquipar(evc.GetPartSkinnedMeshArmadura(part.tArmadura).GetSkinnedMeshPart());
        foreach (Equipar item in part.GetPartsPerEquipar())
        {
            item.GuardarInventari(false);
            item.Vestir();
        }
        armaduraEquipada.Add(part.tArmadura, part);
    }

    private void Despullar(PartArmadura part, bool guardar)
    {
        foreach (Equipar item in part.GetPartsPerEquipar())
        {
            item.Despullar();
            item.AugmentarBlendMesh();
            item.GuardarInventari(guardar);
        }
        armaduraEquipada.Remove(part.tArmadura);
    }

    public int QuantitatArmadures(PosicioArmaduraInventari posicio)
    {
        return Llista(Zona(posicio)).Count;
    }

    /// <summary>
    /// Wears the next (dir 1) or previous (dir -1) piece of the zone, wrapping round, and shows its
    /// figures.
    /// </summary>
    public void SeleccionarArmadura(PosicioArmaduraInventari posicio, int dir)
    {
        TipusArmadura zona = Zona(posicio);
        List<PartArmadura> llista = Llista(zona);
        if (llista.Count == 0)
        {
            AmagarAtributsArmaduraUI();
            return;
        }
        int index = ExisteixPartArmadura(zona) ? llista.IndexOf(armaduraEquipada[zona]) + dir : (dir > 0 ? 0 : -1);
        // E.g. 3 pieces: index -1 gives 2, index 3 gives 0.
        index = (index % llista.Count + llista.Count) % llista.Count;
        Vestir(llista[index]);
        uiArmadura.EnsenyarAtributsArmadura(llista[index].GetAtributsArmadura());
    }

    /// <summary>
    /// Takes off the piece worn in the zone, leaves it on the floor at the drop point and shows the zone's new count.
    /// </summary>
    public void DropArmaduraSeleccionada(PosicioArmaduraInventari posicio)
    {
        TipusArmadura zona = Zona(posicio);
        if (!ExisteixPartArmadura(zona))
        {
            return;
        }
        PartArmadura part = armaduraEquipada[zona];
        Despullar(part, false);
        Llista(zona).Remove(part);
        part.transform.SetParent(null);
        part.transform.position = evc.dropArma.position;
        part.transform.rotation = evc.dropArma.rotation;
        part.GetComponent<ObjecteSeleccionable>().ActivarOutline(0);
        AmagarAtributsArmaduraUI();
        evc.AtributController().numArmadura.text = QuantitatArmadures(posicio).ToString();
    }

    /// <summary>
    /// Outline on (1) or off (0) for every piece in the inventory.
    /// </summary>
    public void IluminarTotesArmaduresInventari(int onOff)
    {
        foreach (List<PartArmadura> llista in inventari.Values)
        {
            foreach (PartArmadura part in llista)
            {
                part.GetComponent<ObjecteSeleccionable>().ActivarOutline(onOff);
            }
        }
    }

    public void AmagarAtributsArmaduraUI()
    {
        uiArmadura.AmagarAtributsArmadura();
    }

    public bool ExisteixPartArmadura(TipusArmadura tArmadura)
    {
        return armaduraEquipada.ContainsKey(tArmadura);
    }

    public PartArmadura GetPartArmadura(TipusArmadura tArmadura)
    {
        if (armaduraEquipada.ContainsKey(tArmadura))
        {
            return armaduraEquipada[tArmadura];
        }
        return null;
    }

    /// <summary>
    /// Resistance the worn pieces still give; a piece with no durability left gives none.
    /// </summary>
    public int DefensaArmaduraActual()
    {
        int defensa = 0;
        foreach (PartArmadura part in armaduraEquipada.Values)
        {
            if (part.GetAtributsArmadura().durabilitat > 0)
            {
                defensa += part.GetAtributsArmadura().ResistenciaFinal();
            }
        }
        return defensa;
    }

    /// <summary>
    /// The piece worn over the hit bone takes its resistance off the damage and wears by what it
    /// stops, tinted as RecursHitted tints a weapon. Returns the damage that gets through: unchanged
    /// with no piece there, 0 when it all stops. E.g. 100 against resistance 60 gives 40.
    /// </summary>
    public float ImpacteArmadura(Rigidbody cos, float dany)
    {
        TipusArmadura zona;
        if (!ZonaOs(cos, out zona) || !ExisteixPartArmadura(zona))
        {
            return dany;
        }
        AtMaterialItems at = armaduraEquipada[zona].GetAtributsArmadura();
        if (at.durabilitat <= 0)
        {
            return dany;
        }
        int resistencia = at.ResistenciaFinal();
        at.durabilitat = Mathf.Max(0, at.durabilitat - Mathf.RoundToInt(Mathf.Min(dany, resistencia)));
        foreach (ChangeColorArmadura item in armaduraEquipada[zona].GetComponentsInChildren<ChangeColorArmadura>())
        {
            item.SetLevelOfDamage(at.GrauDestruccio);
        }
        return Mathf.Max(0, dany - resistencia);
    }

    /// <summary>
    /// The armour zone of a bone: its DesmembrarPart's, or its body-part collider's (TipusPartCos and
    /// TipusArmadura share the zone names; Objecte has no zone).
    /// </summary>
    private static bool ZonaOs(Rigidbody os, out TipusArmadura zona)
    {
        DesmembrarPart dp = os.GetComponent<DesmembrarPart>();
        if (dp != null)
        {
            zona = dp.armaduraCos;
            return true;
        }
        TipusColisioRoba tc = os.GetComponent<TipusColisioRoba>();
        zona = default(TipusArmadura);
        return tc != null && System.Enum.TryParse(tc.RobaPartCos.ToString(), out zona);
    }
}
