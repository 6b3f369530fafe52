/*
 * Makes a UI object spin and trail behind followTarget; InitTarget snaps it onto the target and
 * plays its child particle effect.
 */
using UnityEngine;

public class SkillsUIObjects : MonoBehaviour
{
    public Transform followTarget;
    public float speed = 1f;
    public float followSpeed = 10f;
    Vector3 rotate = Vector3.zero;
    ParticleSystem psLevelUp;


    void Awake()
    {
        psLevelUp = GetComponentInChildren<ParticleSystem>();
    }

    public void InitTarget()
    {
        transform.position = followTarget.position;
        psLevelUp.Play();
    }
    void Update()
    {
        // Adds speed degrees of yaw each frame, so the spin rate follows the frame rate; the
        // follow below closes followSpeed times deltaTime of the gap, for example 10 × 0.016 = 16%
        // per frame.
        rotate = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + speed,transform.eulerAngles.z);
        this.transform.eulerAngles = rotate;


        // Update position object lerp to follow the target!
        transform.position = Vector3.Lerp(transform.position, followTarget.position, followSpeed * Time.deltaTime);
    }

}
