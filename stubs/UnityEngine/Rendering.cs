// Stand-in for the Unity engine: rendering (materials, shaders, meshes, renderers, cameras, lights, scene settings); values are kept, nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader in this stub, while Unity's Find gives null for a shader it
		/// does not have.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
		public static void WarmupAllShaders() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			props = new Dictionary<string, object>(source.props);
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		/// <summary>
		/// This is true only for properties set on this material in this stub, while Unity checks
		/// the properties its shader declares.
		/// </summary>
		public bool HasProperty(string propertyName) => props.ContainsKey(propertyName);
		public void SetFloat(string propertyName, float value) => props[propertyName] = value;
		public void SetColor(string propertyName, Color value) => props[propertyName] = value;
		public Color GetColor(string propertyName) => props.TryGetValue(propertyName, out object v) && v is Color c ? c : default;
		public void SetVector(string propertyName, Vector4 value) => props[propertyName] = value;
		public void SetTexture(string propertyName, Texture value) => props[propertyName] = value;
		public void SetTextureOffset(string propertyName, Vector2 offset) => props[propertyName + "_ST.offset"] = offset;
		public void SetTextureScale(string propertyName, Vector2 scale) => props[propertyName + "_ST.scale"] = scale;
		public Texture GetTexture(string propertyName) => props.TryGetValue(propertyName, out object v) ? v as Texture : null;
		internal override Object Clone() => new Material(this);
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public int subMeshCount { get; set; } = 1;

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			// triangles are left as they were and useMatrices is ignored in this stub, while Unity
			// merges the triangles and, when asked, moves vertices by each instance's transform.
			vertices = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.vertices).ToArray();
			uv = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.uv).ToArray();
			subMeshCount = mergeSubMeshes ? 1 : combine.Length;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		bool instanced;

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		/// <summary>
		/// The bounds have zero size at the object's position in this stub, while Unity's enclose
		/// the rendered mesh.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);

		public Material sharedMaterial
		{
			get => m_materials.Length > 0 ? m_materials[0] : null;
			set { m_materials = new[] { value }; instanced = false; }
		}

		// As in Unity, reaching material(s) gives this renderer its own copies.
		public Material[] materials
		{
			get
			{
				if (!instanced) { m_materials = m_materials.Select(m => m ? new Material(m) : m).ToArray(); instanced = true; }
				return m_materials;
			}
			set { m_materials = value; instanced = true; }
		}

		public Material material
		{
			get => materials.Length > 0 ? materials[0] : null;
			set { m_materials = new[] { value }; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public bool updateWhenOffscreen { get; set; }
	}

	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 velocity { get; set; }
			public float size { get; set; }
		}

		public bool enableEmission { get; set; } = true;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// No particles are simulated in this stub, so nothing is copied and 0 comes back, while
		/// Unity fills the array with the live particles.
		/// </summary>
		public int GetParticles(Particle[] particles) => 0;
		public void SetParticles(Particle[] particles, int size) { }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public static Camera main => PlayerLoop.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		public float fieldOfView { get; set; } = 60f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect pixelRect { get; set; }
		public RenderTexture targetTexture { get; set; }
		public void Render() { }

		// A plain pinhole projection from the camera's transform; z is the depth along the view.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			if (v.z == 0) return new Vector3(0.5f, 0.5f, 0);
			return new Vector3(0.5f + v.x / (v.z * t * aspect) * 0.5f, 0.5f + v.y / (v.z * t) * 0.5f, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			var d = new Vector3((p.x / Screen.width * 2f - 1f) * t * aspect, (p.y / Screen.height * 2f - 1f) * t, 1f);
			// The ray starts at the camera's position in this stub, while Unity starts it on the
			// near clip plane.
			return new Ray(transform.position, transform.TransformDirection(d));
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows { get; set; }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
	}

	public enum LightmapsMode { Single = 0, Dual = 1, Directional = 2 }

	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
		public Texture2D lightmapNear { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
		public static LightmapsMode lightmapsMode { get; set; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	public static class GL
	{
		public const int LINES = 1;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { if (texture != null) GUIHost.Record("texture", screenRect, ""); }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { if (texture != null) GUIHost.Record("texture", screenRect, ""); }
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public Vector2 pixelOffset { get; set; }
		public Material material { get; set; } = new Material((Shader)null);
	}

	public class Terrain : Behaviour { }

	public enum DetailRenderMode { GrassBillboard, VertexLit, Grass }

	public sealed class DetailPrototype
	{
		public GameObject prototype { get; set; }
		public Texture2D prototypeTexture { get; set; }
		public float minWidth { get; set; } = 1f;
		public float maxWidth { get; set; } = 2f;
		public float minHeight { get; set; } = 1f;
		public float maxHeight { get; set; } = 2f;
		public float noiseSpread { get; set; } = 0.1f;
		public float bendFactor { get; set; } = 0.1f;
		public Color healthyColor { get; set; }
		public Color dryColor { get; set; }
		public DetailRenderMode renderMode { get; set; } = DetailRenderMode.Grass;
		public bool usePrototypeMesh { get; set; }
	}
}
