// Stands in for the Unity engine's Camera: one orthographic camera, one world unit per screen pixel.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }

		// The enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.AllObjects ())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera> () is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
	}
}
