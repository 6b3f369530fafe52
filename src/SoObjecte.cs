/*
 * Base for the sound components: Awake takes the nearest AudioSource on this object or above it
 * and applies loop, and PlaySo plays each clip as a one-shot at volume vol.
 */
using UnityEngine;

public abstract class SoObjecte : MonoBehaviour
{
    public AudioSource source;
    public float vol = .5f;
    public bool loop;

    private void Awake()
    {
        source = GetComponentInParent<AudioSource>();
        source.loop = loop;
    }
    internal void PlaySo(AudioClip clip)
    {
        try
        {
            source.PlayOneShot(clip, vol);
            
        }
        catch (System.Exception)
        {
        }
    }
    internal void StopSo()
    {
        source.Stop();
    }

}
