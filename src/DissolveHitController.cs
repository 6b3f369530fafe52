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
        floodiesHitSkin.SetActive(true);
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
        floodiesHitSkin.SetActive(false);
    }

    /// <summary>
    /// Only ever turned off (SandClock, on a hit) and nothing turns it on, so the parts keep their
    /// own dissolve speed.
    /// </summary>
    public void SetActiveFloodiesSlowDown(bool activar)
    {
    }

    /// <summary>
    /// Time runs at floodiesTimeScale / mediepolysTimeScale of the player's CamEffectsFloodiesView
    /// (1 / 15); the physics step scales with it, so physics still steps as often per real second.
    /// </summary>
    public void SlowDownTime()
    {
        CamEffectsFloodiesView cam = GetComponent<MedielerController>().camEffect;
        float escala = cam.floodiesTimeScale / cam.mediepolysTimeScale;
        Time.timeScale = escala;
        Time.fixedDeltaTime = defaultFixedDeltaTime * escala;
    }

    public void SpeedUpTime()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = defaultFixedDeltaTime;
    }
}
