/*
 * Returns one of the given paths, each with equal odds, chosen at random.
 */
using UnityEngine;

public static class AudioBank
{
	public static string SHUFFLEAUDIO(params string[] paths)
	{
		return paths[Random.Range(0, paths.Length)];
	}
}
