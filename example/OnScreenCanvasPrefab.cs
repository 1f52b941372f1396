// Prefab OnScreenCanvas/OnScreenCanvas: the shared overlay that TransitionManager creates.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static GameObject BuildOnScreenCanvas()
	{
		GameObject root = UI("OnScreenCanvas", null, typeof(Canvas));
		OnScreenCanvas overlay = root.AddComponent<OnScreenCanvas>();

		GameObject loading = UI("LoadingCanvas", root.transform, typeof(Image), typeof(CanvasGroup));
		GameObject head = UI("ZombieHead", loading.transform, typeof(Image), typeof(Animator));
		// Set hands back the component, so one line both wires the head and stores the loading
		// canvas.
		overlay.loading = Set(loading.AddComponent<LoadingCanvas>(), "_zombieHead", head.GetComponent<Image>());

		overlay.infos = BuildInfoCanvas(root.transform);
		overlay.navigationBar = BuildNavigationBar(root.transform);

		GameObject blocker = UI("Blocker", root.transform, typeof(Image));
		// Sized to the screen when built, e.g. 1280x720 gives a 1280x720 blocker; later resolution
		// changes are not followed.
		blocker.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		// Starts hidden; the overlay reaches it through its blocker field.
		blocker.SetActive(false);
		overlay.blocker = blocker.GetComponent<Image>();

		// Added after the blocker, so as a later sibling it draws, and takes clicks, above
		// everything before it.
		Button screen = UI("ScreenButton", root.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
		screen.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		screen.onClick.AddListener(overlay.ScreenClick);
		Set(overlay, "screenButton", screen);
		return root;
	}

	static InfoCanvas BuildInfoCanvas(Transform parent)
	{
		InfoCanvas infos = UI("InfoCanvas", parent).AddComponent<InfoCanvas>();
		Transform t = infos.transform;

		GameObject shade = UI("Shade", t, typeof(Image));
		GameObject bars = UI("Bars", shade.transform, typeof(CanvasGroup));
		UI("TopBar", bars.transform, typeof(Image)).GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 120);
		UI("BottomBar", bars.transform, typeof(Image)).GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 120);
		// Hiding the shade hides its bars with it.
		shade.SetActive(false);
		Set(infos, "shade", shade.GetComponent<Image>());

		Set(infos, "infoText", Label("InfoText", t));
		Set(infos, "countDown", Label("CountDown", t));
		Set(infos, "infoButtomText", Label("InfoBottomText", t));

		GameObject box = UI("InfoBox", t, typeof(CanvasGroup));
		InfoBox infoBox = box.AddComponent<InfoBox>();
		Set(infoBox, "title", Label("Title", box.transform));
		Set(infoBox, "description", Label("Description", box.transform));
		Set(infoBox, "pages", Label("Pages", box.transform));
		Set(infos, "infoBox", infoBox);

		GameObject bar = UI("NotificationBar", t);
		// The inner Set returns the NotificationBar, which the outer Set stores on the canvas.
		Set(infos, "notificationBar", Set(bar.AddComponent<NotificationBar>(), "notificationText", Label("Text", bar.transform)));

		GameObject small = UI("InfoIconTextSmall", t, typeof(CanvasGroup));
		InfoIconText iconText = small.AddComponent<InfoIconText>();
		Set(iconText, "leftText", Label("LeftText", small.transform));
		Set(iconText, "rightText", Label("RightText", small.transform));
		Set(iconText, "subText", Label("SubText", small.transform));
		Set(iconText, "BG", UI("BG", small.transform, typeof(Image)).GetComponent<Image>());
		Set(iconText, "textBG", UI("TextBG", small.transform, typeof(Image)).GetComponent<Image>());
		Set(iconText, "subTextBG", UI("SubTextBG", small.transform, typeof(Image)).GetComponent<Image>());
		Set(iconText, "icon", UI("Icon", small.transform, typeof(Image), typeof(ImageDictionary)).GetComponent<ImageDictionary>());
		iconText.subScalePerCharacter = 12f;
		Set(infos, "infoIconTextSmall", iconText);

		GameObject middle = UI("MiddleTextGroup", t, typeof(CanvasGroup));
		Set(infos, "middleTextGroup", middle.GetComponent<CanvasGroup>());
		Set(infos, "middleText", Label("MiddleText", middle.transform));
		// Hidden after its fields are stored; the references stay valid while it is inactive.
		middle.SetActive(false);
		return infos;
	}

	static NavigationBar BuildNavigationBar(Transform parent)
	{
		GameObject barObject = UI("NavigationBar", parent);
		// The bar sits 330 above the canvas centre.
		barObject.transform.localPosition = new Vector3(0, 330, 0);
		NavigationBar bar = barObject.AddComponent<NavigationBar>();
		Transform t = barObject.transform;
		Set(bar, "_coinText", Label("CoinText", t));
		Set(bar, "_giftText", Label("GiftText", t));
		Set(bar, "titleText", Label("TitleText", t));
		Set(bar, "lvlText", Label("LevelText", t));

		GameObject gift = UI("GiftButton", t, typeof(Image), typeof(Button));
		gift.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 60);
		// Gift at x 560 and back at -560 place the two 80x60 buttons 1120 apart, mirrored about
		// the bar's centre.
		gift.transform.localPosition = new Vector3(560, 0, 0);
		UI("Animation", gift.transform, typeof(Animator));
		UI("BG", gift.transform, typeof(Image));
		bar.giftButton = gift.GetComponent<Button>();
		bar.giftButton.onClick.AddListener(bar.OnClickHead);

		GameObject back = UI("BackButton", t, typeof(Image), typeof(Button));
		back.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 60);
		back.transform.localPosition = new Vector3(-560, 0, 0);
		bar.backButton = back.GetComponent<Button>();
		bar.backButton.onClick.AddListener(bar.OnClickBack);
		return bar;
	}
}
