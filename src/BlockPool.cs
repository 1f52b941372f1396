/*
 * A pool of Transforms that adds nothing to AbstractPool's own behaviour.
 */
using UnityEngine;

public class BlockPool : AbstractPool<Transform>
{
}
