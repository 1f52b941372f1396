/*
 * Stage map button that reports its GameObject name through OnClickStageButton when clicked, and
 * can show a number, show a flag color or be disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StageButton : MonoBehaviour {
	public Action<string> OnClickStageButton;
	[SerializeField] Text stageNumber;
	[SerializeField] Image stageFlag;
	Button button;

	void Start() {
		button = GetComponent<Button>();
		button.onClick.AddListener(OnClickStage);
	}
	
	void OnDestroy() {
		button.onClick.RemoveListener(OnClickStage);
	}

	public void SetFlagColor(Color color) {
		stageFlag.color = color;
	}

	public void SetNumber(int index) {
		// Index is zero-based, so index 0 shows "1".
		stageNumber.text = (index + 1).ToString();
	}

	void OnClickStage() {	
		if(OnClickStageButton != null ) {
			OnClickStageButton(this.gameObject.name);
		} else {
			Debug.LogError("Clicked " + this.gameObject.name);
		}
	}

	public void DisableButton() {
		if (button == null) {
			// This can run before Start, so the Button is fetched here too.
			button = GetComponent<Button>();
		}
		button.interactable = false;
	}
}
