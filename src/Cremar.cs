/*
 * Lights and puts out a fire when creatures on the skeleton layer enter or leave its trigger.
 * Awake collects every particle system in its children, and StartBurning and StopBurning switch
 * them together with the TorchLight. numIn counts colliders inside while entrarCremar lists
 * creatures, so entry and exit are counted per collider but burning starts per new creature.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cremar : MonoBehaviour
{
    private int numIn;
    private List<ParticleSystem> flama;
    public TorchLight llumFoc;
    private float initialIntensity;
    private List<EsserViuController> entrarCremar = new List<EsserViuController>();

    void Awake()
    {
        flama = new List<ParticleSystem>();
        GetParticlesSystems();
    }

    // Recollim tots els sistemes de particules de la flama
    protected void GetParticlesSystems()
    {
        foreach (ParticleSystem item in GetComponentsInChildren<ParticleSystem>())
        {
            flama.Add(item);
        }
    }

    public void StartBurning()
    {
        llumFoc.StartTorching();
        foreach (ParticleSystem item in flama)
        {
            // Only stopped systems are played, so a repeated StartBurning does not restart flames
            // already running.
            if (item.isStopped)
            {
                item.Play();
            }
        }
    }

    public void StopBurning()
    {
        llumFoc.StopTorching();
        foreach (ParticleSystem item in flama)
        {
            if (item.isEmitting)
            {
                item.Stop();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 12) // el layer 12 es el layer de l'sceleton
        {
            EsserViuController esser = other.GetComponentInParent<EsserViuController>();
            // A creature with three colliders entering makes numIn 3 but lights the fire once; if
            // one of its colliders leaves, the creature drops out of entrarCremar while numIn
            // stays 2, and that collider coming back calls StartBurning again.
            numIn++;
            if (!entrarCremar.Contains(esser))
            {
                entrarCremar.Add(esser);
                StartBurning();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 12)
        {
            EsserViuController esser = other.GetComponentInParent<EsserViuController>();
            numIn--;
            if (entrarCremar.Contains(esser))
            {
                entrarCremar.Remove(esser);
            }
            // The fire goes out when the last collider leaves, whichever creature's it is.
            if (numIn == 0)
            {
                StopBurning();
            }
        }
    }
}
