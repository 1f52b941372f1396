// The MainMenu scene (build index 2).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Host
{
	static void BuildMainMenuScene()
	{
		Profile();
		Obj("EventSystem", null, typeof(EventSystem));
		Obj("StageDataHolder", null, typeof(StageDataHolder));
		BuildLoadingScreen();
	}

	/// <summary>The persistent loading screen of the way into a stage.</summary>
	static void BuildLoadingScreen()
	{
		GameObject root = UI("LoadingScreen", null, typeof(Canvas));
		LoadingScreen screen = root.AddComponent<LoadingScreen>();
		GameObject group = UI("LoadingGroup", root.transform, typeof(Image));
		Set(screen, "loadingGroup", group);
		Set(screen, "loadingTextFader", Label("LoadingText", group.transform, "LOADING").gameObject.AddComponent<CanvasGroup>());
		group.SetActive(false);
	}
}
