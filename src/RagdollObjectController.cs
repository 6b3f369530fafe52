using System.Collections.Generic;
using UnityEngine;

public class RagdollObjectController : MonoBehaviour
{
    private List<Rigidbody> internalRigidBody;
    private SpawnEnemies spawn;

    void Awake()
    {
        // Rigidbodies are gathered from the SpawnEnemies component's hierarchy, so that component
        // must be on this same object.
        spawn = GetComponent<SpawnEnemies>();
        internalRigidBody = new List<Rigidbody>();
        AssignarRigidBodies();
        // Every body is made non-kinematic as soon as the object wakes up, so physics takes over
        // from the start.
        EnableRagdollObjects();
    }

    /// <summary>
    /// Funció per assignar els rigidbodies a la llista de rigidbodies.
    /// </summary>
    public void AssignarRigidBodies()
    {
        // GetComponentsInChildren includes this object's own Rigidbody as well as its children's.
        foreach (Rigidbody rb in spawn.GetComponentsInChildren<Rigidbody>())
        {
            this.internalRigidBody.Add(rb);
        }
    }

    /// <summary>
    /// Funció que activa tots els objectes del Ragdoll del tipus component rigidbody que s'han trobat com Kinematic = false.
    /// </summary>
    public void EnableRagdollObjects()
    {
        foreach (Rigidbody rb in this.internalRigidBody)
        {
            rb.isKinematic = false;
        }
    }
    /// <summary>
    /// Funció que desactiva tots els objectes del Ragdoll del tipus component rigidbody que s'han trobat com Kinematic = true.
    /// </summary>
    public void DisableRagdollObjects()
    {
        // The check covers a call made before Awake has built the list.
        if(this.internalRigidBody != null)
        {
            foreach (Rigidbody rb in this.internalRigidBody)
            {
                rb.isKinematic = true;
            }
        }
    }
}
