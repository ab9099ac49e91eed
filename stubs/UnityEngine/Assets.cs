// Stand-in for the engine's assets (the engine is not here): Sprite, Texture, Texture2D, Material, Shader,
// ScriptableObject. No art ships: these are blank placeholders that keep the values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Engine.CreateInstance(type); }
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp,
		Mirror,
		MirrorOnce
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		DXT5 = 12,
		BGRA32 = 14
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			m_Pixels = new Color[Math.Max(0, width * height)];
		}

		/// <summary>
		/// Each access builds a new 4x4 texture here, so changes to one never show in the next; in
		/// Unity this property returns one shared built-in texture.
		/// </summary>
		public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); t.SetPixels(Fill(16, Color.white)); return t; } }
		public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); t.SetPixels(Fill(16, Color.black)); return t; } }

		static Color[] Fill(int n, Color c) { Color[] a = new Color[n]; for (int i = 0; i < n; i++) a[i] = c; return a; }

		public void SetPixel(int x, int y, Color color)
		{
			// Coordinates outside the texture are dropped here; Unity clamps or repeats them
			// according to wrapMode.
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0) return Color.clear;
			// This always clamps, whatever wrapMode is set; Unity repeats or clamps according to
			// wrapMode.
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		/// <summary>
		/// When the lengths differ, as many colours as fit are copied here; Unity rejects an array
		/// whose length does not match the texture.
		/// </summary>
		public void SetPixels(Color[] colors) { Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }
		public Color32[] GetPixels32() { Color32[] a = new Color32[m_Pixels.Length]; for (int i = 0; i < a.Length; i++) a[i] = m_Pixels[i]; return a; }
		public void SetPixels32(Color32[] colors) { for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i]; }

		// no GPU: the pixels stay where they are
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		public bool Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[Math.Max(0, width * height)];
			return true;
		}
	}

	public enum SpriteMeshType
	{
		FullRect,
		Tight
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }
		public Rect textureRect { get { return rect; } }

		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);
				Vector2 centre = new Vector2((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit);
				return new Bounds(centre, size);
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero); }
		/// <summary>
		/// extrude and meshType are ignored here, because no mesh is built.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			// pivot is given normalised; stored in pixels as the engine does
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.pixelsPerUnit = pixelsPerUnit;
			s.border = border;
			return s;
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		// no renderer: any name gives a placeholder shader of that name
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}

		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, object> kv in source.m_Values) m_Values[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; }

		public void SetFloat(string name, float value) { m_Values[name] = value; }
		public float GetFloat(string name) { object v; return m_Values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetInt(string name, int value) { m_Values[name] = value; }
		public int GetInt(string name) { object v; return m_Values.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetColor(string name, Color value) { m_Values[name] = value; if (name == "_Color") color = value; }
		public Color GetColor(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Color ? (Color)v : (name == "_Color" ? color : Color.clear); }
		public void SetTexture(string name, Texture value) { m_Values[name] = value; if (name == "_MainTex") mainTexture = value; }
		public Texture GetTexture(string name) { object v; return m_Values.TryGetValue(name, out v) ? v as Texture : (name == "_MainTex" ? mainTexture : null); }
		public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
		public Vector4 GetVector(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
		/// <summary>
		/// Unity answers from the shader's properties; here only names set on this material count,
		/// plus _Color and _MainTex.
		/// </summary>
		public bool HasProperty(string name) { return m_Values.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
	}
}
