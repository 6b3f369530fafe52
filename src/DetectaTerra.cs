using UnityEngine;


/// <summary>
/// Clase on obté la alçada del terreny i col·loca el model 3D en aquesta mateixa alçada
/// </summary>
public class DetectaTerra : MonoBehaviour
{
    private RaycastHit hit;
    private Vector3 location;
    private bool inclinacioCorregida = false;
    private float distance = 100000;

    public bool showDebug = false;
    public bool plantar = false;

    private char tipusMaterial;

    // Start is called before the first frame update
    void Start()
    {
        if (plantar) {
            TocarATerra();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Metode per gestionar el tipus de material si el model te un contacte 
    /// o interacció amb el jugador
    /// </summary>
    /// <param name="tipus">caracter depenent del tipus de material del model</param>
    public void SetTipusMaterial(char tipus) {
        tipusMaterial = tipus;
    }

    /// <summary>
    /// Metode per a fer que el model toqui a terra sense tenir una inclinació massa marcada
    /// </summary>
    public void TocarATerra() {
        // The ray starts at the object's own position and only points down, so the object must
        // start above the ground, within distance, to be placed.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, distance))
        {
            location = hit.point;
            // The hit point is shifted up by localScale.y - 2. A scale of 1 therefore sinks the
            // object 1 unit below the surface.
            location += new Vector3(0, transform.localScale.y - 2, 0);
            transform.position = location;
            AlinearTerra(hit);
        }
    }

    /// <summary>
    /// Metode per a obtindre la distancia fins a terra segons la normal del terreny
    /// </summary>
    /// <returns>Distancia vertical fins a terra</returns>
    public float DistanciaTerra() {
        // Stays zero when nothing is hit, so a result of 0 means either grounded or no ground
        // found.
        Vector3 distanciaTerra = new Vector3();
        if (Physics.Raycast(transform.position, Vector3.down, out hit, distance))
        {
            location = hit.point;
            location += new Vector3(0, transform.localScale.y - 2, 0);
            // Uses the same offset as TocarATerra, so a model placed there reads 0.
            distanciaTerra = transform.position - location;

            if (showDebug)
            {
                Debug.Log($"Alçada fins a terra... {distanciaTerra.y}");
            }
        }

        return distanciaTerra.y;
    }
    /// <summary>
    /// Metode per a corregir la inclinació del terreny respecte als seus 
    /// eixos d'altura, amplada i fondaria
    /// </summary>
    public void CorregirInclinacio() {

        // Runs only once per instance. The flag is set even when the raycast misses, so a miss is
        // not retried.
        if (!inclinacioCorregida) {
            if (Physics.Raycast(transform.position, Vector3.down, out hit, distance))
            {
                // Rotates the current forward axis onto the surface normal, which is a different
                // alignment from AlinearTerra, where the up axis follows the normal.
                transform.rotation = Quaternion.FromToRotation(transform.forward, hit.normal) * transform.rotation;
            }

            inclinacioCorregida = true;
        }
        
    }

    /// <summary>
    /// Metode per a alinear el model amb la normal del terreny amb una orientació aleatòria
    /// </summary>
    /// <param name="hit">Punt de contacte amb el terreny</param>
    public void AlinearTerra(RaycastHit hit) {
        Vector3 random = Random.onUnitSphere;
        // Dropping y keeps the facing direction horizontal, so only the yaw is random and the tilt
        // comes from the normal.
        random = new Vector3(random.x, 0, random.z);
        transform.rotation = Quaternion.LookRotation(random, hit.normal);
    }
}
