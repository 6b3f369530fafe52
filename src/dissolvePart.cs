/*
 * Drives the _Cutoff value of this object's dissolve materials. Each coroutine moves a target
 * value, amountToAdd, by a step from CalculaPercentatge once per frame, and CanviarNivellPell
 * eases the shown level, NivellDissolve, toward it. ActivarDissolve runs the dissolve down, waits
 * 0.2 s and then restores the skin. AmagarSkin and RestaurarSkin each run in one direction only
 * and stop each other first. When a restore ends, the parent DissolveHitController hides its
 * floodies hit skin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class dissolvePart: MonoBehaviour
{

    protected float speedDissolve = 10.0f;
    protected float dissolveQuantitat = 2.0f;

    public float maxDissolve = 100f, minDissolve = 0.001f;

    public float VelocitatDissolve
    {
        set
        {
            speedDissolve = value;
        }
        get
        {
            return speedDissolve;
        }
    }

    public float QuantitatDissolve
    {
        set
        {
            dissolveQuantitat = value;
        }
        get
        {
            return dissolveQuantitat;
        }
    }

    /// <summary>
    /// maxDissolveLevel is not assigned here, so it enters CalculaPercentatge as 0.
    /// </summary>
    private float fullDissolveLevel, maxDissolveLevel;
    private float NivellDissolve, amountToAdd;

    private SkinnedMeshRenderer[] totsMaterials;
    List<Material> dissolveSkin = new List<Material>();

    // Reference
    private DissolveHitController dhc;
    private Coroutine coroutineActivarDissolve, coroutineDesactivarDissolve, coroutineRestauraSkin, amagarSkin, restaurarSkin;

    private void Awake()
    {
        // Only renderers on this same object are used, not children. Each .material access gives a
        // renderer its own material instance, so the changes affect this object only.
        totsMaterials = GetComponents<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer subRenderer in totsMaterials)
        {
            if (subRenderer.material.name.Contains("Dissolve"))
            {
                dissolveSkin.Add(subRenderer.material);
            }
        }

        // With the defaults 100 and 0.001 the full level is 99.999, and both the target and the
        // shown level start at 100.
        fullDissolveLevel = maxDissolve - minDissolve;
        amountToAdd = maxDissolve;
        NivellDissolve = maxDissolve;

        dhc = GetComponentInParent<DissolveHitController>();


    }

    protected void SetParameters()
    {
        amountToAdd = maxDissolve;
        NivellDissolve = maxDissolve;
    }

    /// <summary>
    /// Stops any running dissolve or restore and resets the shown level to the maximum before
    /// starting again. amountToAdd is not reset, so a repeat starts from wherever the target stood.
    /// </summary>
    public void ActivarDissolve()
    {
        if (coroutineActivarDissolve != null)
        {
            StopCoroutine(coroutineActivarDissolve);
        }
        if (coroutineDesactivarDissolve != null)
        {
            StopCoroutine(coroutineDesactivarDissolve);
        }
        if (coroutineRestauraSkin != null)
        {
            StopCoroutine(coroutineRestauraSkin);
        }
        NivellDissolve = maxDissolve;
        // Coroutines cannot start on an inactive object, so an inactive part only has its level
        // reset.
        if (this.gameObject.activeSelf)
        {
            coroutineActivarDissolve = StartCoroutine(Dissoldre());
        }
    }

    private IEnumerator Dissoldre()
    {

        while (amountToAdd > minDissolve)
        {
            // With the defaults the step is about -2 per frame, so falling from 100 to below 0.001
            // takes about 50 frames.
            amountToAdd += CalculaPercentatge(dissolveQuantitat);
            CanviarNivellPell(amountToAdd);
            yield return null;
        }
        coroutineDesactivarDissolve = StartCoroutine(SeeingFloodies());
    }

    public void AmagarSkin()
    {
        NivellDissolve = maxDissolve;
        if (amagarSkin != null)
        {
            StopCoroutine(amagarSkin);
        }
        if (restaurarSkin != null)
        {
            StopCoroutine(restaurarSkin);
        }
        amagarSkin = StartCoroutine(HideSkin());
    }

    public void RestaurarSkin()
    {
        NivellDissolve = minDissolve;
        if (restaurarSkin != null)
        {
            StopCoroutine(restaurarSkin);
        }
        if (amagarSkin != null)
        {
            StopCoroutine(amagarSkin);
        }
        restaurarSkin = StartCoroutine(RestauraSkin());
    }

    private IEnumerator HideSkin()
    {
        while (amountToAdd > minDissolve)
        {
            amountToAdd += CalculaPercentatge(dissolveQuantitat);
            CanviarNivellPell(amountToAdd);
            yield return null;
        }
        if (amountToAdd < minDissolve)
        {
            amountToAdd = minDissolve;
        }
    }

    private IEnumerator RestauraSkin()
    {
        // The step is subtracted here, so it must be negative for the level to rise and the loop
        // to end; the loop also waits for the eased level to come back.
        while (amountToAdd < fullDissolveLevel || NivellDissolve < fullDissolveLevel)
        {
            amountToAdd -= CalculaPercentatge(dissolveQuantitat);
            CanviarNivellPell(amountToAdd);
            yield return null;
        }

        dhc.HideFloodiesHitSkin();

        // Clamps the overshoot so a later dissolve starts from the full level.
        if (amountToAdd > fullDissolveLevel)
        {
            amountToAdd = fullDissolveLevel;
        }
    }

    public void AnularEfecteSkin()
    {
        dhc.HideFloodiesHitSkin();
        // Whole at once: the ease starts at the full level.
        NivellDissolve = fullDissolveLevel;
        CanviarNivellPell(fullDissolveLevel);
    }

    private IEnumerator SeeingFloodies()
    {
        yield return new WaitForSeconds(.2f);

        if (coroutineRestauraSkin != null)
        {
            StopCoroutine(coroutineRestauraSkin);
        }

        coroutineRestauraSkin = StartCoroutine(RestauraSkin());
    }

    private void CanviarNivellPell(float sandFinal = 1.0f)
    {
        // Eases from NivellDissolve toward the target by deltaTime * speedDissolve, and keeps the
        // result as the next start; at 60 fps and speed 10 the factor is about 0.17.
        NivellDissolve = Mathf.Lerp(NivellDissolve, sandFinal, Time.deltaTime * speedDissolve);
        ChangeSkinLevel(NivellDissolve);
    }

    private float CalculaPercentatge(float quantitatSand)
    {
        // Computes full * (1 - q / max) - (full - maxLevel). With full 99.999, q 2, max 100 and
        // maxLevel 0, this is about 98.0 - 99.999, or about -2.
        return fullDissolveLevel * (1.0f - (quantitatSand / maxDissolve)) - (Mathf.Abs(fullDissolveLevel) - Mathf.Abs(maxDissolveLevel));
    }

    public void ChangeSkinLevel(float value)
    {
        for (int Pos = 0; Pos < dissolveSkin.Count; Pos++)
        {
            // Sets the same cutoff on every dissolve material found in Awake.
            dissolveSkin[Pos].SetFloat("_Cutoff", value);
        }
    }
}
