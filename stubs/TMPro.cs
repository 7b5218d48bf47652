// Stands in for TextMesh Pro (TMPro): text components with their text, colour, outline colour and font.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_FontAsset : Object
	{
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Color outlineColor { get; set; } = Color.black;
		public TMP_FontAsset font { get; set; }

		public void SetText (string sourceText)
		{
			text = sourceText;
		}
	}

	// On a canvas.
	public class TextMeshProUGUI : TMP_Text
	{
	}

	// In the world.
	public class TextMeshPro : TMP_Text
	{
	}
}
