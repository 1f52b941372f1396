// Stand-in for Unity's Resources: host-registered prefabs by path, else files under Resources/
// beside the program (.csv/.json/.txt as TextAsset, .wav as a blank AudioClip).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab = Engine.LoadPrefab(path);
			if (prefab != null) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in new[] { ".csv", ".json", ".txt" })
			{
				if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
			}
			if (File.Exists(file + ".wav")) return new AudioClip { name = Path.GetFileName(path) };
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AudioClip : Object { }
}
