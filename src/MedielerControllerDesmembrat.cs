using System.Collections;
using UnityEngine;

/// <summary>
/// Severed piece of a medieler ("DESMEMBRAT"): it reads no input and does not move by itself, falls as
/// a ragdoll and is removed after a few seconds, as MedielerEnemicController does with its severed
/// pieces.
/// </summary>
public class MedielerControllerDesmembrat : MedielerController
{
    public float tempsEliminar = 5f;

    public MedielerControllerDesmembrat()
    {
        // Set before any Awake reads it: EsserViuController and RagdollController skip the load,
        // the weapon drop and the sound of a severed piece.
        esUnMembreTallat = true;
    }

    /// <summary>
    /// Hides MedielerController.Awake, which needs a whole medieler (fighting style, attributes).
    /// </summary>
    private void Awake()
    {
    }

    private void Start()
    {
        StartCoroutine(EliminarMembre());
    }

    /// <summary>
    /// Hides MedielerController.Update: no input, no game options.
    /// </summary>
    private void Update()
    {
    }

    private IEnumerator EliminarMembre()
    {
        yield return new WaitForSeconds(tempsEliminar);
        Destroy(gameObject);
    }
}
