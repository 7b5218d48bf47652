// Stands in for the Unity engine's Time: one frame is 1/60 s, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 60;
		internal static double t;  // the scaled clock
		internal static int frame;

		public static float time { get { return (float)t; } }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance ()
		{
			frame++;
			deltaTime = Step * timeScale;
			t += deltaTime;
		}

		internal static void Reset ()
		{
			t = 0;
			frame = 0;
			deltaTime = 0;
			timeScale = 1;
		}
	}
}
