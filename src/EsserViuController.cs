/*
 * Gathers the parts of one living creature. On Awake it finds its MedielerController, ragdoll,
 * magic, flood essence, momentum, dissolve and SandClock components. It also indexes the clothing
 * colliders and skinned mesh parts in its children by body part and armour type, so other code can
 * look them up. Most public methods return those cached references, while GetEstatMedieler and
 * GetId forward to the controller and the attributes. TrencarDefensa moves the two guard-break
 * particle systems to a hit point and replays them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EsserViuController : MonoBehaviour
{
    public TipusEsserViu tEsserViu;
    public TipusMonstre tMonstre;
    public TipusActitud tActitud;
    public Dictionary<int, AtMaterialItems> InventariGeneral = new Dictionary<int, AtMaterialItems>();
    public LayerMask monstresCapa, objectesCapa;

    /// <summary>
    /// Filled once in Awake with the first TipusColisioRoba found for each body part.
    /// </summary>
    private Dictionary<TipusPartCos, TipusColisioRoba> partsCosRobaCollider = new Dictionary<TipusPartCos, TipusColisioRoba>();
    private Dictionary<TipusArmadura, SkinnedMeshPartCos> skinnedMeshArmadura = new Dictionary<TipusArmadura, SkinnedMeshPartCos>();
    private Dictionary<TipusArmadura, SkinnedMeshPartCos> skinnedMeshVestimenta = new Dictionary<TipusArmadura, SkinnedMeshPartCos>();
    public ArmaduraController armaduraController;
    private MedielerController medCont;
    private RagdollController ragdoll;
    private MagiaController magiaController;
    private FloodPowerEsenceController floodPwrEsenceController;
    private MomentumController momentumController;
    public float carregaMaxima = 0;

    public SandClock Floodies;
    public AtributsController atributs;
    private SkinnedMeshPartCos[] genereEsserViu;
    public DissolveHitController dissolveHit;
    public ParticleSystem trencarDefensaImpacte, trencarDefensaFum;
    public bool esOutliner;
    public Transform dropArma;

    /// <summary>
    /// Throws KeyNotFoundException if no child collider was registered for that body part.
    /// </summary>
    public TipusColisioRoba GetTipusPartsRobaColliders(TipusPartCos tPartCos)
    {
        return partsCosRobaCollider[tPartCos];
    }
    public Dictionary<TipusPartCos, TipusColisioRoba> GetTotaRobaColliders()
    {
        return partsCosRobaCollider;
    }

    public FloodPowerEsenceController FloodEsenceMedieler()
    {
        return floodPwrEsenceController;
    }

    public MagiaController Magia()
    {
        return magiaController;
    }

    /// <summary>
    /// Both the armour and the clothing lookups throw KeyNotFoundException when no skinned mesh
    /// part with that armour type was found among the children.
    /// </summary>
    public SkinnedMeshPartCos GetPartSkinnedMeshArmadura(TipusArmadura tPartArmadura)
    {
        return skinnedMeshArmadura[tPartArmadura];
    }
    public SkinnedMeshPartCos GetPartSkinnedMeshVestimenta(TipusArmadura tPartArmadura)
    {
        return skinnedMeshVestimenta[tPartArmadura];
    }

    /// <summary>
    /// Both systems are stopped first, so a new hit restarts them at the new point. Each one faces
    /// along pos, which is used as a direction, not a location.
    /// </summary>
    public void TrencarDefensa(ContactPoint posImpacte, Vector3 pos)
    {
        trencarDefensaImpacte.Stop();
        trencarDefensaFum.Stop();
        trencarDefensaImpacte.transform.position = posImpacte.point;
        trencarDefensaImpacte.transform.forward = pos;
        trencarDefensaFum.transform.position = posImpacte.point;
        trencarDefensaFum.transform.forward = pos;
        trencarDefensaImpacte.Play();
        trencarDefensaFum.Play();
    }

    private void Awake()
    {
        TipusColisioRoba[] dictPartCosRobaCol;

        SkinnedMeshPartCos[] dictSkinnedMesh;

        try
        {
            medCont = GetComponentInParent<MedielerController>();
        }
        catch (System.Exception e)
        {
            Debug.Log("EsserViuController.cs: " + e.Message);
            medCont = GetComponent<MedielerController>();
        }

        magiaController = GetComponent<MagiaController>();
        ragdoll = GetComponentInParent<RagdollController>();
        genereEsserViu = GetComponentsInChildren<SkinnedMeshPartCos>();
        floodPwrEsenceController = GetComponent<FloodPowerEsenceController>();
        momentumController = GetComponentInChildren<MomentumController>();

        // Parts del cos amb col·lisió de roba
        dictPartCosRobaCol = GetComponentsInChildren<TipusColisioRoba>();

        // When two components share a body part, the first in child order is kept and later ones
        // are ignored.
        for (int Pos = 0; Pos < dictPartCosRobaCol.Length; Pos++)
        {
            if (!partsCosRobaCollider.ContainsKey(dictPartCosRobaCol[Pos].RobaPartCos))
            {
                partsCosRobaCollider.Add(dictPartCosRobaCol[Pos].RobaPartCos, dictPartCosRobaCol[Pos]);
            }
        }

        //  Parts del cos amb skinnedmesh
        dictSkinnedMesh = GetComponentsInChildren<SkinnedMeshPartCos>();

        // Every SkinnedMeshPartCos goes into both the armour and the clothing dictionary under its
        // armour type, so the two hold the same components.
        for (int Pos = 0; Pos < dictSkinnedMesh.Length; Pos++)
        {
            if (!skinnedMeshArmadura.ContainsKey(dictSkinnedMesh[Pos].tArmadura))
            {
                skinnedMeshArmadura.Add(dictSkinnedMesh[Pos].tArmadura, dictSkinnedMesh[Pos]);
            }

            if (!skinnedMeshVestimenta.ContainsKey(dictSkinnedMesh[Pos].tArmadura))
            {
                skinnedMeshVestimenta.Add(dictSkinnedMesh[Pos].tArmadura, dictSkinnedMesh[Pos]);
            }

        }

        dissolveHit = GetComponent<DissolveHitController>();

        try
        {
            // The SandClock stays active: its Update drains the floodies and checks death.
            Floodies = GetComponentInChildren<SandClock>();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Data);
        }

        // medCont is read here without a null check, so a MedielerController must be found on this
        // object or a parent; severed limbs skip the load calculation.
        if (!medCont.esUnMembreTallat)
        {
            CalcularCarregaMaxima();
        }

    }


    /// <summary>
    /// Only modifiers with a positive duracio are timed; others start no coroutine.
    /// </summary>
    private void CheckDurabilitat(modificadors _mod)
    {
        if (_mod.duracio > 0)
        {
            StartCoroutine(ActivarModificador(_mod));
        }
    }


    /// <summary>
    /// Adds up frame time until it exceeds duracio, then restores the values; with duracio 2 at 60
    /// fps this takes about 121 frames.
    /// </summary>
    private IEnumerator ActivarModificador(modificadors _mod)
    {

        float tempsPassat = 0;
        bool calculatemps = true;
        while (calculatemps)
        {
            tempsPassat += Time.deltaTime;
            if (tempsPassat > _mod.duracio)
            {
                calculatemps = false;
                break;
            }
            else
            {
                yield return null;
            }
        }
        RestaurarValors(_mod);

    }

    private void RestaurarValors(modificadors _mod)
    {
    }

    public void CalcularCarregaMaxima()
    {
    }


    public DissolveHitController DisoldreHit()
    {
        return dissolveHit;
    }

    public AtributsController AtributController()
    {
        return atributs;
    }

    public SandClock GetFloodies()
    {
        return Floodies;
    }

    public MomentumController GetMomentum()
    {
        return momentumController;
    }

    public EnumEstatMoviment GetEstatMedieler()
    {
        return medCont.EstatMoviment();
    }

    /// <summary>
    /// The id is read from the attributes' skills data, so atributs must be assigned; Awake does
    /// not set it.
    /// </summary>
    public float GetId()
    {
        return atributs.SkillsMedieler().IdCharacter;
    }

    public MedielerController GetMedielerController()
    {
        return medCont;
    }

    public RagdollController GetRagdollController()
    {
        return ragdoll;
    }
}
