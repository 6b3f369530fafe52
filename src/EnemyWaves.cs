/*
 * Runs enemy waves for one zone. When the player's own creature enters the trigger, the linked
 * SpawnEnemies starts. LateUpdate then spawns one enemy about every three seconds until the wave's
 * count is reached, and waits until every tracked enemy is dead or destroyed before stopping the
 * spawner. Each new wave raises both the wave number and the enemies per wave by one.
 * NextWaveNumber lags waveNumber while a wave runs, so a second wave cannot start on top of it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaves : MonoBehaviour
{
    /// <summary>
    /// enemiesBorn counts spawn attempts in this wave, including ones where the spawner returned
    /// null.
    /// </summary>
    private int enemiesAlive, enemiesBorn;
    public int waveNumber, NextWaveNumber;
    private int dead, alive;
    public int enemiesPerWave = 1;
    private List<MedielerEnemicController> enemicsVius = new List<MedielerEnemicController>();
    public SpawnEnemies spawn;
    private EsserViuController entrarSpawn;
    /// <summary>
    /// Each zone's own: only the zone the player entered spawns.
    /// </summary>
    private bool spawnActivated = false;

    public float timer = 0.0f;
    public int seconds = 0;

    void Awake()
    {
        NextWaveNumber = waveNumber;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (spawnActivated)
        {
            MedielerEnemicController enemigB;
            if (enemiesBorn < enemiesPerWave)
            {
                // The timer is reset after each spawn, so this reaches 3 once three seconds have
                // gathered since the last enemy.
                if (CountSecs() == 3)
                {
                    enemigB = spawn.BornEnemy();

                    if (enemigB != null)
                    {

                        enemicsVius.Add(enemigB);
                    }
                    enemiesBorn++;
                    timer = 0.0f;
                }
            }
            else
            {
                if (CheckEnemiesDead())
                {
                    // The wave is over: the zone stops and the next entry starts the next wave. A
                    // component made with new compares equal to null, so StartTriggerSpawn's null
                    // check passes again.
                    enemiesBorn = 0;
                    seconds = 0;
                    entrarSpawn = new EsserViuController();
                    NextWaveNumber = waveNumber;
                    StopSpawn();
                }
            }

        }
    }

    /// <summary>
    /// Removes enemies from the live list when they are destroyed, or active with a dead ragdoll,
    /// and reports true once the list is empty; with no spawn running it reports false.
    /// </summary>
    private bool CheckEnemiesDead()
    {
        int enemicMort = 0;
        List<MedielerEnemicController> eliminar = new List<MedielerEnemicController>();
        if (spawnActivated)
        {
            if (enemicsVius.Count > 0)
            {
                foreach (MedielerEnemicController item in enemicsVius)
                {
                    if (item != null)
                    {
                        // A disabled enemy is kept in the list even if dead, so it still holds the
                        // wave open.
                        if (item.isActiveAndEnabled && item.RagdollPhysics().IsDead)
                        {
                            eliminar.Add(item);
                        }
                    }
                    else
                    {
                        eliminar.Add(item);
                    }
                }
            }

            if (eliminar.Count > 0)
            {
                foreach (MedielerEnemicController itemEliminar in eliminar)
                {
                    enemicsVius.Remove(itemEliminar);
                    enemicMort++;
                }
            }
            if (enemicsVius.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    private int CountSecs()
    {
        timer += Time.deltaTime;
        // Whole seconds of the timer, wrapping at 60: a timer of 3.7 gives 3.
        seconds = (int)(timer % 60);
        return seconds;

    }

    private void StopSpawn()
    {
        spawnActivated = false;
        spawn.StopSpawning();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders on layer 12 whose parent EsserViuController is of type myself can start a
        // wave.
        if (other.gameObject.layer == 12)
        {
            if (other.gameObject.GetComponentInParent<EsserViuController>().tMonstre == TipusMonstre.myself)
            {
                // Only true while no wave runs: StartTriggerSpawn bumps waveNumber, and the end of
                // the wave brings NextWaveNumber up to it.
                if (NextWaveNumber == waveNumber)
                    StartTriggerSpawn(other);
            }
        }
    }

    private void StartTriggerSpawn(Collider other)
    {
        if (entrarSpawn == null)
        {
            entrarSpawn = other.gameObject.GetComponentInParent<EsserViuController>();
            if (!spawnActivated)
            {
                spawnActivated = true;
                waveNumber++;
                // Starting a wave raises enemiesPerWave first, so with the default of 1 the first
                // wave spawns two enemies.
                enemiesPerWave++;
                spawn.StartSpawning();
            }
        }

    }

}
