// Stand-in of Unity's Material and Shader, written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shader is known by its name only; Shader.Find gives the one shader of each name.
    /// </summary>
    public class Shader : Object
    {
        private static readonly List<Shader> shaders = new List<Shader>();

        private Shader() { }

        /// <summary>The live shader of that name, made on first request.</summary>
        public static Shader Find(string name)
        {
            shaders.RemoveAll(s => s == null);
            Shader found = shaders.Find(s => s.name == name);
            if (found == null)
            {
                found = new Shader { name = name };
                shaders.Add(found);
            }
            return found;
        }
    }

    /// <summary>
    /// A shader plus a bag of named float and colour properties (ints are stored as floats).
    /// Properties stay when the shader changes.
    /// </summary>
    public class Material : Object
    {
        private Shader m_Shader;
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // The renderer whose material getter made this copy; it hands out this copy from then on.
        internal Renderer instanceOwner;

        public Material(Shader shader)
        {
            name = "";
            m_Shader = shader;
        }

        /// <summary>A new material with the name, shader and properties of source.</summary>
        public Material(Material source)
        {
            name = source.name;
            m_Shader = source.m_Shader;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader
        {
            get => m_Shader;
            set => m_Shader = value;
        }

        /// <summary>The "_Color" property.</summary>
        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);

        public void SetInt(string name, int value) => SetFloat(name, value);
        public int GetInt(string name) => (int)GetFloat(name);

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.GetValueOrDefault(name);

        /// <summary>Takes every property value of mat; the shader and name stay.</summary>
        public void CopyPropertiesFromMaterial(Material mat)
        {
            floats = new Dictionary<string, float>(mat.floats);
            colors = new Dictionary<string, Color>(mat.colors);
        }
    }
}
