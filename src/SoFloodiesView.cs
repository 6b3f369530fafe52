/*
 * Fades FloodiesView in and out on the inherited source by changing source.volume once per frame
 * in coroutines. FloodiesViewIn stops any fade in either direction before rising, while
 * FloodiesViewOut stops only an earlier fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoFloodiesView : SoObjecte
{
    public AudioClip FloodiesView;
    public float volumeSteps = 0.1f;
    public float maxVol = 0.4f;
    Coroutine inView;
    Coroutine outView;

    public void FloodiesViewIn()
    {
        if (inView != null)
            StopCoroutine(inView);
        if (outView != null)
            StopCoroutine(outView);
        inView = StartCoroutine(EntrantSoView());
    }

    public void FloodiesViewOut()
    {
        if (outView != null)
            StopCoroutine(outView);
        outView = StartCoroutine(SortintSoView());
    }


    IEnumerator SortintSoView()
    {
        // Starts from maxVol, then drops volumeSteps / 2 per frame: 0.4 with a step of 0.1 reaches
        // zero in about 8 frames, and then StopSo halts the source.
        source.volume = maxVol;
        while (source.volume > 0)
        {
            source.volume -= volumeSteps / 2f;
            yield return null;

        }
        source.volume = 0f;
        StopSo();
    }

    IEnumerator EntrantSoView()
    {
        // With step 0.1, volume reaches 0.4 in 4 frames; the clip starts as the fade begins.
        source.volume = 0;
        PlaySo(FloodiesView);
        while (source.volume < maxVol)
        {
            source.volume += volumeSteps;
            yield return null;

        }
        source.volume = maxVol;
    }
}
