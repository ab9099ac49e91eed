// Stand-in for the Unify community script TextureScale (not here): resizes a texture in place,
// sampling the old pixels bilinearly.
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		int oldWidth = tex.width;
		int oldHeight = tex.height;
		Color[] oldColors = tex.GetPixels();
		Color[] newColors = new Color[newWidth * newHeight];
		// The ratio (old-1)/(new-1) lines the last new pixel up with the last old one;
		// TextureScale divides (old-1) by the new size instead.
		float ratioX = newWidth > 1 ? (oldWidth - 1f) / (newWidth - 1f) : 0f;
		float ratioY = newHeight > 1 ? (oldHeight - 1f) / (newHeight - 1f) : 0f;
		for (int y = 0; y < newHeight; y++)
		{
			float fy = y * ratioY;
			int y0 = Mathf.Clamp((int)fy, 0, oldHeight - 1);
			int y1 = Mathf.Min(y0 + 1, oldHeight - 1);
			float ty = fy - y0;
			for (int x = 0; x < newWidth; x++)
			{
				float fx = x * ratioX;
				int x0 = Mathf.Clamp((int)fx, 0, oldWidth - 1);
				int x1 = Mathf.Min(x0 + 1, oldWidth - 1);
				float tx = fx - x0;
				Color bottom = Color.Lerp(oldColors[y0 * oldWidth + x0], oldColors[y0 * oldWidth + x1], tx);
				Color top = Color.Lerp(oldColors[y1 * oldWidth + x0], oldColors[y1 * oldWidth + x1], tx);
				newColors[y * newWidth + x] = Color.Lerp(bottom, top, ty);
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(newColors);
		tex.Apply();
	}
}
