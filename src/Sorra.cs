/*
 * Reacts to a collision with a Player being that is not dead and still has floodies left. It gives
 * its vida through SumaFloodies, or removes the absolute value through RestaFloodies when vida is
 * zero or negative. It then destroys itself; if the conditions fail, the object stays.
 */
using UnityEngine;

public class Sorra : MonoBehaviour
{
    public int vida = 500;

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponentInParent<EsserViuController>())
        {
            EsserViuController eDetectat = other.gameObject.GetComponentInParent<EsserViuController>();
            if (eDetectat.tag == "Player")
            {
                if (!eDetectat.GetRagdollController().IsDead && eDetectat.GetFloodies() != null && eDetectat.GetFloodies().GetCurrentFloodies() > 0)
                {
                    if (vida > 0)
                    {
                        eDetectat.GetFloodies().SumaFloodies(vida);
                    }
                    else
                    {
                        // For example, vida -200 removes 200, and vida 0 calls RestaFloodies with
                        // 0.
                        eDetectat.GetFloodies().RestaFloodies(vida * -1);
                    }
                    Destroy(gameObject);
                }
            }
        }
    }
}
