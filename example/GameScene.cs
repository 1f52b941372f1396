// The Game scene (build index 1): a stage.
using UnityEngine;
using UnityStandardAssets.Cameras;

public static partial class Host
{
	/// <summary>
	/// Builds the Game scene; the zombie template goes under EnemyManager before the city and the
	/// first zombie are added.
	/// </summary>
	static void BuildGameScene()
	{
		Profile();
		Obj("GameManager", null, typeof(GameManager));
		Transform starts = Obj("StartPoints").transform;
		Transform[] points = { Obj("Start0", starts).transform, Obj("Start1", starts).transform };
		// Start1 sits 6 units along x from Start0, which keeps its default place under
		// StartPoints.
		points[1].localPosition = new Vector3(6f, 0f, 0f);
		Set(Obj("CarManager").AddComponent<CarManager>(), "startPoints", points);

		// AutoCam places the rig each LateUpdate; the camera under it shakes around its own place.
		GameObject camera = Obj("MainCamera", Obj("CameraRig", null, typeof(AutoCam)).transform, typeof(Camera), typeof(CameraEffects));
		// Camera.main finds cameras by this tag.
		camera.tag = "MainCamera";
		Obj("Indicator", null, typeof(IndicatorFollow));
		GameObject hud = UI("HUD", null, typeof(Canvas));
		Set(hud.AddComponent<UIManager>(), "scoreText", Label("Score", hud.transform, "0"));
		Obj("WorldUI", null, typeof(WorldUI));
		EnemyManager enemies = Obj("EnemyManager", null, typeof(EnemyManager)).GetComponent<EnemyManager>();
		// The stage's zombies are copies of this hidden one.
		GameObject template = Piece("Zombie", Vector3.zero, "Enemy", "Enemy", typeof(BaseZombie), typeof(Rigidbody));
		// Passing false keeps its local position at zero under EnemyManager.
		template.transform.SetParent(enemies.transform, false);
		Paint(template);
		template.SetActive(false);
		Set(enemies, "zombieTemplate", template.GetComponent<BaseZombie>());
		BuildCityObjects();
		Rain rain = Obj("Rain").AddComponent<Rain>();
		rain.lighter = (MeshRenderer)Mesh("Lightning", rain.transform);
		rain.wind = Particles("Wind", rain.transform);
		rain.rainSheet = Particles("RainSheet", rain.transform);
		rain.rainSheet.loop = true;
		// Both on-duration bounds are 0.1, so every on phase is equally long; off phases range
		// from 2 to 5.
		rain.onDurationMin = rain.onDurationMax = 0.1f;
		rain.offDurationMin = 2f;
		rain.offDurationMax = 5f;

		// What the car meets near its start.
		Piece("Zombie", new Vector3(-12f, 0f, 12f), "Enemy", "Enemy", typeof(BaseZombie), typeof(Rigidbody));
		// Piece already gives it a solid 2x2x4 box; the trigger below is a second box of the same
		// size.
		GameObject obstacleCar = Piece("ObstacleCar", new Vector3(12f, 0f, 24f), "Untagged", "Default", typeof(ObstacleCar), typeof(Rigidbody));
		Paint(obstacleCar);
		// Solid for projectiles, and a trigger for the car's Vehicle collider.
		Solid(obstacleCar, new Vector3(2f, 2f, 4f)).isTrigger = true;
		Piece("Destroyable", new Vector3(-12f, 0f, 30f), "Destroyable", "Default");
		Piece("Obstacle", new Vector3(12f, 0f, -12f), "Untagged", "Obstacles");
	}

	/// <summary>
	/// Makes a named object at a world position with the given tag and layer and a solid 2x2x4 box;
	/// the tag and layer names must already be defined.
	/// </summary>
	static GameObject Piece(string name, Vector3 position, string tag, string layer, params System.Type[] components)
	{
		GameObject go = Obj(name, null, components);
		go.transform.position = position;
		go.tag = tag;
		go.layer = LayerMask.NameToLayer(layer);
		Solid(go, new Vector3(2f, 2f, 4f));
		return go;
	}

	/// <summary>
	/// Returns the box so the caller can change it further, as the obstacle car does.
	/// </summary>
	static BoxCollider Solid(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}
}
