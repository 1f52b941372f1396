// The host: registers the game's prefabs and scenes, loads scene Loader, then reads one command a
// line from standard input (frames, click, key, touch, drag, move, seed, show, quit).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Host.Register();
		Engine.LoadScene("Loader");
		string line;
		// Input ends at end of stream as well as on quit; Engine.Quit runs in both cases.
		while ((line = Console.ReadLine()) != null)
		{
			// Repeated spaces collapse, so "frames  3" reads as two words.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			Console.Write(Run(words[0], words.Skip(1).ToArray()));
		}
		Engine.Quit();
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command and returns what it prints.</summary>
	public static string Run(string command, string[] args)
	{
		switch (command)
		{
			case "frames":
				// Commands trust their arguments: a missing or malformed one throws out of Run.
				Engine.Frames(int.Parse(args[0]));
				return string.Empty;
			case "click":
				return Host.Click(args[0]);
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0]);
				// Held for one frame and released on the next, so the key is down for exactly one
				// frame.
				Input.PressKey(key);
				Engine.Frame();
				Input.ReleaseKey(key);
				Engine.Frame();
				return string.Empty;
			case "touch":
				Host.Touch(F(args[0]), F(args[1]), F(args[2]), F(args[3]));
				return string.Empty;
			case "drag":
				return Host.Drag(args[0], F(args[1]));
			case "move":
				GameObject moved = Host.Find(args[0]);
				if (moved == null) return "no object " + args[0] + "\n";
				moved.transform.position = new Vector3(F(args[1]), F(args[2]), F(args[3]));
				return string.Empty;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(args[0]));
				return string.Empty;
			case "show":
				return Show(args.Length > 0 ? args[0] : null);
			default:
				return "unknown command " + command + "\n";
		}
	}

	/// <summary>The active hierarchy under path, or under every root: name, position and any text.</summary>
	public static string Show(string path)
	{
		StringBuilder sb = new StringBuilder();
		if (path == null)
		{
			sb.Append("scene ").Append(Application.loadedLevelName).Append('\n');
			foreach (GameObject root in Engine.Roots()) Show(root.transform, 0, sb);
		}
		else
		{
			GameObject go = Host.Find(path);
			if (go == null) return "no object " + path + "\n";
			// An inactive object gives only its name, not its subtree.
			if (!go.activeInHierarchy) return go.name + " (inactive)\n";
			Show(go.transform, 0, sb);
		}
		return sb.ToString();
	}

	static void Show(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy) return;
		BaseZombie zombie = t.GetComponent<BaseZombie>();
		if (zombie != null && zombie.isQueued) return; // nothing of it is on screen
		sb.Append(' ', depth * 2).Append(t.name).Append(' ').Append(t.position.ToString());
		// Rotation and scale appear only when they differ from the defaults.
		if (t.rotation != Quaternion.identity) sb.Append(" rot=").Append(t.eulerAngles.ToString());
		if (t.localScale != Vector3.one) sb.Append(" scale=").Append(t.localScale.ToString());
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled) sb.Append(" \"").Append(text.text).Append('"');
		TextMesh mesh = t.GetComponent<TextMesh>();
		if (mesh != null) sb.Append(" \"").Append(mesh.text).Append('"');
		if (zombie != null) sb.Append(' ').Append(zombie.AI.lifeState);
		CanvasGroup group = t.GetComponent<CanvasGroup>();
		// With "0.##", 0.5 prints 0.5, 1 prints 1, and 0.333 prints 0.33.
		if (group != null) sb.Append(" alpha=").Append(group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		Image image = t.GetComponent<Image>();
		if (image != null && image.fillAmount < 1f) sb.Append(" fill=").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
		sb.Append('\n');
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
	}
}
