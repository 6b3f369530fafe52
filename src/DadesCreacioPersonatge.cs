/*
 * Static, process-wide store for character-creation data: chosen jobs go into one shared
 * AtributsPersonatge instance, and a flag records whether jobs were chosen.
 */
using UnityEngine;
using System;

[Serializable]
public static class DadesCreacioPersonatge
{
    public static AtributsPersonatge guardaPersonatge = new AtributsPersonatge();
    public static void SaveFeinesPersonatge(FeinesPersonatge f)
    {
        guardaPersonatge.FeinesDelPersonatge = f;
    }

    static bool feinesEscollides = false;
    public static bool FeinesEscollides
    {
        get { return feinesEscollides; }
        set { feinesEscollides = value; }
    }
}
