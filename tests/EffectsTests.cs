/*
 * Tests for particle effects, the flamethrower's drag aim, the mission navigator and the
 * speed-driven camera. Playing returns the single playing ParticleSystem with the given name, null
 * if there is none; SingleOrDefault throws if two with that name play at once, which would fail
 * the test.
 */
using System.Linq;
using S3_Particles;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	static void Boot()
	{
		GameRun.Start("Loader");
		GameRun.Until(() => Application.loadedLevelName == "MainMenu");
	}

	static ParticleSystem Playing(string name)
	{
		return Object.FindObjectsOfType<ParticleSystem>().SingleOrDefault(p => p.name == name && p.isPlaying);
	}

	[Fact]
	public void Particle2DPlaysAPooledEffectWhereTheQuadCameraPutsIt()
	{
		Boot();
		// A camera tagged QuadCam at z -10 places screen effects; the screen point 640, 360 is
		// expected half a unit ahead of it, whatever the passed z of 99.
		GameObject cam = new GameObject("QuadCam", typeof(Camera)) { tag = "QuadCam" };
		cam.transform.position = new Vector3(0, 0, -10);
		Particle2D particles = new Particle2D(0);

		particles.OnScreen("Nuke", new Vector3(640, 360, 99));
		GameRun.Near(new Vector3(0, 0, -9.5f), Playing("Nuke").transform.position);
		particles.OnWorld("rubble_explode", new Vector3(1, 2, 0));
		// The world point (1, 2, 0) is expected at (2, 4, 10): x and y doubled and z moved ten
		// units.
		GameRun.Near(new Vector3(2, 4, 10), Playing("rubble_explode").transform.position);
		// An unknown effect name must log no errors.
		particles.OnScreen("NoSuchEffect");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnAutoDestructEffectIsParkedOrDestroyedOnceItStops()
	{
		Boot();
		ParticleManager.instance.Play("Nuke", Vector3.zero, Quaternion.identity);
		ParticleSystem nuke = Playing("Nuke");
		// This effect comes from no pool; its duration is set to 2 seconds after it starts
		// playing.
		ParticleSystem loose = new GameObject("Loose").AddComponent<WFX_AutoDestructShuriken>().GetComponent<ParticleSystem>();
		loose.Play();
		loose.duration = 2f;

		Engine.Frames(95);
		// After 95 frames the pooled Nuke is hidden but not destroyed, while the loose effect
		// still exists; 60 frames later the loose one is destroyed and compares equal to null.
		Assert.False(nuke.gameObject.activeSelf);
		Assert.True(loose != null);
		Engine.Frames(60);
		Assert.True(nuke != null);
		Assert.True(loose == null);
	}

	[Fact]
	public void ADragTurnsTheFlameThrowerUpToNinetyDegrees()
	{
		CarManager manager = GameTests.EnterStage();
		PlayerPrefsManager.Instance.PlayerData.CarData.CurrentPrimaryWeapon = "Flamethrower";
		manager.InitializeCar();
		Transform flame = manager.CurrentCar.transform.Find("Weapons/Flamethrower");

		Host.Touch(640, 360, 30, 0);
		// A 30-pixel drag turns the flamethrower 20 degrees; a -600 drag is held at -90, read back
		// as 270 because localEulerAngles lies in 0 to 360.
		Assert.Equal(20f, flame.localEulerAngles.y, 3);
		Host.Touch(640, 360, -600, 0);
		Assert.Equal(270f, flame.localEulerAngles.y, 3);
	}

	[Fact]
	public void TheMissionNavigatorPointsItsArrowFromAfarAndGrowsTheGoalCircleWithinThirtyUnits()
	{
		GameTests.EnterStage();
		Engine.Frames(300);
		MissionNavigator navigator = MissionNavigator.Instance;
		Transform car = CarManager.Instance.CurrentCar.transform;
		Transform arrow = navigator.transform.Find("Arrow"), circle = navigator.transform.Find("Circle");

		car.position = navigator.target + new Vector3(0f, 0f, 40f);
		Engine.Frames(2);
		Assert.True(arrow.gameObject.activeSelf);
		// 40 units north of the target, the navigator faces 180 degrees, back towards it, with the
		// arrow shown and the circle at scale 3; at 29 units the arrow hides and the circle grows
		// past 3.
		Assert.Equal(180f, navigator.transform.eulerAngles.y, 1);
		GameRun.Near(Vector3.one * 3f, circle.localScale);
		car.position = navigator.target + new Vector3(29f, 0f, 0f);
		Engine.Frames(2);
		Assert.False(arrow.gameObject.activeSelf);
		Assert.True(circle.gameObject.activeSelf);
		Assert.True(circle.localScale.x > 3f);
	}

	[Fact]
	public void TheCameraPivotBacksOffAndTheViewWidensWithSpeed()
	{
		GameTests.EnterStage();
		CarManager.Instance.CurrentCar.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 10f);
		Engine.Frames(300);

		// At 10 units per second along z, after 300 frames the pivot is expected at local z 9 and
		// the view at 65 degrees.
		Assert.Equal(9f, VehicleCommonObjects.Instance.CameraPivot.transform.localPosition.z, 2);
		Assert.Equal(65f, Camera.main.fieldOfView, 1);
	}
}
