// The typed commands: each one a touch, a key or a look at the screen, followed by frames until the next one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Commands
{
	public const int FramesAfter = 10;

	/// <summary>
	/// Splits the line on spaces and acts on the first word. Main keeps reading lines while this
	/// returns true, so only quit, or a frame run that leaves Host.Quitted set, ends the session.
	/// Blank lines, show and unknown words return at once without running any frames.
	/// </summary>
	public static bool Run (string line)
	{
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0]) {
		case "tap":
			string name = w.Length > 1 ? w[1] : "";
			Button b = FindActive<Button> (name);
			// A named active Button is clicked through the host. With no such button, the name is
			// tried as a link of an active TextPic. The message is printed when whichever route
			// was taken reports false. A missing name is passed on as an empty string.
			if (b == null ? !TapLink (name) : !Host.Click (b))
				Host.Out.WriteLine ("nothing to tap: " + name);
			break;
		case "draw":
			List<Vector3> points = new List<Vector3> ();
			for (int i = 1; i < w.Length; i++) {
				GameObject v = FindActiveObject ("Vertex" + w[i]);
				// One unknown vertex aborts the whole drawing before any press, so a partly drawn
				// shape is never sent.
				if (v == null) {
					Host.Out.WriteLine ("no vertex " + w[i]);
					return true;
				}
				points.Add (v.transform.position);
			}
			Drag (points);
			break;
		case "swipe":
			// Any word other than left, or none, swipes right. On a 1080-wide screen a left swipe
			// runs from x 840 to x 240 through the centre.
			float dir = w.Length > 1 && w[1] == "left" ? -1f : 1f;
			Vector3 mid = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0f);
			Drag (new List<Vector3> { mid - new Vector3 (300f * dir, 0f, 0f), mid + new Vector3 (300f * dir, 0f, 0f) });
			break;
		case "key":
			Input.PressKey (KeyCode.Escape);
			break;
		case "click":
			Host.GuiClick (Num (w, 1), Num (w, 2));
			break;
		case "answer":
			NativeDialogs.Answer (w.Length > 1 ? w[1] : "");
			break;
		case "background":
			Host.SetPaused (true);
			break;
		case "foreground":
			Host.SetPaused (false);
			break;
		case "wait":
			Host.RunSeconds (Num (w, 1));
			break;
		case "show":
			Show ();
			return true;
		case "quit":
			return false;
		default:
			Host.Out.WriteLine ("unknown command: " + w[0]);
			return true;
		}
		// Every command that reaches here runs FramesAfter frames, as Main does after loading
		// scene 0, so the screen has settled before the next line is read.
		Host.RunFrames (FramesAfter);
		return !Host.Quitted;
	}

	static float Num (string[] w, int i)
	{
		// A missing word counts as 0, so wait alone runs no time. The invariant culture reads 1.5
		// with a dot whatever the machine's locale, and a word that isn't a number makes
		// float.Parse throw.
		return w.Length > i ? float.Parse (w[i], CultureInfo.InvariantCulture) : 0f;
	}

	// Press on the first point, move over the others a few frames each, release on the last.
	static void Drag (List<Vector3> points)
	{
		Input.SetMouse (points[0], true);
		Host.RunFrames (2);
		// Each segment is covered in four frames at a quarter step each. For draw 1 3 2 that is 8
		// positions after the 2 frames spent on the press.
		for (int i = 1; i < points.Count; i++)
			for (int s = 1; s <= 4; s++) {
				Input.SetMouse (Vector3.Lerp (points[i - 1], points[i], s / 4f), true);
				Host.Frame ();
			}
		// The release gets no frame of its own here; Run's following FramesAfter frames deliver
		// it.
		Input.SetMouse (points[points.Count - 1], false);
	}

	// A tap on a link of a text with <a href=NAME> links.
	static bool TapLink (string name)
	{
		foreach (GameObject go in Host.AllObjects ()) {
			UnityEngine.UI.Extensions.TextPic t = go.GetComponent<UnityEngine.UI.Extensions.TextPic> ();
			// Stops at the first active text whose ClickHref accepts the name, so only one link is
			// tapped.
			if (t != null && go.activeInHierarchy && t.ClickHref (name))
				return true;
		}
		return false;
	}

	static T FindActive<T> (string name) where T : Component
	{
		GameObject go = FindActiveObject (name);
		return go == null ? null : go.GetComponent<T> ();
	}

	static GameObject FindActiveObject (string name)
	{
		// Returns the first active object with exactly this name, in Host.AllObjects order;
		// inactive objects of the same name are passed over.
		foreach (GameObject go in Host.AllObjects ())
			if (go.name == name && go.activeInHierarchy)
				return go;
		return null;
	}

	static string CardShape ()
	{
		// While a soul strike is active, the level's valid dots are shown in place of the card
		// shape.
		if (SSManager.Ins != null && SSManager.Ins.isActive () && LevelManager.Ins.mValidNodes != null)
			return string.Join (" ", LevelManager.Ins.mValidNodes) + " (soul strike dots)";
		if (CardsManager.Ins == null || CardsManager.Ins.cCard == null || !CardsManager.Ins.cCard.gameObject.activeInHierarchy)
			return null;
		// The current card's vertex order is read by reflection from its non-public instance field
		// lineRendererPos.
		int[] shape = typeof (Card).GetField ("lineRendererPos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (CardsManager.Ins.cCard) as int[];
		return shape == null ? null : string.Join (" ", shape);
	}

	public static void Show ()
	{
		List<string> menus = new List<string> ();
		foreach (GameObject m in Scenes.Menus)
			if (m && m.activeInHierarchy)
				menus.Add (m.name);
		Host.Out.WriteLine ("menus: " + string.Join (", ", menus));
		if (NativeDialogs.Open != null)
			Host.Out.WriteLine ("dialog: " + NativeDialogs.Open);
		foreach (GameObject go in Host.AllObjects ()) {
			if (!go.activeInHierarchy)
				continue;
			string text = null;
			TMP_Text tmp = go.GetComponent<TMP_Text> ();
			Text t = go.GetComponent<Text> ();
			Slider s = go.GetComponent<Slider> ();
			Image image = go.GetComponent<Image> ();
			// On an enabled image the override sprite wins over the sprite. A named sprite takes
			// precedence over TMP text, then legacy Text, then a slider, so each object prints at
			// most one line, for example TimeSlider: 100 / 100.
			Sprite sprite = image == null || !image.enabled ? null : image.overrideSprite ?? image.sprite;
			if (sprite != null && !string.IsNullOrEmpty (sprite.name))
				text = "[" + sprite.name + "]";
			else if (tmp != null)
				text = tmp.text;
			else if (t != null)
				text = t.text;
			else if (s != null)
				text = s.value.ToString ("0.##", CultureInfo.InvariantCulture) + " / " + s.maxValue.ToString ("0.##", CultureInfo.InvariantCulture);
			if (!string.IsNullOrEmpty (text))
				Host.Out.WriteLine (go.name + ": " + text.Replace ("\n", " "));
		}
		Character enemy = LevelManager.Ins == null ? null : LevelManager.Ins.currentEnemy;
		if (Game.isIngame () && enemy != null && enemy.gameObject.activeInHierarchy)
			Host.Out.WriteLine ("enemy: " + enemy.name + " " + enemy.life + "/" + enemy.totalLife);
		if (Game.isIngame ())
			Host.Out.WriteLine ("hearts: " + LevelManager.Ins.heartList.FindAll (h => h.activeInHierarchy).Count);
		string shape = CardShape ();
		if (shape != null)
			Host.Out.WriteLine ("card: " + shape);
		if (Host.GuiLog.Count > 0)
			Host.Out.WriteLine ("gui: " + string.Join (" | ", Host.GuiLog));
	}
}
