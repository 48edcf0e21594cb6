// Stand-in for Unity's engine (UnityEngine): plain replacement so the game's scripts compile and run.
// Renderers, materials and textures keep the values set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            lock (s_ids)
            {
                if (!s_ids.TryGetValue(name, out int id))
                {
                    s_ids[name] = id = s_ids.Count + 1;
                }
                return id;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> m_props = new Dictionary<int, object>();

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get<Vector2>(Shader.PropertyToID("_MainTex_ST_Offset")); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return Get(Shader.PropertyToID("_MainTex_ST_Scale"), Vector2.one); }
            set { SetTextureScale("_MainTex", value); }
        }

        public void SetColor(string name, Color value)
        {
            m_props[Shader.PropertyToID(name)] = value;
        }

        public Color GetColor(string name)
        {
            return Get(Shader.PropertyToID(name), Color.white);
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(Shader.PropertyToID(name), value);
        }

        public void SetFloat(int nameID, float value)
        {
            m_props[nameID] = value;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_props[Shader.PropertyToID(name + "_ST_Offset")] = value;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            m_props[Shader.PropertyToID(name + "_ST_Scale")] = value;
        }

        T Get<T>(int id, T fallback = default(T))
        {
            return m_props.TryGetValue(id, out object v) && v is T t ? t : fallback;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public Rect textureRect
        {
            get { return rect; }
        }

        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] m_materials;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return materials[0]; }
            set { materials = new[] { value }; }
        }

        public Material[] materials
        {
            get { return m_materials ?? (m_materials = new[] { new Material() }); }
            set { m_materials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_positions = new List<Vector3>();

        public float startWidth { get; set; } = 1f;

        public float endWidth { get; set; } = 1f;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetPosition(int index, Vector3 position)
        {
            while (m_positions.Count <= index)
            {
                m_positions.Add(Vector3.zero);
            }
            m_positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return index < m_positions.Count ? m_positions[index] : Vector3.zero;
        }
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;

        public LightShadows shadows { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public bool enableEmission { get; set; } = true;

        public float startLifetime { get; set; } = 5f;

        public float time { get; private set; }

        public void Play(bool withChildren = true)
        {
            ForEach(withChildren, p =>
            {
                p.isPlaying = true;
            });
        }

        public void Stop(bool withChildren = true)
        {
            ForEach(withChildren, p =>
            {
                p.isPlaying = false;
            });
        }

        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            ForEach(withChildren, p =>
            {
                p.time = restart ? t : p.time + t;
                p.isPlaying = false;
            });
        }

        void ForEach(bool withChildren, System.Action<ParticleSystem> act)
        {
            if (!withChildren || gameObject == null)
            {
                act(this);
                return;
            }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                act(p);
            }
        }
    }
}
