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
        private List<string> floatNames = new List<string>();
        private List<float> floatValues = new List<float>();
        private List<string> colorNames = new List<string>();
        private List<Color> colorValues = new List<Color>();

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

        public void SetFloat(string name, float value)
        {
            int i = floatNames.IndexOf(name);
            if (i < 0)
            {
                floatNames.Add(name);
                floatValues.Add(value);
            }
            else
            {
                floatValues[i] = value;
            }
        }

        public float GetFloat(string name)
        {
            int i = floatNames.IndexOf(name);
            return i < 0 ? 0 : floatValues[i];
        }

        public void SetInt(string name, int value) => SetFloat(name, value);
        public int GetInt(string name) => (int)GetFloat(name);

        public void SetColor(string name, Color value)
        {
            int i = colorNames.IndexOf(name);
            if (i < 0)
            {
                colorNames.Add(name);
                colorValues.Add(value);
            }
            else
            {
                colorValues[i] = value;
            }
        }

        public Color GetColor(string name)
        {
            int i = colorNames.IndexOf(name);
            return i < 0 ? default : colorValues[i];
        }

        /// <summary>Takes every property value of mat; the shader and name stay.</summary>
        public void CopyPropertiesFromMaterial(Material mat)
        {
            floatNames = new List<string>(mat.floatNames);
            floatValues = new List<float>(mat.floatValues);
            colorNames = new List<string>(mat.colorNames);
            colorValues = new List<Color>(mat.colorValues);
        }
    }
}
