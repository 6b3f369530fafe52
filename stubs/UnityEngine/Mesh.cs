// Stand-in of Unity's Mesh, written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Vertex, triangle, UV and normal arrays (each get and set copies), and the names of its blend
    /// shapes.
    /// </summary>
    public class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private int[] m_Triangles = new int[0];
        private Vector2[] m_Uv = new Vector2[0];
        private Vector3[] m_Normals = new Vector3[0];
        private List<string> blendShapeNames = new List<string>();

        public Mesh()
        {
            name = "";
        }

        public Vector3[] vertices
        {
            get => (Vector3[])m_Vertices.Clone();
            set => m_Vertices = (Vector3[])value.Clone();
        }

        public int[] triangles
        {
            get => (int[])m_Triangles.Clone();
            set => m_Triangles = (int[])value.Clone();
        }

        public Vector2[] uv
        {
            get => (Vector2[])m_Uv.Clone();
            set => m_Uv = (Vector2[])value.Clone();
        }

        public Vector3[] normals => (Vector3[])m_Normals.Clone();

        /// <summary>Each vertex gets the normalised sum of the area-weighted normals of its triangles.</summary>
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            m_Normals = n;
        }

        public int blendShapeCount => blendShapeNames.Count;

        public string GetBlendShapeName(int shapeIndex) => blendShapeNames[shapeIndex];

        /// <summary>Adds a blend shape of that name (a new name only; the deltas are not kept).</summary>
        public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            if (!blendShapeNames.Contains(shapeName))
            {
                blendShapeNames.Add(shapeName);
            }
        }
    }
}
