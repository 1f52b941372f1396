// Stand-in for the iTween tweening library: the two tweens the scripts call, run on a
// component added to the target.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from;
	Vector3 original;
	Vector3 amount;
	float time;
	float elapsed;
	bool shake;

	/// <summary>Sets the scale given and eases back to the original over time.</summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Begin(target, time).from = scale;
		target.transform.localScale = scale;
	}

	/// <summary>Jitters the scale by up to amount for time, then restores it.</summary>
	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Begin(target, time);
		tween.amount = amount;
		tween.shake = true;
	}

	static iTween Begin(GameObject target, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.original = target.transform.localScale;
		tween.time = time;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time)
		{
			transform.localScale = original;
			Destroy(this);
			return;
		}
		if (shake)
		{
			float fade = 1f - elapsed / time;
			transform.localScale = original + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) * fade;
		}
		else
		{
			float t = elapsed / time;
			transform.localScale = Vector3.Lerp(from, original, t * (2f - t));
		}
	}
}
