/*
 * Instantiates a configured enemy at spawnPoint and passes it the camera shake and main camera. It
 * also turns its child flame particles and torch light on or off as EnemyWaves starts and stops a
 * wave.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class SpawnEnemies : MonoBehaviour
{
    private bool spawnDestroyed = false, spawnStopped = false;
    public int spawnTime = 5;
    private RagdollObjectController ragDollObj;
    public MedielerEnemicController enemic;
    private MedielerEnemicController spawnedEnemy;
    public Transform spawnPoint;
    private List<ParticleSystem> flama;
    public TorchLight llumFoc;
    private float initialIntensity;
    public CameraShake CShake;
    public Camera cameraPrincipal;

    private void Awake()
    {
        flama = new List<ParticleSystem>();
        ragDollObj = gameObject.GetComponent<RagdollObjectController>();
        ragDollObj.DisableRagdollObjects();
        GetParticlesSystems();
    }

    public MedielerEnemicController BornEnemy()
    {
        // While spawnDestroyed is set, no enemy is made and null is returned, which EnemyWaves
        // still counts as a birth.
        if (!spawnDestroyed)
        {
            spawnedEnemy = Instantiate(enemic, spawnPoint.position, spawnPoint.rotation);
            spawnedEnemy.CShake = CShake;
            spawnedEnemy.CameraActiva = cameraPrincipal;
            return spawnedEnemy;
        }
        else return null;
    }

    protected void GetParticlesSystems()
    {
        // GetComponentsInChildren also finds a particle system on this object itself, so that one
        // is controlled along with the flames.
        ParticleSystem[] fFlama = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem item in fFlama)
        {
            flama.Add(item);
        }
    }

    public void StartSpawning()
    {
        if (!spawnDestroyed)
        {
            spawnStopped = false;
            llumFoc.StartTorching();
            foreach (ParticleSystem item in flama)
            {
                // Only stopped systems are played, and only emitting ones are stopped, so repeated
                // calls do not restart a running flame.
                if (item.isStopped)
                {
                    item.Play();

                }
            }
        }
    }

    public void StopSpawning()
    {
        if (!spawnDestroyed)
        {
            spawnStopped = true;
            llumFoc.StopTorching();
            foreach (ParticleSystem item in flama)
            {
                if (item.isEmitting)
                {
                    item.Stop();

                }
            }
        }

    }
}
