using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger on the medieler that keeps the floodies essence crystals (Sorra) in reach and collects
/// them into its sand clock.
/// </summary>
public class PickUpFloodEsence : MonoBehaviour
{
    private List<Sorra> cristallsAbast = new List<Sorra>();
    private EsserViuController evc;

    private void Awake()
    {
        evc = GetComponentInParent<EsserViuController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        Sorra cristall = other.GetComponentInParent<Sorra>();
        if (cristall != null && !cristallsAbast.Contains(cristall))
        {
            cristallsAbast.Add(cristall);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        cristallsAbast.Remove(other.GetComponentInParent<Sorra>());
    }

    /// <summary>
    /// Adds the vida of every crystal in reach to the floodies and removes the crystal. Crystals
    /// already gone (taken on contact by Sorra) are skipped.
    /// </summary>
    public void RecollirCristall()
    {
        foreach (Sorra cristall in cristallsAbast)
        {
            if (cristall != null)
            {
                evc.GetFloodies().SumaFloodies(cristall.vida);
                Destroy(cristall.gameObject);
            }
        }
        cristallsAbast.Clear();
    }
}
