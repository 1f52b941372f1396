/*
 * Tests for the generated city: block layout and parent links, exits and intersection pieces,
 * which blocks stay active as the car drives, mission placement, endless-stage recycling, weather
 * and zombie queues at spawn points. City enters a stage through GameTests.EnterStage and waits
 * 300 frames for the build; Drive teleports the current car and runs two frames so the blocks see
 * the new position. Neighbouring blocks lie 188 units apart, and Sides is indexed by an
 * ExitDirection's integer value, so its order must match forward, back, right, left.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CityTests
{
	static readonly Vector3[] Sides = { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

	/// <summary>Enters the stage and lets the city finish.</summary>
	static CityManager City(string stage)
	{
		GameTests.EnterStage(stage);
		Engine.Frames(300);
		return CityManager.Instance;
	}

	static CityBlock Block(int i) { return CityManager.Instance.blockList[i]; }

	/// <summary>Drives the car to x, z and runs the frames that sees it there.</summary>
	static void Drive(float x, float z)
	{
		CarManager.Instance.CurrentCar.transform.position = new Vector3(x, 0f, z);
		Engine.Frames(2);
	}

	[Fact]
	public void AStageCityHasItsLengthInBlocksOnTheExitsWithTheMissionAndTheGridAroundThem()
	{
		CityManager city = City("Stage4");

		Assert.Equal(7, city.blockList.Count);
		// Distinct positions rule out two blocks placed on one cell.
		Assert.Equal(7, city.blockList.Select(b => b.transform.position).Distinct().Count());
		foreach (CityBlock child in city.blockList.Skip(1))
		{
			CityBlock parent = child.parentBlock;
			// Each non-root block must sit one 188-unit step from its parent along one of the
			// parent's exits; Vector3 == allows a tiny rounding difference.
			Assert.Contains(parent.exitDirections.Keys, d => parent.transform.position + Sides[(int)d] * 188f == child.transform.position);
			// The stored entrance index must equal the entrance direction's integer value.
			Assert.Equal((int)child.entranceDirection, child.entranceIndex);
		}
		// The last block of the chain has no exits.
		Assert.Empty(Block(6).exitDirections);

		BaseMission mission = Block(5).blockMission;
		Assert.Equal("M4", mission.missionData.ID);
		Assert.Same(Block(5), city.mainMissionBlock);
		Assert.Equal(mission.transform.position, MissionNavigator.Instance.target);

		GridGraph grid = city.aStar.astarData.gridGraph;
		foreach (CityBlock block in city.blockList)
		{
			Vector3 p = block.transform.position;
			// Every block centre needs a grid node within one node size on both x and z, so the
			// pathfinding grid covers the whole city.
			Assert.Contains(grid.nodes, n => Math.Abs(n.x - p.x) <= grid.nodeSize && Math.Abs(n.z - p.z) <= grid.nodeSize);
		}
	}

	[Theory]
	[InlineData(ExitDirection.North, 0f, 98f)]
	[InlineData(ExitDirection.South, 0f, -98f)]
	[InlineData(ExitDirection.East, 188f, 0f)]
	[InlineData(ExitDirection.West, -98f, 0f)]
	public void APathPositionLiesOneBlockLessTheOffsetTowardsTheExitWestByTheDepth(ExitDirection direction, float x, float z)
	{
		// The private method only needs a CityManager object, so the Game scene is loaded without
		// going through the menu.
		GameRun.Start("Game");
		// GetPathPosition is private and fetched by reflection; Invoke boxes the returned Vector3,
		// so Assert.Equal compares through Vector3.Equals, which is exact per component rather
		// than tolerant like ==.
		MethodInfo path = typeof(CityManager).GetMethod("GetPathPosition", BindingFlags.Instance | BindingFlags.NonPublic);
		// With (190, 0, 100) and zero, North expects z 98, South z -98, East x 188 and West x -98:
		// East reads the x value 190 less 2, while West reads the z value 100 less 2, as North and
		// South do.
		Assert.Equal(new Vector3(x, 0f, z), path.Invoke(GameRun.Find<CityManager>(), new object[] { new Vector3(190f, 0f, 100f), Vector3.zero, direction }));
	}

	[Fact]
	public void ASideTakenByABlockStaysClosedAndAResetIntersectionTakesASideBlockOrAnExitAgain()
	{
		City("Stage1");
		CityBlock block = Block(1);
		// Probes with colliders of their own; only the block standing on the east closes a side.
		foreach (PathCollider probe in block.pathChecker.GetComponentsInChildren<PathCollider>()) probe.gameObject.AddComponent<SphereCollider>();
		CityObjects.CityObjectsPool.instance.GetObjectType(CityObjects.ObjectType.CenterBlock).transform.position = block.transform.position + Vector3.right * 188f;

		// One frame lets the probes' collisions register before exitDirections is read.
		BlockFactory.Instance.OpenExitPaths(block);
		Engine.Frame();

		Assert.Equal(new[] { ExitDirection.North, ExitDirection.West }, block.exitDirections.Keys);
		InterSectionController east = block.interSections[(int)ExitDirection.East];
		// The closed east side gets a SideBlock piece and no exit object.
		Assert.Equal("SideBlock", east.prefab.name);
		Assert.Null(east.exit);

		// Reset hides the pieces and leaves them here as children.
		east.Reset();
		// After a Reset the side piece can be shown again, and after a second Reset the exit, so
		// one intersection can switch between the two.
		east.PutRemainingBlocks();
		Assert.True(east.prefab.activeSelf);
		east.Reset();
		east.OpenExit();
		Assert.True(east.exit.activeSelf);
	}

	/// <summary>
	/// Active state of each block, in blockList order.
	/// </summary>
	static bool[] Active() { return CityManager.Instance.blockList.Select(b => b.gameObject.activeSelf).ToArray(); }

	[Fact]
	public void DrivingMakesEachEnteredBlockCurrentOncePerVisitKeepsNearBlocksAndShowsTheMissionInItsBlock()
	{
		CityManager city = City("Stage1");
		int entered = 0;
		// Counts block 1's playerEnteredBlock events, to check one event per entry rather than per
		// frame.
		Block(1).playerEnteredBlock += b => entered++;

		Drive(0f, 188f);
		Assert.Same(Block(1), city.currentBlock);
		Assert.Same(Block(1), EnemyManager.Instance.currentCityBlock);
		Assert.True(Block(1).isPathFinderOn);
		// Activity is checked after a Space key press; from block 1 only blocks 0 and 1 are
		// active, while from block 0 all four are.
		Program.Run("key", new[] { "Space" });
		Assert.Equal(new[] { true, true, false, false }, Active());

		Drive(0f, 0f);
		Assert.Same(Block(0), city.currentBlock);
		Assert.False(Block(1).isPathFinderOn);
		Program.Run("key", new[] { "Space" });
		Assert.Equal(new[] { true, true, true, true }, Active());
		Drive(0f, 188f);
		// Entered, left for the origin and entered again: two visits give exactly two events.
		Assert.Equal(2, entered);

		GameObject bar = Host.Find("OnScreenCanvas(Clone)/InfoCanvas/NotificationBar");
		Drive(0f, -188f);
		// Entering the block to the south shows its mission text in the notification bar; 200
		// frames after driving back to the origin the bar is hidden.
		Assert.Equal("Kill 10 zombies before the time runs out", bar.GetComponentInChildren<UnityEngine.UI.Text>().text);
		Assert.True(bar.activeSelf);
		Drive(0f, 0f);
		Engine.Frames(200);
		Assert.False(bar.activeSelf);
	}

	[Fact]
	public void BackFromAStagePlaysTheMenuMusicAndTheNextStagesBlocksHoldOnlyItsListenersAndMission()
	{
		City("Stage1");
		Host.Click("OnScreenCanvas(Clone)/NavigationBar/BackButton");
		GameRun.Until(() => Application.loadedLevelName == "MainMenu");
		Engine.Frames(2);
		// Back at the menu, the main-menu music must be playing, found by its clip path.
		Assert.True(static_audiomanager.getInstance.GetAudioSourceFromClipsDictionary("AudioBGM/mainmenu").isPlaying);

		GameTests.Play("Stage2");
		Engine.Frames(300);
		CityManager city = CityManager.Instance;
		foreach (CityBlock block in city.blockList)
		{
			foreach (string name in new[] { "playerEnteredBlock", "playerExitedBlock", "playerEnteredMissionBlock", "playerExitedMissionBlock" })
			{
				// Each block's private event fields are read by reflection; every remaining
				// subscriber must belong to the new CityManager, so no handler of Stage1's city
				// stays attached. A null field, with no subscribers, passes.
				Delegate listeners = (Delegate)typeof(CityBlock).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(block);
				Assert.All(listeners?.GetInvocationList() ?? new Delegate[0], d => Assert.Same(city, d.Target));
			}
			// Only the main mission block is flagged as a mission block and carries a mission.
			Assert.Equal(block == city.mainMissionBlock, block.isMissionBlock);
			Assert.Equal(block == city.mainMissionBlock, block.blockMission != null);
		}
		Assert.Equal("M2", city.mainMissionBlock.blockMission.missionData.ID);
		Drive(city.mainMissionBlock.transform.position.x, city.mainMissionBlock.transform.position.z);
		Assert.Equal("Survive in the mission area until the time runs out", Host.Find("OnScreenCanvas(Clone)/InfoCanvas/NotificationBar").GetComponentInChildren<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void EndlessRecyclingMovesTheLeastRecentlyEnteredBlockOnceOntoTheEnteredOneAndUnhooksIt()
	{
		City("Stage5");
		CityBlock root = Block(0), current = Block(2), oldest = Block(3);

		Drive(0f, 188f);
		Drive(0f, 0f);
		Drive(0f, -188f);

		// Block 3, never entered, goes on the first exit of block 2, where the car is.
		Assert.Equal(current.transform.position + Sides[(int)current.exitDirections.Keys.First()] * 188f, oldest.transform.position);
		Assert.Same(current, oldest.parentBlock);
		Assert.Equal(new[] { oldest }, current.childBlocks);
		Assert.DoesNotContain(oldest, root.childBlocks);
		// The block's LootPattern child must move with it.
		Assert.Equal(oldest.transform.position, oldest.transform.Find("LootPattern").position);
		Assert.Same(current, CityManager.Instance.currentBlock);
		Assert.Equal(new Vector3(0f, 0f, -188f), current.transform.position);

		// On to the fifth recycle; the third one moves the base block, which leaves its children behind.
		for (int i = 0; i < 4; i++)
		{
			// The block with the lowest poolPriority is the one expected to be moved next; its
			// children are copied before the drive because the move leaves it with none.
			CityBlock[] byAge = CityManager.Instance.blockList.OrderBy(b => b.poolPriority).ToArray();
			CityBlock ahead = CityManager.Instance.currentBlock.childBlocks[0];
			CityBlock[] left = byAge[0].childBlocks.ToArray();
			// Driving onto the current block's first child triggers the recycle, placing the
			// oldest block on that child's first exit.
			Drive(ahead.transform.position.x, ahead.transform.position.z);
			Assert.Equal(ahead.transform.position + Sides[(int)ahead.exitDirections.Keys.First()] * 188f, byAge[0].transform.position);
			Assert.Equal(new[] { byAge[0] }, ahead.childBlocks);
			Assert.Empty(byAge[0].childBlocks);
			// The former children show a SideBlock piece at their entrance side.
			Assert.All(left, c => Assert.Equal("SideBlock", c.interSections[c.entranceIndex].prefab.name));
		}
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(2, false)] // picks Clear
	[InlineData(1, true)] // picks Rain
	public void ARainPickStartsTheRainAndAClearPickLeavesItOff(int seed, bool rain)
	{
		// The seed is set in the atMenu hook, after GameRun.Reset has seeded 0, so the stage's
		// weather draw starts from the given seed.
		GameTests.EnterStage("Stage1", () => UnityEngine.Random.InitState(seed));
		Assert.Equal(rain, GameRun.Find<Rain>().rainSheet.isPlaying);
	}

	[Fact]
	public void QueuedZombiesOffTheRoadGoBackToTheCurrentBlockAndLeaveItsRoadOnePerDelay()
	{
		City("Stage1");
		BaseZombie first = GameRun.Find<BaseZombie>();
		BaseZombie second = UnityEngine.Object.Instantiate(first.gameObject).GetComponent<BaseZombie>();
		SpawnPoint offRoad = Block(1).spawnPoints[1], onRoad = Block(0).spawnPoints[0];
		onRoad.zombieQueue.Clear(); // the stage's own zombies out of the way

		offRoad.PushZombie(first);
		offRoad.PushZombie(second);
		// One frame moves both zombies to block 0's road spawn point, queued in push order, with
		// their colliders off while queued.
		Engine.Frame();
		Assert.Equal(new object[] { first, second }, onRoad.zombieQueue.ToArray());
		Assert.False(first.GetComponent<Collider>().enabled);

		// The first zombie leaves the queue within 61 frames, standing on the spawn point with its
		// collider back on; the second is still queued 55 frames later and leaves within 10 more,
		// so releases are spaced more than 55 frames apart.
		GameRun.Until(() => !first.isQueued, 61);
		Assert.Equal(onRoad.transform.position, first.transform.position);
		Assert.True(first.GetComponent<Collider>().enabled);
		Engine.Frames(55);
		Assert.True(second.isQueued);
		GameRun.Until(() => !second.isQueued, 10);
	}
}
