/*
 * Component with a spawner field and empty Start and collision handlers.
 */
using UnityEngine;

public class SpawnComponent : MonoBehaviour
{
    private SpawnEnemies spEnemiesCentral;
    private void Start()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {

    }
}
