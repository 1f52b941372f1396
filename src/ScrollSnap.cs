using UnityEngine;
using System;

/// <summary>
/// Start reads buttons[1], so at least two buttons are needed.
/// </summary>
public class ScrollSnap : MonoBehaviour
{
	public RectTransform panel;
	public RectTransform[] buttons;
	public RectTransform center;
#region Fake Scroll Stuff
	public RectTransform fakeScrollCollider;
#endregion

	float[] distance;
	public bool dragging = false;
	int buttonDistance;
	public int minButtonNumber;
	public string weaponPlayerPrefsKey;
	
	void Start()
	{
		// Count how many buttons we have in the scroll
		int buttonLength = buttons.Length;
		
		// Buttons will measute the distance to the center
		distance = new float[buttonLength];
		
		// Get the button distance
		buttonDistance = (int)Mathf.Abs(buttons[1].anchoredPosition.y - buttons[0].anchoredPosition.y);

		// Setup the fake collider to be placed between the first and last element
		SetFakeColliderSizeAndPosition();

		// Move the scroll to center on the current selected weapon
		SetupCurrentWeapon();
	}
	
	void Update()
	{
		// Loop through the buttons and get the distance between the center and the button
		for(int i = 0; i < buttons.Length; i++)
		{
			distance[i] = Mathf.Abs(center.transform.position.y - buttons[i].transform.position.y);
		}
		
		// Store this smallest distance
		float minDistance = Mathf.Min(distance);
		
		// Keep track of the button we are nearest to
		for(int i = 0; i < buttons.Length; i++)
		{
			// There is no break, so on an exact tie the later button wins.
			if(minDistance == distance[i])
			{
				minButtonNumber = i;
			}
		}

		// Center the scroll panel (but only if we are not dragging/scrolling/flicking)
		if(!dragging)
		{
			// The target assumes even spacing. With a spacing of 120, button 3 centres when the
			// panel y is 360.
			LerpToButton(minButtonNumber * buttonDistance);
		}
	}
	
	/// <summary>
	/// Each frame moves the panel a fraction of the remaining gap: at 60 fps, 1/60 * 15 = 0.25, so
	/// a quarter of the distance. The panel eases in and never lands exactly.
	/// </summary>
	void LerpToButton(int position)
	{
		// Lerp the scroll panel
		float newY = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 15);
		Vector2 newPosition = new Vector2(panel.anchoredPosition.x, newY);
		
		panel.anchoredPosition = newPosition;
	}

	void SetupCurrentWeapon()
	{
		string weaponName = string.Empty;

		switch ( this.weaponPlayerPrefsKey) {

		case "CarWeapon":
			weaponName = PlayerPrefsManager.Instance.PlayerData.CarData.CurrentPrimaryWeapon;
			break;
		case "SideWeapon":
			weaponName = PlayerPrefsManager.Instance.PlayerData.CarData.CurrentSideWeapon;
			break;
		case "WheelWeapon":
			weaponName = PlayerPrefsManager.Instance.PlayerData.CarData.CurrentWheel;
			break;
		}

		// Place the scroll panel to center on the selected weapon
		if(!String.IsNullOrEmpty(weaponName))
		{
			for(int i = 0; i < buttons.Length; i++)
			{
				var button = buttons[i];
				// This matches by GameObject name. If the key is unknown or no name matches, the
				// panel keeps its position.
				if(button.name == weaponName)
				{
					// Set the scroll to center on the current weapon
					panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, i * buttonDistance);
					break; // Break out of loop, we are done here
				}
			}
		}
	}

	#region Fake Collider 4 realz
	/// <summary>
	/// The width grows by 150 and the height is scaled by the button count plus 5, so dragging
	/// works past both ends.
	/// </summary>
	void SetFakeColliderSizeAndPosition()
	{
		// Get the average between the first and last anchoredPosition
		Vector2 middlePos = (buttons[0].anchoredPosition + buttons[buttons.Length -1].anchoredPosition)/2;
		
		// Set the position to frikkin' average obv
		fakeScrollCollider.anchoredPosition = middlePos;

		// I didn't expect this to work... oh well
		fakeScrollCollider.sizeDelta = new Vector2( fakeScrollCollider.sizeDelta.x + 150, fakeScrollCollider.sizeDelta.y * (buttons.Length + 5));
	}
	#endregion

	#region OnDrag Callbacks
	/// <summary>
	/// Snapping pauses while dragging is true, so these must be wired to the drag begin and end
	/// events.
	/// </summary>
	public void StartDrag()
	{
		dragging = true;
	}
	
	/// <summary>
	/// The item the scroll settles on becomes the saved weapon of this key, when unlocked.
	/// </summary>
	public void EndDrag()
	{
		dragging = false;
		string weaponName = buttons[minButtonNumber].name;
		Lock scrollLock = GetComponent<Lock>();
		if(scrollLock != null && !LockManager.IsUnlocked(weaponName, scrollLock.type))
		{
			return;
		}
		CarData carData = PlayerPrefsManager.Instance.PlayerData.CarData;
		switch (weaponPlayerPrefsKey) {
		case "CarWeapon":
			carData.CurrentPrimaryWeapon = weaponName;
			break;
		case "SideWeapon":
			carData.CurrentSideWeapon = weaponName;
			break;
		case "WheelWeapon":
			carData.CurrentWheel = weaponName;
			break;
		}
		PlayerPrefsManager.Instance.SavePlayerData();
		CarAvatar.instance.SelectAvatar();
	}
	#endregion
	
}
