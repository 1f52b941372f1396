/*
 * Sets the Animator's isShown flag once, at start.
 */
using UnityEngine;

public class HeadForceAnimator : MonoBehaviour {
	private Animator anim;

	void Start () {
		anim = GetComponent<Animator> ();
		anim.SetBool ("isShown", true);
	}
}
