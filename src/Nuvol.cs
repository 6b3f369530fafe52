/*
 * Controls a cloud's four particle systems. At Start the cloud appears or not by chance, and rain,
 * snow and lightning start stopped. The Activar methods later start or stop each effect, and
 * EmitLlamp emits a single lightning particle.
 */
using UnityEngine;

public class Nuvol : MonoBehaviour
{
    public ParticleSystem partLlamp, partNuvol, partPluja, partNeu;
    const int contador = 60;
    private bool nuvolActiu = false;
    int neix;
    int prob;


    // Start is called before the first frame update
    void Start()
    {
        // Passes a threshold from 0 to 9, so the cloud appears with a chance between 90% and 100%.
        GenerateNuvolActivity(Random.Range(0, 10));

        partLlamp.Stop();
        partPluja.Stop();
        partNeu.Stop();
    }

    public void ActivarPluja(bool activar)
    {
        if (activar)
        {
            partPluja.Play();
        }
        else
        {
            partPluja.Stop();
        }

    }

    public void ActivarNeu(bool activar)
    {
        if (activar)
        {
            partNeu.Play();
        }
        else
        {
            partNeu.Stop();
        }
    }

    public void ActivarLlamp(bool activar)
    {
        if (activar)
        {
            partLlamp.Play();
        }
        else
        {
            partLlamp.Stop();
        }
    }

    public void EmitLlamp()
    {
        partLlamp.Emit(1);
    }

    public bool IsNuvolActiu()
    {
        return nuvolActiu;
    }

    public void GenerateNuvolActivity(int naixement)
    {
        neix = Random.Range(0, 100);
        // The cloud activates when a draw from 0..99 is at least naixement. For example, naixement
        // 30 succeeds on 70 of 100 draws.
        if (neix >= naixement)
        {
            partNuvol.Play();
            nuvolActiu = true;
        }
        else
        {
            partNuvol.Stop();
            nuvolActiu = false;
        }

    }
}
