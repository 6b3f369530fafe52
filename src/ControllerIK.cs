using UnityEngine;

/// <summary>
/// Plants both feet on the ground below them. The raycasts run in Update, and their results are
/// applied in OnAnimatorIK.
/// </summary>
public class ControllerIK : MonoBehaviour {

    public Animator anim;

    /// These are the Transforms left empty to store the IK Goal objects for legs
    Transform leftIKTarget;
    Transform rightIKTarget;
    Transform hintLeft;
    Transform hintRight;

    /// These are the Vectors declared to store the position values for the respective bones
    Vector3 leftFootPosition;
    Vector3 rightFootPosition;

    /// These are the Quaternions decalared to store the rotation values for the Goals
    Quaternion leftFootRotation;
    Quaternion rightFootRotation;

    /// These are the weights for position, rotation and look, which will dynamically change their values, making the IK mobile
    float leftFootWeight;
    float rightFootWeight;

    /// Optional weights to manipulate custom clamping, based on user desire
    public float ikweight= 1.0f;
    public float lookIkWeight = 1.0f;
    public float bodyWeight = 0.7f;
    public float headWeight = 0.9f;
    public float clampWeight = 1.0f;


    /// There declared Bones are to assign specific bones in the skeleton and get the IK Goals for that bone
    public Transform leftFoot;
    public Transform rightFoot;
   
    /// <summary>
    /// This variable stores the user Input to adjust the position values of the Goals
    /// </summary>
    [Header ("Adjustment Properties for IK")]
    public float Offset;
    public Transform LookPosition;
    void Start ()
    {
        // These bone lookups overwrite anything assigned to leftFoot and rightFoot in the
        // inspector. They require a humanoid rig.
        leftFoot = anim.GetBoneTransform(HumanBodyBones.LeftFoot);
        rightFoot = anim.GetBoneTransform(HumanBodyBones.RightFoot);

        /// Initialization of goal rotations using intrinsic functions
        leftFootRotation = leftFoot.rotation;
        rightFootRotation = rightFoot.rotation;
    }


	// Update is called once per frame
	void Update () {
		RaycastLeftFoot();
		RaycastRightFoot();
	}

    /// These raycast give normal and hit info of the collider to detect the ground for proper placement on uneven terrains
    void RaycastLeftFoot()
    {
      
        RaycastHit hit;
        // The cast runs 1 unit straight down from the foot bone. On a miss, the last hit position
        // and rotation are kept.
        if (Physics.Raycast(leftFoot.TransformPoint(Vector3.zero), -Vector3.up, out hit, 1f) )
        {
            leftFootPosition = hit.point;
            // The character's rotation is tilted so that its up axis matches the ground normal.
            leftFootRotation = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
        }
    }

   void RaycastRightFoot()
    {
        
        RaycastHit hit;
        if (Physics.Raycast(rightFoot.TransformPoint(Vector3.zero), -Vector3.up, out hit, 1f) )
        {
            rightFootPosition = hit.point;
            rightFootRotation = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
        }
    }

    private void OnAnimatorIK()
    {
        /// Get the IKWeight from the Animator Parameters responsible for it (here, "peuEsq" and "peuDret") 
         leftFootWeight = anim.GetFloat("peuEsq");
         rightFootWeight = anim.GetFloat("peuDret");

        /// Weights for position and Rotation happens to be same
        anim.SetIKPositionWeight(AvatarIKGoal.LeftFoot, leftFootWeight);
        anim.SetIKPositionWeight(AvatarIKGoal.RightFoot, rightFootWeight);

        // Offset lifts the goal off the hit point by the ankle height.
        anim.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootPosition + new Vector3(0, Offset,0));
        anim.SetIKPosition(AvatarIKGoal.RightFoot,rightFootPosition + new Vector3(0, Offset,0));

        anim.SetIKRotationWeight(AvatarIKGoal.LeftFoot, leftFootWeight);
        anim.SetIKRotationWeight(AvatarIKGoal.RightFoot, rightFootWeight);
        anim.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootRotation );
        anim.SetIKRotation(AvatarIKGoal.RightFoot, rightFootRotation );


    }
}
