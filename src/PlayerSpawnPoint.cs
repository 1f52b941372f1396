/*
 * Each physics step, turns spawning on when a layer 16 collider lies within 3 units. Otherwise it
 * turns spawning off with force, which empties the queue.
 */
using UnityEngine;


public class PlayerSpawnPoint : SpawnPoint
{
    private int roadLayerMask = 1 << 16;
    // Use this for initialization
    void Start () 
    {
    }

    void FixedUpdate () 
    {
        if(Physics.CheckSphere(transform.position, 3f, roadLayerMask))
        {
            ToggleSpawning(true, true);
        }
        else
        {
            ToggleSpawning(false, true);
        }
    }
}
