/// <summary>
/// One stage's saved progress, kept in StageProgress.Progress by stage name.
/// </summary>
public class StageProgressData
{
	public StageProgressData()
	{
	}

	public string Name { get; set; }
	public bool IsCompleted { get; set; }
	public int StarCount { get; set; }
}
