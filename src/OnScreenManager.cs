/*
 * Singleton facade that forwards info box, text, icon, notification, shade and navigation bar
 * requests to an InfoCanvas and its parent OnScreenCanvas. Awake takes the canvas from
 * TransitionManager's canvas when none is assigned, starts the parent's texture warm-up and
 * reparents this object under the same parent. Info box and icon calls also toggle the parent's
 * transition button, whose click invokes OnScreenClick. Pressing H unloads unused assets.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnScreenManager : MonoBehaviour {
	public delegate void Delegate ();
	public Delegate OnScreenClick;
    public Delegate OnInfoBoxClick;
	private static OnScreenManager _instance = null;
	public static OnScreenManager instance {
		get {
			_instance = _instance ?? FindObjectOfType<OnScreenManager>();
			// Creates a new GameObject with this component when none is found in the scene.
			_instance = _instance ?? new GameObject("OnScreen Manager").AddComponent<OnScreenManager>();
			return _instance;
		}
	}
	public InfoCanvas canvas;
	private OnScreenCanvas parentCanvas;
	void Awake() {
		InitializeCanvas();
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.H)) {
			Resources.UnloadUnusedAssets();
		}
	}

	public void InitializeCanvas() {
		// parentCanvas is only set here when canvas starts unassigned; otherwise SetInfoIcon
		// resolves it lazily, and the other parentCanvas calls need that to have happened first.
		if(canvas == null) {
			// First access to TransitionManager.instance can create that manager, which loads or
			// finds the OnScreenCanvas.
			canvas = TransitionManager.instance.canvas.infos;
		parentCanvas = canvas.transform.parent.GetComponent<OnScreenCanvas>();
		parentCanvas.InitializeTextures();
			gameObject.transform.parent = canvas.transform.parent;
		}

	}

	public NavigationBar navigation
    {
        get {
            return parentCanvas.navigationBar;
        }
    }

    public void SetInfoBox(string title, string description, string pages, bool show, float duration = 2f)
    {
			parentCanvas.UseTransitionButton(show);
			// Hiding uses only duration; title, description and pages are ignored.
			if(!show) {
				canvas.HideInfoBox(duration);
			} else {
				canvas.SetInfoBox(title,description, pages, show,duration);
			}	
	}

    public void SetInfoText(string text, bool show, float duration = 2f)
    {
        if (!show)
        {
            canvas.HideInfoText(duration);
        }
        else
        {
            canvas.SetInfoText(text, show, duration);
        }
    }

    public void SetInfoIcon(string description, bool show, bool withShade = true)
    {
        if (parentCanvas == null) {
            parentCanvas = canvas.transform.parent.GetComponent<OnScreenCanvas>();
        }

        parentCanvas.UseTransitionButton(show);
			// The icon always hides over a fixed 2 seconds, and the shade below fades over 1
			// second.
			if(!show) {
				canvas.HideInfoIcon(2f);
			} else {
				canvas.SetInfoIcon(description, show);
			}
				
		if (withShade) {
				ShowShade(show,1f);
		}
	}

	public void SetInfoIconSmall(string description, string iconName, bool show, float duration = 2f, string subText = "", bool withShade = true) {
		if(!show) {
			canvas.HideInfoIconSmall(duration);
		} else {
			canvas.SetInfoIconSmall(description, iconName, subText, show, duration);
		}
		// The shade uses the same duration as the icon.
		if (withShade) {
			ShowShade(show,duration);
		}
	}

	public void SetNotificationBar(string description, bool show, float duration = 3f) {
		canvas.SetNotificationBar(description, show, duration);
	}

	public void CloseNotificationBar() {
		canvas.CloseNotificationBar();
	}

	public void SetTitle(string title) {
		parentCanvas.navigationBar.SetTitle(title);
	}

	public void SetLevel(string level) {
		parentCanvas.navigationBar.SetLevel(level);
	}

	public void SetCoin(int value) {
		parentCanvas.navigationBar.SetCoin(value);
	}

	public void SetGift(int value) {
		parentCanvas.navigationBar.SetGift(value);
	}
	public void SetGiftButton(bool value) {
		parentCanvas.navigationBar.SetGiftButton(value);
	}
	public void ShowNavigationBar(bool show) {
		if(show) {
			// Showing the bar first closes any notification bar instantly.
			SetNotificationBar(string.Empty, false, 0f);

		} 
		// SetActive is only called when the state actually changes.
		if(parentCanvas.navigationBar.gameObject.activeSelf != show) {
			parentCanvas.navigationBar.gameObject.SetActive(show);
		}
		
	}	

	public void ShowNavigationBarBack(bool show) {
		parentCanvas.navigationBar.EnableBack(show);
	}

	public void ShowShade(bool value, float duration, Color? color = null, bool showBar = true)
    {
			canvas.ShowShade(value,duration,color, showBar);
	}

	public void BlockButtons(bool value) {
		parentCanvas.EnableButtonBlocker(value);
	}

	public void ShowMiddleText(float duration) {
		parentCanvas.infos.ShowMiddleText(duration);
	}
}
