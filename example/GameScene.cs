// The Game scene (build index 1): a stage.
using UnityEngine;

public static partial class Host
{
	static void BuildGameScene()
	{
		Profile();
		BuildCityObjects();
	}
}
