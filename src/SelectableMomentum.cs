using UnityEngine;

/// <summary>
/// Classe que gestiona el selectable Momentum d'un mesh.
/// </summary>
public class SelectableMomentum : MonoBehaviour
{
    /// <summary>
    /// Particle system que es trasllada a un esser per a que s'apliqui el seu efecte.
    /// </summary>
    private ParticleSystem ps;
    /// <summary>
    /// Meshrender del selectable Momentum.
    /// </summary>
    private MeshRenderer ren;
    /// <summary>
    /// Both methods are empty, so ps and ren are never assigned here.
    /// </summary>
    public void Awake()
    {
    }
    public void ActivarSelectableMomentum(bool activar)
    {
    }
}
