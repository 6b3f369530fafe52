/*
 * Four public methods play or stop one of two assigned particle systems, one for the right side
 * and one for the left.
 */
using UnityEngine;

public class Trepitjar : MonoBehaviour
{
    
    public ParticleSystem trepitjarDret;
    public ParticleSystem trepitjarEsq;

    public void TrepitjarDretaStart()
    {
        trepitjarDret.Play();
    }

    public void TrepitjarDretaStop()
    {
        trepitjarDret.Stop();
    }

    public void TrepitjarEsquerraStart()
    {
        trepitjarEsq.Play();
    }

    public void TrepitjarEsquerraStop()
    {
        trepitjarEsq.Stop();
    }
}
