using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage HUD: the score and the multiplier applied to scored points.
/// </summary>
public class UIManager : MonoBehaviour
{
	[SerializeField]
	private Text scoreText;

	public int scoreMultiplier = 1;

	private int score;

	private static UIManager _instance;
	public static UIManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(UIManager)) as UIManager;
			}
			return _instance;
		}
	}

	public void UpdateScore(int n)
	{
		score += n;
		scoreText.text = score.ToString();
	}
}
