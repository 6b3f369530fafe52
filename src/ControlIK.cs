using UnityEngine;

/// <summary>
/// OnAnimatorIK is called only when the Animator layer has IK Pass enabled.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ControlIK : MonoBehaviour
{
    protected Animator animator;

    public bool ikActive = false;
    public Transform rightHandObj = null;
    public Transform lookObj = null;

    [Range(0f, 1f)]
    public float maDretaWeight;

    /// <summary>
    /// animator is null until Start has run, and SetIK checks for that before any IK call.
    /// </summary>
    void Start()
    { 
        animator = GetComponent<Animator>();
    }

    //a callback for calculating IK
    void OnAnimatorIK()
    {
       SetIK();
    }


    private void SetIK()
    {
        if (animator)
        {

            //if the IK is active, set the position and rotation directly to the goal. 
            if (ikActive)
            {

                // Set the look target position, if one has been assigned
                if (lookObj != null)
                {
                    // The look-at weight uses the hand weight, so the head turns only as strongly
                    // as the hand is placed.
                    animator.SetLookAtWeight(maDretaWeight);
                    animator.SetLookAtPosition(lookObj.position);
                }

                // Set the right hand target position and rotation, if one has been assigned
                if (rightHandObj != null)
                {
                    // The weights are set every IK pass because the Animator does not keep them
                    // between passes.
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, maDretaWeight);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, maDretaWeight);
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }
            } 
            else 
            {

                //if the IK is not active, set the position and rotation of the hand back to the original position
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                // With ikActive off, all weights go to zero and the animation pose is left as it
                // is.
                animator.SetLookAtWeight(0);
            }
        }
    }
}
