/*
 * Marks a probe with the exit direction that PathChecker reports for it.
 */
using UnityEngine;

public delegate void OnBLockDetected(ExitDirection dir);

public class PathCollider : MonoBehaviour 
{
	public event OnBLockDetected onBlockDetected;
	public ExitDirection checkerDirection;
	public void Init(ExitDirection dir)
	{
		checkerDirection = dir;
	}
}
