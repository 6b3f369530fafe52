/*
 * Switches a post-processing and fog look on and off through a camera Volume. Awake pulls the
 * depth of field, vignette and chromatic aberration overrides from the profile, turns on
 * exponential-squared fog at its thinner density and fixes the focus settings.
 * TurnOnFloodiesViewEffect and TurnOffFloodiesViewEffect write the vignette and chromatic values
 * at once, then start coroutines that step those values and the fog density once per frame. Each
 * kind of ramp keeps its handle in a field, so a new call stops the running one of that kind
 * before starting another.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;



public class CamEffectsFloodiesView : MonoBehaviour
{
    DepthOfField depthOfField;
    Vignette vignette;
    ChromaticAberration chromatic;
    public MedielerController medCon;

    public Volume volume;


    private Coroutine lerpCorutina;
    private Coroutine mediepolysCorutina;
    private Coroutine slowCorutina;
    private Coroutine floodView;
    private Coroutine mediView;
    private Coroutine fogEffect;



    public float maxVignetteIntensity = 0.55f;
    public float postParamSteps = 0.075f;
    /// <summary>
    /// These hold fog densities, not distances: the "max" value 0.002 is the thinner fog and the
    /// "min" value 0.01 the thicker.
    /// </summary>
    private float maxFogDistance = 0.002f;
    private float minFogDistance = 0.01f;
    public float fogStep = 0.00075f;
    public float currentFogDistance;

    [Range(0f, 1f)]
    public float h = 0.717f;
    [Range(0f, 1f)]
    private float s = 0.269f;
    [Range(0f, 1f)]
    private float v = 0.766f;

    public float floodiesTimeScale = 1f;
    public float mediepolysTimeScale = 15f;
    public float timeSpeed = 50f;
    private float defaultFixedDeltaTime;

    private bool posicioAtac;



    private void Awake()
    {
        // TryGet leaves a field null when the profile lacks that override, so the profile must
        // hold all three or the lines below throw.
        volume.profile.TryGet<DepthOfField>(out depthOfField);
        volume.profile.TryGet<Vignette>(out vignette);
        volume.profile.TryGet<ChromaticAberration>(out chromatic);

        currentFogDistance = maxFogDistance;
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.ExponentialSquared;
        RenderSettings.fogDensity = maxFogDistance;
        depthOfField.focusDistance.value = 34f;
        depthOfField.aperture.value = 9;

        defaultFixedDeltaTime = Time.fixedDeltaTime;
    }




    /// <summary>
    /// A negative direccio thickens the fog and any other value thins it three times faster. From
    /// 0.002 in steps of 0.00075 it takes eleven frames to reach 0.01025, which the clamp sets to
    /// 0.01. Going down from 0.01 in steps of 0.00225 takes four frames to reach 0.001, which is
    /// clamped back to 0.002.
    /// </summary>
    IEnumerator ModificarBoira(int direccio)
    {
        if (direccio < 0)
        {
            while (currentFogDistance < minFogDistance)
            {
                currentFogDistance += fogStep;
                RenderSettings.fogDensity = currentFogDistance;
                yield return null;
            }
            RenderSettings.fogDensity = currentFogDistance = minFogDistance;
        }
        else
        {
            while (currentFogDistance > maxFogDistance)
            {
                currentFogDistance -= fogStep * 3;
                RenderSettings.fogDensity = currentFogDistance;
                yield return null;
            }
            RenderSettings.fogDensity = currentFogDistance = maxFogDistance;
        }
    }

    
    IEnumerator FloodiesEfectes()
    {
        while (vignette.intensity.value < maxVignetteIntensity)
        {
            vignette.intensity.value += postParamSteps;
            // Chromatic aberration rises at half the vignette rate, yet the lines after the loop
            // set both to maxVignetteIntensity.
            chromatic.intensity.value += postParamSteps / 2;
            yield return null;
        }
        vignette.intensity.value = maxVignetteIntensity;
        chromatic.intensity.value = maxVignetteIntensity;
    }




    

    IEnumerator MediEfectes()
    {
        while (vignette.intensity.value > 0)
        {
            vignette.intensity.value -= postParamSteps * 2;
            chromatic.intensity.value -= postParamSteps;
            yield return null;
        }
        vignette.intensity.value = 0;
        chromatic.intensity.value = 0;
    }

    public void TurnOnFloodiesViewEffect()
    {
        vignette.intensity.value = maxVignetteIntensity;
        chromatic.intensity.value = maxVignetteIntensity;
        if(floodView != null)
        {
            StopCoroutine(floodView);
        }
        floodView = StartCoroutine(FloodiesEfectes());
        // Stopping the running fog ramp keeps two coroutines from pushing the density in opposite
        // directions.
        if(fogEffect != null)
        {
            StopCoroutine(fogEffect);
        }
        fogEffect = StartCoroutine(ModificarBoira(-1));
    }

    public void TurnOffFloodiesViewEffect()
    {
        vignette.intensity.value = 0;
        chromatic.intensity.value = 0;
        if(mediView != null)
        {
            StopCoroutine(mediView);
        }
        mediView = StartCoroutine(MediEfectes());
        if(fogEffect != null)
        {
            StopCoroutine(fogEffect);
        }
        fogEffect = StartCoroutine(ModificarBoira(1));
    }

   
}
