// Prefab OnScreenCanvas/OnCameraCanvas: the gift panel with its own camera, made by OnCameraManager.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static GameObject BuildOnCameraCanvas()
	{
		GameObject root = UI("OnCameraCanvas", null, typeof(Canvas));
		OnCameraCanvas canvas = root.AddComponent<OnCameraCanvas>();

		// Child 0: OnCameraCanvas.Awake takes the panel from there.
		GameObject panelObject = UI("RewardPanel", root.transform, typeof(Image), typeof(CanvasGroup));
		RewardPanel panel = panelObject.AddComponent<RewardPanel>();
		panel.BG = panelObject.GetComponent<Image>();
		panel.group = panelObject.GetComponent<CanvasGroup>();
		Button open = UI("OpenButton", panelObject.transform, typeof(Button)).GetComponent<Button>();
		// Buttons are wired to the panel's handlers here and also stored on the panel.
		open.onClick.AddListener(panel.OnClickOpen);
		Button free = UI("FreeButton", panelObject.transform, typeof(Button)).GetComponent<Button>();
		free.onClick.AddListener(panel.OnClickFree);
		Set(panel, "openButton", open);
		Set(panel, "freeButton", free);
		Set(panel, "resultText", Label("ResultText", panelObject.transform));
		Set(canvas, "_rewardPanel", panel);

		// The camera is added after the panel, so the panel stays child 0.
		Set(canvas, "_camera", Obj("Camera", root.transform, typeof(Camera)).GetComponent<Camera>());
		canvas.rewardPool = Obj("RewardPool", root.transform, typeof(RewardPool)).GetComponent<RewardPool>();
		canvas.unlockedPanelPool = Obj("UnlockedPanelPool", root.transform, typeof(UnlockedPanelPool)).GetComponent<UnlockedPanelPool>();
		return root;
	}
}
