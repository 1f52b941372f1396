// The Game scene (build index 1): a stage.
using UnityEngine;
using UnityStandardAssets.Cameras;

public static partial class Host
{
	static void BuildGameScene()
	{
		Profile();
		Obj("GameManager", null, typeof(GameManager));
		Transform starts = Obj("StartPoints").transform;
		Transform[] points = { Obj("Start0", starts).transform, Obj("Start1", starts).transform };
		points[1].localPosition = new Vector3(6f, 0f, 0f);
		Set(Obj("CarManager").AddComponent<CarManager>(), "startPoints", points);

		// AutoCam places the rig each LateUpdate; the camera under it shakes around its own place.
		GameObject camera = Obj("MainCamera", Obj("CameraRig", null, typeof(AutoCam)).transform, typeof(Camera), typeof(CameraEffects));
		camera.tag = "MainCamera";
		Obj("Indicator", null, typeof(IndicatorFollow));
		GameObject hud = UI("HUD", null, typeof(Canvas));
		Set(hud.AddComponent<UIManager>(), "scoreText", Label("Score", hud.transform, "0"));
		Obj("WorldUI", null, typeof(WorldUI));
		Obj("EnemyManager", null, typeof(EnemyManager));
		BuildCityObjects();
	}
}
