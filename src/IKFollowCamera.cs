/*
 * While AtivarOrientacio is on, LateUpdate sets the z component of this object's rotation
 * quaternion to -0.3.
 */
using System;
using UnityEngine;

public class IKFollowCamera : MonoBehaviour
{
    private Quaternion rotateFoot;
    public Transform medielerPos;
    public bool AtivarOrientacio = false;
    float timer = 0;



    void LateUpdate()
    {


        timer = timer + Time.deltaTime;
        Convert.ToInt32(timer % 60);

        if (AtivarOrientacio)
        {
            OrientarCama();
        }
    }
    public void OrientarCama()
    {
        // These are raw quaternion components, not Euler angles, and Lerp with t equal to 1
        // returns this quaternion normalized.
        rotateFoot = new Quaternion(transform.rotation.x, transform.rotation.y, -0.3f, transform.rotation.w);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotateFoot, 1);
    }
}
