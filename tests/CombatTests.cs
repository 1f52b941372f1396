/*
 * Combat tests inside a stage: the car's hits on zombies, obstacle-car explosions and their score,
 * the CarHit notification filter, laser damage per entry, stage zombie spawning and the hit
 * shader's timing. EnterWithZombie stores the new car's transform in the static car field that
 * Drive and the laser test move, and finds the scene's zombie named Zombie. Every test that uses
 * the field calls EnterWithZombie first.
 */
using System.Linq;
using Model.Enum;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static Transform car;

	static BaseZombie EnterWithZombie()
	{
		car = GameTests.EnterStage().CurrentCar.transform;
		return Host.Find("Zombie").GetComponent<BaseZombie>();
	}

	/// <summary>Places the car, with a frame away first so that touching starts anew.</summary>
	static void Drive(Vector3 position)
	{
		car.position = Vector3.up * 500f;
		Engine.Frame();
		car.position = position;
		Engine.Frame();
	}

	[Fact]
	public void TheCarHitsAZombieAheadButNotOneBehind()
	{
		BaseZombie zombie = EnterWithZombie();

		// Placed 3 units beyond the zombie along +z, the car leaves it alive; placed 3 units
		// before it, the hit kills it and throws it towards +z.
		Drive(zombie.transform.position + Vector3.forward * 3f);
		Assert.Equal(LifeState.ALIVE, zombie.AI.lifeState);
		Drive(zombie.transform.position - Vector3.forward * 3f);
		Assert.Equal(LifeState.DEAD, zombie.AI.lifeState);
		Assert.True(zombie.GetComponent<Rigidbody>().velocity.z > 0f);
	}

	[Fact]
	public void AnObstacleCarExplodesOnceScoringAndDamagingLayer9InRange()
	{
		BaseZombie near = EnterWithZombie();
		ObstacleCar obstacle = GameRun.Find<ObstacleCar>();
		Vector3 at = obstacle.transform.position;
		// Zombies at 8 units on layer 9, 13 units on layer 9 and 8 units on layer 0: only the
		// first should die, so the blast reaches more than 8 but less than 13 units and only hits
		// layer 9.
		near.transform.position = at + Vector3.forward * 8f;
		BaseZombie far = (BaseZombie)Object.Instantiate(near, at - Vector3.forward * 13f, Quaternion.identity);
		BaseZombie otherLayer = (BaseZombie)Object.Instantiate(near, at + Vector3.right * 8f, Quaternion.identity);
		otherLayer.gameObject.layer = 0;
		UIManager.Instance.scoreMultiplier = 2;

		Drive(at);
		// Driving in twice checks the obstacle explodes once; with scoreMultiplier 2, the HUD and
		// the pooled world text must both read 1000 after both drives.
		Drive(at);
		Assert.Equal(new[] { LifeState.DEAD, LifeState.ALIVE, LifeState.ALIVE }, new[] { near.AI.lifeState, far.AI.lifeState, otherLayer.AI.lifeState });
		Assert.Equal("1000", Host.Find("HUD/Score").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("1000", WorldTextPool.instance.GetComponentInChildren<TextMesh>().text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACarHitNamingAnotherCarLeavesThisOne()
	{
		EnterWithZombie();
		ObstacleCar obstacle = GameRun.Find<ObstacleCar>();

		NotificationCenter.DefaultCenter().PostNotification(obstacle, "CarHit", new EnemyHitNotification { enemyHitGO = car.gameObject });
		Assert.False(obstacle.isDestroyed);
		// Both posts name the obstacle as sender; only the one whose enemyHitGO is the obstacle
		// itself destroys it.
		NotificationCenter.DefaultCenter().PostNotification(obstacle, "CarHit", new EnemyHitNotification { enemyHitGO = obstacle.gameObject });
		Assert.True(obstacle.isDestroyed);
	}

	[Fact]
	public void EachEntryIntoTheLaserTakesItsDamageUntilTheZombieIsDeadThenNoMore()
	{
		BaseZombie zombie = EnterWithZombie();
		VehicleCommonObjects.Instance.SetWeapon("Laser");
		for (int i = 0; i < 51; i++)
		{
			// Each round puts the zombie 10 units ahead of the car for one frame and then far
			// away, so every round is a new entry. It survives 49 entries, dies on the 50th (i =
			// 49), and the 51st leaves health at exactly 0.
			zombie.transform.position = car.position + car.forward * 10f;
			Engine.Frame();
			zombie.transform.position = Vector3.up * 500f;
			Engine.Frame();
			Assert.Equal(i < 49 ? LifeState.ALIVE : LifeState.DEAD, zombie.AI.lifeState);
		}
		Assert.Equal(0f, zombie.health);
	}

	[Fact]
	public void AStagesZombiesOfItsKindsInTurnComeInAtTheRoadSpawnPointOfTheCarsBlock()
	{
		GameTests.EnterStage("Stage2");
		// Zombies other than the scene's own are the stage's spawns: 15 alternating Walker and
		// Runner, the first two with 100 and 60 health.
		BaseZombie[] made = Object.FindObjectsOfType<BaseZombie>().Where(z => z.name != "Zombie").ToArray();
		Assert.Equal(Enumerable.Range(0, 15).Select(i => i % 2 == 0 ? "Walker" : "Runner"), made.Select(z => z.name));
		Assert.Equal(new[] { 100f, 60f }, made.Take(2).Select(z => z.health));

		// The limit gives 60 frames per zombie plus one; by then all stand on block 0's first
		// spawn point.
		GameRun.Until(() => made.All(z => !z.isQueued), 15 * 60 + 1);
		Assert.All(made, z => Assert.Equal(CityManager.Instance.blockList[0].spawnPoints[0].transform.position, z.transform.position));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheHitShaderTurnsBackToDiffuseAfterFiveFrames()
	{
		CarManager manager = GameTests.EnterStage();
		manager.ApplyCarHitMaterial();
		Assert.Equal("Unlit/Color", manager.carRenderer.material.shader.name);
		// The hit shader must still be on after 4 frames and back to Mobile/Diffuse on the fifth.
		Engine.Frames(4);
		Assert.Equal("Unlit/Color", manager.carRenderer.material.shader.name);
		Engine.Frame();
		Assert.Equal("Mobile/Diffuse", manager.carRenderer.material.shader.name);
	}
}
