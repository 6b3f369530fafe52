/*
 * Picks a category from a uniform integer in [0, limit). With the default 100, values 98–99 give
 * Reial, 91–97 Noble, 81–90 Militar, 66–80 Obrer and 0–65 Pobre. A limit of 98 or less can never
 * give Reial.
 */
using UnityEngine;

public static class GenerarCategoriaRandom
{
    public static TipusCategoriaObjecte GenerarCategoria(int limit = 100)
    {
        int margeCategoria = Random.Range(0, limit);

        if (margeCategoria > 97)
            return TipusCategoriaObjecte.Reial;
        if (margeCategoria > 90)
            return TipusCategoriaObjecte.Noble;
        else if (margeCategoria > 80)
            return TipusCategoriaObjecte.Militar;
        else if (margeCategoria > 65)
            return TipusCategoriaObjecte.Obrer;
        else
            return TipusCategoriaObjecte.Pobre;

    }
}
