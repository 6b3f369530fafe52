/*
 * Sends Unity Analytics custom events. Each is named after a TipusAnalytics value and carries one
 * parameter, whose key is a text label and whose value is a number. Fight-style events carry the
 * time since the previous one, kills carry a running count, and the other events carry 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class MediepolysAnalytics
{

    public static float initArma = 0;
    public static float finalArma = 0;
    static int enemicsMorts = 0;
    static void AnalisiGeneric(TipusAnalytics t, string tipusAnalisi, float temps)
    {
        var paramValue = new Dictionary<string, object>() { { tipusAnalisi, temps } };

        AnalyticsResult res = Analytics.CustomEvent(t.ToString(), paramValue);
        // Logs the AnalyticsResult returned for the event, along with its label.
        Debug.Log($"Resultat analitic: {res} ({tipusAnalisi})");
    }


    /**
     * Passem el tipus d'estil utilitzat per cridar a aquesta funció
     */
    public static void AnalisiLluita(EstilLluitaController el, string textAddicional = "")
    {
        // Sends the fixed time elapsed since initArma, then moves initArma to now. The first call
        // measures from whatever initArma holds, which is 0 unless set elsewhere.
        AnalisiGeneric(TipusAnalytics.EstilLluita, textAddicional + $"{el.estilLluita}", Time.fixedTime - initArma);
        initArma = Time.fixedTime;
    }

    public static void AnalisiCategoriaArma(string Categoria)
    {
        AnalisiGeneric(TipusAnalytics.CategoriaArma, $"{Categoria}", 1);
    }

    public static void AnalisiHits(string partTocada)
    {
        AnalisiGeneric(TipusAnalytics.PartHitted, $"{partTocada}", 1);
    }

    public static void AnalisiTalls(string partTallada)
    {
        AnalisiGeneric(TipusAnalytics.PartEnemicTallat, $"{partTallada}", 1);
    }

    public static void AnalisiKills()
    {
        // Uses a pre-increment, so the first kill sends 1 and the second sends 2. The count is
        // static and lasts for the session.
        AnalisiGeneric(TipusAnalytics.Kills, $"Enemics total morts", enemicsMorts += 1);
    }

}
