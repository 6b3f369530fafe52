using UnityEngine;
using Xunit;

/// <summary>
/// The player's camera follows and looks, backs off to breakable walls, shakes on hits and orbits; the medieler
/// aims a throw at the mouse; then the rules those rest on.
/// </summary>
public class CameraTests
{
    [Fact]
    public void LaCameraDelJugadorElSegueixIElMira()
    {
        Escena e = Escena.Construir();
        Assert.Same(e.Camera, e.Medieler.camController.cameraActual);
        e.SeguirJugador(4);
        Transform rig = e.Camera.transform.parent, jug = e.Jugador.transform;
        Vector3 offset = rig.position - jug.position;
        // With no clips, the host moves the medieler as their root motion would.
        jug.position += new Vector3(3, 0, 2);
        Host.RunFrames(10);
        Vector3 abans = rig.position;
        Host.RunFrames(1);
        // 0.02 s over smoothPosition 1: a fiftieth of the way to the player plus its offset, then it looks at the player.
        Comu.Igual(Vector3.Lerp(abans, jug.position + offset, 0.02f), rig.position);
        Assert.True(Vector3.Distance(rig.position, jug.position + offset) > 1);
        Comu.Igual((jug.position - rig.position).normalized, rig.forward);
        Comu.Igual(rig.position - rig.forward * 4, e.Camera.transform.position);
    }

    [Theory]
    [InlineData(Escena.CapaObjectes, true)]
    [InlineData(Escena.CapaObstacle, false)]
    public void UnaParetDestruibleDarreraLaCameraLaPortaDavant(int capa, bool davant)
    {
        Escena e = Escena.Construir();
        e.SeguirJugador(4);
        Host.RunFrames(1);
        Transform rig = e.Camera.transform.parent, cam = e.Camera.transform;
        Vector3 lluny = rig.position - rig.forward * 4;
        GameObject paret = e.Destruible.gameObject;
        paret.layer = capa;
        paret.transform.position = rig.position - rig.forward * 3;
        Host.RunFrames(1);
        if (davant)
        {
            // The ray back from the rig meets the barrel's face toward it (z + 0.5); the camera sits 0.75 in front.
            float t = (rig.position.z - (paret.transform.position.z + 0.5f)) / rig.forward.z;
            Comu.Igual(rig.position - rig.forward * t + new Vector3(0, 0, 0.75f), cam.position);
        }
        else
        {
            Comu.Igual(lluny, cam.position);
        }
        Object.Destroy(paret);
        Host.RunFrames(2);
        Comu.Igual(lluny, cam.position);
    }

    [Fact]
    public void UnCopDePunyEsquerreSacsejaLaCameraIElTornaAlLloc()
    {
        Escena e = Escena.Construir();
        Host.RunFrames(1);
        e.Boto("Fire1");
        e.Jugador.SendMessage("ActivarAtacantArma", 1);
        Transform cam = e.Camera.transform, puny = e.Anim.GetBoneTransform(HumanBodyBones.LeftHand);
        puny.gameObject.SendMessage("OnCollisionEnter", new Collision(e.Destruible.GetComponent<Collider>(), puny.position));
        // ShakingCamera(0.2, 0.6): a new offset within 0.6 each frame for 0.2 s, then back where it was.
        for (int i = 0; i < 10; i++)
        {
            Assert.NotEqual(Vector3.zero, cam.localPosition);
            Assert.InRange(cam.localPosition.x, -0.6f, 0.6f);
            Assert.InRange(cam.localPosition.y, -0.6f, 0.6f);
            Assert.InRange(cam.localPosition.z, -0.6f, 0.6f);
            Host.RunFrames(1);
        }
        Host.RunFrames(2);
        Comu.Igual(Vector3.zero, cam.localPosition);
        Comu.Igual(new Vector3(0, 2, -6), cam.position);
    }

    [Fact]
    public void DuesSacsejadesSeguidesTornenLaCameraASotaLloc()
    {
        Escena e = Escena.Construir();
        Transform cam = e.Camera.transform;
        cam.localPosition = new Vector3(0, 0.5f, -1);
        e.Medieler.CShake.ShakingCamera(0.1f, 0.3f);
        Host.RunFrames(2);
        // Each shake jitters the camera within 0.3 a side of where it was.
        Assert.InRange(Vector3.Distance(new Vector3(0, 0.5f, -1), cam.localPosition), 0, 0.52f);
        e.Medieler.CShake.ShakingCamera(0.1f, 0.3f);
        Host.RunFrames(1);
        Assert.InRange(Vector3.Distance(new Vector3(0, 0.5f, -1), cam.localPosition), 0, 0.52f);
        Host.RunFrames(7);
        Comu.Igual(new Vector3(0, 0.5f, -1), cam.localPosition);
    }

    [Fact]
    public void LaCameraOrbitaAlVoltantDelMarcadorALaSevaVelocitat()
    {
        Escena e = Escena.Construir();
        GameObject rig = e.Camera.transform.parent.gameObject;
        var marca = new GameObject("Marcador");
        marca.transform.position = e.Jugador.transform.position;
        marca.SetActive(false);
        rig.AddComponent<RotateAroundTarget>().TargetingObject = marca;
        Host.RunFrames(5);
        Comu.Igual(new Vector3(0, 2, -6), rig.transform.position);
        rig.SendMessage("ActivarTargeting", true);
        Assert.True(marca.activeSelf);
        // 100 degrees a second: 0.9 s is a quarter turn about the vertical through the marker at (0, 0.08, 0).
        Host.RunFrames(45);
        Comu.Igual(new Vector3(-6, 2, 0), rig.transform.position);
        Comu.Gir(90, rig.transform);
        rig.SendMessage("ActivarTargeting", false);
        Host.RunFrames(5);
        Assert.False(marca.activeSelf);
        Comu.Igual(new Vector3(-6, 2, 0), rig.transform.position);
    }

    [Fact]
    public void LlençantEnPostura1EsGiraCapAlPuntDelRatoliSobreElTerra()
    {
        Escena e = Escena.Construir();
        Host.RunFrames(1);
        Transform jug = e.Jugador.transform;
        jug.position = new Vector3(-3, 0.08f, 2.5f);
        e.Jugador.GetComponentInChildren<PickUpWeapons>().SendMessage("OnTriggerEnter", e.Arma.GetComponent<Collider>());
        e.Tecla(KeyCode.E);
        // The mouse above the horizon: its ray never meets the ground.
        Host.SetMousePosition(new Vector3(960, 1000, 0));
        Host.SetButton("Fire3", true);
        Host.RunFrames(1);
        e.Tecla(KeyCode.G);
        Assert.True(e.Anim.GetBool("LlençarObjecte"));
        Assert.Equal(1, e.Anim.GetInteger("EstilLluita"));
        Host.RunFrames(5);
        Comu.Gir(0, jug);
        // The camera straight above (2, 2.5): the medieler turns a fifth of the way a frame (speed 10 x 0.02 s).
        e.Camera.transform.position = new Vector3(2, 10, 2.5f);
        e.Camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        Host.SetMousePosition(new Vector3(960, 540, 0));
        Host.RunFrames(1);
        Comu.Gir(18, jug);
        Host.RunFrames(60);
        Comu.Gir(90, jug);
        // The weapon leaves the hand and the clip ends: no more turning to the mouse.
        e.Jugador.SendMessage("LlençarObjecte");
        e.Jugador.SendMessage("StopThrowThings");
        Host.SetButton("Fire3", false);
        e.Camera.transform.position = new Vector3(-3, 10, 8);
        Host.RunFrames(20);
        Comu.Gir(90, jug);
    }
}
