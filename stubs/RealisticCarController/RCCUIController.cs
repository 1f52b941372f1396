// Stand-in for the Realistic Car Controller package's touch control (a gas or brake pedal).
using UnityEngine;

public class RCCUIController : MonoBehaviour
{
}
