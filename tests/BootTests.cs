/*
 * Tests that booting from the Loader scene reaches MainMenu with every object pool filled and
 * parked, and how the particle, bullet and multi-pool managers hand out, replace and re-park
 * pooled units. Each test starts a fresh program through GameRun.Start, which clears singletons
 * and uses a new preferences file, so no test inherits another's objects. Boot waits for the scene
 * name, up to GameRun.Until's default of 1200 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	static void Boot()
	{
		GameRun.Start("Loader");
		GameRun.Until(() => Application.loadedLevelName == "MainMenu");
	}

	/// <summary>
	/// Each pool's container is the child named after the pool type under the pool object of the
	/// same name, so the path is built from typeof(T).Name twice.
	/// </summary>
	static Transform Container<T>() where T : Component { return Host.Find("PoolMaster(Clone)/Pools/" + typeof(T).Name + "/" + typeof(T).Name).transform; }

	[Fact]
	public void BootingBuildsEveryPoolOnceAndOpensTheMainMenu()
	{
		Boot();
		Transform pools = Host.Find("PoolMaster(Clone)/Pools").transform;
		Assert.Equal(11, pools.childCount);
		foreach (Transform pool in pools)
		{
			Transform container = pool.GetChild(0);
			Assert.NotEqual(0, container.childCount);
			// Grouping by name requires exactly ten parked copies of each distinct prefab, so a
			// pool holding twenty of one effect fails even if the total looks right.
			Assert.All(container.Cast<Transform>().GroupBy(t => t.name), copies => Assert.Equal(10, copies.Count()));
			Assert.All(container.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
		}
		Transform city = Host.Find("PoolMaster(Clone)/CityObjectsPool").transform;
		// A second enable keeps the city pools as they are.
		city.GetComponent<CityObjects.CityObjectsPool>().enabled = false;
		city.GetComponent<CityObjects.CityObjectsPool>().enabled = true;
		Assert.Equal(3, city.childCount);
		// Child counts are checked in the order of the names: 10 CenterBlock, 20 SideBlock and 40
		// Exit copies.
		Assert.Equal(new[] { 10, 20, 40 }, new[] { "CenterBlock", "SideBlock", "Exit" }.Select(n => city.Find(n).childCount));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GetUnitRotatesThroughTheCopiesAndReplacesADestroyedOne()
	{
		Boot();
		ParticlePool pool = ParticlePool.instance;
		ParticleSystem[] copies = Enumerable.Range(0, 10).Select(i => pool.GetUnit("Nuke")).ToArray();
		Assert.Equal(10, copies.Distinct().Count());
		Assert.All(copies, c => Assert.Equal("Nuke", c.name));
		// After ten calls have handed out ten distinct copies, the eleventh and twelfth return the
		// first and second again, so units are reused in turn rather than created.
		Assert.Same(copies[0], pool.GetUnit("Nuke"));
		Assert.Same(copies[1], pool.GetUnit("Nuke"));

		// DestroyImmediate makes the first copy compare equal to null at once, so the next GetUnit
		// call is expected to return a new copy that is none of the ten.
		Object.DestroyImmediate(copies[0].gameObject);
		ParticleSystem replaced = pool.GetUnit("Nuke");
		Assert.True(replaced != null && !copies.Contains(replaced));
		Assert.Null(pool.GetUnit("NoSuchEffect"));
	}

	[Fact]
	public void GetRandomUnitFallsBackToANameLookupWithNoParkedChild()
	{
		Boot();
		Transform container = Container<BulletPool>();
		// The children are copied to a list first, so the loop does not walk a child list it is
		// changing.
		foreach (Transform bullet in container.Cast<Transform>().ToList()) bullet.SetParent(null);

		Transform unit = BulletPool.instance.GetRandomUnit();
		Assert.Equal("Bullet", unit.name);
		// The name lookup must not put anything back: the container stays empty.
		Assert.Equal(0, container.childCount);
	}

	[Fact]
	public void RefreshPoolsStopsAtTheFirstDisabledPool()
	{
		Boot();
		Transform spark = Container<LaserSparkPool>().GetChild(0);
		Transform flame = Container<FlamePool>().GetChild(0);
		spark.SetParent(null);
		flame.SetParent(null);
		// The test expects RefreshPools to reach LaserSparkPool before the disabled BulletPool and
		// to stop there, so FlamePool never gets its stray unit back.
		Host.Find("PoolMaster(Clone)/Pools/BulletPool").GetComponent<BulletPool>().enabled = false;

		MultiPoolManager.instance.RefreshPools();
		Assert.Same(Container<LaserSparkPool>(), spark.parent);
		Assert.Null(flame.parent);
	}
}
