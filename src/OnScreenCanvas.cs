/*
 * Persistent UI root that holds the loading, info, blocker, transition button and navigation bar
 * pieces and offers thin toggles for them. It starts with the transition button hidden, and a
 * screen click runs OnScreenManager's OnScreenClick before hiding the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OnScreenCanvas : MonoBehaviour {
	[SerializeField] public LoadingCanvas loading;
	[SerializeField] public InfoCanvas infos;
	[SerializeField] public Image blocker;
	[SerializeField] Button screenButton;
	[SerializeField] public NavigationBar navigationBar;

	void Awake () {
		DontDestroyOnLoad (this);
		UseTransitionButton(false);
	}

	public void InitializeTextures() {
		StartCoroutine("InitializeTexturesIEnum");
	}

	public void SetLoading(bool value, float duration) {
		loading.SetFader(value, duration);
		loading.SetActiveAnimations(value,duration);
    }

	public void UseTransitionButton(bool value) {
		screenButton.gameObject.SetActive(value);
	}

	public void ScreenClick() {
		// With no handler set, the click does nothing and the button stays visible.
		if(OnScreenManager.instance.OnScreenClick != null) {
			OnScreenManager.instance.OnScreenClick();
			UseTransitionButton(false);
		}
	}

	public void EnableButtonBlocker(bool value) {
		blocker.gameObject.SetActive(value);
	}

	IEnumerator InitializeTexturesIEnum() {
		infos.SetAll(true);
		// Infos and loading show for one frame with zero fade, then hide again.
		SetLoading(true,0f);
		yield return Yielders.EndOfFrame;
		infos.SetAll(false);
		SetLoading(false,0f);
	}
}
