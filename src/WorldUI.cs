using UnityEngine;
using System.Collections;

/// <summary>
/// Floating texts in the world, taken from WorldTextPool and parked again after a short time.
/// </summary>
public class WorldUI : MonoBehaviour
{
	private const float TEXT_DURATION = 1f;

	private static WorldUI _instance;
	public static WorldUI instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(WorldUI)) as WorldUI;
			}
			return _instance;
		}
	}

	public void ShowTextAt(int value, Vector3 pos)
	{
		TextMesh textMesh = WorldTextPool.instance.GetUnit();
		textMesh.transform.position = pos;
		textMesh.text = value.ToString();
		textMesh.gameObject.SetActive(true);
		StartCoroutine(HideText(textMesh));
	}

	IEnumerator HideText(TextMesh textMesh)
	{
		yield return Yielders.Get(TEXT_DURATION);
		WorldTextPool.instance.PoolObject(textMesh.gameObject);
	}
}
