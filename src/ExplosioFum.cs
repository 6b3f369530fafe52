/*
 * Drives the ParticleSystem on the same object. At Start it picks a random size and duration, then
 * plays or stops according to explotar. Once the system is stopped, Update destroys this component
 * only; the game object and its particle system stay.
 */
using UnityEngine;

public class ExplosioFum : MonoBehaviour
{
    public bool explotar;
    ParticleSystem partExp;
    float sizeRand;
    float durationRand;
    public bool configSize;

    // Start is called before the first frame update
    void Start()
    {
        InicialitzarExplosio();
    }

    // Update is called once per frame
    void Update()
    {
        if (partExp.isStopped)
        {
            // Destroy(this) removes only this script, not the game object.
            Destroy(this);
        }
    }

    public void InicialitzarExplosio()
    {
        partExp = GetComponent<ParticleSystem>();
        ConfiguracioAutomatica();
        GenerarExplosioFum(explotar);
    }

    public void ConfiguracioAutomatica()
    {
        // Size falls in 0.15–0.35 and duration in 0.5–1.5. The main module is a struct but writes
        // through to the particle system, so assigning on the local copy takes effect.
        sizeRand = Random.Range(0.15f, 0.35f);
        durationRand = Random.Range(0.5f, 1.5f);
        var main = partExp.main;
        main.startSize = sizeRand;
        main.duration = durationRand;
    }

    public void ConfigurarDuracio(float duracio)
    {
        var main = partExp.main;
        main.duration = duracio;
    }

    public void ConfigurarMida(float mida)
    {
        var main = partExp.main;
        main.startSize = mida;
    }


    public bool EstaExplotant()
    {
        return explotar;
    }

    public void GenerarExplosioFum(bool act)
    {
        if (act)
        {
            partExp.Play();
        }
        else
        {
            partExp.Stop();
        }

    }
}
