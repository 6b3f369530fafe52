/*
 * Plays soGeneric on the AudioSource of its own object, at Awake when PlayOnAwake is set, and
 * stops that source through ParaSo.
 */
using UnityEngine;

public class SoGeneric : SoObjecte
{
    public AudioClip soGeneric;    
    public bool PlayOnAwake = true;

    public void ReprodueixSo()
    {
        PlaySo(soGeneric);
    }

    public void ParaSo()
    {
        StopSo();
    }
    private void Awake()
    {
        source = GetComponent<AudioSource>();
        if (PlayOnAwake)
            ReprodueixSo();

    }
}
