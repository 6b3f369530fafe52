// Stand-in of Unity's Animator and legacy Animation, written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters, speed, the state named by Play and the IK goals set in OnAnimatorIK.
    /// No clips are played: the host sends the animation events itself.
    /// </summary>
    public class Animator : Behaviour
    {
        // Every parameter is kept as a float: bools as 0 or 1. Unknown names read 0 or false.
        private Dictionary<string, float> parametres = new Dictionary<string, float>();
        private float m_Speed = 1;
        private string m_NextState;
        private Vector3[] ikPositions = new Vector3[4];
        private Quaternion[] ikRotations = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
        private float[] ikPositionWeights = new float[4];
        private float[] ikRotationWeights = new float[4];

        public float speed
        {
            get => m_Speed;
            set => m_Speed = value;
        }

        private void SetParam(string name, float value) => parametres[name] = value;
        private float GetParam(string name) => parametres.GetValueOrDefault(name);

        public void SetFloat(string name, float value) => SetParam(name, value);
        public float GetFloat(string name) => GetParam(name);
        public void SetInteger(string name, int value) => SetParam(name, value);
        public int GetInteger(string name) => (int)GetParam(name);
        public void SetBool(string name, bool value) => SetParam(name, value ? 1 : 0);
        public bool GetBool(string name) => GetParam(name) != 0;

        /// <summary>The state the animator moves to; GetNextAnimatorStateInfo names it until the next Play.</summary>
        public void Play(string stateName)
        {
            m_NextState = stateName;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_NextState);

        /// <summary>The first transform below this one (depth first) named after the bone, or null.</summary>
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => FindChild(transform, humanBoneId.ToString());

        private static Transform FindChild(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindChild(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => ikPositions[(int)goal] = goalPosition;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPositions[(int)goal];
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => ikRotations[(int)goal] = goalRotation;
        public Quaternion GetIKRotation(AvatarIKGoal goal) => ikRotations[(int)goal];
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikPositionWeights[(int)goal] = value;
        public float GetIKPositionWeight(AvatarIKGoal goal) => ikPositionWeights[(int)goal];
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => ikRotationWeights[(int)goal] = value;
        public float GetIKRotationWeight(AvatarIKGoal goal) => ikRotationWeights[(int)goal];

        // The look-at goal has no getter in Unity, so it is not kept.
        public void SetLookAtWeight(float weight) { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
    }

    /// <summary>
    /// What GetNextAnimatorStateInfo reports: the state named by the last Animator.Play, if any.
    /// </summary>
    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        internal AnimatorStateInfo(string name)
        {
            m_Name = name;
        }

        public bool IsName(string name) => m_Name != null && m_Name == name;
    }

    /// <summary>
    /// The four IK goals of a humanoid.
    /// </summary>
    public enum AvatarIKGoal
    {
        LeftFoot = 0,
        RightFoot = 1,
        LeftHand = 2,
        RightHand = 3
    }

    /// <summary>
    /// The humanoid bones the scripts ask for, with Unity's values.
    /// </summary>
    public enum HumanBodyBones
    {
        LeftFoot = 5,
        RightFoot = 6,
        LeftHand = 17,
        RightHand = 18
    }

    /// <summary>
    /// The legacy animation component: remembers the clip last started by Play or CrossFade.
    /// </summary>
    public class Animation : Behaviour
    {
        private string m_Clip;

        public bool isPlaying => m_Clip != null;

        public bool IsPlaying(string name) => m_Clip != null && m_Clip == name;

        public bool Play(string animation)
        {
            m_Clip = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            m_Clip = animation;
        }
    }
}
