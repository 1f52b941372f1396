/*
 * Main-menu tests: the garage's car avatar and weapon scroll, the camera spin, gift rewards and
 * their price, and the stage map with its popup. Boot runs 60 frames in MainMenu after loading
 * through Loader; Menu loads MainMenu directly and returns the profile before any frame runs, so a
 * test can edit it and let the first frame's start-up read the edit. Random.InitState before a
 * draw fixes which reward comes out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu: the garage, the gift and the stage map.</summary>
public class MenuTests
{
	/// <summary>Booted from Loader into MainMenu, its scripts started.</summary>
	static void Boot()
	{
		GameRun.Start("Loader");
		GameRun.Until(() => Application.loadedLevelName == "MainMenu");
		Engine.Frames(60);
	}

	/// <summary>The MainMenu scene built, its profile read and no script started yet.</summary>
	static PlayerData Menu()
	{
		GameRun.Start("MainMenu");
		return PlayerPrefsManager.Instance.PlayerData;
	}

	static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }

	// ---- garage ----

	[Theory]
	[InlineData("Laser", true)]
	[InlineData(null, false)]
	public void CarAvatarShowsTheProfilesCarAndMountsItsWeapons(string primary, bool mounted)
	{
		CarData data = Menu().CarData;
		data.CarName = "Pickup";
		data.CurrentPrimaryWeapon = primary;
		CarAvatar avatar = CarAvatar.instance;
		// Both weapons are looked up in the holders before the first frame, because mounting moves
		// them under the car.
		Transform laser = avatar.mainWeaponHolder.Find("Laser"), shotgun = avatar.subWeaponHolder.Find("Shotgun");
		Engine.Frame();

		MainMenuCar car = avatar.target;
		// Only the Pickup child under carHolder is active.
		Assert.Equal(new[] { "Pickup" }, avatar.carHolder.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		// With Laser saved, Laser and the Shotgun side weapon move to the car's mounts; with no
		// primary weapon both stay in the holders, and Laser is active either way.
		Assert.Equal(mounted ? car.mainWeaponParent : avatar.mainWeaponHolder, laser.parent);
		Assert.Equal(mounted ? car.sideWeaponParent : avatar.subWeaponHolder, shotgun.parent);
		Assert.True(laser.gameObject.activeSelf);
		// Mounted: every weapon left in the holders is hidden.
		Assert.Equal(!mounted, avatar.mainWeaponHolder.Cast<Transform>().Concat(avatar.subWeaponHolder.Cast<Transform>()).Any(t => t.gameObject.activeSelf));
	}

	[Fact]
	public void AnUnlockedWeaponPickedOnTheScrollIsSavedAndAloneOnTheCar()
	{
		Boot();
		PlayerPrefsManager.Instance.PlayerData.UnlockablesData.Weapons.UnlockedWeaponsList.Add("Laser");
		CarAvatar avatar = CarAvatar.instance;
		Transform mount = avatar.target.mainWeaponParent, laser = avatar.mainWeaponHolder.Find("Laser");

		// A drag of 200 lands on Laser, which becomes the mount's only child and is written into
		// the saved ZombieCityData JSON.
		Host.Drag("Garage/CarWeaponScroll", 200);
		Assert.Equal(new[] { laser }, mount.Cast<Transform>());
		Assert.Contains("\"CurrentPrimaryWeapon\":\"Laser\"", PlayerPrefs.GetString("ZombieCityData"));
		Host.Drag("Garage/CarWeaponScroll", -100); // TeslaCoil, locked
		// The locked weapon is neither mounted nor saved.
		Assert.Equal(new[] { laser }, mount.Cast<Transform>());
		Assert.Equal("Laser", PlayerPrefsManager.Instance.PlayerData.CarData.CurrentPrimaryWeapon);
		Host.Drag("Garage/CarWeaponScroll", -100);
		// Another -100 lands on Gatling, which replaces Laser; Laser goes back to its holder,
		// hidden.
		Assert.Equal(new[] { "Gatling" }, mount.Cast<Transform>().Select(t => t.name));
		Assert.Equal(avatar.mainWeaponHolder, laser.parent);
		Assert.False(laser.gameObject.activeSelf);
	}

	[Fact]
	public void ScrollSnapCentresOnTheCurrentWeaponThenSnapsToTheNearest()
	{
		Menu().CarData.CurrentPrimaryWeapon = "Laser";
		ScrollSnap scroll = Host.Find("Garage/CarWeaponScroll").GetComponent<ScrollSnap>();
		Engine.Frame();
		// Buttons lie 100 units apart: Laser's 200 is button 2, and a panel left at 330 snaps to
		// the nearest, 300, button 3.
		Assert.Equal(200f, scroll.panel.anchoredPosition.y);
		Assert.Equal(2, scroll.minButtonNumber);

		scroll.panel.anchoredPosition = new Vector2(0, 330);
		Engine.Frames(60);
		Assert.Equal(3, scroll.minButtonNumber);
		Assert.Equal(300f, scroll.panel.anchoredPosition.y, 1);
	}

	[Theory]
	[InlineData(640, 200, false)]
	[InlineData(1200, 690, true)] // on the navigation bar's gift button
	public void CameraSpinsAroundTheCarUntilATouchOffTheUI(float x, float y, bool spins)
	{
		Boot();
		Host.Touch(x, y, 0, 0);
		Vector3 before = Camera.main.transform.position;
		Engine.Frames(60);
		// A touch in the open at 640, 200 stops the spin; one on the gift button leaves the camera
		// circling, more than 10 degrees in 60 frames as seen from the origin.
		Assert.Equal(spins, Vector3.Angle(before, Camera.main.transform.position) > 10f);
	}

	// ---- gift ----

	[Fact]
	public void GiftUnlocksANewRewardSavesItAndLiftsItsLock()
	{
		Boot();
		MeshRenderer laser = Host.Find("Garage/CarWeaponScroll/Panel/Laser").GetComponent<MeshRenderer>();
		// Laser's scroll model shows the Locked material until it is won.
		Assert.Equal("Locked", laser.sharedMaterial.name);
		Host.Click("OnScreenCanvas(Clone)/NavigationBar/GiftButton");
		Engine.Frames(60);
		Random.InitState(19); // draws Laser, not owned
		Host.Click("OnCameraCanvas(Clone)/RewardPanel/OpenButton");

		// Opening shows the name, adds it to the unlocked list, saves the profile and swaps the
		// material.
		Assert.Equal("Laser", Text("OnCameraCanvas(Clone)/RewardPanel/ResultText"));
		Assert.Contains("Laser", PlayerPrefsManager.Instance.PlayerData.UnlockablesData.Weapons.UnlockedWeaponsList);
		Assert.Contains("Laser", PlayerPrefs.GetString("ZombieCityData"));
		Assert.NotEqual("Locked", laser.sharedMaterial.name);
	}

	[Fact]
	public void AnOwnedRewardUpgradesItsTableValue()
	{
		Boot();
		Random.InitState(29); // draws Buggy, owned
		RewardManager.Instance.UnlockRandomReward();

		// The +4 Speed upgrade must leave Buggy's speed at 8.4 and be saved under the
		// Vehicles_Upgrade key.
		Assert.Equal("+4 Speed", RewardManager.Instance.Labels.Single());
		Assert.Equal(8.4f, PlayerPrefsManager.Instance.VehiclesData.GetVehicle("Buggy").Speed, 4);
		Assert.Contains("Buggy", PlayerPrefs.GetString("Vehicles_Upgrade"));

		Random.InitState(117); // Buggy again, its Health drawn
		RewardManager.Instance.UnlockRandomReward();
		// The Health upgrade of +31 must leave Buggy's health at 431.
		Assert.Equal("+31 Health", RewardManager.Instance.Labels.Single());
		Assert.Equal(431, PlayerPrefsManager.Instance.VehiclesData.GetVehicle("Buggy").Health);

		Random.InitState(8); // Clear, owned and with nothing to upgrade
		RewardManager.Instance.UnlockRandomReward();
		// An owned reward with nothing to upgrade is labelled by its name alone.
		Assert.Equal("Clear", RewardManager.Instance.Labels.Single());
	}

	[Theory]
	[InlineData(250, "OpenButton OpenButton", 50)]
	[InlineData(150, "OpenButton OpenButton", 50)] // the second is refused below the price
	[InlineData(150, "OpenButton FreeButton", 50)]
	public void EachPaidOpenPaysThePriceOnce(int coins, string buttons, int left)
	{
		Boot();
		Host.Click("OnScreenCanvas(Clone)/NavigationBar/GiftButton");
		Engine.Frames(60);
		PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins = coins;
		foreach (string button in buttons.Split(' ')) Host.Click("OnCameraCanvas(Clone)/RewardPanel/" + button);

		// The price is 100: 250 coins pay twice and keep 50; 150 pay once and the second paid open
		// is refused; a free open costs nothing. The coin label must show the same number.
		Assert.Equal(left, PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins);
		Assert.Equal(left.ToString(), Text("OnScreenCanvas(Clone)/NavigationBar/CoinText"));
	}

	// ---- stage map ----

	[Fact]
	public void TheMenuOpensOnTheGarageWhoseButtonShowsTheMapAndBackReturns()
	{
		Boot();
		GameObject garage = Host.Find("Garage"), map = Host.Find("StageMap");
		// Two rounds check that Back restores the garage each time, not just once.
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(new[] { true, false }, new[] { garage.activeSelf, map.activeSelf });
			Host.Click("Garage/MapButton");
			Assert.Equal(new[] { false, true }, new[] { garage.activeSelf, map.activeSelf });
			Host.Click("OnScreenCanvas(Clone)/NavigationBar/BackButton");
		}
	}

	[Fact]
	public void StagePopupPlaysTheStageInTheGameScene()
	{
		Boot();
		Host.Click("Garage/MapButton");
		Engine.Frames(2);
		Host.Click("StageMap/StageArea/Stage1");
		Engine.Frames(30);
		// Stage1's popup lists its mission text and its zombie kind.
		Assert.Equal("Kill 10 zombies before the time runs out", Text("StageMap/StageSelectPopup/Panel/Missions"));
		Assert.Equal("Walker", Text("StageMap/StageSelectPopup/Panel/Zombies"));
		Host.Click("StageMap/StageArea/AreaButton");
		Engine.Frames(30);
		// Clicking the area button closes the popup panel.
		Assert.False(Host.Find("StageMap/StageSelectPopup/Panel").activeSelf);

		Host.Click("StageMap/StageArea/Stage1");
		Engine.Frames(30);
		Host.Click("StageMap/StageSelectPopup/Panel/PlayButton");
		// Play shows the loading group at once, then lands in Game holding Stage1 and its single
		// mission M1.
		Assert.True(Host.Find("LoadingScreen/LoadingGroup").activeSelf);
		GameRun.Until(() => Application.loadedLevelName == "Game");
		Assert.Equal("Stage1", StageDataHolder.Instance.StageData.Name);
		Assert.Equal("M1", StageDataHolder.Instance.Missions.Single().ID);
	}

	[Theory]
	[InlineData(0, new[] { true, false, false, false }, -100f)]
	[InlineData(2, new[] { true, true, true, false }, 100f)]
	public void StagesOpenUpToTheOneAfterTheLastCompleted(int completed, bool[] open, float marker)
	{
		Dictionary<string, StageProgressData> progress = Menu().StageProgress.Progress;
		// Progress for stages 1 to completed is added before the first frame, as if read from a
		// save.
		for (int i = 1; i <= completed; i++) progress.Add("Stage" + i, new StageProgressData { Name = "Stage" + i, IsCompleted = true });
		Host.Click("Garage/MapButton");
		Engine.Frame();

		// Stages open up to completed plus one: 0 completed opens Stage1 only, 2 opens Stages 1 to
		// 3; the player marker sits at x -100 or 100.
		Assert.Equal(open, Enumerable.Range(1, 4).Select(i => Host.Find("StageMap/StageArea/Stage" + i).GetComponent<Button>().interactable));
		Assert.Equal(marker, Host.Find("StageMap/StageArea/Player").transform.position.x);
		// One progress entry per stage; saved ones are kept.
		Assert.Equal(StageSelectManager.Instance.StageDataManager.StageList.Select(s => s.Name), progress.Keys);
		// Added entries keep IsCompleted; an entry created by the map for Stage2 is not completed.
		Assert.Equal(completed == 2, progress["Stage2"].IsCompleted);
	}

	[Theory]
	[InlineData("Z3/Z1", "Walker, Brute")]
	[InlineData("", null)] // no zombies: no popup
	public void PopupGetsTheStagesOwnMissionsAndZombiesInTableOrder(string zombieIds, string zombies)
	{
		Menu();
		Host.Click("Garage/MapButton");
		Engine.Frame();
		// Z3/Z1 splits into two IDs, listed as Walker, Brute in the zombie table's order rather
		// than the given one; an empty string splits into one empty ID that matches no zombie, and
		// then no popup opens.
		StageSelectManager.Instance.StageDataManager.GetStageByName("Stage2").ZombieList = zombieIds.Split('/').ToList();
		StageSelectManager.Instance.OnClickStage("Stage2");
		Engine.Frames(30);

		Assert.Equal(zombies != null, Host.Find("StageMap/StageSelectPopup/Panel").activeSelf);
		if (zombies == null) return;
		Assert.Equal(zombies, Text("StageMap/StageSelectPopup/Panel/Zombies"));
		Assert.Equal("Survive in the mission area until the time runs out", Text("StageMap/StageSelectPopup/Panel/Missions"));
	}
}
