/*
 * Swings the catapult arm. Disparar adds an impulse torque of 1000 × força about the object's up
 * axis, using the rigidbody found in Start, so it must not run before Start.
 */
using UnityEngine;

public class MaquinaGuerraController : MonoBehaviour
{
    public float força, contaEnrera;
    bool fire;

    Rigidbody braçCatapulta;


    /// <summary>
    /// Start
    /// </summary>
    public void Start()
    {
        braçCatapulta = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Disparar projectil
    /// </summary>
    public void Disparar()
    {
        braçCatapulta.AddTorque(transform.up * 1000 * força, ForceMode.Impulse);

    }
}
