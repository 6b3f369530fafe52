/*
 * Throws a weapon at aimTarget. Awake sets the rigidbody's mass to the item's weight and caps its
 * angular speed. It also leaves the rigidbody kinematic unless ActivarPhysics is set. Llençar
 * detaches the weapon, resets its motion, faces it toward the target and adds impulse force and
 * spin. aimTarget is cleared afterwards, so each throw needs a new target assigned.
 */
using UnityEngine;

public class ThrowWeapon : MonoBehaviour
{
    Rigidbody armaRb;
    AtMaterialItems atrItem;
    Vector3 dirLlançament;
	public Transform aimTarget;

    EquiparArma arma;
    float velRotacio;
    public float maxAngularVelocity;

	/// <summary>
	/// Set Kinematic the rigidbody and declare asap the item to throw
	/// </summary>
    public bool ActivarPhysics = false;

	private void Awake()
	{
        atrItem = GetComponent<AtMaterialItems>();
        arma = GetComponent<EquiparArma>();

        armaRb = GetComponent<Rigidbody>();
        armaRb.isKinematic = !ActivarPhysics;

        armaRb.mass = atrItem.pes;

        armaRb.maxAngularVelocity = maxAngularVelocity;

    }

    /// <summary>
    /// llançar
    /// </summary>
    /// <param name="força">pes del esser viu  o força a efectuar</param>
    internal void Llençar(float força)
	{
        // The throw impulse is (força − weight) × 1.5, clamped to [30, 100]. Força 80 with weight
        // 20 gives 90, and força 30 with weight 20 gives 15, raised to 30.
        float forcaCompartida = (força - atrItem.pes) * 1.5f;
        if (forcaCompartida > 100)
            forcaCompartida = 100;
        if (forcaCompartida < 30)
            forcaCompartida = 30;

        arma.Llençant = true;

        transform.SetParent(null);

       
        // Motion is cleared before physics is turned on, so leftover velocity does not add to the
        // throw.
        armaRb.velocity = Vector3.zero;
        armaRb.angularVelocity = Vector3.zero;
        armaRb.isKinematic = false;
        dirLlançament = aimTarget.position - transform.position;
        transform.LookAt(aimTarget);
        var rot = Quaternion.LookRotation(dirLlançament, aimTarget.up);
        transform.rotation = rot;
        aimTarget = null;
		
        // The direction is not normalised, so the impulse grows with the distance to the target.
        armaRb.AddForce(dirLlançament * forcaCompartida, ForceMode.Impulse);
        // The spin is unclamped, (força − weight) × 2 about the weapon's right axis. For example,
        // 80 − 20 gives 120, and it turns negative when the weight exceeds força.
        armaRb.AddTorque(transform.right * ((força - atrItem.pes) * 2), ForceMode.Impulse);
		
    }

    public AtMaterialItems GetAtributsArma()
	{
        return atrItem;
	}

}
