/*
 * Tests the floodies counter (SandClock) and what hangs on it, with each test building a fresh
 * scene through Escena.Construir and driving it with sent messages, key presses and
 * Host.RunFrames. The private helpers are meant to be used in order: AgafarDestral arms the
 * player, Bandit places a foe with a chosen number of floodies left, Cop swings the axe into one
 * of its bones, and Cristall with Tocar feeds the player a sand crystal. Crystals with negative
 * vida take floodies away, which the tests use to hurt or kill the player without combat.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Rendering.Universal;
using Xunit;

/// <summary>
/// Floodies drain, hits dissolve, sand heals, death to ragdoll, the essence crystal, dismemberment and
/// the floodies view with its sand time; then the rules they rest on.
/// </summary>
public class FloodiesTests
{
    /// <summary>The player steps by the axe on the floor and picks it up with E.</summary>
    private static void AgafarDestral(Escena e)
    {
        // The trigger message goes first so the axe is within reach when E is pressed; pressing E
        // alone would find nothing to pick up.
        e.Jugador.GetComponentInChildren<PickUpWeapons>().SendMessage("OnTriggerEnter", e.Arma.GetComponent<Collider>());
        e.Tecla(KeyCode.E);
    }

    /// <summary>A bandit facing the player at arm's length, that earlier hits have left with that many floodies.</summary>
    private static MedielerEnemicController Bandit(Escena e, float restants)
    {
        // Placed 1.5 in front of the origin and turned 180 degrees about y, so it faces back along
        // -z.
        var b = Object.Instantiate(e.EnemicPrefab, new Vector3(0, 0.08f, 1.5f), Quaternion.Euler(0, 180, 0));
        // One frame lets the bandit's components start before its floodies counter is read.
        Host.RunFrames(1);
        SandClock rellotge = b.esserEnemic.GetFloodies();
        // Removes all but restants, so restants 1 leaves a single floodie and the next hit kills.
        rellotge.RestaFloodies(rellotge.MaxFloodies - restants);
        Host.RunFrames(1);
        return b;
    }

    /// <summary>The spine, the bone under the bandit's head.</summary>
    private static Transform Espina(MedielerEnemicController b) => b.GetComponentInChildren<DesmembrarPart>().transform.parent;

    /// <summary>The swing's event opens the hit, and the axe meets the bone.</summary>
    private static void Cop(Escena e, Transform os)
    {
        // The animation event with 1 opens the attack, and the frame lets it take effect before
        // the collision arrives.
        e.Jugador.SendMessage("ActivarAtacantArma", 1);
        Host.RunFrames(1);
        e.Arma.SendMessage("OnCollisionEnter", new Collision(os.GetComponent<Collider>(), os.position));
    }

    /// <summary>A crystal of floodies essence holding vida.</summary>
    private static GameObject Cristall(Escena e, int vida, Vector3 pos)
    {
        // Vida is set before any frame runs, so the crystal already carries it when it is touched;
        // a negative value drains instead of healing.
        GameObject c = Object.Instantiate(e.Esser.GetRagdollController().FloodiesEssense, pos, Quaternion.identity);
        c.GetComponent<Sorra>().vida = vida;
        return c;
    }

    /// <summary>
    /// Passes the toucher's collider to the crystal as if it had hit it at its own position.
    /// </summary>
    private static void Tocar(GameObject cristall, Collider qui) =>
        cristall.SendMessage("OnCollisionEnter", new Collision(qui, cristall.transform.position));

    /// <summary>
    /// Keeps only colliders within 0.2 of pos that carry a Sorra, so the bodies and ground near it
    /// are dropped.
    /// </summary>
    private static Sorra[] Cristalls(Vector3 pos) =>
        Physics.OverlapSphere(pos, 0.2f).Select(c => c.GetComponent<Sorra>()).Where(s => s != null).ToArray();

    [Fact]
    public void LesFloodiesBaixenUnCopDissolLaPellILaSorraCura()
    {
        Escena e = Escena.Construir();
        Host.RunFrames(1);
        SandClock rellotge = e.Esser.GetFloodies();
        float floodies = rellotge.GetCurrentFloodies(), nivell = rellotge.GetSandLevel();
        Host.RunFrames(10);
        // Ten frames cost exactly ten floodies: the drain is one per frame.
        Assert.Equal(floodies - 10, rellotge.GetCurrentFloodies());
        Assert.True(rellotge.GetSandLevel() < nivell);

        // A crystal of poisoned sand: 5000 off, the sand eases toward the new level and the skin dissolves and comes back.
        GameObject veri = Cristall(e, -5000, new Vector3(0, 0.3f, 0.6f));
        floodies = rellotge.GetCurrentFloodies();
        nivell = rellotge.GetSandLevel();
        // The player's CharacterController collider is what a crystal accepts as the player.
        Tocar(veri, e.Controlador);
        GameObject pellFloodies = e.Esser.DisoldreHit().floodiesHitSkin;
        Assert.True(pellFloodies.activeSelf);
        Material pell = e.Jugador.GetComponentInChildren<dissolvePart>().GetComponent<SkinnedMeshRenderer>().material;
        // Starts above any value the asserts allow, so the Min tracks the lowest _Cutoff seen over
        // the 60 frames.
        float minim = 100;
        for (int i = 0; i < 60; i++)
        {
            Host.RunFrames(1);
            minim = Mathf.Min(minim, pell.GetFloat("_Cutoff"));
        }
        // A destroyed Unity object compares false, so this checks the crystal was consumed.
        Assert.False(veri);
        Assert.Equal(floodies - 5000, rellotge.GetCurrentFloodies());
        // The cutoff dipped to 10 or below at some point, so the skin did dissolve before
        // returning.
        Assert.InRange(minim, 0, 10);
        Assert.True(pellFloodies.activeSelf);
        Host.RunFrames(60);
        Assert.True(pell.GetFloat("_Cutoff") > 99.9f);
        Assert.False(pellFloodies.activeSelf);
        Assert.True(rellotge.GetSandLevel() < nivell - 0.5f);

        // Once the sand has settled on the hit's level, the drain goes on.
        Host.RunFrames(500);
        // After the sand has eased down, the drain resumes at one per frame.
        floodies = rellotge.GetCurrentFloodies();
        Host.RunFrames(10);
        Assert.Equal(floodies - 10, rellotge.GetCurrentFloodies());

        GameObject sorra = Cristall(e, 3000, new Vector3(0, 0.3f, 0.6f));
        Tocar(sorra, e.Controlador);
        Host.RunFrames(1);
        Assert.False(sorra);
        // The expected value counts the ten frames of drain since the last read and the crystal's
        // 3000.
        Assert.Equal(floodies - 10 + 3000, rellotge.GetCurrentFloodies());

        // The skin hidden, then restored before it is gone, comes back whole.
        dissolvePart part = e.Jugador.GetComponentInChildren<dissolvePart>();
        part.AmagarSkin();
        Host.RunFrames(10);
        // Restored after only ten frames, well before the dissolve would have ended.
        part.RestaurarSkin();
        Host.RunFrames(100);
        Assert.True(pell.GetFloat("_Cutoff") > 99.9f);
    }

    [Fact]
    public void SenseFloodiesMorCauLaDestralIDesapareixAls5Segons()
    {
        Escena e = Escena.Construir();
        AgafarDestral(e);
        Assert.True(e.Arma.EstaEquipada());
        SandClock rellotge = e.Esser.GetFloodies();
        // A crystal of minus MaxFloodies empties the counter in one touch.
        Tocar(Cristall(e, -(int)rellotge.MaxFloodies, new Vector3(0, 0.3f, 0.6f)), e.Controlador);
        Host.RunFrames(1);
        RagdollController ragdoll = e.Esser.GetRagdollController();
        Assert.True(ragdoll.IsDead);
        Assert.False(e.Anim.enabled);
        Assert.False(e.Controlador.enabled);
        Assert.False(e.Arma.EstaEquipada());
        Assert.Null(e.Arma.transform.parent);
        // The dropped axe is left as a loose physics body with no parent.
        Assert.False(e.Arma.GetComponent<Rigidbody>().isKinematic);
        // The player's ragdoll does not set ActivarFloodies: no essence, no sound.
        Assert.Empty(Cristalls(ragdoll.floodyBirth.position));
        // The null-conditional covers the case where no clip has played at all.
        Assert.NotEqual("desmembrar", e.Jugador.GetComponent<AudioSource>().lastPlayedClip?.name);

        Host.RunFrames(244);
        // Still present 245 frames after the touch and gone within ten more: the removal 5 s after
        // death falls in that window.
        Assert.True(e.Jugador);
        Host.RunFrames(10);
        Assert.False(e.Jugador);
    }

    [Fact]
    public void ElBanditMortDeixaLEsenciaIAmbELaRecull()
    {
        Escena e = Escena.Construir();
        // Lowers the player's floodies by 1000 before the essence is picked up.
        Tocar(Cristall(e, -1000, new Vector3(0, 0.3f, 0.6f)), e.Controlador);
        AgafarDestral(e);
        // One floodie left, so a single hit on the spine kills.
        MedielerEnemicController b = Bandit(e, 1);
        Cop(e, Espina(b));
        RagdollController ragdoll = b.RagdollPhysics();
        Assert.True(ragdoll.IsDead);
        Assert.False(b.GetComponent<Animator>().enabled);
        Assert.False(b.GetComponent<CharacterController>().enabled);
        Assert.Equal("desmembrar", b.GetComponent<AudioSource>().lastPlayedClip.name);
        // The clip's IsDead(1) event is what leaves the essence at floodyBirth; exactly one
        // crystal is expected there.
        b.SendMessage("IsDead", 1);
        Sorra essencia = Assert.Single(Cristalls(ragdoll.floodyBirth.position));

        SandClock rellotge = e.Esser.GetFloodies();
        float floodies = rellotge.GetCurrentFloodies();
        // Picked up like the axe: the trigger puts it in reach, then E takes it.
        e.Jugador.GetComponentInChildren<PickUpFloodEsence>().SendMessage("OnTriggerEnter", essencia.GetComponent<Collider>());
        e.Tecla(KeyCode.E);
        Assert.False(essencia);
        Assert.InRange(rellotge.GetCurrentFloodies(), floodies + essencia.vida - 2, floodies + essencia.vida);
    }

    [Fact]
    public void LaDestralTallaElCapAmbElCascIElClava()
    {
        Escena e = Escena.Construir();
        AgafarDestral(e);
        MedielerEnemicController b = Bandit(e, 1);
        // A worn cap: its resistance lets the axe through.
        PartArmadura casc = Escena.NovaArmadura("Casc", TipusArmadura.Cap, Vector3.zero).GetComponent<PartArmadura>();
        casc.GetComponent<AtMaterialItems>().resistencia = 4;
        casc.gameObject.SetActive(true);
        b.esserEnemic.armaduraController.EquiparArmadura(casc);
        DesmembrarPart cap = b.GetComponentInChildren<DesmembrarPart>();
        GameObject peça = cap.membreDesmembrat;
        // The piece gets an Animator here only so the test can see it disabled when the piece
        // turns ragdoll.
        Animator animPeça = peça.AddComponent<Animator>();
        // Cleared so the Contains check below can only match events from this hit.
        Analytics.customEvents.Clear();

        Cop(e, cap.transform);
        Assert.True(b.RagdollPhysics().IsDead);
        Assert.True(peça.activeSelf);
        Assert.True(peça.GetComponent<RagdollController>().IsDead);
        Assert.False(animPeça.enabled);
        Assert.Null(peça.transform.parent);
        // The head bone on the body is scaled to zero, hiding it now that the piece has taken its
        // place.
        Assert.Equal(Vector3.zero, cap.transform.localScale);
        Rigidbody rb = peça.GetComponent<Rigidbody>();
        Assert.False(rb.isKinematic);
        Assert.True(rb.useGravity);
        Assert.Contains(Analytics.customEvents, ev => ev.Key == "PartEnemicTallat" && ev.Value.ContainsKey("Head"));
        // The cap now dresses the piece, on the piece's own head bone.
        SkinnedMeshRenderer malla = casc.GetComponentInChildren<SkinnedMeshRenderer>();
        // The cap's first equip part now targets the cut piece's skinned mesh instead of the
        // body's.
        Assert.Same(cap.PartTalladaSkinnedMesh, casc.GetPartsPerEquipar()[0].targetMeshRenderer);
        Assert.Same(peça.transform, malla.bones[0].parent);
        // The axe holds the piece at its point.
        FixedJoint joint = peça.GetComponent<FixedJoint>();
        Assert.Same(e.Arma.GetComponent<Rigidbody>(), joint.connectedBody);
        Comu.Igual(e.Arma.GetComponent<ImpacteArma>().engantxarPart.position, peça.transform.position);

        // The severed piece follows the same 5 s removal window as a dead body.
        Host.RunFrames(245);
        Assert.True(peça);
        Host.RunFrames(10);
        Assert.False(peça);
    }

    /// <summary>
    /// Rows: with 100000 left the bandit lives and nothing is cut; with one left it dies, but a cut
    /// level of 0 or a weapon that does not dismember leaves the head on.
    /// </summary>
    [Theory]
    [InlineData(100000, 1, true, false)]
    [InlineData(1, 0, true, true)]
    [InlineData(1, 1, false, true)]
    public void NomesTallaUnaArmaDeTallAmbElNivellSenseFloodiesAlCos(float restants, int nivellTall, bool desmembrar, bool mor)
    {
        Escena e = Escena.Construir();
        ImpacteArma impacte = e.Arma.GetComponent<ImpacteArma>();
        (impacte.nivellTall, impacte.desmembrar) = (nivellTall, desmembrar);
        AgafarDestral(e);
        MedielerEnemicController b = Bandit(e, restants);
        DesmembrarPart cap = b.GetComponentInChildren<DesmembrarPart>();

        Cop(e, cap.transform);
        Assert.Equal(mor, b.RagdollPhysics().IsDead);
        Assert.False(cap.membreDesmembrat.activeSelf);
        Assert.Null(cap.GetMembreTallat());
        Assert.Equal(Vector3.one, cap.transform.localScale);
        // Uncut, a dead body is pinned to the axe by the bone it was hit on.
        Assert.Equal(mor, cap.GetComponent<FixedJoint>() != null);
    }

    /// <summary>The pin of a cut is that hit's own; a spiky axe pins a body once.</summary>
    [Fact]
    public void LaDestralNoClavaElMortSeguentNiDuesVegadesElMateixCos()
    {
        Escena e = Escena.Construir();
        e.Arma.GetComponent<AtMaterialItems>().durabilitat = 2000;
        AgafarDestral(e);
        MedielerEnemicController primer = Bandit(e, 1);
        DesmembrarPart cap = primer.GetComponentInChildren<DesmembrarPart>();
        Cop(e, cap.transform);
        // The first kill, a cut, pins the severed head to the axe.
        Assert.NotNull(cap.membreDesmembrat.GetComponent<FixedJoint>());
        MedielerEnemicController segon = Bandit(e, 1);
        Cop(e, Espina(segon));
        Assert.True(segon.RagdollPhysics().IsDead);
        // The second kill, a spine hit with no cut, gets no joint, so the cut's pin is not carried
        // over to it.
        Assert.Null(Espina(segon).GetComponent<FixedJoint>());

        e.Arma.GetComponent<ImpacteArma>().alwaysSpiky = true;
        // With 100000 floodies left this bandit survives both hits, so the same body is struck
        // twice.
        MedielerEnemicController tercer = Bandit(e, 100000);
        Cop(e, Espina(tercer));
        Cop(e, Espina(tercer));
        Assert.Single(Espina(tercer).GetComponents<FixedJoint>());
    }

    [Fact]
    public void AmbElCopALAnimacioNoMorFinsALEvent()
    {
        Escena e = Escena.Construir();
        // Starting the hit reaction first makes the emptied counter set killing rather than kill
        // at once.
        e.Esser.GetRagdollController().RagdollHitReaction();
        Tocar(Cristall(e, -(int)e.Esser.GetFloodies().MaxFloodies, new Vector3(0, 0.3f, 0.6f)), e.Controlador);
        Host.RunFrames(5);
        Assert.False(e.Esser.GetRagdollController().IsDead);
        Assert.True(e.Medieler.killing);
        // The death only lands when the animation's IsDead event arrives, here with argument 0.
        e.Jugador.SendMessage("IsDead", 0);
        Assert.True(e.Esser.GetRagdollController().IsDead);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LaSorraNomesLaPrenUnJugadorViu(bool bandit)
    {
        Escena e = Escena.Construir();
        Collider qui = e.Controlador;
        if (bandit)
        {
            // The bandit offers its spine collider, which is not the player's controller.
            qui = Espina(Bandit(e, 1000)).GetComponent<Collider>();
        }
        else
        {
            // IsDead(1) kills the player before the crystal is touched.
            e.Jugador.SendMessage("IsDead", 1);
        }
        GameObject sorra = Cristall(e, 500, new Vector3(0, 0.3f, 0.6f));
        Tocar(sorra, qui);
        Host.RunFrames(1);
        Assert.True(sorra);
    }

    [Fact]
    public void LaVisioFloodiesAmbTabIElRetornAmbTab()
    {
        Escena e = Escena.Construir();
        Host.RunFrames(1);
        FloodPowerEsenceController esdeveniments = e.Esser.FloodEsenceMedieler();
        AudioSource so = e.Jugador.GetComponent<AudioSource>();
        ParticleSystem particules = e.Jugador.GetComponentInChildren<ActivatePartSystWhenFloodiesView>().GetComponent<ParticleSystem>();
        e.Medieler.camEffect.volume.profile.TryGet(out Vignette vinyeta);
        e.Medieler.camEffect.volume.profile.TryGet(out ChromaticAberration cromatica);
        // The normal view's fog density, the baseline the view returns to.
        Assert.Equal(0.002f, RenderSettings.fogDensity);

        e.Tecla(KeyCode.Tab);
        Assert.Equal(1, esdeveniments.EventsRebuts(TipusEventMedieler.FloodiesView));
        // Time runs at 1/15 and the physics step is divided by the same factor, 0.02/15.
        Assert.Equal(1f / 15, Time.timeScale, 5);
        Assert.Equal(0.02f / 15, Time.fixedDeltaTime, 6);
        Assert.Equal(0.55f, vinyeta.intensity.value);
        Assert.Equal(0.55f, cromatica.intensity.value);
        Assert.True(particules.isEmitting);
        // The sound plays as it fades in; the fog thickens step by step.
        Assert.Equal(0.2f, so.volume, 3);
        Assert.Equal("floodiesView", so.lastPlayedClip.name);
        Assert.True(so.isPlaying);
        // One step in, the fog has started to thicken; it reaches 0.01 ten frames later.
        Assert.InRange(RenderSettings.fogDensity, 0.003f, 0.004f);
        Host.RunFrames(2);
        Assert.Equal(0.4f, so.volume, 3);
        Host.RunFrames(1);
        Assert.True(so.isPlaying);
        Host.RunFrames(7);
        Assert.Equal(0.01f, RenderSettings.fogDensity);

        // A second Tab undoes every change of the view.
        e.Tecla(KeyCode.Tab);
        Assert.Equal(1, esdeveniments.EventsRebuts(TipusEventMedieler.MeidepolysView));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.Equal(0, vinyeta.intensity.value);
        Assert.Equal(0, cromatica.intensity.value);
        Assert.False(particules.isEmitting);
        Host.RunFrames(7);
        // Within seven frames the view's sound has stopped and the fog is back at its baseline.
        Assert.False(so.isPlaying);
        Assert.Equal(0.002f, RenderSettings.fogDensity);
    }

    [Fact]
    public void ElTempsDeSorraDeLaVisioSAcabaITornaALaVisioNormal()
    {
        Escena e = Escena.Construir();
        FloodSandTime temps = e.Jugador.GetComponentInChildren<FloodSandTime>();
        e.Tecla(KeyCode.Tab);
        // Each physics step of the view takes desgastFloodiesCombat of the sand time.
        int passos = Mathf.CeilToInt(e.Esser.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica,
            TipusAtributsEsserViu.constitucio).ValorFinal * 10000 / temps.desgastFloodiesCombat);
        // Counts from 2, for the frames already used by entering the view.
        int frames = 2;
        // The bound of twice the expected steps ends the loop even if the view never closes.
        while (e.Medieler.IsInFloodiesView() && frames < 2 * passos)
        {
            Host.RunFrames(1);
            frames++;
        }
        // Five frames either way are allowed around the computed count.
        Assert.InRange(frames, passos - 5, passos + 5);
        Assert.True(temps.GetSandLevel() < 90);
        FloodPowerEsenceController esdeveniments = e.Esser.FloodEsenceMedieler();
        Assert.Equal(1, esdeveniments.EventsRebuts(TipusEventMedieler.FloodSandTimeFin));
        Assert.Equal(1, esdeveniments.EventsRebuts(TipusEventMedieler.MeidepolysView));
        Assert.Equal(1, Time.timeScale);
        // Back in the normal view the sand time refills.
        Host.RunFrames(600);
        // After 600 frames in the normal view the sand time is back to between 99 and 100.
        Assert.InRange(temps.GetSandLevel(), 99, 100);
    }
}
