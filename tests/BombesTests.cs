using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A bomb loaded on the catapult, fired and landing; then the fall heights, the armed bomb
/// and the shrapnel smoke. The stand-in does not integrate bodies, so the test moves the bomb as the physics would.
/// </summary>
public class BombesTests
{
    /// <summary>A prefab on layer 2, out of the bomb's ground ray, found by its trigger: a particle system that ends.</summary>
    private static GameObject Efecte(string nom)
    {
        var go = new GameObject(nom) { layer = 2 };
        go.SetActive(false);
        go.AddComponent<SphereCollider>().isTrigger = true;
        var main = go.AddComponent<ParticleSystem>().main;
        (main.loop, main.startLifetime) = (false, 0.5f);
        Host.MarkPrefab(go);
        return go;
    }

    /// <summary>A bomb of scale 2 (so its ground distance reads its height) with its landing smoke and shrapnel.</summary>
    private static GameObject NovaBomba(Vector3 lloc, bool explotar)
    {
        GameObject fum = Efecte("FumCaiguda"), metralla = Efecte("Metralla");
        metralla.AddComponent<Rigidbody>();
        ExplosioFum explosio = metralla.AddComponent<ExplosioFum>();
        explosio.explotar = explotar;
        fum.SetActive(true);
        metralla.SetActive(true);
        var bomba = new GameObject("Bomba");
        bomba.SetActive(false);
        (bomba.transform.position, bomba.transform.localScale) = (lloc, new Vector3(2, 2, 2));
        bomba.AddComponent<SphereCollider>().radius = 0.25f;
        bomba.AddComponent<Rigidbody>();
        bomba.AddComponent<Bomba>();
        var ec = bomba.AddComponent<ExplosioController>();
        (ec.fumCaigudaPrefab, ec.metrallaFumPrefab) = (fum.GetComponent<ParticleSystem>(), explosio);
        return bomba;
    }

    private static List<GameObject> Trobats(Vector3 lloc, string nom, float radi = 0.5f) =>
        Physics.OverlapSphere(lloc, radi, Physics.IgnoreRaycastLayer).Select(c => c.gameObject).Where(go => go.name == nom + "(Clone)").ToList();

    [Fact]
    public void LaCatapultaLlançaUnaBombaQueEsclataEnCaure()
    {
        Escena.Construir();
        var catapulta = new GameObject("Catapulta");
        catapulta.transform.position = new Vector3(20, 0, -20);
        Rigidbody braç = catapulta.AddComponent<Rigidbody>();
        var maquina = catapulta.AddComponent<MaquinaGuerraController>();
        maquina.força = 0.005f;
        Transform carregador = new GameObject("Carregador").transform;
        carregador.SetParent(catapulta.transform);
        carregador.localPosition = new Vector3(0, 3, -2);
        GameObject bomba = NovaBomba(Vector3.zero, true);
        bomba.AddComponent<Projectil>().carregarCatapulta = carregador;
        bomba.SetActive(true);
        Host.RunFrames(1);
        Comu.Igual(new Vector3(20, 3, -22), bomba.transform.position);
        Assert.True(bomba.GetComponent<Bomba>().BombaArmada());

        // The arm gets a torque impulse of 1000 x força about its up axis.
        maquina.Disparar();
        Comu.Igual(new Vector3(0, 5, 0), braç.angularVelocity);
        // The bomb flies as its projectile predicts: up to 84.5 and down to the ground.
        var projectil = bomba.GetComponent<Projectil>();
        Vector3 inici = bomba.transform.position, v0 = new Vector3(0, 40, 12);
        int pas = 0;
        do
        {
            Assert.Empty(Trobats(inici, "Metralla", 500));
            pas++;
            bomba.transform.position = projectil.PlotTrajectoryAtTime(inici, v0, pas * Time.fixedDeltaTime);
            Host.RunFrames(1);
        }
        while (bomba.transform.position.y >= 2);

        Vector3 terra = bomba.transform.position;
        Assert.True(Assert.Single(Trobats(terra, "FumCaiguda")).GetComponent<ParticleSystem>().isPlaying);
        List<GameObject> peces = Trobats(terra, "Metralla");
        Assert.InRange(peces.Count, 2, 9);
        Host.RunFrames(1);
        foreach (GameObject peça in peces)
        {
            Vector3 v = peça.GetComponent<Rigidbody>().velocity;
            Assert.True(v.x >= -50 && v.x < 50 && v.y >= 50 && v.y < 120 && v.z >= -50 && v.z < 50);
            var ps = peça.GetComponent<ParticleSystem>();
            Assert.True(ps.isEmitting && ps.main.startSize.constant is >= 0.15f and <= 0.35f && ps.main.duration is >= 0.5f and <= 1.5f);
        }
        // Done playing (at most 1.5 + 0.5 s), each piece's smoke removes its ExplosioFum.
        Host.RunFrames(101);
        Assert.All(peces, p => Assert.True(p.GetComponent<ExplosioFum>() == null && p.GetComponent<ParticleSystem>().isStopped));
    }

    /// <summary>A bomb let go at a height (or carried down, armed) and landing 1 above the ground.</summary>
    [Theory]
    [InlineData(20, false, false, false)]
    [InlineData(21, false, true, false)]
    [InlineData(69, false, true, false)]
    [InlineData(70, false, true, true)]
    [InlineData(80, true, false, false)]
    public void LAlçadaDeLaCaigudaDecideLExplosio(float alçada, bool armada, bool fum, bool metralla)
    {
        Escena.Construir();
        GameObject bomba = NovaBomba(new Vector3(20, alçada, -20), false);
        if (armada)
        {
            bomba.transform.SetParent(new GameObject("Portador").transform);
        }
        bomba.SetActive(true);
        Host.RunFrames(1);
        for (float y = alçada; y > 1; Host.RunFrames(1))
        {
            y = Mathf.Max(1, y - 3);
            bomba.transform.position = new Vector3(20, y, -20);
            Assert.Empty(Trobats(bomba.transform.position, "Metralla", 500));
        }
        List<GameObject> fums = Trobats(bomba.transform.position, "FumCaiguda");
        Assert.Equal(fum, fums.Count == 1 && fums[0].GetComponent<ParticleSystem>().isPlaying);
        List<GameObject> peces = Trobats(bomba.transform.position, "Metralla");
        if (metralla)
        {
            Assert.InRange(peces.Count, 2, 9);
        }
        else
        {
            Assert.Empty(peces);
        }
        // Not told to explode, the pieces stay still and drop their ExplosioFum.
        Host.RunFrames(1);
        Assert.All(peces, p => Assert.True(p.GetComponent<ExplosioFum>() == null && p.GetComponent<ParticleSystem>().isStopped));
    }
}
