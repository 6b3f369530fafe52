/*
 * While the Animator's LlençarObjecte bool is set and EstilLluita is 1, this turns the object
 * toward the point where the mouse ray meets a horizontal plane through the object.
 */
using UnityEngine;


public class LookAtMouse : MonoBehaviour
{
    public float speed;
    Animator anim;


    //solució ---------------
    Quaternion targetRotationGlobal;

    void Start()
    {
        anim=gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Returns the y component of the stored quaternion, which is not an angle in degrees.
    /// </summary>
    public float GetRotacióActual()
    {
        return (targetRotationGlobal.y);
    }
    // Update is called once per frame
    void Update()
    {
        if (anim.GetBool("LlençarObjecte"))
        {

            var groundPlane = new Plane(Vector3.up, transform.position);
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float rayLength;
            if (anim.GetInteger("EstilLluita") == 1)
            {
                // This fails when the ray runs parallel to the plane or points away from it, and
                // the rotation is then left as it is.
                if (groundPlane.Raycast(ray, out rayLength))
                {
                    Quaternion targetRotation = Quaternion.LookRotation(ray.GetPoint(rayLength) - transform.position);
                    targetRotationGlobal = targetRotation;
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
                }
            }
        }
    }
}
