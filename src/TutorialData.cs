/// <summary>
/// One loading screen tip from TutorialList: a title and its text.
/// </summary>
public class TutorialData
{
	public TutorialData()
	{
	}

	public string Title { get; set; }
	public string TipText { get; set; }
}
