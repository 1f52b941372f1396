/*
 * Helpers that boot into a stage as a player would, plus tests of the car built from the saved
 * profile. EnterStage boots from Loader, waits for MainMenu and two more frames, runs atMenu so a
 * test can edit the profile or seed before the car is built, then calls Play. Play reads the
 * stage, its missions and its zombies from the CSV tables, hands them to StageDataHolder and shows
 * the loading screen for Game.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

public class GameTests
{
	/// <summary>Boots, runs atMenu, then plays the stage.</summary>
	public static CarManager EnterStage(string name = "Stage1", Action atMenu = null)
	{
		GameRun.Start("Loader");
		GameRun.Until(() => Application.loadedLevelName == "MainMenu");
		Engine.Frames(2);
		atMenu?.Invoke();
		return Play(name);
	}

	/// <summary>From the menu, loads the stage as the stage popup's play button does.</summary>
	public static CarManager Play(string name)
	{
		StageData stage = CSVParser.ParseCSVFile<StageDatasManager>("Data/CSV/StageData", "StageList").GetStageByName(name);
		StageDataHolder.Instance.SetDatas(stage,
			CSVParser.ParseCSVFile<MissionDatasManager>("Data/CSV/MissionsData", "MissionDatas").GetAllMissionsByStage(stage.MissionList),
			CSVParser.ParseCSVFile<ZombiesDataManager>("Data/CSV/ZombiesData", "ZombieList").GetAllZombiesByStage(stage.ZombieList));
		LoadingScreen.Instance.Show("Game");
		// Waits for carRenderer as well, not only for the manager to exist.
		GameRun.Until(() => CarManager.Instance != null && CarManager.Instance.carRenderer != null);
		return CarManager.Instance;
	}

	[Fact]
	public void EnteringAStagePlacesTheProfilesCarArmedAfterTheCountdown()
	{
		// Spikes is set at the menu, so the built car must show them.
		CarManager manager = EnterStage("Stage1", () => PlayerPrefsManager.Instance.PlayerData.CarData.CurrentWheel = "Spikes");

		GameObject car = manager.CurrentCar;
		Assert.Equal("Buggy(Clone)", car.name);
		// The car is parented under a start point whose name begins with Start.
		Assert.StartsWith("Start", car.transform.parent.name);
		VehicleCommonObjects common = car.GetComponentInChildren<VehicleCommonObjects>();
		Assert.Equal(common.CameraPivot.transform, GameRun.Find<AutoCam>().Target);
		Assert.Same(common.BumpEffect, VehicleFrontCollision.Instance.CollisionEffect);
		Assert.Equal(new[] { "Gatling", "Shotgun" }, car.GetComponentsInChildren<Weapon>().Select(w => w.name));
		Assert.Same(car.transform.Find("Weapons/Gatling").GetComponent<Renderer>(), manager.mainWeaponRenderer);
		Assert.Same(car.transform.Find("Weapons/Shotgun").GetComponent<Renderer>(), manager.sideWeaponRenderer);
		Assert.True(car.transform.Find("Weapons/Spikes").gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InitializeCarParsesTheSavedNamesAndThrowsOnAnUnknownOne()
	{
		CarManager manager = EnterStage();
		CarData saved = PlayerPrefsManager.Instance.PlayerData.CarData;
		saved.CurrentPrimaryWeapon = "Laser";
		saved.CurrentSideWeapon = "RocketPod";

		manager.InitializeCar();
		Assert.Equal(new[] { "Laser", "RocketPod" }, manager.CurrentCar.GetComponentsInChildren<Weapon>().Select(w => w.name));
		manager.SetSideWeaponType(null);
		// With null, the type comes out as RocketPod, the side weapon saved above.
		Assert.Equal(SideWeaponType.RocketPod, manager.sideWeaponType);
		manager.SwitchCar("Buggy(Clone)");
		Assert.True(manager.CurrentCar.activeSelf && manager.CurrentCar.GetComponent<RCCCarControllerV2>().mobileController);

		// Names are matched case-sensitively: lowercase laser throws ArgumentException.
		saved.CurrentPrimaryWeapon = "laser";
		Assert.Throws<ArgumentException>(() => manager.InitializeCar());
	}

	[Fact]
	public void StopTimerShowsMinutesAndSeconds()
	{
		GameRun.Start("Game");
		CarManager manager = GameRun.Find<CarManager>();
		Host.Set(manager, "stageTimer", 125.7f);
		manager.stopTimer();
		// 125.7 seconds is 2 minutes and 5.7 seconds, shown as 2:05, so seconds are truncated and
		// padded to two digits.
		Assert.Equal("2:05", manager.elapsedTime);
	}
}
