using UnityEngine;

/// <summary>
/// Marks a tutorial path line.
/// </summary>
public class PathLine : MonoBehaviour
{
}
