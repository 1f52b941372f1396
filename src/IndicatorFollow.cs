using UnityEngine;

/// <summary>
/// The direction indicator: keeps its target and moves to it every LateUpdate.
/// </summary>
public class IndicatorFollow : MonoBehaviour
{
	private Transform target;

	private static IndicatorFollow _instance;
	public static IndicatorFollow Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(IndicatorFollow)) as IndicatorFollow;
			}
			return _instance;
		}
	}

	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
	}

	private void LateUpdate()
	{
		if(target != null)
		{
			transform.position = target.position;
		}
	}
}
