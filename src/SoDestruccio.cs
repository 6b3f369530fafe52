/*
 * Exposes two one-shot clips, soDestruir and soColpeja, played through the base SoObjecte source.
 */
using UnityEngine;

public class SoDestruccio : SoObjecte
{
    public AudioClip soDestruir;
    public AudioClip soColpeja;

    public void PlayDestruir()
    {
        PlaySo(soDestruir);
    }

    public void PlayColpeja()
    {
        PlaySo(soColpeja);
    }

}
