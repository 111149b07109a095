// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders and textures as
// plain state (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        bool instanced;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = false; }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
        }

        // The renderer's own copies of its materials, made on first use.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return (Material[])shared.Clone(); }
            set { sharedMaterials = value; instanced = true; }
        }

        void Instance()
        {
            if (instanced) return;
            for (int i = 0; i < shared.Length; i++)
                if (shared[i] != null) { shared[i] = new Material(shared[i]); shared[i].name += " (Instance)"; }
            instanced = true;
        }

        /// <summary>
        /// This is a zero-size box at the transform's position, unlike Unity, whose renderer bounds
        /// enclose the drawn object in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal override void ResetAfterClone(GameObject owner)
        {
            base.ResetAfterClone(owner);
            shared = (Material[])shared.Clone();
            instanced = false;
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // Any name yields a shader here, cached per name, while Unity's Find returns null for
            // a shader it cannot find.
            if (!known.TryGetValue(name, out Shader s)) { s = new Shader(); s.name = name; known[name] = s; }
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public int renderQueue = -1;

        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }

        internal override Object CloneObject() { return new Material(this); }
    }

    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int widthValue;
        public virtual int width { get { return widthValue; } set { widthValue = value; } }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The height and mipmap arguments are ignored in this stub, while Unity keeps both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            widthValue = width;
            this.format = format;
        }

        // A PNG's header gives the new width.
        public bool LoadImage(byte[] data)
        {
            // Any non-empty data returns true here, while Unity returns false for data it cannot
            // decode as an image.
            if (data == null || data.Length == 0) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                widthValue = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            }
            return true;
        }
    }
}
