// The city's pieces: blocks, side blocks, exits, missions and loot patterns.
using UnityEngine;

public static partial class Host
{
	/// <summary>The Game scene's city objects.</summary>
	static void BuildCityObjects() { }

	static GameObject CenterBlockPrefab() { return Obj("CenterBlock"); }

	static GameObject SideBlockPrefab() { return Obj("SideBlock"); }

	static GameObject ExitPrefab() { return Obj("Exit"); }

	static GameObject LootPatternPrefab() { return Obj("LootPattern"); }

	/// <summary>One mission object per MissionType of the tables.</summary>
	static GameObject[] MissionPrefabs()
	{
		return new[] { Obj("Kill", null, typeof(BaseMission)), Obj("Survive", null, typeof(BaseMission)) };
	}
}
