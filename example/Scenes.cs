// The scenes as the Unity editor would save them, built in code: scene 0 "Loading" and scene "Game".
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public static partial class Scenes
{
	/// <summary>
	/// Set by BuildCore on each Game build; the builder methods use them as parents for UI and
	/// world objects.
	/// </summary>
	public static Transform Canvas, World;
	public static readonly List<GameObject> Menus = new List<GameObject> ();
	/// <summary>
	/// Every object made through Make since the last Game build began, in creation order; Find
	/// searches only this list.
	/// </summary>
	static readonly List<GameObject> made = new List<GameObject> ();

	public static void Register ()
	{
		Host.RegisterScene ("Loading", () => Add<Loading> ("Loading"));
		Host.RegisterScene ("Game", BuildGame);
	}

	static void BuildGame ()
	{
		made.Clear ();
		Menus.Clear ();
		// BuildCore runs first so Canvas and World exist before anything is parented to them, and
		// both Wire steps run last so Find can reach every built object; a partial method with no
		// body makes its call do nothing.
		BuildCore ();
		BuildMenus ();
		BuildPlay ();
		WireMenus ();
		WirePlay ();
	}

	static partial void BuildMenus ();
	static partial void BuildPlay ();
	static partial void WireMenus ();
	static partial void WirePlay ();

	static void BuildCore ()
	{
		Camera cam = Add<Camera> ("Main Camera");
		cam.tag = "MainCamera";
		cam.orthographic = true;
		// Centres the camera in pixel coordinates, e.g. (960, 540, -10) on a 1920x1080 screen.
		cam.transform.position = new Vector3 (Screen.width / 2f, Screen.height / 2f, -10f);
		cam.gameObject.AddComponent<CameraShake> ();
		Add<EventSystem> ("EventSystem");
		Canvas = Add<Canvas> ("Canvas").transform;
		World = Make ("World").transform;
	}

	public static GameObject Make (string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent);
		made.Add (go);
		if (!active)
			go.SetActive (false);
		return go;
	}

	public static T Add<T> (string name, Transform parent = null, bool active = true) where T : Component
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	public static GameObject Find (string name)
	{
		// For duplicate names the earliest made object wins; destroyed objects fail the Unity test
		// and are skipped.
		foreach (GameObject go in made)
			if (go && go.name == name)
				return go;
		return null;
	}

	public static GameObject At (string name, Transform parent, float x, float y, bool active = true)
	{
		GameObject go = Make (name, parent, active);
		// Set after parenting, so x and y are world coordinates, not local ones.
		go.transform.position = new Vector3 (x, y, 0f);
		return go;
	}

	public static TMPro.TextMeshProUGUI Label (string name, Transform parent, string text = "")
	{
		TMPro.TextMeshProUGUI t = Add<TMPro.TextMeshProUGUI> (name, parent);
		t.text = text;
		return t;
	}

	public static Button Btn (string name, Transform parent, UnityAction onClick)
	{
		GameObject go = Make (name, parent);
		go.AddComponent<Image> ();
		Button b = go.AddComponent<Button> ();
		if (onClick != null)
			b.onClick.AddListener (onClick);
		return b;
	}

	public static void Menu (GameObject go)
	{
		Menus.Add (go);
	}
}
