/*
 * Plain MonoBehaviour with no members, unlike the AbstractPool-based pools.
 */
using UnityEngine;

public class UnlockedPanelPool : MonoBehaviour
{
}
