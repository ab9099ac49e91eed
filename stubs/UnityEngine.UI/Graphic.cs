// Stand-in for Unity's UI (UnityEngine.UI, the engine is not here): Graphic, Image, Text and the
// GraphicRaycaster. Nothing is drawn; the values set are kept, and text is measured with a plain
// per-character estimate (the engine's TextGenerator) where the code reads a size or a line
// count back.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		private Color m_Color = Color.white;

		private bool m_RaycastTarget = true;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}

		public virtual void SetNativeSize()
		{
		}
	}

	public class Image : Graphic
	{
		private Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		/// <summary>Sizes the rect to the sprite's pixel size at the canvas's 100 pixels per unit.</summary>
		public override void SetNativeSize()
		{
			if (m_Sprite == null || rectTransform == null)
			{
				return;
			}
			float scale = m_Sprite.pixelsPerUnit > 0f ? 100f / m_Sprite.pixelsPerUnit : 1f;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width * scale, m_Sprite.rect.height * scale);
		}
	}

	public class Text : Graphic
	{
		private string m_Text = string.Empty;

		private TextGenerator m_TextCache;

		public Font font;

		public int fontSize = 14;

		public TextAnchor alignment = TextAnchor.UpperLeft;

		public bool resizeTextForBestFit;

		public int resizeTextMaxSize = 40;

		/// <summary>Never null: setting null keeps an empty string, as the engine does.</summary>
		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		/// <summary>The lines of the text wrapped at the rect's width.</summary>
		public TextGenerator cachedTextGenerator
		{
			get
			{
				if (m_TextCache == null)
				{
					m_TextCache = new TextGenerator();
				}
				RectTransform rt = rectTransform;
				Populate(m_TextCache, rt != null ? rt.rect.width : 0f);
				return m_TextCache;
			}
		}

		/// <summary>Width of the longest line, unwrapped, at half the font size per character.</summary>
		internal float preferredWidth
		{
			get
			{
				int longest = 0;
				string[] lines = m_Text.Split('\n');
				for (int i = 0; i < lines.Length; i++)
				{
					longest = Math.Max(longest, lines[i].Length);
				}
				return longest * fontSize * 0.5f;
			}
		}

		/// <summary>Height of the text wrapped at width (no wrapping when width is 0 or less).</summary>
		internal float PreferredHeight(float width)
		{
			TextGenerator generator = new TextGenerator();
			Populate(generator, width);
			return generator.lineCount * fontSize;
		}

		private void Populate(TextGenerator generator, float width)
		{
			generator.Populate(m_Text, new TextGenerationSettings
			{
				font = font,
				fontSize = fontSize,
				lineSpacing = 1f,
				generationExtents = new Vector2(width, 0f),
				horizontalOverflow = HorizontalWrapMode.Wrap
			});
		}
	}

	/// <summary>Finds the graphics of its canvas under the pointer, later siblings in front.</summary>
	public class GraphicRaycaster : BaseRaycaster
	{
		private readonly Vector3[] m_Corners = new Vector3[4];

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Canvas canvas = GetComponent<Canvas>();
			Camera camera = canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? (canvas.worldCamera ?? Camera.main) : null;
			int sortingOrder = canvas != null ? canvas.sortingOrder : 0;
			Graphic[] graphics = GetComponentsInChildren<Graphic>();
			for (int i = 0; i < graphics.Length; i++)
			{
				Graphic graphic = graphics[i];
				if (!graphic.isActiveAndEnabled || !graphic.raycastTarget || !BlocksRaycasts(graphic.transform) || !Contains(graphic.rectTransform, eventData.position, camera))
				{
					continue;
				}
				resultAppendList.Add(new RaycastResult
				{
					gameObject = graphic.gameObject,
					module = this,
					depth = i,
					sortingOrder = sortingOrder
				});
			}
		}

		/// <summary>False when a CanvasGroup on the way up turns raycasts off.</summary>
		private static bool BlocksRaycasts(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && !group.blocksRaycasts)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Whether the rect covers the point; corners go to the screen through the camera, if any.</summary>
		private bool Contains(RectTransform rt, Vector2 screenPoint, Camera camera)
		{
			if (rt == null)
			{
				return false;
			}
			rt.GetWorldCorners(m_Corners);
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = camera != null ? camera.WorldToScreenPoint(m_Corners[i]) : m_Corners[i];
				minX = Math.Min(minX, p.x);
				minY = Math.Min(minY, p.y);
				maxX = Math.Max(maxX, p.x);
				maxY = Math.Max(maxY, p.y);
			}
			return screenPoint.x >= minX && screenPoint.x <= maxX && screenPoint.y >= minY && screenPoint.y <= maxY;
		}
	}
}
