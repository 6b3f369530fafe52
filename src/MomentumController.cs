using UnityEngine;

/// <summary>
/// Tells whether the creature's momentum is being controlled; while it is, the medieler neither
/// turns toward the input nor blends its movement.
/// </summary>
public class MomentumController : MonoBehaviour
{
    public bool controlantMomentum;

    public bool IsControllingMomentum()
    {
        return controlantMomentum;
    }
}
