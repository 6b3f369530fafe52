/*
 * Drives one foot IK goal of a humanoid Animator. Start picks the right or left foot bone by dret.
 * While IK is on, FixedUpdate casts a ray one unit down from that bone and stores the hit point
 * and a rotation aligned to the surface. OnAnimatorIK writes the goal only when a handler
 * Transform is set, and then uses the handler's pose, raised by peuOffsetY, at peuWeight. Until
 * InicialitzarIk is called, the goal is the enum default, LeftFoot.
 */
using UnityEngine;

public class ControlPeusIK : MonoBehaviour
{
    public Animator medielerAnimator;
    string nomIk;
    bool controlarIkAutomatic;
    Transform ikObjHandler;
    Transform lookObj;
    private bool ikActive = true;
    public bool dret;

    Vector3 peuPosFinal;
    Quaternion peuRotFinal;
    Transform peuJugador;
    AvatarIKGoal ikJugador;
    float peuOffsetY;







    /// <summary>
    /// This stays 0 until SetIKWeight is called, and a weight of 0 leaves the animated pose as it
    /// is.
    /// </summary>
    float peuWeight;


    public void InicialitzarIk(string nom, AvatarIKGoal ikSelected, bool activar)
    {
        nomIk = nom;
        ikJugador = ikSelected;
        ikActive = activar;
    }

    public string GetNomIkJugador()
    {
        return nomIk;
    }

    public void OffsetPeu(float offset)
    {
        peuOffsetY= offset;
    }

    /// <summary>
    /// Start overwrites this with the bone chosen by dret, so a call made before Start does not
    /// last.
    /// </summary>
    public void AssignarPeuJugador(Transform peu)
    {
        peuJugador = peu;
    }

    public void PosicioPeu(Vector3 pos)
    {
        peuPosFinal = pos;
    }

    public void RotacioPeu(Quaternion rot)
    {
        peuRotFinal = rot;
    }

    public void SetIKActive(bool active)
    {
        ikActive = active;
    }

    public void SetIKWeight(float externalWeight)
    {
        peuWeight = externalWeight;
    }

    public void SetIKObject(Transform aimObject)
    {
        ikObjHandler = aimObject;
    }

    public void ControlarIkAutomatic(bool automatic)
    {
        controlarIkAutomatic = automatic;
    }
    
    void Start()
    {
        // GetBoneTransform returns null on a non-humanoid rig, and the raycast in FixedUpdate
        // would then throw.
        if(dret){
            peuJugador = medielerAnimator.GetBoneTransform(HumanBodyBones.RightFoot);
        }
        else{
            peuJugador = medielerAnimator.GetBoneTransform(HumanBodyBones.LeftFoot);
        }

    }

    void FixedUpdate()
    {
        RaycastHit hit;
        if(ikActive)
            {
                if(Physics.Raycast(peuJugador.TransformPoint(Vector3.zero), -Vector3.up, out hit, 1f) )
                {
                    peuPosFinal = hit.point;
                    // This tilts the object's own rotation so that its up axis matches the surface
                    // normal. When the normal equals transform.up, the rotation is left unchanged.
                    peuRotFinal = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
                }
            }
    }
    /// <summary>
    /// Unity calls this only on scripts on the Animator's own GameObject, and only when the layer
    /// has IK Pass enabled.
    /// </summary>
    void OnAnimatorIK()
    {
        // Only an assigned handler replaces the raycast target.
        if (ikObjHandler != null)
        {
            peuPosFinal = ikObjHandler.position;
            peuRotFinal = ikObjHandler.rotation;
        }

        if (medielerAnimator)
        {

            //if the IK is active, set the position and rotation directly to the goal. 
            if (ikActive)
            {

                // Set the look target weight, if one has been assigned
                if (lookObj != null)
                {
                    medielerAnimator.SetLookAtWeight(peuWeight);
                }

                // Set the foot target position and rotation, if one has been assigned
                if (ikObjHandler != null)
                {
                    // For example, a handler at y 0.2 with peuOffsetY 0.05 puts the goal at y
                    // 0.25.
                    medielerAnimator.SetIKPosition(ikJugador, peuPosFinal + new Vector3(0, peuOffsetY, 0));
                    medielerAnimator.SetIKPositionWeight(ikJugador, peuWeight);
                    medielerAnimator.SetIKRotation(ikJugador, peuRotFinal);
                    medielerAnimator.SetIKRotationWeight(ikJugador, peuWeight);
                }
            } 
            else 
            {

                //if the IK is not active, set the position and rotation of the foot back to the original position
                medielerAnimator.SetIKPositionWeight(ikJugador, 0);
                medielerAnimator.SetIKRotationWeight(ikJugador, 0);
                medielerAnimator.SetLookAtWeight(0);
            }
        }
    }
}
