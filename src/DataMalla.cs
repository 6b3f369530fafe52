using UnityEngine;

/// <summary>
/// Dades necessaries per a generar el terreny: definim la forma, tant sigui per la posició en els eixos x,y,z
/// o per els triangles que formen cada segment del terreny
/// </summary>

public class DataMalla
{

    public Mesh malla;//Malla que estara subjecte al gameObject del terreny

    public Vector3[] vertex;//Llistat de les posicions en els eixos x,y,z
    public int[] triangle;//Llistat de les posicions dels punts
    public Vector2[] uvs;//Coordenades en espai 2D del terreny
    /// <summary>
    /// The cursor is never reset, so a DataMalla fills its triangle array only once.
    /// </summary>
    int indexTriangle;


    /// <summary>
    /// Constructor: inicialitza els arrays amb les diferents dades del terreny
    /// </summary>
    /// <param name="ampladaMalla"> Amplada de la malla</param>
    /// <param name="alçadaMalla">Amplada de la alçada</param>
    public DataMalla(int ampladaMalla, int alçadaMalla) {
        vertex = new Vector3[ampladaMalla * alçadaMalla];
        uvs = new Vector2[ampladaMalla * alçadaMalla];
        // Each grid cell gives two triangles of three indices each: a 3x3 grid needs 2*2*6 = 24
        // entries.
        triangle = new int[(ampladaMalla - 1) * (alçadaMalla - 1) * 6];
    }

    /// <summary>
    /// Metode per a modificar un vertex determinat
    /// </summary>
    /// <param name="index">index del vertex</param>
    /// <param name="novaPos"> Nova posicio del vertex</param>
    public void ModificarVertex(int index, Vector3 novaPos) {
        vertex[index] = novaPos;
    }


    /// <summary>
    /// Metode per a obtindre una posició determinada segons el index
    /// </summary>
    /// <param name="index">index del vertex</param>
    /// <returns>Vertex</returns>
    public Vector3 GetPosicioVertex(int index) {
        return vertex[index];
    }

    /// <summary>
    /// Metode per a afegir un triangle entre tres punts de la malla (a, b, c)
    /// </summary>
    /// <param name="a">index del primer punt</param>
    /// <param name="b">index del segon punt</param>
    /// <param name="c">index del tercer punnt</param>
    public void AfegirTriangle(int a, int b, int c ) {
        // indexTriangle is a write cursor. Calls beyond (ampladaMalla-1)*(alçadaMalla-1)*2 run
        // past the array and throw.
        triangle[indexTriangle] = a;
        triangle[indexTriangle + 1] = b;
        triangle[indexTriangle + 2] = c;
        indexTriangle += 3;
    }

    /// <summary>
    /// Metode per a obtindre la malla del terreny
    /// </summary>
    /// <returns>Malla del terreny</returns>
    public Mesh GetMalla() {
        return malla;
    }

    /// <summary>
    /// Metode per a crear la malla del terreny segons els arrays de dades
    /// </summary>
    /// <returns>Malla del terreny</returns>
    public Mesh CrearMalla() {
        // With Unity's default 16-bit index format, a mesh is limited to 65535 vertices. A 241x241
        // grid (58081) fits, but 257x257 would not.
        Mesh malla = new Mesh
        {
            vertices = vertex,
            triangles = triangle,
            uv = uvs
        };
        // Normals are derived from the triangles, so they must be recalculated after vertices and
        // triangles are set, or lighting stays flat or wrong.
        malla.RecalculateNormals();
        // The cached field is only filled here, so GetMalla returns null until CrearMalla has run.
        this.malla = malla;

        return malla;
    }
}
