/*
 * Every half second while enabled, checks whether the particle system or its children are still
 * alive, then deactivates or destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour {
	
	public bool OnlyDeactivate;
	
	void OnEnable(){		
		StartCoroutine("CheckIfAlive");		
	}

	IEnumerator CheckIfAlive () {
		while(true) {
			yield return Yielders.Get(0.5f);
			if(!GetComponent<ParticleSystem>().IsAlive(true)){
				if(OnlyDeactivate) { 
					gameObject.SetActive(false);
				} else {
					Destroy(gameObject);
				}
				break;
			}
		}
	}
}
