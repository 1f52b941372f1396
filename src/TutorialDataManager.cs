using System.Collections.Generic;

/// <summary>
/// Loading screen tips parsed from the tutorial CSV; TutorialList is filled by the parser.
/// </summary>
public class TutorialDataManager
{
	public TutorialDataManager()
	{
	}

	public List<TutorialData> TutorialList { get; set; }
}
