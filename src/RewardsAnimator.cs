/*
 * Plain MonoBehaviour that adds no fields or behaviour yet.
 */
using UnityEngine;

public class RewardsAnimator : MonoBehaviour
{
}
