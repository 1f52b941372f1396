/*
 * Checks that CSVParser maps the rows of a test CSV onto typed StageData objects under the named
 * list field, converting booleans, enums, integers, floats and string lists, and that the same
 * file read as JsonData gives the raw rows.
 */
using LitJson;
using Xunit;

public class CSVParserTests
{
	[Fact]
	public void MapsRowsOntoTypedObjectsUnderTheWrappingField()
	{
		// Reset alone is enough here; parsing needs no scene.
		GameRun.Reset();
		StageDatasManager stages = CSVParser.ParseCSVFile<StageDatasManager>("TestData/Stages", "StageList");

		Assert.Equal(2, stages.StageList.Count);
		StageData first = stages.StageList[0];
		Assert.Equal("Test1", first.Name);
		Assert.Equal("Endless", first.StageType);
		Assert.True(first.IsCompleted);
		Assert.Equal(WeatherType.Rain, first.Weather);
		Assert.Equal(7, first.StageLength);
		Assert.Equal(12.5f, first.TimeLimit);
		Assert.Equal(new[] { "A", "B" }, first.MissionList);
		Assert.False(stages.StageList[1].IsCompleted);
		Assert.Equal(new[] { "C" }, stages.StageList[1].MissionList);

		// A list under a quoted column name, read as plain JSON
		JsonData rows = CSVParser.ParseCSVFile<JsonData>("TestData/Stages", "StageList")["StageList"];
		Assert.Equal(2, rows.Count);
		Assert.Equal("Z2", (string)rows[0]["ZombieIDs"][1]);
	}
}
