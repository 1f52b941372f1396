/// <summary>
/// The two kinds of audio clip, SFX and BGM.
/// </summary>
public enum AudioClipType
{
	SFX,
	BGM
}
