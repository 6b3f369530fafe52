using UnityEngine;
using UnityEngine.VFX;


public class CalcularAlturaTerra : MonoBehaviour
{
    VisualEffect desangrat;
    public LayerMask terra;
    void Start()
    {
        desangrat = GetComponent<VisualEffect>();
        RaycastHit hit;
        // Ground height for the effect is this object's y minus the distance to the ground hit
        // straight below, searching up to 20 units; with no ground there, it is left as it is.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, 20, terra))
            desangrat.SetFloat("alturaTerra", transform.position.y - hit.distance);

    }

}
