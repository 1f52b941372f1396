using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The one audio manager, kept across scenes: each clip loaded from Resources gets its own
/// AudioSource on a child named after the clip's path.
/// </summary>
public class static_audiomanager : MonoBehaviour
{
	private static static_audiomanager _instance;
	public static static_audiomanager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<static_audiomanager>();
			}
			if (_instance == null)
			{
				_instance = new GameObject("Audio Manager").AddComponent<static_audiomanager>();
			}
			return _instance;
		}
	}

	private Dictionary<string, AudioSource> clips = new Dictionary<string, AudioSource>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Paths already cached are skipped, and so are paths with no clip. Music sources loop.
	/// </summary>
	public void LoadAudioClips(string[] paths, AudioClipType type)
	{
		if (paths == null)
		{
			return;
		}
		foreach (string path in paths)
		{
			if (clips.ContainsKey(path))
			{
				continue;
			}
			AudioClip clip = Resources.Load(path) as AudioClip;
			if (clip == null)
			{
				continue;
			}
			GameObject g = new GameObject(path);
			g.transform.SetParent(transform);
			AudioSource source = g.AddComponent<AudioSource>();
			source.clip = clip;
			source.loop = (type == AudioClipType.BGM);
			clips.Add(path, source);
		}
	}

	/// <summary>
	/// Loads the clip first when it is not cached. A 3D sound plays from the given transform's
	/// position.
	/// </summary>
	public void PlaySound(string path, Transform at, bool is3D, bool loop = false)
	{
		LoadAudioClips(new string[] { path }, AudioClipType.SFX);
		AudioSource source = GetAudioSourceFromClipsDictionary(path);
		if (source == null)
		{
			return;
		}
		if (is3D)
		{
			source.transform.position = at.position;
		}
		source.loop = loop;
		source.Play();
	}

	public void PlayMusic(string path, bool loop)
	{
		LoadAudioClips(new string[] { path }, AudioClipType.BGM);
		AudioSource source = GetAudioSourceFromClipsDictionary(path);
		if (source == null)
		{
			return;
		}
		source.loop = loop;
		source.Play();
	}

	public AudioSource GetAudioSourceFromClipsDictionary(string path)
	{
		AudioSource source;
		clips.TryGetValue(path, out source);
		return source;
	}

	public void StopClips()
	{
		foreach (AudioSource source in clips.Values)
		{
			source.Stop();
		}
	}

	/// <summary>
	/// Destroys every cached source, so each clip must be loaded again.
	/// </summary>
	public void ClearCache()
	{
		foreach (AudioSource source in clips.Values)
		{
			Destroy(source.gameObject);
		}
		clips.Clear();
	}
}
