using UnityEngine;

/// <summary>
/// Charge of the ultimate attack: every hit given adds one point, and the charge counts in levels
/// of 10, 20 and 30 points. Attacking with the action-plus modifier spends the level reached.
/// </summary>
public class UltimateAttack : MonoBehaviour
{
    private const int nivellMaxim = 30;

    public bool ActivarAtacDefinitiu;
    public int currentChargingLevel;
    public int lastChargingLevel;

    private Animator anim;

    void Awake()
    {
        anim = GetComponentInParent<Animator>();
    }

    /// <summary>
    /// The level reached: 0, 10, 20 or 30.
    /// </summary>
    public int chargingLevel
    {
        get { return currentChargingLevel / 10 * 10; }
    }

    public void CarregarAttackDefinitiu(int carrega)
    {
        currentChargingLevel += carrega;
        if (currentChargingLevel > nivellMaxim)
        {
            currentChargingLevel = nivellMaxim;
        }
    }

    /// <summary>
    /// Starts the ultimate attack at the level reached (kept in lastChargingLevel for
    /// CalcularForçaAtacDefinitiu) and empties the charge.
    /// </summary>
    public void AtacarUltimateAttack()
    {
        lastChargingLevel = chargingLevel;
        ActivarAtacDefinitiu = true;
        anim.SetBool("EfectuarUltimateAtac", true);
        anim.SetInteger("UltimateAttack", lastChargingLevel / 10);
        currentChargingLevel = 0;
    }
}
