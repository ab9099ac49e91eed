// Stand-in for the engine's rendering types (the engine is not here; nothing is drawn): Renderer,
// MeshRenderer, SpriteRenderer, Camera, Light, RenderSettings, QualitySettings, Screen, Display, Cursor.
// They keep what is set on them; the camera's conversions and isVisible are computed (orthographic).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		Material m_Material;
		Material m_SharedMaterial;
		bool m_MaterialIsInstance;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }
		public bool receiveShadows { get; set; }

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; m_Material = null; m_MaterialIsInstance = false; }
		}

		// The first read makes a copy for this renderer, as the engine does.
		public Material material
		{
			get
			{
				if (!m_MaterialIsInstance && m_SharedMaterial != null)
				{
					m_Material = new Material(m_SharedMaterial);
					m_Material.name = m_SharedMaterial.name + " (Instance)";
					m_SharedMaterial = m_Material;
					m_MaterialIsInstance = true;
				}
				return m_SharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		public Material[] sharedMaterials
		{
			get { return m_SharedMaterial == null ? new Material[0] : new Material[] { m_SharedMaterial }; }
			// Only one material is kept. Assigning an array stores its first element, and reading
			// gives at most one entry. Unity keeps every element as a separate material slot.
			set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
		}

		public Material[] materials
		{
			get { Material m = material; return m == null ? new Material[0] : new Material[] { m }; }
			set { sharedMaterials = value; }
		}

		protected virtual Vector3 LocalSize { get { return Vector3.zero; } }

		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				return new Bounds(t.position, Vector3.Scale(LocalSize, t.lossyScale));
			}
		}

		/// <summary>
		/// Visibility is computed on each read from the current bounds against every active
		/// camera's viewport. It ignores cullingMask and whether the bounds lie behind the camera.
		/// Unity instead reports whether the renderer was drawn by any camera during rendering.
		/// </summary>
		public bool isVisible
		{
			get
			{
				if (!m_Enabled || !gameObject.activeInHierarchy) return false;
				foreach (Camera c in Camera.s_Cameras)
					if (c.isActiveAndEnabled && c.Sees(bounds)) return true;
				return false;
			}
		}
	}

	/// <summary>
	/// This stub has no mesh, so LocalSize stays zero and bounds is a zero-size box at the
	/// transform's position. Unity takes these bounds from the mesh.
	/// </summary>
	public class MeshRenderer : Renderer
	{
	}

	public enum SpriteDrawMode
	{
		Simple,
		Sliced,
		Tiled
	}

	public sealed class SpriteRenderer : Renderer
	{
		Vector2 m_Size;

		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public SpriteDrawMode drawMode { get; set; }

		public Vector2 size
		{
			get
			{
				if (drawMode == SpriteDrawMode.Simple && sprite != null) { Vector3 s = sprite.bounds.size; return new Vector2(s.x, s.y); }
				return m_Size;
			}
			set { m_Size = value; }
		}

		protected override Vector3 LocalSize { get { Vector2 s = size; return new Vector3(s.x, s.y, 0f); } }
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public sealed class Camera : Behaviour
	{
		internal static readonly List<Camera> s_Cameras = new List<Camera>();

		float m_Aspect = -1f;

		public Camera() { s_Cameras.Add(this); }

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = Color.black;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}

		public void ResetAspect() { m_Aspect = -1f; }

		// the first enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (Camera c in s_Cameras.ToArray())
				{
					if (c.m_Destroyed) { s_Cameras.Remove(c); continue; }
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// This stub always returns main. In Unity, current is the camera that is rendering right
		/// now, and it is null outside rendering.
		/// </summary>
		public static Camera current { get { return main; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> l = new List<Camera>();
				foreach (Camera c in s_Cameras) if (!c.m_Destroyed && c.isActiveAndEnabled) l.Add(c);
				return l.ToArray();
			}
		}

		public static int allCamerasCount { get { return allCameras.Length; } }

		/// <summary>
		/// In perspective mode, this stub takes the half height at a fixed distance of 10 and never
		/// divides by depth. The viewport conversions therefore ignore v.z for scale. Unity places
		/// the point at distance v.z and applies the perspective divide.
		/// </summary>
		float HalfHeight { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * 10f; } }

		// viewport (0..1) to world, at the given distance from the camera
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight;
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight;
			return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

		internal bool Sees(Bounds b)
		{
			Vector3 min = WorldToViewportPoint(b.min), max = WorldToViewportPoint(b.max);
			return Math.Max(min.x, max.x) >= 0f && Math.Min(min.x, max.x) <= 1f && Math.Max(min.y, max.y) >= 0f && Math.Min(min.y, max.y) <= 1f;
		}
	}

	public enum LightType
	{
		Spot,
		Directional,
		Point,
		Area
	}

	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public Color color { get; set; } = Color.white;
		public LightType type { get; set; } = LightType.Point;
		public float spotAngle { get; set; } = 30f;
	}

	public enum ColorSpace
	{
		Uninitialized = -1,
		Gamma = 0,
		Linear = 1
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color ambientSkyColor { get { return ambientLight; } set { ambientLight = value; } }
		public static float ambientIntensity { get; set; } = 1f;
		public static bool fog { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
		public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Gamma;
		public static int antiAliasing { get; set; }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
		public static string[] names { get { return new string[] { "Default" }; } }
		static int s_Level;
	}

	public enum FullScreenMode
	{
		ExclusiveFullScreen,
		FullScreenWindow,
		MaximizedWindow,
		Windowed
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation,
		Landscape = 3
	}

	// No display: one resolution (1920x1080 unless the host or the game sets another).
	public static class Screen
	{
		static int s_Width = 1920;
		static int s_Height = 1080;
		static FullScreenMode s_Mode = FullScreenMode.FullScreenWindow;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 96f; } }
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;

		public static bool fullScreen
		{
			get { return s_Mode != FullScreenMode.Windowed; }
			set { s_Mode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; }
		}

		public static FullScreenMode fullScreenMode { get { return s_Mode; } set { s_Mode = value; } }

		public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; } }

		public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed); }
		/// <summary>
		/// The refresh rate is ignored here, and currentResolution always reports 60Hz. Unity uses
		/// the preferred rate.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode) { s_Width = width; s_Height = height; s_Mode = fullscreenMode; }
		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate) { SetResolution(width, height, fullscreenMode); }
	}

	public class Display
	{
		public static Display[] displays { get; } = new Display[] { new Display() };
		public static Display main { get { return displays[0]; } }

		public int systemWidth { get { return Screen.currentResolution.width; } }
		public int systemHeight { get { return Screen.currentResolution.height; } }
		public int renderingWidth { get { return Screen.width; } }
		public int renderingHeight { get { return Screen.height; } }
		public bool active { get; private set; } = true;

		public void Activate() { active = true; }
	}

	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}

	public enum CursorMode
	{
		Auto,
		ForceSoftware
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
		internal static Texture2D s_Texture;

		/// <summary>
		/// This stub only stores the texture and ignores the hotspot and mode. Unity changes the
		/// displayed cursor image.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { s_Texture = texture; }
	}
}
