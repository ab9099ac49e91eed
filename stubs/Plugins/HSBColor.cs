// Stand-in for the Unify community script HSBColor (not here): a hue/saturation/brightness colour
// that converts to an RGB Color.
using UnityEngine;

public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public HSBColor(float h, float s, float b)
		: this(h, s, b, 1f)
	{
	}

	public static Color ToColor(HSBColor hsbColor)
	{
		float r = hsbColor.b;
		float g = hsbColor.b;
		float bl = hsbColor.b;
		if (hsbColor.s != 0f)
		{
			float max = hsbColor.b;
			float dif = hsbColor.b * hsbColor.s;
			float min = hsbColor.b - dif;
			float h = hsbColor.h * 360f;
			if (h < 60f)
			{
				r = max; g = h * dif / 60f + min; bl = min;
			}
			else if (h < 120f)
			{
				r = -(h - 120f) * dif / 60f + min; g = max; bl = min;
			}
			else if (h < 180f)
			{
				r = min; g = max; bl = (h - 120f) * dif / 60f + min;
			}
			else if (h < 240f)
			{
				r = min; g = -(h - 240f) * dif / 60f + min; bl = max;
			}
			else if (h < 300f)
			{
				r = (h - 240f) * dif / 60f + min; g = min; bl = max;
			}
			else if (h <= 360f)
			{
				r = max; g = min; bl = -(h - 360f) * dif / 60f + min;
			}
			else
			{
				r = 0f; g = 0f; bl = 0f;
			}
		}
		return new Color(Mathf.Clamp01(r), Mathf.Clamp01(g), Mathf.Clamp01(bl), hsbColor.a);
	}

	public Color ToColor()
	{
		return ToColor(this);
	}
}
