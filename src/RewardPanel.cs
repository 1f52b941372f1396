using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gift panel of the camera canvas: the open button pays the price given to OnEnter, the free
/// button pays nothing, and both show the labels of what was won.
/// </summary>
public class RewardPanel : MonoBehaviour
{
	public Image BG;
	public CanvasGroup group;

	[SerializeField]
	private Button openButton;
	[SerializeField]
	private Button freeButton;
	[SerializeField]
	private Text resultText;

	private int price;

	/// <summary>
	/// The preload loads the gift music at once (its sounds over the next frames), so it plays.
	/// </summary>
	public void PlayBGM()
	{
		RewardManager.Instance.PreloadAudio();
		RewardManager.Instance.PlayBGM();
	}

	public void OnEnter(int price)
	{
		this.price = price;
		resultText.text = string.Empty;
		openButton.interactable = true;
		freeButton.interactable = true;
	}

	/// <summary>
	/// Wired to the open button.
	/// </summary>
	public void OnClickOpen()
	{
		if(RewardManager.Instance.CanOpen(price))
		{
			OpenReward();
		}
	}

	public void OnClickFree()
	{
		if(RewardManager.Instance.CanOpen(0, true))
		{
			OpenReward();
		}
	}

	public void DisableButtons()
	{
		openButton.interactable = false;
		freeButton.interactable = false;
	}

	void OpenReward()
	{
		RewardManager.Instance.UnlockRandomReward();
		resultText.text = string.Join("\n", RewardManager.Instance.Labels);
	}
}
