/*
 * Each LateUpdate this moves the object smoothly toward a target plus a fixed offset, and can also
 * copy the target's rotation or face it.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
    public Transform target;

    [Range(0f, 5f)]
    public float smoothRotation = 0.3f;
    [Range(0f, 1f)]
    public float smoothPosition = 1f;
    public bool setOffset = true;
    public bool look = true;
    Quaternion originalRotation;

    protected Vector3 offset;

    public bool weaponAim = false;

    private void Awake () {

        if (setOffset) {
            // This reads target in Awake, so target must already be assigned or the line throws.
            offset = transform.position - target.position;
        } else {
            offset = Vector3.zero;
        }
        
        if (weaponAim == false)
        {
            originalRotation = transform.rotation;
        }
    }

    private void LateUpdate () {
        if (transform != null && target != null) 
        {
            // t is deltaTime divided by smoothPosition. With a value of 1 at 60 fps, a sixtieth of
            // the gap closes each frame; a value of 0 gives an infinite t, which Lerp clamps to 1,
            // so the object snaps.
            transform.position = Vector3.Lerp (transform.position, target.position + offset, Time.deltaTime / smoothPosition);
            if(weaponAim)
            {
                transform.rotation = Quaternion.Lerp (transform.rotation, target.rotation, Time.deltaTime / smoothRotation);
            }

            // LookAt runs after the rotation lerp, so when look is on it replaces that rotation.
            if (look) {
                transform.LookAt (target);
            }
        }
    }
}
