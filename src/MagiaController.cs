using UnityEngine;

/// <summary>
/// Magic in the hands: lights the hands' effects, casts magic attacks (animation events) while
/// they are lit, and puts them out when tired or back to fists.
/// </summary>
public class MagiaController : MonoBehaviour
{
    public ParticleSystem[] magiesMans = new ParticleSystem[0];
    public ParticleSystem[] efectesAtac = new ParticleSystem[0];

    /// <summary>
    /// Magic attacks cast since the hands were lit; the next plain attack goes back to fists.
    /// </summary>
    public int atacMagic;

    private bool magiaActiva;

    public void ActivarMagiesMans(bool activar)
    {
        magiaActiva = activar;
        foreach (ParticleSystem item in magiesMans)
        {
            if (activar)
            {
                item.Play();
            }
            else
            {
                item.Stop();
            }
        }
        if (!activar)
        {
            atacMagic = 0;
        }
    }

    public void EfectuarAtacMagic()
    {
        if (!magiaActiva)
        {
            return;
        }
        atacMagic++;
        foreach (ParticleSystem item in efectesAtac)
        {
            item.Play();
        }
    }

    public void StopMagia()
    {
        ActivarMagiesMans(false);
        foreach (ParticleSystem item in efectesAtac)
        {
            item.Stop();
        }
    }
}
