using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The stage map: one StageButton per stage laid out from buttonsParent at a fixed spacing, and a
/// player marker that walks to the clicked stage.
/// </summary>
public class StageArea : MonoBehaviour
{
	private const string ICON_NAME = "Icon";

	/// <summary>
	/// Needs a Button, a StageButton and a child Text named "Icon".
	/// </summary>
	[SerializeField]
	private GameObject stageButtonPrefab;
	[SerializeField]
	private Transform buttonsParent;
	[SerializeField]
	private Vector3 buttonSpacing = new Vector3(100f, 0f, 0f);
	[SerializeField]
	private Transform playerMarker;
	[SerializeField]
	private float moveDuration = 0.5f;
	[SerializeField]
	private Color completedFlagColor = Color.green;
	[SerializeField]
	private Color flagColor = Color.red;

	public Button areaButton;

	public bool isPlayerMoving { get; private set; }

	List<StageButton> stageButtons = new List<StageButton>();

	/// <summary>
	/// The button is named as the stage, since StageButton reports its object name on click.
	/// </summary>
	public StageButton InstantiateButton(int i)
	{
		GameObject buttonObject = Instantiate(stageButtonPrefab);
		buttonObject.name = StageSelectManager.Instance.StageDataManager.StageList[i].Name;
		buttonObject.transform.SetParent(buttonsParent, false);
		buttonObject.transform.localPosition = buttonSpacing * i;
		buttonObject.SetActive(true);

		StageButton stageButton = buttonObject.GetComponent<StageButton>();
		stageButton.SetNumber(i);
		stageButtons.Add(stageButton);

		return stageButton;
	}

	public void SetIcons(string missionType, int i, bool completed)
	{
		stageButtons[i].transform.Find(ICON_NAME).GetComponent<Text>().text = missionType;
		stageButtons[i].SetFlagColor(completed ? completedFlagColor : flagColor);
	}

	/// <summary>
	/// i is the stage index; -1 places the marker at the start, one spacing before the first stage.
	/// </summary>
	public void SetPlayerPosition(int i)
	{
		playerMarker.position = GetStagePosition(i);
	}

	public void OnClickStage(string stageName)
	{
		int index = stageButtons.FindIndex(x => x.gameObject.name == stageName);
		StartCoroutine(MovePlayer(GetStagePosition(index)));
		areaButton.gameObject.SetActive(true);
	}

	Vector3 GetStagePosition(int i)
	{
		return buttonsParent.TransformPoint(buttonSpacing * i);
	}

	IEnumerator MovePlayer(Vector3 target)
	{
		isPlayerMoving = true;
		Vector3 start = playerMarker.position;
		float t = 0f;

		while(t < moveDuration)
		{
			t += Time.deltaTime;
			playerMarker.position = Vector3.Lerp(start, target, t / moveDuration);
			yield return null;
		}

		isPlayerMoving = false;
	}
}
