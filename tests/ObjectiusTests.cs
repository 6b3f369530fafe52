using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Target lock, its marker, the wheel and the turn toward the target; then when an enemy becomes a target.
/// </summary>
public class ObjectiusTests
{
    /// <summary>The marker TargetEnemies makes from its prefab (kept in a protected field).</summary>
    private static FollowTargetEnemic Marcador(TargetEnemies te) => (FollowTargetEnemic)typeof(TargetEnemies)
        .GetField("targetObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(te);

    /// <summary>The physics' trigger contact of an enemy's bone with the player's focus trigger.</summary>
    private static void Entra(TargetEnemies te, EsserViuController enemic) =>
        te.SendMessage("OnTriggerEnter", Cops.Os(enemic, "Spine").GetComponent<Collider>());

    [Fact]
    public void FixaObjectiusIEsGiraCapAlActual()
    {
        Escena e = Escena.Construir();
        TargetEnemies te = e.Medieler.EnemiesFocused();
        FollowTargetEnemic marcador = Marcador(te);
        EsserViuController primer = Cops.Enemic(e, 3, 3), segon = Cops.Enemic(e, -2, 5);
        Assert.False(marcador.gameObject.activeSelf);
        // Held for 4 frames, Q toggles the focus once.
        Host.SetKey(KeyCode.Q, true);
        Host.RunFrames(4);
        Host.SetKey(KeyCode.Q, false);
        Assert.True(te.targetFocused && marcador.gameObject.activeSelf);
        Entra(te, primer);
        Entra(te, segon);
        Assert.Same(segon, te.CurrentTarget());
        Host.SetAxis("Mouse ScrollWheel", 1);
        Host.RunFrames(1);
        Host.SetAxis("Mouse ScrollWheel", 0);
        Assert.Same(primer, te.CurrentTarget());

        // Attacking, the medieler turns toward it (at 45 degrees).
        e.Tecla(KeyCode.R);
        e.Boto("Fire1");
        Host.RunFrames(10);
        Assert.InRange(e.Jugador.transform.eulerAngles.y, 2, 44);
        e.Jugador.SendMessage("CheckComboChain", 0);

        // The marker hovers 10 above it, in its attitude's colour.
        Host.RunFrames(1500);
        Assert.InRange(Vector3.Distance(primer.transform.position + Vector3.up * 10, marcador.transform.position), 0, 0.01f);
        Assert.Equal("Agressiu", marcador.GetComponent<TrailRenderer>().sharedMaterial.name);
        Host.SetAxis("Mouse ScrollWheel", -1);
        Host.RunFrames(1);
        Host.SetAxis("Mouse ScrollWheel", 0);
        Assert.Same(segon, te.CurrentTarget());

        // Both die in one frame: both leave the list.
        primer.SendMessage("IsDead", 1);
        segon.SendMessage("IsDead", 1);
        Host.RunFrames(1);
        Assert.Equal(0, te.NumberOfTargets());
        e.Tecla(KeyCode.Q);
        Assert.False(te.targetFocused || marcador.gameObject.activeSelf);
    }

    public enum Entrada { Davant, AlCostat, DarreraLaRoca, SenseFocus, Mort }

    /// <summary>Only a living enemy within half the view angle (60) with no obstacle between, while focusing.</summary>
    [Theory]
    [InlineData(Entrada.Davant)]
    [InlineData(Entrada.AlCostat)]
    [InlineData(Entrada.DarreraLaRoca)]
    [InlineData(Entrada.SenseFocus)]
    [InlineData(Entrada.Mort)]
    public void NomesUnEnemicVisibleEsObjectiu(Entrada cas)
    {
        Escena e = Escena.Construir();
        TargetEnemies te = e.Medieler.EnemiesFocused();
        e.Obstacle.transform.position = new Vector3(-5, 1, 4);
        EsserViuController enemic = cas == Entrada.AlCostat ? Cops.Enemic(e, 6, 2)
            : cas == Entrada.DarreraLaRoca ? Cops.Enemic(e, -7.5f, 6) : Cops.Enemic(e, 1, 6);
        if (cas != Entrada.SenseFocus)
        {
            e.Tecla(KeyCode.Q);
        }
        if (cas == Entrada.Mort)
        {
            enemic.SendMessage("IsDead", 1);
        }
        Entra(te, enemic);
        Assert.Equal(cas == Entrada.Davant ? 1 : 0, te.NumberOfTargets());
    }
}
