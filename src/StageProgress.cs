using System.Collections.Generic;

/// <summary>
/// Saved progress by stage name; it starts empty so stages can be added to it.
/// </summary>
public class StageProgress
{
	public StageProgress()
	{
		this.Progress = new Dictionary<string, StageProgressData>();
	}

	public Dictionary<string, StageProgressData> Progress { get; set; }
}
