using UnityEngine;

/// <summary>
/// An explosive projectile. It is armed (safe) while it is held, i.e. has a parent, or while it
/// rests at its catapult's loading point; once released ExplosioController lets it blow up on
/// landing.
/// </summary>
public class Bomba : MonoBehaviour
{
    public float distanciaCarregada = 0.5f;

    private Projectil projectil;

    void Awake()
    {
        projectil = GetComponent<Projectil>();
    }

    public bool BombaArmada()
    {
        if (transform.parent != null)
        {
            return true;
        }
        return projectil != null && Vector3.Distance(transform.position, projectil.carregarCatapulta.position) < distanciaCarregada;
    }
}
