// The Loader scene (build index 0): the boot screen that builds the pools.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static void BuildLoaderScene()
	{
		GameObject canvas = UI("LoaderCanvas", null, typeof(Canvas));
		Loader loader = canvas.AddComponent<Loader>();
		Set(loader, "text", Label("LoadingText", canvas.transform, "Loading"));
		Set(loader, "fill", UI("Fill", canvas.transform, typeof(Image)).GetComponent<Image>());
		Profile();
	}

	/// <summary>The scene's PlayerPrefsManager, with the bundled default profile.</summary>
	static PlayerPrefsManager Profile()
	{
		PlayerPrefsManager prefs = Obj("PlayerPrefsManager").AddComponent<PlayerPrefsManager>();
		prefs.textAsset = Data("Data/DefaultPlayerData");
		return prefs;
	}
}
