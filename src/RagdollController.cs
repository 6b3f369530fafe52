/*
 * Switches a character between animated control and a physics ragdoll. InicialitzarRagdoll, run
 * from Awake, finds the controller, bone rigidbodies, BoneControllers, Animator and
 * CharacterController, and the Set and Enable methods then act on the cached rigidbody array.
 * EnableRagdollDead hands the body to physics by turning off the Animator and CharacterController,
 * EnableRagdollWithExplosion adds a blast to every bone, and DisableRagdoll gives control back. A
 * legacy group records bone rotations by name and blends them toward the animated pose.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RagdollController : MonoBehaviour
{
    //Projection Distances & constants
    public float ProjectionDistanceCharJoint = 1.75f;
    public float contactDistanceSwing = 10f;

    protected bool isRagdolled;
    
    private int posCop;
    public MedielerController medielerController;

    //Private Variables
    private Animator anim;
    private CharacterController charController;
    private Rigidbody[] internalRigidBody;
    private List<BoneController> internalBoneController = new List<BoneController>();
    private CharacterJoint[] charJoints;

    // Event Floodies
    public Transform floodyBirth;
    public bool ActivarFloodies;
    private bool floodyBorn;
    public GameObject FloodiesEssense;

    #region MorirExplosion

    private float velocitatExplosio;
    private Vector3 posicioExplosio;
    private float radiExplosio;
    bool explotarRagdoll;
    private float upWardExplosio;

    #endregion

    private SoDesmembrat soDes;

    private Dictionary<string, Quaternion> rotations;
    private float smoothFromRagdollOverSeconds;
    private float smoothAmount;
    private float smoothCounter;
    private bool smoothFromRagdoll;

    //------------------------------------------------------------------

    void Awake()
    {
        InicialitzarRagdoll();
    }

    public void InicialitzarRagdoll()
    {
        // get the medieler and rigidbodies
        try
        {
            // Objects whose name contains DESMEMBRAT in any letter case are treated as severed
            // limbs: they use the MedielerControllerDesmembrat component and go straight into the
            // dead ragdoll state, with no joint setup.
            if (this.gameObject.name.ToUpper().Contains("DESMEMBRAT"))
            {
                this.medielerController = GetComponent<MedielerControllerDesmembrat>();
                this.AssignarRigidBodies();
                // The death below turns these off, so they are fetched first.
                anim = medielerController.GetComponent<Animator>();
                charController = medielerController.GetComponent<CharacterController>();
                EnableRagdollDead();
            }
            else
            {
                this.medielerController = GetComponent<MedielerController>();
                charJoints = GetComponentsInChildren<CharacterJoint>();
                // Joint limits are set before the rigidbodies are collected; charJoints is only
                // filled on this branch, and AssignarCharacterProjection relies on it.
                InicialitzarCharacterProjection();
                this.AssignarRigidBodies();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("RagdollController.cs: "+ex.Message);
        }
        // Obtenir Animator del Medieler
        try
        {
            // Fetched again for both branches, so anim and charController match whatever
            // medielerController was found above.
            anim = medielerController.GetComponent<Animator>();
        }
        catch (Exception ex)
        {
            Debug.Log("RagdollController.cs: "+ex.Message);
        }
        // obtenir CharacterController del Medieler
        try
        {
            charController = medielerController.GetComponent<CharacterController>();
        }
        catch (Exception ex)
        {
            Debug.Log("RagdollController.cs: "+ex.Message);
        }
        
        rotations = new Dictionary<string, Quaternion>();
        soDes = GetComponent<SoDesmembrat>();
    }

    /// <summary>
    /// Lets another script point this ragdoll at a different controller and collects that
    /// controller's bones.
    /// </summary>
    public void AssignarMedielerController(MedielerController med)
    {
        medielerController = med;
        this.AssignarRigidBodies();
    }

    void InicialitzarCharacterProjection()
    {
        // SoftJointLimit is a struct, so each limit is copied, its contactDistance changed, and
        // written back; changing only the copy would leave the joint as it was.
        SoftJointLimit slj;
        foreach (CharacterJoint item in charJoints)
        {
            item.projectionDistance = ProjectionDistanceCharJoint;
            slj = item.highTwistLimit;
            slj.contactDistance = contactDistanceSwing;
            item.highTwistLimit = slj;

            slj = item.lowTwistLimit;
            slj.contactDistance = contactDistanceSwing;
            item.lowTwistLimit = slj;

            slj = item.swing1Limit;
            slj.contactDistance = contactDistanceSwing;
            item.swing1Limit = slj;

            slj = item.swing2Limit;
            slj.contactDistance = contactDistanceSwing;
            item.swing2Limit = slj;

        }
    }
    //Assignem la projection de CharacterJoint
    public void AssignarCharacterProjection(float ProjectionDistance)
    {
        foreach (CharacterJoint item in charJoints)
        {
            item.projectionDistance = ProjectionDistance;
        }
    }

    //Assignem els rigidbodies interns del personatge
    public void AssignarRigidBodies()
    {
        // The rigidbody array is replaced on each call, while BoneControllers are appended to the
        // list, so a second call adds the same bones to it again.
        internalRigidBody = medielerController.GetComponentsInChildren<Rigidbody>();
        foreach (var item in medielerController.GetComponentsInChildren<BoneController>())
        {
            internalBoneController.Add(item);
        }
    }

    //Desactivar el flow d'un BoneController
    public void DesactivarAutomaticFlowBone()
    {
        foreach (BoneController item in internalBoneController)
        {
            item.activateBone = false;
        }
    }

    //activem els rigidbodies interns del personatge
    public void EnableInternalRigidBodies(bool enable)
    {
        foreach (Rigidbody item in internalRigidBody)
        {
            // Toggles the GameObject of each bone, not only its Rigidbody, so colliders and child
            // objects on it switch too.
            item.gameObject.SetActive(enable);
        }
    }

    //enableGravity
    public void SetGravity(bool newValue)
    {
        // Like the setters below, this acts on every rigidbody collected by AssignarRigidBodies
        // and needs that array to be filled first.
        for (int i = 0; i < internalRigidBody.Length; i++)
        {
            internalRigidBody[i].useGravity = newValue;

        }
    }

    //set Mass
    public void SetMass(float mass)
    {
        for (int i = 0; i < internalRigidBody.Length; i++)
        {
            internalRigidBody[i].mass = mass;

        }
    }

    // Set the drag field in all bone rigidbodies
    public void SetDrag(float newValue)
    {
        for (int i = 0; i < internalRigidBody.Length; i++)
        {
            internalRigidBody[i].drag = newValue;

        }
    }
    // Set the AngularDrag in all bone rigidbodies
    public void SetAngularDrag(float newValue)
    {
        for (int i = 0; i < internalRigidBody.Length; i++)
        {
            internalRigidBody[i].angularDrag = newValue;

        }
    }
    // set the kinematic in all bone rigidbodies
    public void SetKinematic(bool newValue)
    {
        for (int i = 0; i < internalRigidBody.Length; i++)
        {
            internalRigidBody[i].isKinematic = newValue;
        }
    }
    //Retornem tots els rigidbodies dels ossos
    public Rigidbody[] GetAllRigidBodyBones()
    {
        // Returns the cached array itself, so changes a caller makes to its entries are seen here.
        return internalRigidBody;
    }

    //Assignem la posicio del mod npc on ens peguen
    public void SetPosicioCop(int posicioCop)
    {
        posCop = posicioCop;
    }

    // Ragdoll motiu han rebut un colp
    public void RagdollHitReaction(bool defensa = false)
    {
        // posCop must be set with SetPosicioCop first; it reaches the Animator as the hitDirection
        // integer.
        anim.SetInteger("hitDirection", posCop);
        medielerController.IsHitted(true); 
    }

    //Enable Ragdoll when player is dead
    public void EnableRagdollDead()
    {
        // Runs at most once until DisableRagdoll clears isRagdolled, so repeated deaths do not
        // unequip or spawn again.
        if (!isRagdolled)
        {
            // Severed limbs (esUnMembreTallat) skip dropping the weapon and the dismember sound.
            if (!medielerController.esUnMembreTallat) { medielerController.DesequiparArmaAlMorir(); }
            try
            {
                anim.enabled = false;
            }
            catch (Exception ex)
            {
                Debug.Log("RagdollController.cs: "+ex.Message);
            }

            if (charController)
            {
                // Turning off collisions and the controller leaves the bone rigidbodies as the
                // only physics acting on the body.
                charController.detectCollisions = false;
                charController.enabled = false;
            }
            isRagdolled = true;

            // floodyBorn is never reset, so FloodiesEssense is spawned at floodyBirth's pose at
            // most once per component, even after a DisableRagdoll.
            if (ActivarFloodies && !floodyBorn)
            {
                Instantiate(FloodiesEssense,floodyBirth.position,floodyBirth.rotation);
                floodyBorn = true;
                if (!medielerController.esUnMembreTallat) { medielerController.SonsMedieler().DesmembrarPlay(); }
            }
        }
    }

    internal void EnableRagdollWithExplosion(float velocitatCaiguda, Vector3 explosionPos, float radi, float upWardModifier, ForceMode f = ForceMode.VelocityChange)
    {
        velocitatExplosio = velocitatCaiguda;
        posicioExplosio = explosionPos;
        radiExplosio = radi;
        upWardExplosio = upWardModifier;
        // The force loop runs even when the body was already ragdolled, since only
        // EnableRagdollDead is guarded.
        EnableRagdollDead();
        for (int i = 0; i < internalRigidBody.Length; i++)
        {
            // The push fades with distance from posicioExplosio and is zero for bones beyond
            // radiExplosio; in the default VelocityChange mode the value is a speed change, so a 1
            // kg and a 10 kg bone at the same spot get the same speed.
            internalRigidBody[i].AddExplosionForce(velocitatExplosio, posicioExplosio, radiExplosio, upWardExplosio, f);
        }
    }

    //Disable ragdoll
    public void DisableRagdoll()
    {
        // Gives control back to the Animator and CharacterController; rigidbody settings changed
        // through the setters stay as they were.
        if (anim != null)
        {
            anim.enabled = true;
        }
        if (charController)
        {
            charController.enabled = true;
        }
        isRagdolled = false;
    }
    #region Legacy

    /// <summary>
    /// Dead here means ragdolled, so after DisableRagdoll the character counts as alive again.
    /// </summary>
    public bool IsDead
    {
        get
        {
            return this.isRagdolled;
        }
    }


    // Play the animation from the state of the ragdoll
    void PlayAnimFromRagdoll(float overSeconds)
    {
        // Starts a blend from the recorded ragdoll pose; smoothAmount 0 means the pose stored in
        // rotations and 1 means the animated pose.
        this.smoothFromRagdoll = true;
        this.smoothCounter = 0;
        this.smoothAmount = 0;
        this.smoothFromRagdollOverSeconds = overSeconds;
    }

    public void CrossFadeAnim(string name, float overSeconds)
    {
        // Uses the legacy Animation component on this object, not the Animator held in the anim
        // field.
        Animation anim = GetComponent<Animation>();
        if (!anim.isPlaying)
        {
            // When nothing is playing, the blend is set to 2 seconds whatever overSeconds is and
            // the clip starts at once; if another clip plays it crossfades, and if this clip
            // already plays nothing changes.
            PlayAnimFromRagdoll(2);
            anim.Play(name);
        }

        else if (!anim.IsPlaying(name)) anim.CrossFade(name, overSeconds);
    }


    // Update the dictionary with the positions of the bones
    void UpdateBoneRotationsDictionary(Transform bone)
    {
        // Walks depth first below bone, storing each descendant's local rotation under its name;
        // bone itself is not stored, and two bones with the same name share one entry.
        for (int i = 0; i < bone.childCount; i++)
        {
            rotations[bone.GetChild(i).name] = bone.GetChild(i).localRotation;
            if (bone.GetChild(i).childCount > 0) UpdateBoneRotationsDictionary(bone.GetChild(i));
        }
    }


    // Spherically interpolate the bone rotations between the positions of the ragdoll and the position of the animation
    void SmoothBoneRotations(Transform bone)
    {
        for (int i = 0; i < bone.childCount; i++)
        {
            // Every descendant needs an entry in rotations, so UpdateBoneRotationsDictionary must
            // run on the same hierarchy first; with smoothAmount 0.25 each bone turns a quarter of
            // the way from its stored rotation to its current one.
            Quaternion newRot = Quaternion.Slerp(rotations[bone.GetChild(i).name], bone.GetChild(i).localRotation, smoothAmount);
            bone.GetChild(i).localRotation = newRot;
            if (bone.GetChild(i).childCount > 0) SmoothBoneRotations(bone.GetChild(i));
        }
    }
    #endregion
}
