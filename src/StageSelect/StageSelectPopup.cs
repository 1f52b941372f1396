using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace StageSelect
{
	/// <summary>
	/// Shows a stage's missions, zombies and reward, and starts that stage from its play button.
	/// The panel object is deactivated while hidden; this object stays active so Instance finds it.
	/// </summary>
	public class StageSelectPopup : MonoBehaviour
	{
		[SerializeField]
		private GameObject panel;
		[SerializeField]
		private CanvasGroup group;
		[SerializeField]
		private Text missionsText;
		[SerializeField]
		private Text zombiesText;
		[SerializeField]
		private Text rewardText;

		private StageData stage;
		private List<MissionsData> missions;
		private List<ZombieData> zombies;
		private float fadeDuration;

		private static StageSelectPopup _instance;
		public static StageSelectPopup Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = FindObjectOfType<StageSelectPopup>();
				}
				return _instance;
			}
		}

		public void SetPopupData(StageData stage, List<MissionsData> missions, List<ZombieData> zombies, float duration)
		{
			this.stage = stage;
			this.missions = missions;
			this.zombies = zombies;
			fadeDuration = duration;

			List<string> missionLines = new List<string>();
			int reward = 0;
			foreach(MissionsData mission in missions)
			{
				missionLines.Add(string.Join(" ", mission.Description));
				// Truncated as StageDataHolder pays it.
				reward += (int)mission.Reward;
			}

			List<string> zombieNames = new List<string>();
			foreach(ZombieData zombie in zombies)
			{
				zombieNames.Add(zombie.Name);
			}

			missionsText.text = string.Join("\n", missionLines);
			zombiesText.text = string.Join(", ", zombieNames);
			rewardText.text = reward.ToString();

			Hide(true);
		}

		/// <summary>
		/// false hides the popup, true shows it; either fades over the duration last given to
		/// SetPopupData.
		/// </summary>
		public void Hide(bool show)
		{
			StopAllCoroutines();
			StartCoroutine(Fade(show));
		}

		/// <summary>
		/// Wired to the play button.
		/// </summary>
		public void OnClickPlay()
		{
			StageDataHolder.Instance.SetDatas(stage, missions, zombies);
			LoadingScreen.Instance.Show("Game");
		}

		IEnumerator Fade(bool show)
		{
			float from = panel.activeSelf ? group.alpha : 0f;
			float to = show ? 1f : 0f;
			float t = 0f;

			group.alpha = from;
			panel.SetActive(true);
			group.interactable = false;

			while(t < fadeDuration)
			{
				t += Time.deltaTime;
				group.alpha = Mathf.Lerp(from, to, t / fadeDuration);
				yield return null;
			}

			group.alpha = to;
			group.interactable = show;
			panel.SetActive(show);
		}
	}
}
