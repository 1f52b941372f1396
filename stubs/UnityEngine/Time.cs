// Stand-in for Unity's Time: a fixed 1/60 s frame, so runs repeat.
namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 1f / 60f;

		public static float deltaTime { get { return Step * timeScale; } }
		public static float unscaledDeltaTime { get { return Step; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			frameCount++;
			time += deltaTime;
			// Unity uses the wall clock; here each frame adds one Step.
			realtimeSinceStartup += Step;
		}

		internal static void Reset()
		{
			frameCount = 0;
			time = 0f;
			realtimeSinceStartup = 0f;
			timeScale = 1f;
		}
	}
}
