/*
 * Swaps an object for a prepared broken version. When EsEmicolable, Start aligns shatteredObject
 * with this object, hides it, and caches its renderers and first material. When isShattered is
 * set, Esmicolar destroys this object, shows the broken one, and gives each of its renderers the
 * cached colour.
 */
using UnityEngine;

public class SmashElement : MonoBehaviour
{
    public bool isShattered = true;

    public bool EsEmicolable;

    public GameObject shatteredObject;

    Material sourceMat;
    MeshRenderer[] mrChild;

    private void Start()
    {
        if (EsEmicolable)
        {
            sourceMat = shatteredObject.GetComponentInChildren<MeshRenderer>().sharedMaterial;
            mrChild = shatteredObject.GetComponentsInChildren<MeshRenderer>();
            shatteredObject.transform.position = gameObject.transform.position;
            shatteredObject.transform.rotation = gameObject.transform.rotation;
            shatteredObject.SetActive(false);
        }

    }
    public void Esmicolar()
    {
        if (isShattered)
        {
            // Destroy takes effect at the end of the frame, so the lines below still run.
            Destroy(this.gameObject);
            shatteredObject.SetActive(true);
            foreach (MeshRenderer m in mrChild)
            {
                m.material.color = new Color(sourceMat.color.r, sourceMat.color.g, sourceMat.color.b, sourceMat.color.a);

            }
        }
    }
}
