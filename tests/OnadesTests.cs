using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player entering the enemy zone starts a wave from the spawner, which stops when its enemies are gone;
/// then who may start one, and a fire that creatures light.
/// </summary>
public class OnadesTests
{
    /// <summary>A skeleton collider (layer 12) of a creature: the bone of a body part.</summary>
    private static Collider Os(EsserViuController esser, TipusPartCos part) =>
        esser.GetTipusPartsRobaColliders(part).GetComponent<Collider>();

    /// <summary>The enemies whose bones are at the spawn point.</summary>
    private static MedielerEnemicController[] Nascuts(Escena e) =>
        Physics.OverlapSphere(e.Spawn.spawnPoint.position, 1.5f, 1 << Escena.CapaEsquelet)
            .Select(c => c.GetComponentInParent<MedielerEnemicController>()).Distinct().ToArray();

    [Fact]
    public void ElJugadorEntraALaZonaIComençaUnaOnada()
    {
        Escena e = Escena.Construir();
        Light llum = e.Spawn.llumFoc.GetComponent<Light>();
        ParticleSystem flama = e.Spawn.llumFoc.GetComponentInChildren<ParticleSystem>();
        Assert.Equal(0, llum.intensity);
        Assert.False(flama.isPlaying);
        Assert.All(e.Spawn.GetComponentsInChildren<Rigidbody>(), rb => Assert.True(rb.isKinematic));
        // A second zone, with the same spawner, that the player does not enter.
        EnemyWaves altra = Object.Instantiate(e.ZonaEnemics);

        e.ZonaEnemics.SendMessage("OnTriggerEnter", Os(e.Esser, TipusPartCos.TroncSuperior));
        Host.RunFrames(1);
        Assert.Equal(3, llum.intensity);
        Assert.True(flama.isEmitting);
        Assert.Equal(2, e.ZonaEnemics.enemiesPerWave);

        // One enemy about every 3 s at the spawn point, with the scene's camera shake and camera, up to 2.
        Host.RunFrames(140);
        Assert.Empty(Nascuts(e));
        Assert.Equal(0, altra.timer);
        Host.RunFrames(10);
        MedielerEnemicController primer = Assert.Single(Nascuts(e));
        Comu.Igual(e.Spawn.spawnPoint.position, primer.transform.position);
        Assert.Same(e.Medieler.CShake, primer.CShake);
        Assert.Same(e.Camera, primer.CameraActiva);
        Host.RunFrames(140);
        Assert.Single(Nascuts(e));
        Host.RunFrames(20);
        MedielerEnemicController segon = Nascuts(e).Single(en => en != primer);
        Host.RunFrames(200);
        Assert.Equal(2, Nascuts(e).Length);
        Assert.Equal(3, e.ZonaEnemics.seconds);

        // One dead is not enough; once the other is destroyed too, the counters reset and the zone stops.
        primer.SendMessage("IsDead", 1);
        Host.RunFrames(1);
        Assert.Equal(3, e.ZonaEnemics.seconds);
        Object.Destroy(segon.gameObject);
        Host.RunFrames(2);
        Assert.Equal(0, e.ZonaEnemics.seconds);
        Assert.Equal(0, llum.intensity);
        Assert.False(flama.isEmitting);
        Host.RunFrames(300);
        Assert.Empty(Nascuts(e));

        // The player entering again starts the second wave, with one more enemy.
        e.ZonaEnemics.SendMessage("OnTriggerEnter", Os(e.Esser, TipusPartCos.TroncSuperior));
        Host.RunFrames(1);
        Assert.Equal(3, llum.intensity);
        Assert.Equal((2, 3), (e.ZonaEnemics.waveNumber, e.ZonaEnemics.enemiesPerWave));
    }

    /// <summary>Only a skeleton collider of the player (TipusMonstre.myself) starts a wave.</summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void NomesElJugadorComençaUnaOnada(bool enemic)
    {
        Escena e = Escena.Construir();
        Collider col = enemic
            ? Os(Object.Instantiate(e.EnemicPrefab, new Vector3(0, 0.08f, 26), Quaternion.identity).esserEnemic, TipusPartCos.Cap)
            : e.Medieler.PickUpWeaponsController().GetComponent<Collider>();
        e.ZonaEnemics.SendMessage("OnTriggerEnter", col);
        Host.RunFrames(200);
        Assert.Equal(0, e.Spawn.llumFoc.GetComponent<Light>().intensity);
        Assert.Empty(Nascuts(e));
        Assert.Equal(0, e.ZonaEnemics.waveNumber);
    }

    /// <summary>
    /// A fire: each creature's skeleton collider entering lights it (torch and flames); it goes out once every such
    /// collider has left. Other colliders do nothing.
    /// </summary>
    [Fact]
    public void UnaCriaturaEncenElFocIEsApagaQuanSurtDelTot()
    {
        Escena e = Escena.Construir();
        var foc = new GameObject("Foguera");
        foc.SetActive(false);
        foc.AddComponent<SphereCollider>().isTrigger = true;
        var torxa = new GameObject("Torxa");
        torxa.transform.SetParent(foc.transform);
        Light llum = torxa.AddComponent<Light>();
        llum.intensity = 2;
        foc.AddComponent<Cremar>().llumFoc = torxa.AddComponent<TorchLight>();
        ParticleSystem flama = new GameObject("Flama").AddComponent<ParticleSystem>();
        flama.transform.SetParent(foc.transform);
        foc.SetActive(true);
        Collider tronc = Os(e.Esser, TipusPartCos.TroncSuperior), cap = Os(e.Esser, TipusPartCos.Cap);

        foc.SendMessage("OnTriggerEnter", e.Medieler.PickUpWeaponsController().GetComponent<Collider>());
        Assert.Equal(0, llum.intensity);
        foc.SendMessage("OnTriggerEnter", tronc);
        foc.SendMessage("OnTriggerEnter", cap);
        Assert.Equal(2, llum.intensity);
        Assert.True(flama.isEmitting);
        foc.SendMessage("OnTriggerExit", tronc);
        Assert.Equal(2, llum.intensity);
        foc.SendMessage("OnTriggerExit", cap);
        Assert.Equal(0, llum.intensity);
        Assert.False(flama.isEmitting);
        foc.SendMessage("OnTriggerEnter", cap);
        Assert.Equal(2, llum.intensity);
    }
}
