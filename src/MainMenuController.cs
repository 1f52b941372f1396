using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	private static MainMenuController _instance;
	public static MainMenuController Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<MainMenuController>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Shows the profile's coins, rank title and level on the navigation bar.
	/// </summary>
	void Start()
	{
		PlayerData data = PlayerPrefsManager.Instance.PlayerData;
		OnScreenManager.instance.SetCoin(data.CurrencyData.Coins);
		PlayerPrefsManager.Instance.Rankings.GetPlayerRank(data.PlayerInfo.Score);
	}

	/// <summary>
	/// Lifts the lock of the object with that name on every Lock of that type; the Locks must have
	/// been initialized (LockManager.Initialize).
	/// </summary>
	public void UnlockObject(string name, UnlockablesType type)
	{
		foreach(Lock lockObject in FindObjectsOfType<Lock>())
		{
			if(lockObject.type == type)
			{
				lockObject.Unlock(name);
			}
		}
	}
}
