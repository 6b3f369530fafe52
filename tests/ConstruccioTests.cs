using UnityEngine;
using Xunit;

/// <summary>
/// Build mode, the snapped and turned preview, placing and blocking; then the rules around it.
/// </summary>
public class ConstruccioTests
{
    /// <summary>Puts the camera over a ground point looking straight down; the mouse at the screen's centre.</summary>
    private static void Apunta(Escena e, float x, float z, float pitch = 90)
    {
        e.Camera.transform.position = new Vector3(x, 10, z);
        e.Camera.transform.rotation = Quaternion.Euler(pitch, 0, 0);
        Host.SetMousePosition(new Vector3(960, 540, 0));
    }

    private static Collider[] Cases(Vector3 lloc) => Physics.OverlapSphere(lloc, 0.1f, 1 << Escena.CapaObstacle);

    /// <summary>Aims at a ground point for a frame, then holds Fire1 for two frames and releases it.</summary>
    private static void Colloca(Escena e, float x, float z)
    {
        Apunta(e, x, z);
        Host.RunFrames(1);
        Host.SetButton("Fire1", true);
        Host.RunFrames(2);
        Host.SetButton("Fire1", false);
        Host.RunFrames(1);
    }

    [Fact]
    public void ConstrueixSobreLaGraella()
    {
        Escena e = Escena.Construir();
        Apunta(e, 4.4f, 2.2f);
        Host.RunFrames(2);
        Assert.True(e.Construccio.previewActual == null);
        e.Tecla(KeyCode.B);
        Transform preview = e.Construccio.previewActual;
        Assert.True(preview != null);
        // Offset 1, grid 2: x 4.4 -> round(1.7) * 2 + 1 = 5, z 2.2 -> 3, y 0 -> round(-0.5) * 2 + 1 = 1.
        Comu.Igual(new Vector3(5, 1, 3), preview.position);
        e.Tecla(KeyCode.D);
        Comu.Gir(90, preview);
        e.Tecla(KeyCode.A);
        e.Tecla(KeyCode.A);
        Comu.Gir(-90, preview);

        // Held at (5, 1, 3), released over (9, 1, 3): placed where it was held.
        Host.SetButton("Fire1", true);
        Host.RunFrames(2);
        Apunta(e, 8.6f, 2.2f);
        Host.RunFrames(2);
        Comu.Igual(new Vector3(5, 1, 3), preview.position);
        Host.SetButton("Fire1", false);
        Host.RunFrames(1);
        Collider casa = Assert.Single(Cases(new Vector3(5, 1, 3)));
        Assert.Equal("Casa(Clone)", casa.name);
        Comu.Gir(-90, casa.transform);
        Comu.Igual(new Vector3(9, 1, 3), preview.position);

        // Over the house (the physics' trigger contact) nothing is placed; once it leaves, it is.
        preview.SendMessage("OnTriggerEnter", casa);
        Colloca(e, 4.4f, 2.2f);
        Assert.Single(Cases(new Vector3(5, 1, 3)));
        preview.SendMessage("OnTriggerExit", casa);
        Colloca(e, 8.6f, 2.2f);
        Assert.Single(Cases(new Vector3(9, 1, 3)));

        e.Tecla(KeyCode.Escape);
        Assert.True(e.Construccio.previewActual == null);
    }

    [Fact]
    public void UnRaigSenseTerraDeixaLaPreviewQuieta()
    {
        Escena e = Escena.Construir();
        Apunta(e, 4.4f, 2.2f);
        e.Tecla(KeyCode.B);
        Apunta(e, 8.6f, 2.2f, -90);
        e.Tecla(KeyCode.D);
        Comu.Igual(new Vector3(5, 1, 3), e.Construccio.previewActual.position);
        Comu.Gir(0, e.Construccio.previewActual);
    }

    [Fact]
    public void ConstruintNoEsMouNiCansa()
    {
        Escena e = Escena.Construir();
        Host.RunFrames(1);
        e.Tecla(KeyCode.B);
        int aguante = e.Esser.AtributController().SkillsMedieler().EstatPersonatge.Aguante;
        float moviment = e.Anim.GetFloat("MovimentNormal");
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(20);
        Assert.Equal(moviment, e.Anim.GetFloat("MovimentNormal"));
        Assert.Equal(aguante, e.Esser.AtributController().SkillsMedieler().EstatPersonatge.Aguante);
        e.Tecla(KeyCode.Escape);
        Assert.True(e.Anim.GetFloat("MovimentNormal") > moviment);
    }
}
