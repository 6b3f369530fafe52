/*
 * Holds Inspector settings for wheeled axles: each AxleInfo pairs left and right WheelColliders
 * with flags for driving and steering, and FixedUpdate has an empty body.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarroControl : MonoBehaviour
{
    public List<AxleInfo> axleInfos;
    public float maxMotorTorque;
    public float maxSteeringAngle;

    public void FixedUpdate()
    {
    }
}

[System.Serializable]
public class AxleInfo
{
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
    public bool motor;
    public bool steering;
}
