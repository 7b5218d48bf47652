// One run of the game as a player starts it: a fresh engine, the game's statics as at launch, its own saved data,
// seeded randomness, and the typed commands of the example.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public sealed class Session : IDisposable
{
	static Dictionary<FieldInfo, object> launchStatics;
	public readonly StringWriter Out = new StringWriter ();
	public readonly string Prefs = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N") + ".txt");

	public Session (int seed = 1, bool start = true)
	{
		Host.Out = Out;
		if (start)
			Start (seed);
	}

	// Launches the game (again): what is saved stays, everything else is as at launch.
	public void Start (int seed = 1)
	{
		Host.Reset ();
		RestoreStatics ();
		PlayerPrefs.FilePath = Prefs;
		UnityEngine.Random.InitState (seed);
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Host.RunFrames (Commands.FramesAfter);
	}

	// Runs the commands and returns what they printed.
	public string Do (params string[] lines)
	{
		int from = Out.GetStringBuilder ().Length;
		foreach (string line in lines)
			Commands.Run (line);
		return Out.ToString ().Substring (from);
	}

	public string Show ()
	{
		return Do ("show");
	}

	// What `show` printed on the line "name: value", or null.
	public static string Value (string shown, string name)
	{
		string line = shown.Split ('\n').Select (l => l.TrimEnd ('\r')).FirstOrDefault (l => l.StartsWith (name + ": "));
		return line == null ? null : line.Substring (name.Length + 2);
	}

	public void Dispose ()
	{
		Host.Reset ();
		Store.TestPaid = false;
		Host.Out = Console.Out;
		File.Delete (Prefs);
	}

	static void RestoreStatics ()
	{
		if (launchStatics == null) {
			launchStatics = new Dictionary<FieldInfo, object> ();
			foreach (Assembly a in new[] { typeof (Game).Assembly, typeof (Scenes).Assembly })
				foreach (Type t in a.GetTypes ())
					if (!t.IsGenericTypeDefinition)
						foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly)
								launchStatics[f] = f.GetValue (null);
		}
		foreach (KeyValuePair<FieldInfo, object> s in launchStatics)
			s.Key.SetValue (null, s.Value);
	}
}
