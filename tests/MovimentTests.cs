/*
 * Movement tests on the player. The Horizontal axis and Fire3 drive the animator's MovimentNormal
 * and the medieler's movement state. Jump lifts the character until the clip's landing message,
 * and stamina is read from the character's state and its on-screen label. The other cases check
 * that being airborne blocks attack, stance and guard, and that a pause freezes movement and the
 * stamina label. The last case checks that controlling momentum keeps the trot state but leaves
 * MovimentNormal at 0.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Move, run and jump, with stamina; then the rules the medieler's movement rests on.
/// </summary>
public class MovimentTests
{
    [Fact]
    public void TrotejaCorreSaltaIAterra()
    {
        Escena e = Escena.Construir();
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(1);
        Assert.Equal(EnumEstatMoviment.Trotar, e.Medieler.EstatMoviment());
        float primer = e.Anim.GetFloat("MovimentNormal");
        Host.RunFrames(5);
        // MovimentNormal climbs by more than 1 in five frames without passing the trot ceiling of
        // 6.66, which it reaches within 50 frames.
        Assert.InRange(e.Anim.GetFloat("MovimentNormal"), primer + 1, 6.66f);
        Host.RunFrames(45);
        Assert.Equal(6.66f, e.Anim.GetFloat("MovimentNormal"), 2);

        // Trotting at MovimentNormal 5 or more costs 50 a frame against recuperacio 60; the maximum is 99 x cardio 40.
        Estat estat = e.Esser.AtributController().SkillsMedieler().EstatPersonatge;
        estat.Aguante = 1980;
        Host.RunFrames(10);
        // 1980 plus 10 frames × (60 - 50) gives 2080. The label shows 2080 of 3960, about 52.5 %,
        // as 52.
        Assert.Equal(2080, estat.Aguante);
        Assert.Equal("52", e.Stamina.text);

        Host.SetButton("Fire3", true);
        // Fifty frames with Fire3 held raise the value to the run ceiling of 9.99.
        Host.RunFrames(50);
        Assert.Equal(EnumEstatMoviment.Correr, e.Medieler.EstatMoviment());
        Assert.Equal(9.99f, e.Anim.GetFloat("MovimentNormal"), 2);

        Host.SetButton("Fire3", false);
        Host.SetAxis("Horizontal", 0);
        e.Boto("Jump");
        Host.RunFrames(20);
        Assert.True(e.Jugador.transform.position.y > 2);
        Assert.False(e.Medieler.isGrounded);
        // The CharacterController reports the ground before the medieler's own flag changes.
        while (!e.Controlador.isGrounded)
        {
            Host.RunFrames(1);
        }
        // Down on the ground, but still in the jump until the clip's landing event.
        Assert.False(e.Anim.GetBool("isGrounded"));
        // EstaSaltant 0 stands for the clip's landing event. One frame later both flags are true
        // and the character rests at y 0.08.
        e.Jugador.SendMessage("EstaSaltant", 0);
        Host.RunFrames(1);
        Assert.True(e.Medieler.isGrounded);
        Assert.True(e.Anim.GetBool("isGrounded"));
        Assert.Equal(0.08f, e.Jugador.transform.position.y, 3);
    }

    [Fact]
    public void EnLAireNoAtacaNiEntraEnPostura()
    {
        Escena e = Escena.Construir();
        e.Boto("Jump");
        e.Boto("Fire1");
        e.Tecla(KeyCode.R);
        Host.SetButton("Fire2", true);
        Host.RunFrames(1);
        Assert.Equal(0, e.Anim.GetInteger("ComboLluita"));
        Assert.False(e.Anim.GetBool("PosicioAtac"));
        Assert.Equal(0, e.Anim.GetInteger("EstaDefensant"));
        Host.SetButton("Fire2", false);
        // After landing, the same Fire1 now starts combo step 1.
        e.Aterrar();
        e.Boto("Fire1");
        Assert.Equal(1, e.Anim.GetInteger("ComboLluita"));
    }

    [Fact]
    public void EnPausaNoEsMou()
    {
        Escena e = Escena.Construir();
        e.Medieler.gameOptions.pausat = true;
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(20);
        Assert.Equal(0, e.Anim.GetFloat("MovimentNormal"));
        // The stamina label stays empty while paused, so nothing is written to it.
        Assert.Equal("", e.Stamina.text);
        e.Medieler.gameOptions.pausat = false;
        Host.RunFrames(1);
        Assert.True(e.Anim.GetFloat("MovimentNormal") > 0);
    }

    [Fact]
    public void ControlantElMomentumNoBarrejaElMoviment()
    {
        Escena e = Escena.Construir();
        e.Esser.GetMomentum().controlantMomentum = true;
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(20);
        Assert.Equal(EnumEstatMoviment.Trotar, e.Medieler.EstatMoviment());
        // The state still reads Trotar, but MovimentNormal stays 0 while the momentum is being
        // controlled.
        Assert.Equal(0, e.Anim.GetFloat("MovimentNormal"));
    }
}
