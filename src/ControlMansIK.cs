using UnityEngine;

/// <summary>
/// IK for one hand. The target comes from an assigned object, or from a ground raycast whose result
/// is overwritten in the IK pass.
/// </summary>
public class ControlMansIK : MonoBehaviour
{
    protected Animator animator;
    string nomIk;
    bool controlarIkAutomatic;
    Transform ikObjHandler;
    Transform lookObj;
    private bool ikActive = true;
    public bool dret;

    Vector3 maPosFinal;
    Quaternion maRotFinal;
    Transform maJugador;
    AvatarIKGoal ikJugador;
    float maOffsetY;


    float maWeight;


    /// <summary>
    /// Must be called before the first IK pass. nomIk names the Animator float that is read when
    /// automatic control is on.
    /// </summary>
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

    public void OffsetMa(float offset)
    {
        maOffsetY= offset;
    }

    public void AssignarMaJugador(Transform ma)
    {
        maJugador = ma;
    }

    public void PosicioMa(Vector3 pos)
    {
        maPosFinal = pos;
    }

    public void RotacioMa(Quaternion rot)
    {
        maRotFinal = rot;
    }

    public void SetIKActive(bool active)
    {
        ikActive = active;
    }

    public void SetIKWeight(float externalWeight)
    {
        maWeight = externalWeight;
    }

    public void SetIKObject(Transform aimObject)
    {
        ikObjHandler = aimObject;
    }

    public void ControlarIkAutomatic(bool automatic)
    {
        controlarIkAutomatic = automatic;
    }
    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();

        if(dret){
            // Which hand bone is used depends on dret. This replaces any hand set earlier through
            // AssignarMaJugador.
            maJugador = animator.GetBoneTransform(HumanBodyBones.RightHand);
        }
        else{
            maJugador = animator.GetBoneTransform(HumanBodyBones.LeftHand);
        }
        
    }


    void FixedUpdate()
    {
        RaycastHit hit;
        if(ikActive)
            {
                // Raycasting from maJugador needs Start to have run first, because maJugador is
                // null before then.
                if(Physics.Raycast(maJugador.TransformPoint(Vector3.zero), -Vector3.up, out hit, 1f) )
                {
                    maPosFinal = hit.point;
                    maRotFinal = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;
                }
            }
    }
    void OnAnimatorIK()
    {

        if (controlarIkAutomatic)
        {
            // In automatic mode the weight comes from the animation and the target from the ground
            // raycast. Otherwise the value from SetIKWeight and the target of ikObjHandler are used.
            maWeight = animator.GetFloat(nomIk);
        }
        else if (ikObjHandler != null)
        {
            
            maPosFinal = ikObjHandler.position;
            maRotFinal = ikObjHandler.rotation;
        }
        
        if (animator)
        {

            //if the IK is active, set the position and rotation directly to the goal. 
            if (ikActive)
            {

                // Set the look target weight, if one has been assigned
                if (lookObj != null)
                {
                    animator.SetLookAtWeight(maWeight);
                }

                // Set the hand target position and rotation, if one has been assigned
                if (ikObjHandler != null || controlarIkAutomatic)
                {
                    // maOffsetY is not used here.
                    animator.SetIKPosition(ikJugador, maPosFinal);
                    animator.SetIKPositionWeight(ikJugador, maWeight);
                    animator.SetIKRotation(ikJugador, maRotFinal);
                    animator.SetIKRotationWeight(ikJugador, maWeight);
                }
            } 
            else 
            {

                //if the IK is not active, set the position and rotation of the hand back to the original position
                animator.SetIKPositionWeight(ikJugador, 0);
                animator.SetIKRotationWeight(ikJugador, 0);
                animator.SetLookAtWeight(0);
            }
        }
    }

}
