using Model.Enum;
using UnityEngine;
using Xunit;

public class CombatTests
{
	class LaserHits : MonoBehaviour
	{
		public int count;
		void OnLaserHit(Notification n) { count++; }
	}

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
		near.transform.position = at + Vector3.forward * 8f;
		BaseZombie far = (BaseZombie)Object.Instantiate(near, at - Vector3.forward * 13f, Quaternion.identity);
		BaseZombie otherLayer = (BaseZombie)Object.Instantiate(near, at + Vector3.right * 8f, Quaternion.identity);
		otherLayer.gameObject.layer = 0;
		UIManager.Instance.scoreMultiplier = 2;

		Drive(at);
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
		NotificationCenter.DefaultCenter().PostNotification(obstacle, "CarHit", new EnemyHitNotification { enemyHitGO = obstacle.gameObject });
		Assert.True(obstacle.isDestroyed);
	}

	[Fact]
	public void TheLaserIgnoresADeadTarget()
	{
		BaseZombie zombie = EnterWithZombie();
		VehicleCommonObjects.Instance.SetWeapon("Laser");
		LaserHits hits = zombie.gameObject.AddComponent<LaserHits>();
		NotificationCenter.DefaultCenter().AddObserver(hits, "OnLaserHit");
		Vector3 ahead = car.position + car.forward * 10f;

		zombie.transform.position = ahead;
		Engine.Frame();
		Assert.Equal(1, hits.count);
		zombie.transform.position = Vector3.up * 500f;
		zombie.TakeDamage(100f);
		Engine.Frame();
		zombie.transform.position = ahead;
		Engine.Frame();
		Assert.Equal(1, hits.count);
	}

	[Fact]
	public void TheHitShaderTurnsBackToDiffuseAfterFiveFrames()
	{
		CarManager manager = GameTests.EnterStage();
		manager.ApplyCarHitMaterial();
		Assert.Equal("Unlit/Color", manager.carRenderer.material.shader.name);
		Engine.Frames(4);
		Assert.Equal("Unlit/Color", manager.carRenderer.material.shader.name);
		Engine.Frame();
		Assert.Equal("Mobile/Diffuse", manager.carRenderer.material.shader.name);
	}
}
