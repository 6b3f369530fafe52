/*
 * Tags a collider with a TipusPartCos and a sphere flag, and hands that collider out once Awake
 * has run.
 */
using UnityEngine;

public class TipusColisioRoba : MonoBehaviour
{
    private Collider col;

    public bool esfera;
    public TipusPartCos RobaPartCos;

    private void Awake()
    {
        col = GetComponent<Collider>();
    }

    public Collider ColliderPartCos()
    {
        return col;
    }

}
