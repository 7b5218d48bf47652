// Stands in for the in-game log viewer (Reporter): keeps the log messages and draws the latest in OnGUIDraw.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	const int shown = 20, lineHeight = 30;

	public List<string> logs = new List<string> ();

	void OnEnable ()
	{
		Application.logMessageReceived += Keep;
	}

	void OnDisable ()
	{
		Application.logMessageReceived -= Keep;
	}

	void Keep (string condition, string stackTrace, LogType type)
	{
		logs.Add (type + ": " + condition);
	}

	public void OnGUIDraw ()
	{
		int first = Math.Max (0, logs.Count - shown);
		for (int i = first; i < logs.Count; i++)
			GUI.Label (new Rect (0, (i - first) * lineHeight, Screen.width, lineHeight), logs [i]);
	}
}
