using UnityEngine;

/// <summary>
/// Drives the dissolve of the creature's skin parts (dissolvePart) when it is hit, shows the floodies
/// layer under the skin meanwhile, and slows time down for the floodies view.
/// </summary>
public class DissolveHitController : MonoBehaviour
{
    /// <summary>
    /// Layer with the floodies inside the body, seen while the skin is dissolved.
    /// </summary>
    public GameObject floodiesHitSkin;
    /// <summary>
    /// Time scale in the floodies view: floodiesTimeScale / mediepolysTimeScale of
    /// CamEffectsFloodiesView (1 / 15).
    /// </summary>
    public float escalaTempsFloodies = 1f / 15f;
    /// <summary>
    /// Dissolve speeds of the parts: the normal one (dissolvePart's own) and the slowed-down one.
    /// </summary>
    public float velocitatDissolve = 10f, velocitatDissolveLenta = 2f;

    private dissolvePart[] parts;
    private float defaultFixedDeltaTime;

    private void Awake()
    {
        parts = GetComponentsInChildren<dissolvePart>();
        defaultFixedDeltaTime = Time.fixedDeltaTime;
    }

    /// <summary>
    /// Every part dissolves its skin and brings it back; the floodies layer shows until then.
    /// </summary>
    public void DissolveEffect()
    {
        if (floodiesHitSkin != null)
        {
            floodiesHitSkin.SetActive(true);
        }
        foreach (dissolvePart part in parts)
        {
            part.ActivarDissolve();
        }
    }

    /// <summary>
    /// Puts every skin part back whole at once (no floodies left).
    /// </summary>
    public void AnularDisolucio()
    {
        foreach (dissolvePart part in parts)
        {
            part.AnularEfecteSkin();
        }
    }

    /// <summary>
    /// Hides the floodies layer once the skin is back.
    /// </summary>
    public void HideFloodiesHitSkin()
    {
        if (floodiesHitSkin != null)
        {
            floodiesHitSkin.SetActive(false);
        }
    }

    /// <summary>
    /// The parts dissolve at the slow speed while active, at the normal one otherwise.
    /// </summary>
    public void SetActiveFloodiesSlowDown(bool activar)
    {
        foreach (dissolvePart part in parts)
        {
            part.VelocitatDissolve = activar ? velocitatDissolveLenta : velocitatDissolve;
        }
    }

    /// <summary>
    /// The physics step scales with time, so physics still steps as often per real second.
    /// </summary>
    public void SlowDownTime()
    {
        Time.timeScale = escalaTempsFloodies;
        Time.fixedDeltaTime = defaultFixedDeltaTime * escalaTempsFloodies;
    }

    public void SpeedUpTime()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = defaultFixedDeltaTime;
    }
}
