// The Loader scene (build index 0).
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static void BuildLoaderScene()
	{
		GameObject canvas = UI("LoaderCanvas", null, typeof(Canvas));
		Label("LoadingText", canvas.transform, "Loading");
		UI("Fill", canvas.transform, typeof(Image));
	}
}
