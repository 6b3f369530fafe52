/*
 * Plays a scripted session against the scene that Escena.Construir builds: it sets axes, buttons
 * and keys on the host, runs frames, and sends by hand the animation events the clips would send.
 * After each step, Pas prints the medieler's state, read through the shared static field e, so
 * Construir must run before any step.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Rendering.Universal;

/// <summary>
/// The start: builds the scene and plays a short scripted session through input, frames and the animation events the
/// host sends, printing one line per step: the medieler's position, movement, ground, combo, stamina and floodies,
/// then what the step itself changed.
/// </summary>
public static class Program
{
    private static Escena e;

    public static int Main()
    {
        // With the invariant culture, the decimal formats below always print a point, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        e = Escena.Construir();
        // Runs one frame so the scene's first update happens before the first line is printed.
        Host.RunFrames(1);
        Pas("inici");

        Host.SetAxis("Horizontal", 0.3f);
        Host.RunFrames(30);
        Pas("camina (Horizontal 0.3)");
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(30);
        Pas("troteja (Horizontal 1)");
        // Fire3 stays held through the jump and is released only before landing, so the jump is
        // taken while running.
        Host.SetButton("Fire3", true);
        Host.RunFrames(30);
        Pas("corre (Fire3)");

        e.Boto("Jump");
        Host.RunFrames(60);
        Pas("salta (Jump)");
        Host.SetButton("Fire3", false);
        Host.SetAxis("Horizontal", 0);
        // The count Aterrar returns includes the landing frame it runs itself.
        int frames = e.Aterrar();
        Pas("aterra (EstaSaltant(0))", $"{frames} frames fins a terra");

        e.Tecla(KeyCode.R);
        Pas("postura de lluita (R)", $"PosicioAtac {e.Anim.GetBool("PosicioAtac")}, EstilLluita {e.Anim.GetInteger("EstilLluita")}");
        e.Boto("Fire1");
        Pas("ataca (Fire1)");
        // Plays the attack clip's events by hand: CheckComboChain(1) opens the chain window before
        // the second Fire1, and the zeros below close it.
        e.Jugador.SendMessage("ActivarAtacantArma", 1);
        e.Jugador.SendMessage("CheckComboChain", 1);
        e.Boto("Fire1");
        Pas("encadena (CheckComboChain(1), Fire1)");
        e.Jugador.SendMessage("CheckComboChain", 0);
        e.Jugador.SendMessage("ActivarAtacantArma", 0);
        Host.RunFrames(1);
        Pas("acaba el combo (CheckComboChain(0))");

        // Tab toggles the floodies view; the 12 extra frames give the effect time to change before
        // Visio reads the vignette, fog and time scale.
        e.Tecla(KeyCode.Tab);
        Host.RunFrames(12);
        Pas("visió floodies (Tab)", Visio());
        e.Tecla(KeyCode.Tab);
        Host.RunFrames(12);
        Pas("visió normal (Tab)", Visio());

        e.Tecla(KeyCode.R);
        Pas("surt de la postura (R)", $"PosicioAtac {e.Anim.GetBool("PosicioAtac")}");
        // The piece has to be inside the pick-up trigger before E is pressed.
        Abast(e.Casc);
        e.Tecla(KeyCode.E);
        Pas("recull el casc (E)", $"casc {(e.Casc.gameObject.activeSelf ? "a terra" : "a l'inventari")}");
        e.Boto("Inventari");
        Pas("obre l'inventari (Inventari)", Inventari() + $", peces de la zona {e.Esser.atributs.numArmadura.text}");
        // According to the step's label, one frame of Horizontal 1 with the inventory open puts
        // the helmet on; the axis is then set back to 0, since the host keeps it set.
        Host.SetAxis("Horizontal", 1);
        Host.RunFrames(1);
        Host.SetAxis("Horizontal", 0);
        Host.RunFrames(1);
        Pas("es posa el casc (Horizontal)", $"defensa de l'armadura {e.Esser.armaduraController.DefensaArmaduraActual()}");
        e.Boto("Inventari");
        Pas("tanca l'inventari (Inventari)", Inventari());
        Abast(e.Tunica);
        e.Tecla(KeyCode.E);
        Pas("es vesteix la túnica (E)", $"tèrmic {e.Jugador.GetComponent<VestimentaController>().TermicActual()}");
        return 0;
    }

    private static string Visio()
    {
        // The Vignette was added to this profile in Construir, so TryGet finds it.
        e.Medieler.camEffect.volume.profile.TryGet(out Vignette vinyeta);
        return $"vinyeta {vinyeta.intensity.value:0.00}, boira {RenderSettings.fogDensity:0.0000}, temps x{Time.timeScale:0.000}";
    }

    /// <summary>The host's contact: the piece enters the medieler's pick-up trigger.</summary>
    private static void Abast(Component peça) =>
        e.Jugador.GetComponentInChildren<pickUpRobaArmadura>().SendMessage("OnTriggerEnter", peça.GetComponentInChildren<Collider>());

    private static string Inventari() =>
        $"Inventari {e.Anim.GetInteger("Inventari")}, panell {(e.Esser.atributs.atrSkillsMedielerUI.activeSelf ? "visible" : "amagat")}";

    /// <summary>
    /// The step name is padded to 38 columns, the state to 7 and the stamina to 3, so every line's
    /// columns align.
    /// </summary>
    private static void Pas(string pas, string canvi = "")
    {
        Vector3 p = e.Jugador.transform.position;
        Console.WriteLine($"{pas,-38}| ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) {e.Medieler.EstatMoviment(),-7}"
            + $" MovimentNormal {e.Anim.GetFloat("MovimentNormal"):0.00}"
            + $" | a terra {(e.Medieler.isGrounded ? "sí" : "no")} | ComboLluita {e.Anim.GetInteger("ComboLluita")}"
            + $" | stamina {e.Stamina.text,3} % | floodies {e.Esser.GetFloodies().GetCurrentFloodies():0} | {canvi}");
    }
}
