/*
 * Colours a placement preview by whether it overlaps anything on layer 9. Trigger enter and exit
 * add and remove layer-9 colliders in col. Each Update drops stale entries and sets EsConstruible
 * when col is empty. It then gives every direct child the colocant material while
 * ColocantElement(true) holds, and otherwise correcte or incorrecte.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreviewObject : MonoBehaviour
{
    public Material correcte;
    public Material incorrecte;
    public Material colocant;

    private bool esConstruible;
    private List<Collider> col = new List<Collider>();
    public bool EsConstruible
    {
        get => esConstruible;
    }
    public ConstructTypes tipus;

    bool colocantElement;

    private void OnTriggerEnter(Collider other)
    {
        // Only layer 9 counts as a blocker; the same test on exit keeps col in step.
        if(other.gameObject.layer == 9)
        col.Add(other);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 9)
            col.Remove(other);
    }

    private void Update()
    {
        CanviaColor();
    }

    public void ColocantElement(bool colocant)
    {
        colocantElement = colocant;
    }

    public void CanviaColor()
    {
        // A collider destroyed or disabled inside the trigger sends no exit.
        col.RemoveAll(x => x == null || !x.enabled || !x.gameObject.activeInHierarchy);


        // Recomputed every frame, so EsConstruible, which SistemaConstruccio.Construir reads,
        // reflects the overlaps as of the latest Update.
        if (col.Count == 0) esConstruible = true;
        else esConstruible = false;


        if (colocantElement)
        {
            // Only direct children are recoloured, and each must have a Renderer, or GetComponent
            // returns null and the assignment throws.
            foreach (Transform item in transform)
            {
                item.GetComponent<Renderer>().material = colocant;

            }
        }
        else
        {
            if (esConstruible)
            {
                foreach (Transform item in transform)
                {
                    item.GetComponent<Renderer>().material = correcte;

                }
            }
            else
            {
                foreach (Transform item in transform)
                {

                    item.GetComponent<Renderer>().material = incorrecte;
                }
            }
        }



    }
}
