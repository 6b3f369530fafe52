using System;
using UnityEngine;

/// <summary>
/// Generador de la malla: s'encarrega de crear el terreny segons les dades de la classe DataMalla 
/// i de distribuir les dades del terreny en tots els diferents biomes del joc
/// </summary>
public class GeneradorMalla
{

    public DataMalla dm;//Dades de la malla


    /// <summary>
    /// Metode per a generar la malla del terreny
    /// </summary>
    /// <param name="alçadaMapa">Array amb la alçada del mapa</param>
    /// <param name="multiplicadorAlçada"> Multiplicador per a les alçades del terreny</param>
    /// <param name="curvaAlçadaMalla">Curva per a generar les deformacions desitjades de la malla: crateres, inclinacions, etc</param>
    /// <param name="levelOfDetail">Level of Detail o nivell de detall de la malla: numero de divisions dels angles del terreny</param>
    /// <param name="biomas">Biomes on es guardaran les dades del terreny segons l'alçada</param>
    /// <returns>Les dades del terreny</returns>
    public DataMalla GenerarMallaTerreny(float[,] alçadaMapa, float multiplicadorAlçada, AnimationCurve curvaAlçadaMalla, int levelOfDetail, Biomas biomas)
    {
        //Inicialitzem les dades
        int longitudMapa = alçadaMapa.GetLength(0);
        int amplitudMapa = alçadaMapa.GetLength(1);

        // Centres the grid on the origin. For 241 samples, x runs from -120 to 120, and z from 120
        // down to -120 as i grows.
        float iniciMapaX = (longitudMapa - 1) / -2f;
        float iniciMapaZ = (amplitudMapa - 1) / 2f;

        // Step between sampled points: LOD 0 gives 1, 1 gives 2, 2 gives 4.
        int nivellDet = levelOfDetail == 0 ? 1 : levelOfDetail * 2;//Si el level of detail es 0->1, sino level of detail * 2

        // Vertices per row. For 241 samples at step 4: 240/4 + 1 = 61. The step should divide
        // longitudMapa - 1 so the last sample lands on the edge.
        int mida = (longitudMapa - 1) / nivellDet + 1;
        dm = new DataMalla(mida, mida);

        int index = 0;

        //Doble loop per a obtindre cada punt del mapa i modificarlo segons les dades de la curva de la malla:
        //la posició i i j serveixen per a obtindre la base de la curva depenent de la alçada
        for (int i = 0; i < amplitudMapa; i += nivellDet)
        {
            for (int j = 0; j < longitudMapa; j += nivellDet)
            {
                //Modifiquem la alçada del terreny segons les dades del mapa i la curva
                Vector3 nouVertex = new Vector3(iniciMapaX + j, curvaAlçadaMalla.Evaluate(alçadaMapa[j, i]) * (multiplicadorAlçada*100), iniciMapaZ - i);
                dm.ModificarVertex(index, nouVertex);
                
                //Ubiquem el bioma segons la alçada en la que es trobi del terreny
                biomas.UbicarBioma(nouVertex);


                // Divides by the full length, not length - 1, so the last vertex gets u = 240/241
                // rather than 1.
                dm.uvs[index] = new Vector2(j / (float)longitudMapa, i / (float)amplitudMapa);

                // The last row and column start no cell, since they have no neighbour to the right
                // or below.
                if (j < longitudMapa - 1 && i < amplitudMapa - 1)
                {
                    // Vertex rows are mida wide, so index + mida is the same column one row down,
                    // and index + mida + 1 is its right neighbour.
                    dm.AfegirTriangle(index, index + mida + 1, index + mida);//Triangle inferior esquerra
                    dm.AfegirTriangle(index + mida + 1, index, index + 1);//Triangle superior dret
                }

                index++;
            }
        }

        return dm;
    }


    /// <summary>
    /// Metode per a retornar les dades del terreny
    /// </summary>
    /// <returns>Dades del terreny</returns>
    public DataMalla GetMallaTerreny() {
        return dm;
    }
}
