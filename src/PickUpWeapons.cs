using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger on a child of the character: collects the weapons in reach, selects one, picks it up into
/// the hand, throws it and drops the weapons on death. With no weapon in hand the current weapon is
/// the fists: an EquiparArma this component keeps, which is never equipped.
/// </summary>
public class PickUpWeapons : MonoBehaviour
{
    public float distanciaLlançament = 2f;
    public float alçadaLlançament = 1f;

    private EsserViuController esser;
    private MedielerController medieler;
    private EquiparArma punys;
    private EquiparArma armaEquipada;
    private EquiparArma armaSecundaria;
    private EquiparArma seleccionada;
    private List<EquiparArma> armesAbast = new List<EquiparArma>();
    private Transform mira;

    void Awake()
    {
        esser = GetComponentInParent<EsserViuController>();
        medieler = GetComponentInParent<MedielerController>();
        // The fists live on a child without colliders, so no pickup trigger can reach them.
        punys = new GameObject("Punys").AddComponent<EquiparArma>();
        punys.transform.SetParent(transform);
        // The point a throw aims at; it is placed in front of the thrower on each throw.
        mira = new GameObject("MiraLlançament").transform;
        mira.SetParent(transform);
    }

    public EquiparArma ArmaEquipadaActualment()
    {
        // A destroyed (broken) weapon equals null, so the fists come back with it.
        if (armaEquipada != null)
        {
            return armaEquipada;
        }
        return punys;
    }

    public EquiparArma ArmaSecundariaEquipadaActualment()
    {
        return armaSecundaria;
    }

    public bool ExisteixArmaSecundaria()
    {
        return armaSecundaria != null;
    }

    public void InicialitzarPickUpWeapons()
    {
        if (seleccionada != null)
        {
            Marcar(seleccionada, false);
        }
        seleccionada = null;
        armesAbast.Clear();
    }

    /// <summary>
    /// Adds a weapon in reach to the candidates.
    /// </summary>
    public void AssignarArma(EquiparArma arma)
    {
        if (!armesAbast.Contains(arma))
        {
            armesAbast.Add(arma);
        }
    }

    /// <summary>
    /// Selects the next candidate, wrapping, and marks it (it floats and shows its outline).
    /// </summary>
    public void EscullArmaSeguent()
    {
        if (armesAbast.Count == 0)
        {
            return;
        }
        int index = armesAbast.IndexOf(seleccionada);
        if (seleccionada != null)
        {
            Marcar(seleccionada, false);
        }
        seleccionada = armesAbast[(index + 1) % armesAbast.Count];
        Marcar(seleccionada, true);
    }

    /// <summary>
    /// Picks up the selected weapon: into the right hand, or the left one if the right is busy;
    /// with both hands busy nothing is picked up. The next weapon in reach is then selected.
    /// </summary>
    public void Recollir()
    {
        if (seleccionada == null || (armaEquipada != null && armaSecundaria != null))
        {
            return;
        }
        EquiparArma arma = seleccionada;
        Marcar(arma, false);
        armesAbast.Remove(arma);
        seleccionada = null;
        EscullArmaSeguent();

        bool principal = armaEquipada == null;
        Transform ma = medieler.GetAnimatorPlayer().GetBoneTransform(principal ? HumanBodyBones.RightHand : HumanBodyBones.LeftHand);
        if (principal)
        {
            armaEquipada = arma;
        }
        else
        {
            armaSecundaria = arma;
        }
        arma.Equipar(esser);

        Rigidbody rb = arma.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        arma.transform.SetParent(ma);
        arma.transform.position = ma.position;
        arma.transform.rotation = ma.rotation;

        RecursHitted rh = arma.GetComponent<RecursHitted>();
        rh.AssignarGuerrer(esser);
        rh.AssignarLlençador(esser);

        if (principal)
        {
            medieler.DefinirEstilLluitaMedieler(arma);
            MediepolysAnalytics.AnalisiCategoriaArma(arma.categoriaObj.classeObjecte.ToString());
        }
        medieler.ActivarPunysArmes(false);
        medieler.RecollirArma(true);
        medieler.SonsMedieler().EquiparArmaPlay();
        // An article for sale is bought when it is taken.
        if (arma.categoriaObj.enVenta)
        {
            arma.categoriaObj.enVenta = false;
            esser.GetFloodies().RestaFloodies(arma.categoriaObj.FloodiesCost);
            medieler.SonsMedieler().ComprarArticle();
        }
    }

    /// <summary>
    /// Throws the weapon in hand toward a point in front of the thrower (the release frame).
    /// </summary>
    public void LlençarObjecte()
    {
        if (armaEquipada == null)
        {
            return;
        }
        EquiparArma arma = armaEquipada;
        armaEquipada = null;
        arma.Desequipar();

        Transform cos = medieler.transform;
        mira.position = cos.position + cos.forward * distanciaLlançament + Vector3.up * alçadaLlançament;
        mira.rotation = cos.rotation;

        ThrowWeapon tw = arma.GetComponent<ThrowWeapon>();
        tw.aimTarget = mira;
        tw.Llençar(esser.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal);
        medieler.SonsMedieler().LlençarArmaPlay();
    }

    /// <summary>
    /// Drops every weapon in hand; they fall where they are.
    /// </summary>
    public void TirarArmes()
    {
        Deixar(armaEquipada);
        Deixar(armaSecundaria);
        armaEquipada = null;
        armaSecundaria = null;
    }

    private void Deixar(EquiparArma arma)
    {
        if (arma == null)
        {
            return;
        }
        arma.Desequipar();
        arma.transform.SetParent(null);
        arma.GetComponent<Rigidbody>().isKinematic = false;
    }

    private void Marcar(EquiparArma arma, bool marcar)
    {
        arma.GetComponent<WeaponOnFloor>().seleccionable = marcar;
        arma.categoriaObj.GetComponent<ObjecteSeleccionable>().ActivarOutline(marcar ? 1 : 0);
    }

    private void OnTriggerEnter(Collider other)
    {
        EquiparArma arma = other.GetComponentInParent<EquiparArma>();
        if (arma != null && !arma.EstaEquipada())
        {
            AssignarArma(arma);
            if (seleccionada == null)
            {
                EscullArmaSeguent();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        EquiparArma arma = other.GetComponentInParent<EquiparArma>();
        if (arma != null && armesAbast.Remove(arma) && arma == seleccionada)
        {
            Marcar(arma, false);
            seleccionada = null;
            EscullArmaSeguent();
        }
    }
}
