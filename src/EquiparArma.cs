using UnityEngine;

/// <summary>
/// State of a weapon: equipped by a wielder, switched on to hit during a swing, or thrown until it
/// touches the ground. The weapon hits only while it is active (see RecursHitted).
/// </summary>
public class EquiparArma : MonoBehaviour
{
    public CategoriaObjecte categoriaObj;

    private EsserViuController portador;
    private EstilLluitaController estil;
    private TrailRenderer trail;
    private SoArma so;
    private bool equipada;
    private bool activada;

    /// <summary>
    /// Set by ThrowWeapon.Llençar; cleared when the weapon lands or is picked up.
    /// </summary>
    public bool Llençant { get; set; }

    void Awake()
    {
        categoriaObj = GetComponentInChildren<CategoriaObjecte>();
        estil = GetComponent<EstilLluitaController>();
        trail = GetComponentInChildren<TrailRenderer>();
        so = GetComponent<SoArma>();
    }

    /// <summary>
    /// Active while held and switched on, or while thrown and not yet on the ground.
    /// </summary>
    public bool EstaArmaActivada()
    {
        return (equipada && activada) || Llençant;
    }

    public bool EstaEquipada()
    {
        return equipada;
    }

    public void ActivarArma(bool activar)
    {
        activada = activar;
    }

    /// <summary>
    /// The swing trail; starting it plays the swing sound.
    /// </summary>
    public void ActivarTrailArma(bool activar)
    {
        if (trail != null)
        {
            trail.emitting = activar;
        }
        if (activar && so != null)
        {
            so.SoMoviment();
        }
    }

    public EstilLluitaController GetEstilLluitaArma()
    {
        return estil;
    }

    internal void Equipar(EsserViuController esser)
    {
        portador = esser;
        equipada = true;
        activada = false;
        Llençant = false;
    }

    /// <summary>
    /// Leaves the hand; the last wielder is kept, as its ground layers tell when a throw lands.
    /// </summary>
    internal void Desequipar()
    {
        equipada = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (Llençant && (portador.GetMedielerController().Ground.value & (1 << collision.gameObject.layer)) > 0)
        {
            Llençant = false;
            so.SoImpacteLlançament();
        }
    }
}
