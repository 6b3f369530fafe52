using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reparents the blood particle system onto the Rigidbody it hits so the spatter follows moving
/// bodies.
/// </summary>
public class EsquitxarSang : MonoBehaviour
{
    private ParticleSystem particulesSang;
    public List<ParticleCollisionEvent> collisionEvents;

    private void Awake()
    {
        // Reused buffer; GetCollisionEvents fills it and returns how many entries are valid.
        collisionEvents = new List<ParticleCollisionEvent>();
        particulesSang = GetComponent<ParticleSystem>();
    }

    private void OnParticleCollision(GameObject other)
    {
        int numCollisionEvents = particulesSang.GetCollisionEvents(other, collisionEvents);
        Rigidbody rb = other.GetComponent<Rigidbody>();
        for (int i = 0; i < numCollisionEvents; i++)
        {
            // Hits on objects without a Rigidbody leave the spatter where it is.
            if (rb)
            {
                transform.SetParent(rb.transform);
            }
        }


    }

}
