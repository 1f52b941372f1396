using UnityEngine;

/// <summary>
/// Plays effects taken from the particle pool by prefab name.
/// </summary>
public class ParticleManager : MonoBehaviour
{
	private static ParticleManager _instance;
	public static ParticleManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ParticleManager>();
			}
			return _instance;
		}
	}

	public void Play(string name, Transform at, Transform parent)
	{
		ParticleSystem ps = SetParticle(GetParticle(name), at.position, at.rotation, parent);
		if (ps != null)
		{
			ps.Play();
		}
	}

	public void Play(string name, Vector3 pos, Quaternion rot)
	{
		ParticleSystem ps = SetParticle(GetParticle(name), pos, rot, null);
		if (ps != null)
		{
			ps.Play();
		}
	}

	/// <summary>
	/// The next pooled copy of the first prefab whose name contains the given name; null when none
	/// does.
	/// </summary>
	public ParticleSystem GetParticle(string name)
	{
		return ParticlePool.instance.GetUnit(name);
	}

	/// <summary>
	/// Parents the effect (null leaves it at the scene root), places it in world space and activates
	/// it.
	/// </summary>
	public ParticleSystem SetParticle(ParticleSystem ps, Vector3 pos, Quaternion rot, Transform parent)
	{
		if (ps == null)
		{
			return null;
		}
		ps.transform.SetParent(parent);
		ps.transform.position = pos;
		ps.transform.rotation = rot;
		ps.gameObject.SetActive(true);
		return ps;
	}
}
