// The host's part: registers the two scenes, loads scene 0, runs frames and turns typed commands into touches.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Host.RunFrames (Commands.FramesAfter);
		string line;
		while (!Host.Quitted && (line = Console.ReadLine ()) != null)
			if (!Commands.Run (line))
				break;
	}
}
