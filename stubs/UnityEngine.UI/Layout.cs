// Stand-in for Unity's UI (UnityEngine.UI, the engine is not here): the canvas scaler, masks,
// scroll views and the layout pieces the code reads back. Layout is only what the code reads:
// a ContentSizeFitter sizes its rect to the text's estimated preferred size.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		/// <summary>0 scales with the width, 1 with the height.</summary>
		public float matchWidthOrHeight;
	}

	public class Mask : UIBehaviour
	{
	}

	public class ScrollRect : UIBehaviour
	{
	}

	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode
		{
			Unconstrained = 0,
			MinSize = 1,
			PreferredSize = 2
		}

		public FitMode horizontalFit;

		public FitMode verticalFit;

		/// <summary>Sets the rect's width and height to the preferred size of its Text, per the fit modes.</summary>
		internal void SetLayout()
		{
			RectTransform rt = GetComponent<RectTransform>();
			Text text = GetComponent<Text>();
			if (!isActiveAndEnabled || rt == null || text == null)
			{
				return;
			}
			Vector2 size = rt.rect.size;
			if (horizontalFit != FitMode.Unconstrained)
			{
				size.x = horizontalFit == FitMode.PreferredSize ? text.preferredWidth : 0f;
				rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
			}
			if (verticalFit != FitMode.Unconstrained)
			{
				size.y = verticalFit == FitMode.PreferredSize ? text.PreferredHeight(size.x) : 0f;
				rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
			}
		}
	}

	public static class LayoutRebuilder
	{
		/// <summary>Applies the size fitters of the rect and its children at once.</summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			if (layoutRoot == null)
			{
				return;
			}
			ContentSizeFitter[] fitters = layoutRoot.GetComponentsInChildren<ContentSizeFitter>();
			for (int i = fitters.Length - 1; i >= 0; i--)
			{
				fitters[i].SetLayout();
			}
		}
	}
}
