/*
 * Plays its single destruccio clip through the shared SoObjecte source.
 */
using UnityEngine;

public class SoDesmembrat : SoObjecte
{
    public AudioClip destruccio;

    public void PlayDestruccio()
    {
        PlaySo(destruccio);
    }
}
