using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void ZombieSpawned();
/// <summary>
/// Holds zombies waiting to appear here and releases at most one every spawnDelay seconds while
/// spawning is allowed.
/// </summary>
public class SpawnPoint : MonoBehaviour 
{
    public event ZombieSpawned zombieSpawned;
    private Vector3 screenPoint;

    public bool canSpawn = true;
    private bool forceSpawn;
    public Queue zombieQueue = new Queue();

    private BaseZombie zombie;
    public float spawnDelay = 1f;
    // Use this for initialization
    void Start () {
    }

    void OnEnable()
    {
        zombieQueue.Clear();
        // Started by name so that StopCoroutine by name in OnDisable can end it.
        StartCoroutine("Spawner");
    }

    void OnDisable()
    {
        zombieQueue.Clear();
        StopCoroutine("Spawner");
    }

    /// <summary>
    /// Enables or disables spawing on this spawn point.  
    /// Forcing it will empty the spawn point of all zombies
    /// </summary>
    /// <param name="toggle">If set to <c>true</c> toggle.</param>
    /// <param name="forced">If set to <c>true</c> forced.</param>
    public void ToggleSpawning(bool toggle, bool forced)
    {
        // The queue is emptied when spawning is switched off and the call is forced. The queued
        // zombies are handed back to the current block.
        if(!toggle && forced)
        {
            ClearQueue();
        }

        canSpawn = toggle;
        forceSpawn = forced;
    }

    public void PushZombie(BaseZombie enemy)
    {
        // isQueued stops a zombie from being queued twice across spawn points, and its components
        // stay off until it is released.
        if(!enemy.isQueued)
        {
            enemy.ToggleComponents(false);
            enemy.isQueued = true;
            zombieQueue.Enqueue(enemy);
        }
    }

    public void ClearQueue()
    {
        while (zombieQueue.Count > 0) 
        {
            zombie = zombieQueue.Dequeue() as BaseZombie;
            if(zombie == null)
            {
                continue;
            }
            zombie.isQueued = false;
            CityManager.Instance.currentBlock.RespawnZombie(zombie);
        }
        zombieQueue.Clear();
    }

    IEnumerator Spawner()
    {
        if(zombieQueue.Count > 0 &&
            canSpawn == true)
        {
            zombie = zombieQueue.Dequeue() as BaseZombie;
            
            if(zombie == null)
            {
                // A zombie destroyed while queued is dropped, and the next one is tried at once.
                StartCoroutine("Spawner");
                yield break;
            }

            zombie.transform.position = transform.position;
            zombie.isQueued = false;
            zombie.ToggleComponents(true);
            if(zombieSpawned != null)
            {
                zombieSpawned();
            }    
        }
        yield return Yielders.Get(spawnDelay);
        // Each pass starts the next by name, so StopCoroutine("Spawner") in OnDisable ends the chain.
        StartCoroutine("Spawner");
    }
}
