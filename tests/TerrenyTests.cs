using UnityEngine;
using UnityEngine.VFX;
using Xunit;

/// <summary>
/// The terrain mesh from a height map, filed by biome; then the biome bands, and setting objects and effects
/// on the ground below.
/// </summary>
public class TerrenyTests
{
    /// <summary>A 5 x 5 map rising along x and towards -z: height 125 (j + i) with the multiplier 10.</summary>
    [Theory]
    [InlineData(0, 5)]
    [InlineData(1, 3)]
    public void UnMapaDonaUnaMallaCentradaIPerBiomes(int detall, int mida)
    {
        Escena.Construir();
        var mapa = new float[5, 5];
        for (int j = 0; j < 5; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                mapa[j, i] = (j + i) / 8f;
            }
        }
        Biomas biomas = new GameObject("Terreny").AddComponent<Biomas>();
        DataMalla dades = new GeneradorMalla().GenerarMallaTerreny(mapa, 10, AnimationCurve.Linear(0, 0, 1, 1), detall, biomas);
        Mesh malla = dades.CrearMalla();

        int pas = 4 / (mida - 1);
        Assert.Equal(mida * mida, malla.vertices.Length);
        for (int fila = 0; fila < mida; fila++)
        {
            for (int col = 0; col < mida; col++)
            {
                int k = fila * mida + col;
                Comu.Igual(new Vector3(-2 + col * pas, 125 * (col + fila) * pas, 2 - fila * pas), malla.vertices[k]);
                Assert.Equal(new Vector2(col * pas / 5f, fila * pas / 5f), malla.uv[k]);
                // One plane, so every normal is the plane's, facing up.
                Comu.Igual(new Vector3(-125, 1, 125).normalized, malla.normals[k]);
            }
        }
        // Two triangles a cell, the first cell's first.
        Assert.Equal((mida - 1) * (mida - 1) * 6, malla.triangles.Length);
        Assert.Equal(new[] { 0, mida + 1, mida, mida + 1, 0, 1 }, malla.triangles[..6]);
        Assert.Equal(mida * mida - 1, malla.triangles[^3]);

        // Heights 0 to 1000: shallow sea, beach and sparse forest; every vertex is filed once.
        Assert.Contains(malla.vertices[0], biomas.ListMarPocProfund());
        Assert.Contains(malla.vertices[^1], biomas.ListBoscPocDens());
        Assert.Equal(mida * mida, biomas.ListMarPocProfund().Count + biomas.ListPlatja().Count + biomas.ListBoscPocDens().Count);
    }

    /// <summary>Each band starts at its threshold: one height on each files one point in each biome.</summary>
    [Fact]
    public void CadaAlçadaVaAlSeuBioma()
    {
        Escena.Construir();
        Biomas b = new GameObject("Terreny").AddComponent<Biomas>();
        foreach (float alçada in new[] { -306.5f, -306, 320, 580, 1490, 2150, 3000, 3500 })
        {
            b.UbicarBioma(new Vector3(1, alçada, 2));
        }
        Assert.All(new[] { b.ListMarProfund(), b.ListMarPocProfund(), b.ListPlatja(), b.ListBoscPocDens(), b.ListBoscDens(),
            b.ListMuntanyaPocDens(), b.ListMuntanyaDens(), b.ListNeu() }, llista => Assert.Single(llista));
    }

    [Fact]
    public void AssentaAlTerraMesuraLAlçadaICorregeixUnCop()
    {
        Escena e = Escena.Construir();
        var arbre = new GameObject("Arbre");
        arbre.SetActive(false);
        arbre.transform.position = new Vector3(20, 10, -20);
        var dt = arbre.AddComponent<DetectaTerra>();
        dt.plantar = true;
        arbre.SetActive(true);
        Host.RunFrames(1);
        // Scale 1: one unit below the ground's top (y 0), upright with a random heading.
        Comu.Igual(new Vector3(20, -1, -20), arbre.transform.position);
        Comu.Igual(Vector3.up, arbre.transform.up);
        Assert.Equal(0, dt.DistanciaTerra(), 3);
        arbre.transform.position += new Vector3(0, 5, 0);
        Assert.Equal(5, dt.DistanciaTerra(), 3);

        // Facing +x, the correction turns the forward axis onto the ground's normal from the turn it has; only the
        // first time.
        arbre.transform.rotation = Quaternion.Euler(0, 90, 0);
        dt.CorregirInclinacio();
        Comu.Igual(Vector3.up, arbre.transform.forward);
        Comu.Igual(new Vector3(0, 0, -1), arbre.transform.right);
        arbre.transform.rotation = Quaternion.identity;
        dt.CorregirInclinacio();
        Comu.Igual(Vector3.forward, arbre.transform.forward);

        // An effect over the rock reads the ground layer's height below it.
        var efecte = new GameObject("Desangrat");
        efecte.SetActive(false);
        efecte.transform.position = new Vector3(8, 6, -4);
        VisualEffect vfx = efecte.AddComponent<VisualEffect>();
        efecte.AddComponent<CalcularAlturaTerra>().terra = 1 << Escena.CapaTerra;
        efecte.SetActive(true);
        Host.RunFrames(1);
        Assert.Equal(0, vfx.GetFloat("alturaTerra"), 3);
    }
}
