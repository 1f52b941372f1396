using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The Loader scene's start: builds every pool while showing progress, then opens the main menu.
/// </summary>
public class Loader : MonoBehaviour
{
	/// <summary>
	/// Below this frame rate the pools spread their creation over frames.
	/// </summary>
	public const float MinFPS = 20f;

	[SerializeField] private Text text;
	[SerializeField] private Image fill;

	void Start()
	{
		// Made now, not first used mid-switch, where warming the overlay would drop its curtain.
		OnScreenManager.instance.InitializeCanvas();
		StartCoroutine(Load());
	}

	IEnumerator Load()
	{
		yield return StartCoroutine(MultiPoolManager.instance.ManualInitializePools(text, fill));
		TransitionManager.instance.SceneSwitch("MainMenu");
	}
}
