// Stands in for the Unity engine's UnityEngine.UI (Graphic, Image, Text, Button, Slider, layout pieces)
// and for Canvas and CanvasGroup. Nothing renders: the components hold their state.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
	}
}

namespace UnityEngine.UI
{
	// The mesh a graphic hands to the renderer; with no renderer it stays empty.
	public class VertexHelper
	{
		public void Clear () { }
	}

	public abstract class Graphic : UIBehaviour
	{
		Material mat;

		public virtual Color color { get; set; } = Color.white;

		public virtual Material material
		{
			get { return mat ?? (mat = new Material ()); }
			set { mat = value; }
		}

		// A renderer would rebuild the graphic after these; there is none.
		public virtual void SetMaterialDirty () { }
		public virtual void SetVerticesDirty () { }

		protected virtual void OnPopulateMesh (VertexHelper vh) { vh.Clear (); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		Sprite overrideSpr;

		public Sprite sprite { get; set; }

		public Sprite overrideSprite
		{
			get { return overrideSpr ?? sprite; }
			set { overrideSpr = value; }
		}
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent ();
	}

	public class Slider : Selectable
	{
		float val, min, max = 1;

		public float minValue { get { return min; } set { min = value; val = Mathf.Clamp (val, min, max); } }
		public float maxValue { get { return max; } set { max = value; val = Mathf.Clamp (val, min, max); } }
		public float value { get { return val; } set { val = Mathf.Clamp (value, min, max); } }
	}

	public class ToggleGroup : UIBehaviour { }
	public abstract class LayoutGroup : UIBehaviour { }
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class ContentSizeFitter : UIBehaviour { }
}
