/*
 * Puts every child LockRenderer into its lock state: each one saves its original materials and
 * takes lockMaterial unless LockManager reports its object name unlocked for this type.
 */
using UnityEngine;

public class Lock : MonoBehaviour {
	[SerializeField]
	Material lockMaterial;
	public UnlockablesType type;
	LockRenderer[] renderers;

	public void Initialize(){
		renderers = gameObject.GetComponentsInChildren<LockRenderer> ();
		LockRenderer lockRenderer;

		for (int i = 0; i < renderers.Length; i++) {
			lockRenderer = renderers[i];
			string name = lockRenderer.gameObject.name;
			lockRenderer.Initialize ();

			if (!LockManager.IsUnlocked (name, type)) {
				lockRenderer.Lock (lockMaterial);
			}
		}
	}

	/// <summary>
	/// Needs Initialize first to fill renderers; only the first renderer whose trimmed name matches
	/// is restored.
	/// </summary>
	public void Unlock(string name){
		foreach (LockRenderer lockRenderer in renderers) {
			string objName = lockRenderer.gameObject.name.Trim();

			if (objName == name.Trim ()) {
				lockRenderer.Unlock ();
				break;
			}
		}
	}
}
