// Stand-in for the engine's UI base types in namespace UnityEngine (the engine is not here; nothing is
// drawn): Canvas, CanvasGroup, Font, TextAnchor, TextGenerator, GUILayout. They keep what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace
	}

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public bool pixelPerfect { get; set; }
		public bool overridePixelPerfect { get; set; }
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public float planeDistance { get; set; } = 100f;
		public bool isRootCanvas { get { Transform p = transform.parent; return (object)p == null || p.GetComponentInParent<Canvas>() == null; } }

		/// <summary>
		/// Empty in this stub, unlike Unity, where it brings the layout and geometry of all
		/// canvases up to date at once.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool blocksRaycasts { get; set; } = true;
		public bool interactable { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public enum HorizontalWrapMode
	{
		Wrap,
		Overflow
	}

	public enum VerticalWrapMode
	{
		Truncate,
		Overflow
	}

	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }

		public int fontSize { get; set; } = 14;
		/// <summary>
		/// Always true in this stub, unlike Unity, where it is false for fonts whose glyphs are not
		/// rendered dynamically.
		/// </summary>
		public bool dynamic { get { return true; } }
		public Material material { get; set; }
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public int height;
		public float topY;
		public float leading;
	}

	public struct TextGenerationSettings
	{
		public Font font;
		public int fontSize;
		public float lineSpacing;
		public Vector2 generationExtents;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
	}

	// No glyphs: a line per '\n' (and, when a width is given, per run of characters that would not fit
	// at half the font size each).
	public sealed class TextGenerator
	{
		readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
		int m_CharacterCount;

		public IList<UILineInfo> lines { get { return m_Lines; } }
		public int lineCount { get { return m_Lines.Count; } }
		public int characterCount { get { return m_CharacterCount; } }

		public bool Populate(string str, TextGenerationSettings settings)
		{
			m_Lines.Clear();
			str = str ?? "";
			m_CharacterCount = str.Length;
			int size = settings.fontSize > 0 ? settings.fontSize : 14;
			int perLine = settings.horizontalOverflow == HorizontalWrapMode.Wrap && settings.generationExtents.x > 0f ? Math.Max(1, (int)(settings.generationExtents.x / (size * 0.5f))) : int.MaxValue;
			float y = 0f;
			int start = 0;
			while (true)
			{
				int nl = str.IndexOf('\n', start);
				int end = nl < 0 ? str.Length : nl;
				for (int s = start; ; s += perLine)
				{
					m_Lines.Add(new UILineInfo { startCharIdx = s, height = size, topY = y });
					y -= size * (settings.lineSpacing > 0f ? settings.lineSpacing : 1f);
					if (end - s <= perLine) break;
				}
				if (nl < 0) break;
				start = nl + 1;
			}
			return true;
		}

		public void Invalidate() { m_Lines.Clear(); m_CharacterCount = 0; }
	}

	public sealed class GUILayoutOption
	{
	}

	// OnGUI is never called without a display; nothing is laid out.
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
	}
}
