using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Box with a title, a description and a page count that fades in and out through its CanvasGroup.
/// </summary>
public class InfoBox : MonoBehaviour
{
	[SerializeField] private Text title;
	[SerializeField] private Text description;
	[SerializeField] private Text pages;

	private CanvasGroup group;

	public void SetTitle(string value)
	{
		title.text = value;
	}

	public void SetDescription(string value)
	{
		description.text = value;
	}

	public void SetPages(string value)
	{
		pages.text = value;
	}

	/// <summary>
	/// A zero or negative duration snaps to the end state. Hiding deactivates the box once faded.
	/// </summary>
	public void IsShown(bool value, float duration)
	{
		if (group == null)
		{
			group = GetComponent<CanvasGroup>();
		}

		if (duration <= 0f)
		{
			group.alpha = (value) ? 1f : 0f;
			gameObject.SetActive(value);
		}
		else
		{
			StartCoroutine(FadeIEnum(value, duration));
		}
	}

	IEnumerator FadeIEnum(bool value, float duration)
	{
		float t = 0f;
		float from = (value) ? 0f : 1f;
		float to = (value) ? 1f : 0f;

		while (t < duration)
		{
			t += Time.deltaTime;
			yield return Yielders.EndOfFrame;
			group.alpha = Mathf.Lerp(from, to, t / duration);
		}

		if (!value)
		{
			gameObject.SetActive(false);
		}
	}
}
