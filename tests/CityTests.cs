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

	[Fact]
	public void AStageCityHasItsLengthInBlocksOnTheExitsWithTheMissionAndTheGridAroundThem()
	{
		CityManager city = City("Stage4");

		Assert.Equal(7, city.blockList.Count);
		Assert.Equal(7, city.blockList.Select(b => b.transform.position).Distinct().Count());
		foreach (CityBlock child in city.blockList.Skip(1))
		{
			CityBlock parent = child.parentBlock;
			Assert.Contains(parent.exitDirections.Keys, d => parent.transform.position + Sides[(int)d] * 188f == child.transform.position);
			Assert.Equal((int)child.entranceDirection, child.entranceIndex);
		}
		Assert.Empty(Block(6).exitDirections);

		BaseMission mission = Block(5).blockMission;
		Assert.Equal("M4", mission.missionData.ID);
		Assert.Same(Block(5), city.mainMissionBlock);
		Assert.Equal(mission.transform.position, MissionNavigator.Instance.target);

		GridGraph grid = city.aStar.astarData.gridGraph;
		foreach (CityBlock block in city.blockList)
		{
			Vector3 p = block.transform.position;
			Assert.Contains(grid.nodes, n => Math.Abs(n.x - p.x) <= grid.nodeSize && Math.Abs(n.z - p.z) <= grid.nodeSize);
		}
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(ExitDirection.North, 0f, 98f)]
	[InlineData(ExitDirection.South, 0f, -98f)]
	[InlineData(ExitDirection.East, 188f, 0f)]
	[InlineData(ExitDirection.West, -98f, 0f)]
	public void APathPositionLiesOneBlockLessTheOffsetTowardsTheExitWestByTheDepth(ExitDirection direction, float x, float z)
	{
		GameRun.Start("Game");
		MethodInfo path = typeof(CityManager).GetMethod("GetPathPosition", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(new Vector3(x, 0f, z), path.Invoke(GameRun.Find<CityManager>(), new object[] { new Vector3(190f, 0f, 100f), Vector3.zero, direction }));
	}

	[Fact]
	public void ASideAlreadyTakenStaysClosed()
	{
		City("Stage1");
		CityBlock block = Block(1);
		GameObject.Find("Obstacle").transform.position = block.transform.position + Vector3.right * 188f;

		BlockFactory.Instance.OpenExitPaths(block);
		Engine.Frame();

		Assert.Equal(new[] { ExitDirection.North, ExitDirection.West }, block.exitDirections.Keys);
		Assert.Equal("SideBlock", block.interSections[(int)ExitDirection.East].prefab.name);
		Assert.Null(block.interSections[(int)ExitDirection.East].exit);
	}
}
