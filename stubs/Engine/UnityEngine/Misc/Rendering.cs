// Stand-in for UnityEngine.Shader, Material, Mesh, MeshFilter, Renderer, SpriteRenderer, MeshRenderer, Font and TextMesh: values kept, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader()
		{
		}

		public static Shader Find(string name)
		{
			// Any name yields a shader, made once and then cached, so Find never returns null in
			// this stub, unlike Unity, which returns null for a shader it cannot find.
			if (!shaders.TryGetValue(name, out Shader s))
			{
				s = new Shader { name = name };
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "" : shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color v) ? v : new Color(0f, 0f, 0f, 0f); }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture v) ? v : null; }
	}

	public sealed class Mesh : Object
	{
		Vector3[] meshVertices = new Vector3[0];
		int[] meshTriangles = new int[0];
		Vector2[] meshUv = new Vector2[0];
		Color[] meshColors = new Color[0];
		readonly Dictionary<int, List<Vector2>> uvs = new Dictionary<int, List<Vector2>>();

		public Vector3[] vertices { get { return (Vector3[])meshVertices.Clone(); } set { meshVertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])meshTriangles.Clone(); } set { meshTriangles = (int[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])meshUv.Clone(); } set { meshUv = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])meshColors.Clone(); } set { meshColors = (Color[])value.Clone(); } }

		public void SetUVs(int channel, List<Vector2> list)
		{
			if (channel == 0)
			{
				meshUv = list.ToArray();
			}
			else
			{
				uvs[channel] = new List<Vector2>(list);
			}
		}

		public void GetUVs(int channel, List<Vector2> list)
		{
			list.Clear();
			list.AddRange(channel == 0 ? meshUv : uvs.TryGetValue(channel, out List<Vector2> l) ? l.ToArray() : new Vector2[0]);
		}

		public void Clear()
		{
			meshVertices = new Vector3[0];
			meshTriangles = new int[0];
			meshUv = new Vector2[0];
			meshColors = new Color[0];
			uvs.Clear();
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			// Returns the shared mesh itself, creating an empty one if none is set, unlike Unity,
			// which gives a duplicate of an assigned shared mesh on first access.
			get { return sharedMesh ?? (sharedMesh = new Mesh()); }
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		Material instance;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		public int sortingOrder { get; set; }

		public Material material
		{
			get
			{
				if (sharedMaterial != null && !ReferenceEquals(instance, sharedMaterial))
				{
					// The copy keeps the source's name, unlike Unity, which appends " (Instance)"
					// to the instantiated material's name.
					instance = new Material(sharedMaterial);
					sharedMaterial = instance;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instance = value;
			}
		}

		/// <summary>
		/// Always a zero-size box at the transform's position, and MeshRenderer does not override
		/// it, so a mesh's vertices never widen its bounds as they do in Unity.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }

		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
				{
					return base.bounds;
				}
				Bounds local = sprite.bounds;
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), System.Math.Abs(scale.z))));
			}
		}
	}

	public sealed class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		public static Font CreateDynamicFontFromOSFont(string fontname, int size)
		{
			return new Font(fontname);
		}
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
