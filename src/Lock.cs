using UnityEngine;

public class Lock : MonoBehaviour {
	[SerializeField]
	Material lockMaterial;
	public UnlockablesType type;
	LockRenderer[] renderers;

	/// <summary>
	/// Must run before Unlock, which reads renderers. Each child's object name is its unlock key
	/// for this type.
	/// </summary>
	public void Initialize(){
		renderers = gameObject.GetComponentsInChildren<LockRenderer> ();
		LockRenderer prefab;

		for (int i = 0; i < renderers.Length; i++) {
			prefab = renderers[i];
			string name = prefab.gameObject.name;
			prefab.Initialize ();

			if (!LockManager.IsUnlocked (name, type)) {
				prefab.Lock (lockMaterial);
			}
		}
	}

	public void Unlock(string name){
		foreach (LockRenderer prefab in renderers) {
			string objName = prefab.gameObject.name.Trim();

			// Names are compared trimmed; only the first match is unlocked.
			if (objName == name.Trim ()) {
				prefab.Unlock ();
				break;
			}
		}
	}
}
