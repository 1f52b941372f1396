// The MainMenu scene (build index 2): the garage, the gift's locks and the stage map.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// Builds the garage and the stage map first, because the holder and the stage manager take
	/// references to both.
	/// </summary>
	static void BuildMainMenuScene()
	{
		Profile();
		Obj("EventSystem", null, typeof(EventSystem));
		Obj("StageDataHolder", null, typeof(StageDataHolder));
		BuildLoadingScreen();
		UI("ZombieHead", null, typeof(Animator), typeof(HeadForceAnimator));
		CameraHolder holder = Obj("MainMenu", null, typeof(MainMenuController), typeof(RewardManager)).AddComponent<CameraHolder>();
		GameObject garage = BuildGarage(), map = BuildStageMap();
		Set(holder, "garageSetup", garage);
		Set(holder, "stageMapSetup", map);
		// StageSelectManager stays active beside the holder, so the map and the menu music are set up on load.
		StageSelectManager stages = holder.gameObject.AddComponent<StageSelectManager>();
		Set(stages, "stageCount", 5);
		// GetChild(0) relies on BuildStageMap adding StageArea as the map's first child.
		Set(stages, "stageArea", map.transform.GetChild(0).GetComponent<StageArea>());
		// The menu opens on the garage; its map button shows the stage map.
		UI("MapButton", garage.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => holder.SwitchSetup(false));
		// Hidden only after its StageArea has been handed to StageSelectManager.
		map.SetActive(false);
	}

	/// <summary>The persistent loading screen of the way into a stage.</summary>
	static void BuildLoadingScreen()
	{
		GameObject root = UI("LoadingScreen", null, typeof(Canvas));
		LoadingScreen screen = root.AddComponent<LoadingScreen>();
		GameObject group = UI("LoadingGroup", root.transform, typeof(Image));
		Set(screen, "loadingGroup", group);
		Set(screen, "loadingTextFader", Label("LoadingText", group.transform, "LOADING").gameObject.AddComponent<CanvasGroup>());
		// Only the group starts hidden; the LoadingScreen object itself stays active.
		group.SetActive(false);
	}

	/// <summary>The car on show with its weapons, the camera turning around it and a weapon scroll per kind.</summary>
	static GameObject BuildGarage()
	{
		// Names come from the CSV files, so the count and order of cars and weapons follow those
		// files.
		string[] cars = CSVParser.ParseCSVFile<Vehicles>("Data/CSV/VehiclesData", "CarDatas").CarDatas.Select(c => c.CarName).ToArray();
		string[] weapons = CSVParser.ParseCSVFile<WeaponData>("Data/CSV/WeaponsData", "Weapons").Weapons.Select(w => w.WeaponName).ToArray();
		string[] sides = CSVParser.ParseCSVFile<SideWeaponsData>("Data/CSV/SideWeapons", "SideWeapons").SideWeapons.Select(w => w.WeaponName).ToArray();
		// Wheel weapons have no data file; their enum names are used, none first.
		string[] wheels = Enum.GetNames(typeof(WheelWeaponType));

		GameObject garage = Obj("Garage");
		CarAvatar avatar = Obj("CarAvatar", garage.transform, typeof(BoxCollider)).AddComponent<CarAvatar>();
		CameraSelector pose = avatar.gameObject.AddComponent<CameraSelector>();
		pose.cameraPosition = new Vector3(0, 4, -8);
		pose.activateOnStart = true;
		Lock carLock = Obj("Cars", avatar.transform).AddComponent<Lock>();
		carLock.type = UnlockablesType.Cars;
		// The Cars lock object doubles as the car holder, so its one Lock sits above every car.
		avatar.carHolder = carLock.transform;
		foreach (string car in cars)
		{
			GameObject carObject = Obj(car, avatar.carHolder);
			MainMenuCar menuCar = carObject.AddComponent<MainMenuCar>();
			menuCar.meshRen = Lockable(carObject);
			// Plain mounts: CarAvatar moves the picked weapons onto them.
			menuCar.mainWeaponParent = Obj("CarWeapons", carObject.transform).transform;
			menuCar.sideWeaponParent = Obj("SideWeapons", carObject.transform).transform;
		}
		// Each holder gets one child per weapon name, in the same order as the scrolls below.
		avatar.mainWeaponHolder = Weapons("MainWeaponHolder", avatar.transform, weapons);
		avatar.subWeaponHolder = Weapons("SubWeaponHolder", avatar.transform, sides);

		GameObject camera = Obj("MainCamera", garage.transform, typeof(Camera));
		camera.tag = "MainCamera";
		Set(camera.AddComponent<CameraRotation>(), "pivotTransform", avatar.transform);

		Scroll("CarWeapon", garage.transform, weapons).AddComponent<Lock>().type = UnlockablesType.Weapons;
		Scroll("SideWeapon", garage.transform, sides).AddComponent<Lock>().type = UnlockablesType.SideWeapons;
		// The wheel scroll gets no Lock here.
		Scroll("WheelWeapon", garage.transform, wheels);
		// Runs after all three scrolls exist and before anything is hidden, since
		// GetComponentsInChildren without true skips inactive objects; each Lock gets a material
		// of its own.
		foreach (Lock l in garage.GetComponentsInChildren<Lock>()) Set(l, "lockMaterial", new Material(Shader.Find("Unlit/Color")) { name = "Locked" });
		return garage;
	}

	/// <summary>A mesh a Lock can darken: a LockRenderer over the object's MeshRenderer.</summary>
	static MeshRenderer Lockable(GameObject go)
	{
		MeshRenderer mesh = go.AddComponent<MeshRenderer>();
		// A new material per object, named after it, so no two lockables share one.
		mesh.sharedMaterial = new Material(Shader.Find("Mobile/Diffuse")) { name = go.name };
		Set(go.AddComponent<LockRenderer>(), "meshRenderers", new List<MeshRenderer> { mesh });
		return mesh;
	}

	/// <summary>A group holding one MainMenuWeapon-marked weapon per name.</summary>
	static Transform Weapons(string name, Transform parent, string[] names)
	{
		Transform group = Obj(name, parent).transform;
		foreach (string weapon in names) Obj(weapon, group, typeof(MainMenuWeapon));
		return group;
	}

	/// <summary>A ScrollSnap centred on itself, its panel holding a button per name 100 apart.</summary>
	static GameObject Scroll(string key, Transform parent, string[] names)
	{
		GameObject go = UI(key + "Scroll", parent);
		ScrollSnap scroll = go.AddComponent<ScrollSnap>();
		scroll.weaponPlayerPrefsKey = key;
		scroll.center = (RectTransform)go.transform;
		scroll.panel = (RectTransform)UI("Panel", go.transform).transform;
		scroll.fakeScrollCollider = (RectTransform)UI("ScrollCollider", go.transform).transform;
		scroll.buttons = names.Select((name, i) =>
		{
			GameObject button = UI(name, scroll.panel);
			// Button i sits at y = -100 * i: the first three at 0, -100 and -200.
			button.transform.localPosition = new Vector3(0, -100 * i, 0);
			Lockable(button);
			return (RectTransform)button.transform;
		}).ToArray();
		return go;
	}

	/// <summary>The stage map: its StageArea (child 0) and the stage popup.</summary>
	static GameObject BuildStageMap()
	{
		GameObject map = UI("StageMap", null);
		// Must stay the map's first child; BuildMainMenuScene reads it with GetChild(0).
		GameObject areaObject = UI("StageArea", map.transform);
		StageArea area = areaObject.AddComponent<StageArea>();
		Set(area, "buttonsParent", areaObject.transform);
		Set(area, "playerMarker", UI("Player", areaObject.transform).transform);

		GameObject prefab = UI("StageButton", areaObject.transform, typeof(Image), typeof(Button));
		StageButton stageButton = prefab.AddComponent<StageButton>();
		Set(stageButton, "stageNumber", Label("Number", prefab.transform));
		Set(stageButton, "stageFlag", prefab.GetComponent<Image>());
		Label("Icon", prefab.transform);
		// The prefab is kept as an inactive child of the area rather than as an asset.
		prefab.SetActive(false);
		Set(area, "stageButtonPrefab", prefab);

		area.areaButton = UI("AreaButton", areaObject.transform, typeof(Button)).GetComponent<Button>();
		// The Areabutton component lives on the button it listens to.
		area.areaButton.onClick.AddListener(area.areaButton.gameObject.AddComponent<Areabutton>().OnPressAreaButton);
		area.areaButton.gameObject.SetActive(false);

		StageSelect.StageSelectPopup popup = UI("StageSelectPopup", map.transform).AddComponent<StageSelect.StageSelectPopup>();
		GameObject panel = UI("Panel", popup.transform, typeof(CanvasGroup));
		Set(popup, "panel", panel);
		Set(popup, "group", panel.GetComponent<CanvasGroup>());
		Set(popup, "missionsText", Label("Missions", panel.transform));
		Set(popup, "zombiesText", Label("Zombies", panel.transform));
		Set(popup, "rewardText", Label("Reward", panel.transform));
		UI("PlayButton", panel.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(popup.OnClickPlay);
		// Only the popup's panel is hidden; the popup component stays active.
		panel.SetActive(false);
		return map;
	}
}
