using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>
/// An enemy wakes armed and armoured, sees the player, approaches, fights and tires; then the rules of its
/// sight, attitudes, distance bands and death.
/// </summary>
public class EnemicsTests
{
    private static MedielerEnemicController Enemic(Escena e, float x, float z, float gir = 180) =>
        Object.Instantiate(e.EnemicPrefab, new Vector3(x, 0.08f, z), Quaternion.Euler(0, gir, 0));

    /// <summary>Degrees between the enemy's forward and the flat direction to the player.</summary>
    private static float AngleAlJugador(MedielerEnemicController en, Escena e)
    {
        Vector3 d = e.Jugador.transform.position - en.transform.position;
        return Vector3.Angle(en.transform.forward, new Vector3(d.x, 0, d.z));
    }

    [Fact]
    public void DespertaVeuElJugadorLluitaICansa()
    {
        Escena e = Escena.Construir();
        e.EnemicPrefab.GetComponent<SpawnArmadures>().probabilitat = 100;
        SpawnWeapons armes = e.EnemicPrefab.GetComponent<SpawnWeapons>();
        (armes.probabilitat, armes.probDestr) = (100, 100);
        // The armour's rolls come first in the enemy's wake: its odds, then its tier (Militar with this seed).
        Random.InitState(7);
        Random.Range(0, 100);
        TipusCategoriaObjecte tier = GenerarCategoriaRandom.GenerarCategoria();
        Random.InitState(7);
        MedielerEnemicController en = Enemic(e, 3, 5);
        Animator anim = en.GetComponent<Animator>();
        Host.RunFrames(101);
        PartArmadura armadura = en.esserEnemic.armaduraController.GetPartArmadura(TipusArmadura.TroncSuperior);
        Assert.Equal(tier, armadura.GetComponent<CategoriaObjecte>().classeObjecte);
        EquiparArma arma = en.PickUpWeaponsController().ArmaEquipadaActualment();
        Assert.Equal("Article0(Clone)", arma.name);
        Assert.True(arma.EstaEquipada());

        // The player, 5.8 away and 31 degrees off, is seen: stance, walking band, turning toward it.
        Assert.True(anim.GetBool("PosicioAtac"));
        Assert.Equal(EnumEstatMoviment.Caminar, en.EstatMoviment());
        float angle = AngleAlJugador(en, e);
        Host.RunFrames(50);
        Assert.InRange(AngleAlJugador(en, e), 1, angle / 2);

        // Start put it in its first hit; each chained hit raises the combo to its length, the next starts again at 1.
        Estat estat = en.esserEnemic.AtributController().SkillsMedieler().EstatPersonatge;
        int cost = 20 - en.esserEnemic.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.resistencia).ValorFinal;
        int aguante = estat.Aguante, cops = 0, combo = anim.GetInteger("ComboLluita"), llargada;
        Assert.Equal(1, combo);
        do
        {
            llargada = combo;
            en.SendMessage("CheckComboChain", 1);
            cops++;
            combo = anim.GetInteger("ComboLluita");
        }
        while (combo == llargada + 1);
        Assert.InRange(llargada, 3, 5);
        Assert.Equal(1, combo);
        Assert.Equal(aguante - cops * cost, estat.Aguante);

        // At a combo's end with stamina it goes on; spent, it tires and recovers its recuperacio (10) a frame.
        en.SendMessage("CheckComboChain", 0);
        Assert.Equal(0, anim.GetInteger("EstaCansat"));
        estat.Aguante = 0;
        en.SendMessage("CheckComboChain", 0);
        Assert.Equal(1, anim.GetInteger("EstaCansat"));
        float cansat = AngleAlJugador(en, e);
        Host.RunFrames(99);
        Assert.Equal(990, estat.Aguante);
        Assert.Equal(cansat, AngleAlJugador(en, e), 3);
        Host.RunFrames(1);
        Assert.Equal(1000, estat.Aguante);
        Assert.Equal(0, anim.GetInteger("EstaCansat"));
        Assert.True(AngleAlJugador(en, e) < cansat);
    }

    /// <summary>SpawnWeapons' cumulative odds pick the axe, pick or hammer; past them a fist kind, which the scene leaves empty.</summary>
    [Theory]
    [InlineData(100, 100, 100, "Article0(Clone)")]
    [InlineData(-1, 100, 100, "Article1(Clone)")]
    [InlineData(-1, -1, 100, "Article2(Clone)")]
    [InlineData(-1, -1, -1, "Punys")]
    public void LesProbabilitatsTrienLArma(int destral, int pic, int martell, string nom)
    {
        Escena e = Escena.Construir();
        SpawnWeapons armes = e.EnemicPrefab.GetComponent<SpawnWeapons>();
        (armes.probabilitat, armes.probDestr, armes.probPic, armes.probMartell) = (100, destral, pic, martell);
        MedielerEnemicController en = Enemic(e, 0, 30);
        Host.RunFrames(1);
        Assert.Equal(nom, en.PickUpWeaponsController().ArmaEquipadaActualment().name);
    }

    /// <summary>
    /// After its first 2 s, by distance, as fractions of the view radius 20: fight to 2, walk to 7, trot to 17, idle to 20.
    /// </summary>
    [Theory]
    [InlineData(2, EnumEstatMoviment.LluitarEnemic)]
    [InlineData(7, EnumEstatMoviment.Caminar)]
    [InlineData(7.5f, EnumEstatMoviment.Trotar)]
    [InlineData(17.5f, EnumEstatMoviment.Idle)]
    public void LaDistanciaTriaElMoviment(float distancia, EnumEstatMoviment estat)
    {
        Escena e = Escena.Construir();
        MedielerEnemicController en = Enemic(e, 0, distancia);
        Host.RunFrames(1);
        Assert.False(en.GetComponent<Animator>().GetBool("PosicioAtac"));
        Host.RunFrames(100);
        Assert.Equal(estat, en.EstatMoviment());
        Assert.True(en.GetComponent<Animator>().GetBool("PosicioAtac"));
    }

    [Fact]
    public void MesEnllaDelRadiDeixaElJugadorIElTornaABuscar()
    {
        Escena e = Escena.Construir();
        MedielerEnemicController en = Enemic(e, 0, 5);
        Animator anim = en.GetComponent<Animator>();
        Host.RunFrames(101);
        en.transform.position = new Vector3(0, 0.08f, 20.5f);
        Host.RunFrames(1);
        Assert.Equal(EnumEstatMoviment.Idle, en.EstatMoviment());
        Assert.False(anim.GetBool("PosicioAtac"));
        en.transform.position = new Vector3(0, 0.08f, 12);
        Host.RunFrames(1);
        Assert.Equal(EnumEstatMoviment.Trotar, en.EstatMoviment());
        Assert.True(anim.GetBool("PosicioAtac"));
    }

    /// <summary>
    /// Not seen: behind its half angle of 45, behind the rock, or beyond the radius; another Bandit is never a target.
    /// </summary>
    [Theory]
    [InlineData(0, 5, 0)]
    [InlineData(16, -8, 296.6f)]
    [InlineData(0, 21, 180)]
    [InlineData(0, 40, 180)]
    public void NoVeuElJugador(float x, float z, float gir)
    {
        Escena e = Escena.Construir();
        MedielerEnemicController en = Enemic(e, x, z, gir);
        Enemic(e, 0, 35);
        Host.RunFrames(105);
        Assert.False(en.GetComponent<Animator>().GetBool("PosicioAtac"));
        Assert.Equal(gir, en.transform.eulerAngles.y, 1);
    }

    /// <summary>An aggressive enemy turns toward the player, a fleeing one away, a passive one does nothing.</summary>
    [Theory]
    [InlineData(TipusActitud.Agressiu, -1)]
    [InlineData(TipusActitud.Fugitiu, 1)]
    [InlineData(TipusActitud.Passiu, 0)]
    public void LActitudDecideixElGir(TipusActitud actitud, int sentit)
    {
        Escena e = Escena.Construir();
        e.EnemicPrefab.esserEnemic.tActitud = actitud;
        MedielerEnemicController en = Enemic(e, 3, 5);
        float angle = AngleAlJugador(en, e);
        Host.RunFrames(150);
        Assert.Equal(sentit, System.Math.Sign(System.Math.Round(AngleAlJugador(en, e) - angle, 1)));
        Assert.Equal(sentit != 0, en.GetComponent<Animator>().GetBool("PosicioAtac"));
    }

    /// <summary>A dead enemy (the clip's IsDead(1)) is destroyed 5 s later.</summary>
    [Fact]
    public void MortEsDestrueixAls5Segons()
    {
        Escena e = Escena.Construir();
        MedielerEnemicController en = Enemic(e, 0, 30);
        Assert.False(en.RagdollPhysics().IsDead);
        Host.RunFrames(1);
        en.SendMessage("IsDead", 1);
        Assert.True(en.RagdollPhysics().IsDead);
        Assert.False(en.GetComponent<Animator>().enabled);
        Host.RunFrames(245);
        Assert.True(en != null);
        Host.RunFrames(7);
        Assert.True(en == null);
    }
}
