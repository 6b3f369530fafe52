// Stand-in of Unity's renderers, written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds the material slots. Reading material, materials or GetMaterials first gives the renderer
    /// its own copies ("name (Instance)") of every slot, and later reads return those same copies.
    /// sharedMaterial(s) and the setters use the given materials as they are.
    /// </summary>
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];

        private void MakeInstances()
        {
            for (int i = 0; i < m_Materials.Length; i++)
            {
                Material m = m_Materials[i];
                if (m != null && m.instanceOwner != this)
                {
                    m_Materials[i] = new Material(m) { name = m.name + " (Instance)", instanceOwner = this };
                }
            }
        }

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials => (Material[])m_Materials.Clone();

        public Material material
        {
            get
            {
                MakeInstances();
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                MakeInstances();
                return sharedMaterials;
            }
        }

        public void GetMaterials(List<Material> m)
        {
            MakeInstances();
            m.Clear();
            m.AddRange(m_Materials);
        }
    }

    /// <summary>
    /// Renders a MeshFilter's mesh.
    /// </summary>
    public class MeshRenderer : Renderer { }

    /// <summary>
    /// Draws a trail behind a moving object while it emits.
    /// </summary>
    public class TrailRenderer : Renderer
    {
        public bool emitting { get; set; } = true;
    }

    /// <summary>
    /// A renderer deformed by bones and blend shapes. Setting bones to null leaves an empty array.
    /// </summary>
    public class SkinnedMeshRenderer : Renderer
    {
        private Transform[] m_Bones = new Transform[0];
        private Mesh m_SharedMesh;
        private List<float> blendShapeWeights = new List<float>();

        public Transform[] bones
        {
            get => (Transform[])m_Bones.Clone();
            set => m_Bones = value == null ? new Transform[0] : (Transform[])value.Clone();
        }

        public Mesh sharedMesh
        {
            get => m_SharedMesh;
            set => m_SharedMesh = value;
        }

        public void SetBlendShapeWeight(int index, float value)
        {
            while (blendShapeWeights.Count <= index)
            {
                blendShapeWeights.Add(0);
            }
            blendShapeWeights[index] = value;
        }

        public float GetBlendShapeWeight(int index) => index < blendShapeWeights.Count ? blendShapeWeights[index] : 0;
    }
}
