// Stands in for the HSBColor helper: hue, saturation and brightness (each 0..1) to a Color.
using System;
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public HSBColor (float h, float s, float b, float a = 1)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public static Color ToColor (HSBColor hsb)
	{
		float h = (hsb.h % 1 + 1) % 1 * 6;
		int i = (int)Math.Floor (h) % 6;
		float f = h - (float)Math.Floor (h);
		float v = hsb.b, p = v * (1 - hsb.s), q = v * (1 - hsb.s * f), t = v * (1 - hsb.s * (1 - f));
		switch (i) {
		case 0: return new Color (v, t, p, hsb.a);
		case 1: return new Color (q, v, p, hsb.a);
		case 2: return new Color (p, v, t, hsb.a);
		case 3: return new Color (p, q, v, hsb.a);
		case 4: return new Color (t, p, v, hsb.a);
		default: return new Color (v, p, q, hsb.a);
		}
	}
}
