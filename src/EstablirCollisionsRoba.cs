/*
 * Caches its Cloth in Start; OnTriggerEnter looks for an EsserViuController above the other
 * collider and takes no action when it finds one.
 */
using UnityEngine;

public class EstablirCollisionsRoba : MonoBehaviour
{

    Cloth roba;
    void Start()
    {
        roba = GetComponent<Cloth>();
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponentInParent<EsserViuController>() != null)
        {

        }
    }
}
