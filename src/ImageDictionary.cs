using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Keeps its sprites by name and shows the one asked for on its Image; an unknown name clears it.
/// </summary>
public class ImageDictionary : MonoBehaviour
{
	[SerializeField] private Sprite[] sprites = new Sprite[0];
	private Dictionary<string, Sprite> dictionary;

	public void PickImage(string name)
	{
		// Built on first use, since the icon can be picked before Awake runs on an inactive object.
		if (dictionary == null)
		{
			dictionary = new Dictionary<string, Sprite>();
			foreach (Sprite s in sprites)
			{
				dictionary[s.name] = s;
			}
		}
		Sprite sprite;
		dictionary.TryGetValue(name, out sprite);
		GetComponent<Image>().sprite = sprite;
	}
}
