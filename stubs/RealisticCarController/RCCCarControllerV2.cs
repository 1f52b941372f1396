// Stand-in for the Realistic Car Controller package's car controller: the field the scripts set.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool mobileController;
}
