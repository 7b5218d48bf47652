// Stands in for the Unity engine's assets and renderers: Texture, Texture2D, Sprite, Material, Shader,
// TextAsset, Renderer, SpriteRenderer, LineRenderer. Nothing is drawn; they hold their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	// Pixels in memory, row 0 at the bottom as in Unity.
	public class Texture2D : Texture
	{
		Color[] pixels;

		public TextureFormat format { get; private set; }

		public Texture2D (int width, int height) : this (width, height, TextureFormat.RGBA32, true) { }

		public Texture2D (int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			pixels = new Color[width * height];
		}

		public void SetPixel (int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		// Copies the source rectangle of the screen to (destX, destY); the screen is blank (clear pixels).
		public void ReadPixels (Rect source, int destX, int destY)
		{
			int w = Mathf.RoundToInt (source.width), h = Mathf.RoundToInt (source.height);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					SetPixel (destX + x, destY + y, Color.clear);
		}

		// Uploads the pixels to the graphics card in Unity; there is none here.
		public void Apply () { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		// The pivot and pixels per unit only matter to a renderer.
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		// Shader properties by name, floats and colours.
		readonly Dictionary<string, object> properties = new Dictionary<string, object> ();

		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }

		public void SetFloat (string name, float value) { properties[name] = value; }
		public void SetColor (string name, Color value) { properties[name] = value; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset () : this ("") { }
		public TextAsset (string text) { this.text = text; }
	}

	public class Renderer : Component
	{
		Material mat;

		public bool enabled { get; set; } = true;

		// Each renderer gets a material of its own the first time it is asked, as in Unity.
		public Material material
		{
			get { return mat ?? (mat = new Material ()); }
			set { mat = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];

		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize (ref positions, Math.Max (0, value)); }
		}

		[Obsolete ("Use positionCount")]
		public int numPositions { get { return positionCount; } set { positionCount = value; } }

		// Sets as many positions as the array holds, up to positionCount.
		public void SetPositions (Vector3[] newPositions)
		{
			Array.Copy (newPositions, positions, Math.Min (newPositions.Length, positions.Length));
		}
	}
}
