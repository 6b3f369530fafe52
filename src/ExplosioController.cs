/*
 * While the Bomba is not armed, tracks the highest ground distance DetectaTerra reports and picks
 * landing effects from that peak. Above 20 it plays a shock-wave smoke burst; from 70 up it also
 * throws a random number of shrapnel smoke objects. Landing means a distance under 2. At landing,
 * the tilt is corrected, effects fire, and the peak and flags are cleared for the next drop.
 */
using UnityEngine;

[RequireComponent(typeof(DetectaTerra))]
public class ExplosioController : MonoBehaviour
{

    public ExplosioFum metrallaFumPrefab;
    ExplosioFum metrallaFum;
    public ParticleSystem fumCaigudaPrefab;
    ParticleSystem fumCaiguda;

    DetectaTerra dt;
    Bomba bom;
    float maxAlçada;
    public bool activarOnaExpansiva;
    bool activarMetralla;
    int metrallaGenerada;

    // Start is called before the first frame update
    void Start()
    {

        bom = GetComponent<Bomba>();
        dt = GetComponentInParent<DetectaTerra>();
        if (metrallaFum != null)
        {
            AssignarExplosioFum(metrallaFum.GetComponent<ExplosioFum>());
        }
        // The fall smoke is created once here and reused on every landing by moving it and
        // replaying it.
        fumCaiguda = Instantiate(fumCaigudaPrefab, transform.position, transform.rotation);
    }

    private void CrearOnaExpansiva()
    {
        fumCaiguda.transform.position = transform.position;
        fumCaiguda.Play();
    }

    void FixedUpdate()
    {

        if (!bom.BombaArmada())
        {
            if (dt.DistanciaTerra() > maxAlçada)
            {
                maxAlçada = dt.DistanciaTerra();

            }
            // For example, a peak of 35 sets only the wave. A peak of 80 fails the first test and
            // meets the second, so it sets both. A peak of 20 or less sets neither. Peaks from 50
            // to 69 are caught by the first branch, so the second branch only acts from 70.
            if (maxAlçada > 20 && maxAlçada < 70)
            {
                activarOnaExpansiva = true;
                activarMetralla = false;
            }
            else if (maxAlçada >= 50)
            {
                activarOnaExpansiva = true;
                activarMetralla = true;
            }

            // The flags set during the fall persist across frames and are cleared only inside this
            // block.
            if (dt.DistanciaTerra() < 2)
            {
                dt.CorregirInclinacio();
                if (activarOnaExpansiva)
                {
                    CrearOnaExpansiva();
                }
                if (activarMetralla)
                {
                    metrallaGenerada = 0;
                    // One draw from 2..9 (the int overload excludes 10).
                    int metrallaTotal = Random.Range(2, 10);
                    while (metrallaGenerada < metrallaTotal)
                    {
                        CrearExplosio();
                        metrallaGenerada++;
                    }
                }
                // Clearing the peak makes the next drop measure its own height rather than this
                // one's.
                maxAlçada = 0;
                activarMetralla = false;
                activarOnaExpansiva = false;
            }
        }
    }

    private void CrearExplosio()
    {
        metrallaFum = Instantiate(metrallaFumPrefab, transform.position, transform.rotation);
        metrallaFum.transform.SetParent(null);
        // Uses the int overloads, so x and z come from -50..49 and y from 50..119. Every piece
        // goes upward and scatters sideways.
        metrallaFum.GetComponent<Rigidbody>().AddForce(Random.Range(-50, 50), Random.Range(50, 120), Random.Range(-50, 50), ForceMode.Impulse);
    }

    /// <summary>
    /// Creates a shrapnel smoke instance at this object and parents it here so it follows the bomb.
    /// </summary>
    public void AssignarExplosioFum(ExplosioFum explosio)
    {
        explosio = Instantiate(metrallaFumPrefab, transform.position, transform.rotation);
        explosio.transform.SetParent(transform);
    }

}
