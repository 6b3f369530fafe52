using UnityEngine;
 
/// <summary>
/// Right-hand IK. The weight is an int limited to 0 or 1, so the hand is either fully placed or
/// left free.
/// </summary>
[RequireComponent(typeof(Animator))]
public class IKControl : MonoBehaviour {
 
    protected Animator animator;
 
    public bool ikActive = false;
    public Transform rightHandObj = null;
    public Transform lookObj = null;
    [Range(0,1)]
    public int maDretaWeight;
 
 
    void Start () 
    {
        animator = GetComponent<Animator>();
    }
 
    //a callback for calculating IK
    void OnAnimatorIK()
    {
        if(animator) {
             
            //if the IK is active, set the position and rotation directly to the goal. 
            if(ikActive) {
                 
                // Set the look target position, if one has been assigned
                if(lookObj != null) {
                    // The head always looks at full weight, whatever maDretaWeight is.
                    animator.SetLookAtWeight(1);
                    animator.SetLookAtPosition(lookObj.position);
                }    
                 
                // Set the right hand target position and rotation, if one has been assigned
                if(rightHandObj != null) {
                    // These weights are applied every pass because the Animator resets them each
                    // frame.
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand,maDretaWeight);                    
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand,maDretaWeight);  
                    animator.SetIKPosition(AvatarIKGoal.RightHand,rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand,rightHandObj.rotation);
                }                 
            }        
             
            //if the IK is not active, set the position and rotation of the hand back to the original position
            else {          
                // Zero weights hand the pose back to the animation.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0); 
                animator.SetLookAtWeight(0);
            }
        }
    }
}
