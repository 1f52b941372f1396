/*
 * Button handler that hides the stage select popup, then deactivates this object.
 */
using UnityEngine;
using StageSelect;

public class Areabutton : MonoBehaviour {
	public void OnPressAreaButton () {
		StageSelectPopup.Instance.Hide (false);
		gameObject.SetActive (false);
	}
}
