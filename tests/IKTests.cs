/*
 * Tests for the IK components ControllerIK, ControlIK, IKControl, ControlMansIK and ControlPeusIK
 * on the player. Each is checked through the Animator's IK goal positions, rotations and weights
 * after frames run by Host.RunFrames. Objectiu makes a hand or foot target, and Pesos checks the
 * position and rotation weights together to three decimals. The cases cover feet set on the ground
 * with an offset and weighted by animator floats, hands following an object or the ground, and a
 * foot following an object raised by its offset. They also check that weights drop to 0 once IK is
 * switched off.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each IK pass sets the medieler's Animator goals for feet and hands from their targets and weights, and sets
/// the weights to 0 when off.
/// </summary>
public class IKTests
{
    /// <summary>A target for a hand or a foot, near the medieler.</summary>
    private static Transform Objectiu()
    {
        // The target sits off the origin and is turned 45 degrees, so a matching goal shows it
        // really followed the target.
        Transform t = new GameObject("Objectiu").transform;
        t.position = new Vector3(0.5f, 1.2f, 0.6f);
        t.rotation = Quaternion.Euler(0, 45, 0);
        return t;
    }

    private static void Pesos(Animator anim, AvatarIKGoal goal, float pes)
    {
        // Three decimals leave room for float rounding in the Animator.
        Assert.Equal(pes, anim.GetIKPositionWeight(goal), 3);
        Assert.Equal(pes, anim.GetIKRotationWeight(goal), 3);
    }

    [Fact]
    public void ElsPeusTrepitgenElTerraDeSotaAmbElSeuOffset()
    {
        Escena e = Escena.Construir();
        var ik = e.Jugador.AddComponent<ControllerIK>();
        (ik.anim, ik.Offset) = (e.Anim, 0.1f);
        // The walk clip's curves give each foot its weight.
        e.Anim.SetFloat("peuEsq", 1);
        // The left foot should show weight 1 and the right foot 0.5, read from these two floats.
        e.Anim.SetFloat("peuDret", 0.5f);
        Host.SetAxis("Horizontal", 1);
        // Twenty frames of walking right let the IK settle with the feet over the ground.
        Host.RunFrames(20);
        Transform esq = e.Anim.GetBoneTransform(HumanBodyBones.LeftFoot), dret = e.Anim.GetBoneTransform(HumanBodyBones.RightFoot);
        // Each foot goal keeps its bone's x and z and takes y 0.1, from the 0.1 Offset above the
        // flat ground beneath.
        Comu.Igual(new Vector3(esq.position.x, 0.1f, esq.position.z), e.Anim.GetIKPosition(AvatarIKGoal.LeftFoot));
        Comu.Igual(new Vector3(dret.position.x, 0.1f, dret.position.z), e.Anim.GetIKPosition(AvatarIKGoal.RightFoot));
        Pesos(e.Anim, AvatarIKGoal.LeftFoot, 1);
        Pesos(e.Anim, AvatarIKGoal.RightFoot, 0.5f);
        // On flat ground a foot keeps the medieler's turn.
        Assert.InRange(Quaternion.Angle(e.Jugador.transform.rotation, e.Anim.GetIKRotation(AvatarIKGoal.RightFoot)), 0, 0.01f);

        // More than a unit up in the air the rays miss: the goals stay on the ground where the feet left it.
        Host.SetAxis("Horizontal", 0);
        // Five still frames fix the left foot goal on the ground before the jump.
        Host.RunFrames(5);
        Vector3 peuEsq = e.Anim.GetIKPosition(AvatarIKGoal.LeftFoot);
        e.Boto("Jump");
        Host.RunFrames(20);
        // The bone above 1.5 confirms the rays now miss, yet the goal is unchanged from before the
        // jump.
        Assert.True(esq.position.y > 1.5f);
        Comu.Igual(peuEsq, e.Anim.GetIKPosition(AvatarIKGoal.LeftFoot));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LaMaDretaVaAlSeuObjectiuIQuedaLliureAmbLIkApagat(bool pesDecimal)
    {
        Escena e = Escena.Construir();
        Transform pom = Objectiu();
        MonoBehaviour ik;
        float pes;
        // ControlIK is tested with weight 0.6 and IKControl with 1. The tuple sets pes together
        // with the weight, so the expected value matches what was given.
        if (pesDecimal)
        {
            var c = e.Jugador.AddComponent<ControlIK>();
            (c.ikActive, c.rightHandObj, c.maDretaWeight) = (true, pom, pes = 0.6f);
            ik = c;
        }
        else
        {
            var c = e.Jugador.AddComponent<IKControl>();
            (c.ikActive, c.rightHandObj, c.maDretaWeight, pes) = (true, pom, 1, 1);
            ik = c;
        }
        Host.RunFrames(1);
        Comu.Igual(pom.position, e.Anim.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.InRange(Quaternion.Angle(pom.rotation, e.Anim.GetIKRotation(AvatarIKGoal.RightHand)), 0, 0.01f);
        Pesos(e.Anim, AvatarIKGoal.RightHand, pes);
        ((dynamic)ik).ikActive = false;
        Host.RunFrames(1);
        Pesos(e.Anim, AvatarIKGoal.RightHand, 0);
    }

    [Fact]
    public void LaMaSegueixElSeuObjecteAmbElPesDonatODeLAnimacio()
    {
        Escena e = Escena.Construir();
        Transform pom = Objectiu();
        var ma = e.Jugador.AddComponent<ControlMansIK>();
        // The name given here is the animator float used as the weight in automatic mode.
        ma.InicialitzarIk("maEsquerra", AvatarIKGoal.LeftHand, true);
        ma.SetIKObject(pom);
        // Outside automatic mode the weight set here, 0.7, is the one the Animator shows.
        ma.SetIKWeight(0.7f);
        Host.RunFrames(1);
        Comu.Igual(pom.position, e.Anim.GetIKPosition(AvatarIKGoal.LeftHand));
        Assert.InRange(Quaternion.Angle(pom.rotation, e.Anim.GetIKRotation(AvatarIKGoal.LeftHand)), 0, 0.01f);
        Pesos(e.Anim, AvatarIKGoal.LeftHand, 0.7f);
        // Automatic: the weight is the animator float named at InicialitzarIk.
        ma.ControlarIkAutomatic(true);
        e.Anim.SetFloat("maEsquerra", 0.3f);
        // In automatic mode the 0.3 float overrides the 0.7 given earlier.
        Host.RunFrames(1);
        Pesos(e.Anim, AvatarIKGoal.LeftHand, 0.3f);
        ma.SetIKActive(false);
        Host.RunFrames(1);
        Pesos(e.Anim, AvatarIKGoal.LeftHand, 0);
    }

    [Fact]
    public void SenseObjecteLaMaBuscaElTerraEnAutomaticIEsDeixaApagadaIElPeuEspera()
    {
        Escena e = Escena.Construir();
        var errors = new List<string>();
        // Only exceptions are collected, so the test can show that a hand with no object and a
        // foot with no object throw nothing.
        Application.LogCallback escolta = (text, pila, tipus) => { if (tipus == LogType.Exception) errors.Add(text); };
        Application.logMessageReceived += escolta;
        // A shelf just under the left hand.
        Vector3 sota = e.Anim.GetBoneTransform(HumanBodyBones.LeftHand).position - new Vector3(0, 0.02f, 0);
        var prestatge = new GameObject("Prestatge");
        prestatge.transform.position = sota - new Vector3(0, 0.1f, 0);
        prestatge.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.2f, 0.4f);
        var ma = e.Jugador.AddComponent<ControlMansIK>();
        ma.InicialitzarIk("maEsquerra", AvatarIKGoal.LeftHand, true);
        ma.ControlarIkAutomatic(true);
        e.Anim.SetFloat("maEsquerra", 0.5f);
        // A foot whose object is not given yet.
        var peu = e.Jugador.AddComponent<ControlPeusIK>();
        (peu.medielerAnimator, peu.dret) = (e.Anim, true);
        peu.InicialitzarIk("peuDret", AvatarIKGoal.RightFoot, true);
        Host.RunFrames(1);
        // In automatic mode with no object, the hand goal lands on the shelf top with the 0.5
        // weight from the float.
        Comu.Igual(sota, e.Anim.GetIKPosition(AvatarIKGoal.LeftHand));
        Pesos(e.Anim, AvatarIKGoal.LeftHand, 0.5f);
        // Not automatic, with no object, switched off: the hand is let go.
        ma.ControlarIkAutomatic(false);
        ma.SetIKActive(false);
        Host.RunFrames(1);
        // The listener is removed before the asserts, so a failing assert leaves no handler
        // attached.
        Application.logMessageReceived -= escolta;
        Pesos(e.Anim, AvatarIKGoal.LeftHand, 0);
        Assert.Empty(errors);
    }

    [Fact]
    public void ElPeuVaAlSeuObjecteAixecatPelSeuOffset()
    {
        Escena e = Escena.Construir();
        Transform pedal = Objectiu();
        var peu = e.Jugador.AddComponent<ControlPeusIK>();
        (peu.medielerAnimator, peu.dret) = (e.Anim, true);
        peu.InicialitzarIk("peuDret", AvatarIKGoal.RightFoot, true);
        peu.SetIKObject(pedal);
        // OffsetPeu 0.1 raises the goal above the pedal, so the expected position is (0.5, 1.3,
        // 0.6).
        peu.OffsetPeu(0.1f);
        peu.SetIKWeight(0.8f);
        Host.RunFrames(1);
        Comu.Igual(pedal.position + new Vector3(0, 0.1f, 0), e.Anim.GetIKPosition(AvatarIKGoal.RightFoot));
        Assert.InRange(Quaternion.Angle(pedal.rotation, e.Anim.GetIKRotation(AvatarIKGoal.RightFoot)), 0, 0.01f);
        Pesos(e.Anim, AvatarIKGoal.RightFoot, 0.8f);
        peu.SetIKActive(false);
        Host.RunFrames(1);
        Pesos(e.Anim, AvatarIKGoal.RightFoot, 0);
    }
}
