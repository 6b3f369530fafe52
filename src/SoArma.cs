/*
 * Plays weapon sounds through the SoObjecte base: a random clip from impacte for hits, or one
 * fixed clip each for movement, thrown-weapon impact and armour impact.
 */
using UnityEngine;

public class SoArma : SoObjecte
{

    public AudioClip[] impacte;
    public AudioClip impacteLlançament;
    public AudioClip impacteArmadura;
    public AudioClip moviment;

    public void SoImpacte()
    {
        PlaySo(impacte[Random.Range(0, impacte.Length)]);
    }

    public void SoMoviment()
    {
        PlaySo(moviment);
    }

    public void SoImpacteLlançament()
    {
        PlaySo(impacteLlançament);
    }
    public void SoImpacteArmadura()
    {
        PlaySo(impacteArmadura);
    }
}
