/*
 * Fight tests on the player through Escena. Keys R and C and the buttons Fire1, Fire2 and Fire3
 * drive the animator parameters for stance, combo, guard, dash and the ultimate attack. The
 * animation events are played by hand with SendMessage. Estat and Força read the stamina state and
 * the final strength, which several cases compare before and after an action. The Theory cases fix
 * the ultimate's charge levels and the per-frame stamina change for each action, and the last case
 * drains stamina to zero and refills it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The fight stance, combos, guard, dash, the ultimate attack and tiredness; then the rules they rest on.
/// </summary>
public class LluitaTests
{
    /// <summary>
    /// Aguante, the stamina the last two tests set and read, lives in this state.
    /// </summary>
    private static Estat Estat(Escena e) => e.Esser.AtributController().SkillsMedieler().EstatPersonatge;

    /// <summary>
    /// This is the final value with bonuses, so the ultimate attack's strength boost shows here.
    /// </summary>
    private static int Força(Escena e) =>
        e.Esser.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal;

    [Fact]
    public void PosturaCombosDefensaIDash()
    {
        Escena e = Escena.Construir();
        // R enters the stance with fighting style 1, and a second R later leaves it with style 0.
        e.Tecla(KeyCode.R);
        Assert.True(e.Anim.GetBool("PosicioAtac"));
        Assert.Equal(1, e.Anim.GetInteger("EstilLluita"));
        e.Boto("Fire1");
        Assert.Equal(1, e.Anim.GetInteger("ComboLluita"));
        // Without the chain window a second press does nothing; the animator's CheckComboChain(1) opens it.
        e.Boto("Fire1");
        Assert.Equal(1, e.Anim.GetInteger("ComboLluita"));
        e.Jugador.SendMessage("CheckComboChain", 1);
        Assert.True(e.Medieler.encadenaVisual.activeSelf);
        e.Boto("Fire1");
        Assert.Equal(2, e.Anim.GetInteger("ComboLluita"));
        Assert.False(e.Medieler.encadenaVisual.activeSelf);
        // Sending 0 closes the chain and puts the combo back at 0.
        e.Jugador.SendMessage("CheckComboChain", 0);
        Assert.Equal(0, e.Anim.GetInteger("ComboLluita"));

        Host.SetButton("Fire2", true);
        Host.RunFrames(1);
        // Holding Fire2 sets EstaDefensant to 2 in the first frame.
        Assert.Equal(2, e.Anim.GetInteger("EstaDefensant"));
        // The guard, which the blows read, holds while Fire2 is held, standing or moving.
        Host.RunFrames(3);
        Assert.Equal(EnumEstatMoviment.Defensar, e.Esser.GetEstatMedieler());
        Host.SetAxis("Vertical", 1);
        Host.RunFrames(1);
        Assert.Equal(EnumEstatMoviment.Defensar, e.Esser.GetEstatMedieler());
        Host.SetAxis("Vertical", 0);
        Host.SetButton("Fire2", false);
        Host.RunFrames(1);
        Assert.Equal(0, e.Anim.GetInteger("EstaDefensant"));
        e.Tecla(KeyCode.C);
        Assert.True(e.Anim.GetBool("Dash"));
        e.Jugador.SendMessage("ResetDash");

        e.Tecla(KeyCode.R);
        Assert.False(e.Anim.GetBool("PosicioAtac"));
        Assert.Equal(0, e.Anim.GetInteger("EstilLluita"));
    }

    [Fact]
    public void EnLAireNoFaDash()
    {
        Escena e = Escena.Construir();
        // Five frames after Jump the player is airborne, which is why C leaves Dash false.
        e.Boto("Jump");
        Host.RunFrames(5);
        e.Tecla(KeyCode.C);
        Assert.False(e.Anim.GetBool("Dash"));
    }

    [Fact]
    public void ElsCopsCarreguenLAtacDefinitiu()
    {
        Escena e = Escena.Construir();
        EsserViuController enemic = Cops.Enemic(e, 0, 2);
        Transform puny = e.Anim.GetBoneTransform(HumanBodyBones.RightHand);
        // Ten blows with the right-hand bone on the enemy's spine, each followed by
        // ActivarAtacantArma 0, charge the ultimate to 10.
        for (int i = 0; i < 10; i++)
        {
            Cops.Cop(e, puny, Cops.Os(enemic, "Spine"), Vector3.forward);
            e.Jugador.SendMessage("ActivarAtacantArma", 0);
        }
        Assert.Equal(10, e.Medieler.GetUltimateAttack().chargingLevel);
        int força = Força(e);
        // Fire3 held while Fire1 is pressed launches the ultimate. A charge of 10 is level 1, and
        // the current charge goes back to 0.
        Host.SetButton("Fire3", true);
        e.Boto("Fire1");
        Assert.True(e.Anim.GetBool("EfectuarUltimateAtac"));
        Assert.Equal(1, e.Anim.GetInteger("UltimateAttack"));
        Assert.Equal(0, e.Medieler.GetUltimateAttack().currentChargingLevel);
        // The animator's events: the strength bonus for the swing, removed at its end.
        e.Jugador.SendMessage("CalcularForçaAtacDefinitiu");
        // Level 1 adds the rounded-up 75 % of strength for the swing.
        Assert.Equal(força + Mathf.CeilToInt(força * 0.75f), Força(e));
        // ActivarAtacantArma 1 then 0 ends the swing: strength returns to its value and
        // ActivarAtacDefinitiu is cleared.
        e.Jugador.SendMessage("ActivarAtacantArma", 1);
        e.Jugador.SendMessage("ActivarAtacantArma", 0);
        Assert.Equal(força, Força(e));
        Assert.False(e.Medieler.GetUltimateAttack().ActivarAtacDefinitiu);
    }

    /// <summary>The charge counts in whole levels of 10 up to 30; each level gives its share of strength.</summary>
    [Theory]
    [InlineData(9, 0, 0f)]
    [InlineData(25, 2, 1.5f)]
    [InlineData(40, 3, 3f)]
    public void NivellsDeLAtacDefinitiu(int carrega, int nivell, float part)
    {
        Escena e = Escena.Construir();
        int força = Força(e);
        // A charge of 25 is level 2 and adds 1.5 times strength. A charge of 40 is held at 30,
        // level 3, and adds 3 times strength. A charge of 9 stays at level 0, with no ultimate and
        // no bonus, yet the charge is still reset.
        e.Medieler.GetUltimateAttack().CarregarAttackDefinitiu(carrega);
        Host.SetButton("Fire3", true);
        e.Boto("Fire1");
        Assert.Equal(nivell, e.Anim.GetInteger("UltimateAttack"));
        Assert.Equal(nivell > 0, e.Anim.GetBool("EfectuarUltimateAtac"));
        Assert.Equal(0, e.Medieler.GetUltimateAttack().currentChargingLevel);
        e.Jugador.SendMessage("CalcularForçaAtacDefinitiu");
        Assert.Equal(força + Mathf.CeilToInt(força * part), Força(e));
    }

    /// <summary>
    /// Each frame: recuperacio 60, plus 25 standing still (outside combos), -50 guarding, -100 dashing, -30 and -35
    /// for combo steps 1 and 2.
    /// </summary>
    [Theory]
    [InlineData("", 0, 85)]
    [InlineData("Fire2", 0, 35)]
    [InlineData("C", 0, -15)]
    [InlineData("Fire1", 1, 30)]
    [InlineData("Fire1", 2, 25)]
    public void LAguantePerFrame(string accio, int combo, int canvi)
    {
        Escena e = Escena.Construir();
        for (int i = 0; i < combo; i++)
        {
            // Opening the chain window before each press lets the second press reach combo step 2.
            e.Jugador.SendMessage("CheckComboChain", 1);
            e.Boto("Fire1");
        }
        if (accio == "C")
        {
            Host.SetKey(KeyCode.C, true);
        }
        else if (accio == "Fire2")
        {
            Host.SetButton(accio, true);
        }
        Host.RunFrames(2);
        // Two frames let the action settle, then 1000 is set so the next frame's change is read
        // alone. Guarding while still gives 60 + 25 - 50 = 35, dashing gives 60 + 25 - 100 = -15,
        // and combo step 2 gives 60 - 35 = 25.
        Estat(e).Aguante = 1000;
        Host.RunFrames(1);
        Assert.Equal(1000 + canvi, Estat(e).Aguante);
    }

    [Fact]
    public void SEsgotaIEsRecuperaAlTresQuarts()
    {
        Escena e = Escena.Construir();
        // Combo step 1 under the guard: 60 - 30 - 50 a frame.
        e.Boto("Fire1");
        Host.SetButton("Fire2", true);
        // A magic attack is started too, so the test can show that exhaustion cancels it along
        // with the combo.
        e.Jugador.SendMessage("ActivarMagies");
        e.Jugador.SendMessage("DispararBoles");
        Assert.Equal(1, e.Esser.Magia().atacMagic);
        Host.RunFrames(1);
        // Losing 20 a frame, stamina at 20 reaches 0 in one frame.
        Estat(e).Aguante = 20;
        Host.RunFrames(1);
        Assert.Equal(0, Estat(e).Aguante);
        Assert.Equal(1, e.Anim.GetInteger("EstaCansat"));
        Assert.Equal(0, e.Anim.GetInteger("ComboLluita"));
        Assert.Equal(0, e.Esser.Magia().atacMagic);
        // Fire2 is released so that only recuperacio's 60 a frame acts: reaching 2970 takes about
        // 50 frames, and the character stays tired throughout.
        Host.SetButton("Fire2", false);

        // Tired, only recuperacio refills it: back at 75 % of 99 x cardio 40.
        while (Estat(e).Aguante < 2970)
        {
            Assert.Equal(1, e.Anim.GetInteger("EstaCansat"));
            Host.RunFrames(1);
        }
        Assert.Equal(0, e.Anim.GetInteger("EstaCansat"));
    }
}
