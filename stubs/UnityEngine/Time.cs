// Stands in for the Unity engine's Time: one frame is 1/60 s, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 60;
		internal static double t, ut;  // scaled and unscaled clocks
		internal static int frame;

		public static float time { get { return (float)t; } }
		public static float unscaledTime { get { return (float)ut; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance ()
		{
			frame++;
			unscaledDeltaTime = Step;
			deltaTime = Step * timeScale;
			t += deltaTime;
			ut += Step;
		}

		internal static void Reset ()
		{
			t = ut = 0;
			frame = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1;
		}
	}
}
