// Stand-in for Unity's Application, Screen, SystemInfo and Debug.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int loadedLevel { get; internal set; } = -1;

		/// <summary>The load happens at the start of the next frame; the operation is done after it.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.QueueLoad(levelName); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceVersion { get { return "Null Device (engine stand-in)"; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine("[log] " + message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("[warning] " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("[exception] " + e); }
	}
}
