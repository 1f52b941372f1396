using UnityEngine;
using CityObjects;

public class InterSectionController : MonoBehaviour 
{
	const ObjectType sideType = ObjectType.SideBlock;
	const ObjectType exitType = ObjectType.Exit;

	public GameObject prefab;

	public GameObject exit;



	/// <summary>
	/// Hides the side block, if there is one, then parents a fresh exit piece here.
	/// </summary>
	public void OpenExit()
	{
		if (prefab != null) {
			prefab.gameObject.SetActive (false);
		}
		exit = SetObject (BlockFactory.Instance.CreateExit ());
	}

	public void CloseExit(){
		if (transform.childCount > 0 && exit != null) {
			exit.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Swaps an open exit back to a side block. It does nothing if the intersection has no
	/// children.
	/// </summary>
	public void DestroyPrevious(){

		if (transform.childCount > 0) {
			if (exit != null) {
				exit.gameObject.SetActive (false);
			}

			prefab = SetObject (BlockFactory.Instance.CreateSideBlock ());
		}

	}	

	public void PutRemainingBlocks()
	{
		// Does nothing once a side block is attached, so repeated calls never stack side blocks.
		// Pieces hidden by Reset may still be children; they do not count.
		if( prefab != null)
			return;

		prefab = SetObject (BlockFactory.Instance.CreateSideBlock ());
	}

	/// <summary>
	/// Hides the attached pieces but does not re-parent them, so they stay children of this
	/// transform.
	/// </summary>
	public void Reset()
	{
		if(prefab != null)
			prefab.SetActive(false);
		
		if(exit != null)
			exit.SetActive(false);

		prefab = exit = null;
	}

	GameObject SetObject(GameObject g)
	{
		g.transform.parent = transform;
		g.transform.localPosition = Vector3.zero;
		g.transform.localRotation = Quaternion.identity;

		return g;
	}
}
