/*
 * Drives the armour and clothing code through a scene built by Escena.Construir, acting as a
 * player would: trigger contacts sent with SendMessage, key and button presses, and one-frame axis
 * pulses. It then checks inventory counts, UI text, animator integers, bone bindings and material
 * values. Each test builds its own scene, so tests share no state, but the steps inside a test
 * depend on their order: a piece is put in reach, then picked up, then browsed or dropped. The
 * private helpers at the end wrap these gestures: Toca for reach, Eix for an axis pulse, Copeja
 * for a hit, Outline for the highlight and Roba for spawning clothing.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The armour inventory (pick up, open, browse, wear, drop, close), armour that defends, and clothing; then
/// the rules they rest on.
/// </summary>
public class ArmaduraTests
{
    [Fact]
    public void RecullObreNavegaLlençaITancaLInventari()
    {
        Escena e = Escena.Construir();
        // A second Cap piece is placed away from the first and activated by hand, so the Cap zone
        // ends up holding two entries.
        PartArmadura casc2 = Escena.NovaArmadura("Casc2", TipusArmadura.Cap, new Vector3(-2, 0, -1)).GetComponent<PartArmadura>();
        casc2.gameObject.SetActive(true);
        ArmaduraController ac = e.Esser.armaduraController;
        AtributsController at = e.Esser.atributs;
        SkinnedMeshRenderer malla = e.Casc.GetComponentInChildren<SkinnedMeshRenderer>();
        SkinnedMeshRenderer malla2 = casc2.GetComponentInChildren<SkinnedMeshRenderer>();
        // This is the body's own mesh for the Cap zone. Its blend shape 0 is expected at 100 while
        // a helmet is worn and back at 0 once the helmet is dropped.
        SkinnedMeshRenderer cos = e.Esser.GetPartSkinnedMeshArmadura(TipusArmadura.Cap).GetSkinnedMeshPart();
        // This is the head's collider transform; a worn helmet's first bone must be rebound to it.
        Transform cap = e.Esser.GetTipusPartsRobaColliders(TipusPartCos.Cap).transform;

        // Being in reach lights the outline (1). E then picks the piece up, which deactivates it
        // and clears the outline.
        Toca(e, e.Casc);
        Assert.Equal(1, Outline(malla));
        e.Tecla(KeyCode.E);
        Assert.False(e.Casc.gameObject.activeSelf);
        Assert.Equal(0, Outline(malla));
        Toca(e, casc2);
        // The second helmet is taken the same way, so the Cap count becomes 2.
        e.Tecla(KeyCode.E);

        // Opening the inventory starts on zone 1 (Cap). The skills UI shows, the count reads "2",
        // and the piece on show, casc2, is outlined.
        e.Boto("Inventari");
        Assert.Equal(1, e.Anim.GetInteger("Inventari"));
        Assert.True(at.atrSkillsMedielerUI.activeSelf);
        Assert.Equal("2", at.numArmadura.text);
        Assert.Equal(1, Outline(malla2));

        // Moving right switches to the other Cap piece and wears it. The piece is active again,
        // bone 0 is rebound to the head collider, the body's blend shape is at 100, and the panel
        // shows resistance 40.
        Eix("Horizontal", 1);
        Assert.Same(e.Casc, ac.GetPartArmadura(TipusArmadura.Cap));
        Assert.True(e.Casc.gameObject.activeSelf);
        Assert.Same(cap, malla.bones[0]);
        Assert.Equal(100, cos.GetBlendShapeWeight(0));
        Assert.True(ac.uiArmadura.AtributsArmadura.activeSelf);
        Assert.Equal("40", ac.uiArmadura.txtResistencia.text);
        // Left from the first wraps to the last; right from the last wraps to the first, worn again on the body.
        Eix("Horizontal", -1);
        Assert.Same(casc2, ac.GetPartArmadura(TipusArmadura.Cap));
        Assert.False(e.Casc.gameObject.activeSelf);
        Eix("Horizontal", 1);
        Assert.Same(e.Casc, ac.GetPartArmadura(TipusArmadura.Cap));
        Assert.Same(cap, malla.bones[0]);

        // Down goes to the next zone (Braç, empty); up from Cap wraps to Cama.
        Eix("Vertical", -1);
        // The Inventari integer is the zone index: going down from Cap gives Braç at 2, which
        // holds no pieces.
        Assert.Equal(2, e.Anim.GetInteger("Inventari"));
        Assert.Equal("0", at.numArmadura.text);
        // Going up twice returns from Braç to Cap (1) and then wraps to Cama (5). Going down from
        // Cama comes back to Cap, whose count is 2 again.
        Eix("Vertical", 1);
        Eix("Vertical", 1);
        Assert.Equal(5, e.Anim.GetInteger("Inventari"));
        Eix("Vertical", -1);
        Assert.Equal("2", at.numArmadura.text);

        Vector3 drop = e.Esser.dropArma.position;
        // Q drops the piece on show. It leaves the worn slot and the inventory (2 becomes 1) and
        // is unparented at dropArma with its collider enabled. The body's blend shape returns to 0
        // and the attributes panel hides.
        e.Tecla(KeyCode.Q);
        Assert.False(ac.ExisteixPartArmadura(TipusArmadura.Cap));
        Assert.Equal(1, ac.QuantitatArmadures(PosicioArmaduraInventari.Cap));
        Assert.Equal("1", at.numArmadura.text);
        Assert.Null(e.Casc.transform.parent);
        Comu.Igual(drop, e.Casc.transform.position);
        Assert.True(e.Casc.GetComponentInChildren<Collider>().enabled);
        Assert.Equal(0, cos.GetBlendShapeWeight(0));
        Assert.False(ac.uiArmadura.AtributsArmadura.activeSelf);

        // Pressing the same button again closes the inventory: the animator returns to 0, the
        // skills UI hides, and casc2 loses its outline.
        e.Boto("Inventari");
        Assert.Equal(0, e.Anim.GetInteger("Inventari"));
        Assert.False(at.atrSkillsMedielerUI.activeSelf);
        Assert.Equal(0, Outline(malla2));
    }

    [Fact]
    public void ElCascParaElCopDUnBanditAlCap()
    {
        Escena e = Escena.Construir();
        e.Esser.armaduraController.EquiparArmadura(e.Casc);
        AtMaterialItems at = e.Casc.GetAtributsArmadura();
        Material mat = e.Casc.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial;
        // The bandit stands 1.5 ahead and is turned 180 degrees to face the player. Two frames run
        // before its fist, the DetectarCollisions child, is looked up.
        MedielerEnemicController bandit = Object.Instantiate(e.EnemicPrefab, new Vector3(0, 0.08f, 1.5f), Quaternion.Euler(0, 180, 0));
        Host.RunFrames(2);
        GameObject puny = bandit.GetComponentInChildren<DetectarCollisions>().gameObject;

        // Each blow is opened with ActivarAtacantArma(1). A blow to the upper trunk leaves the
        // helmet at 100, while a blow to the head wears it to somewhere in 1..99.
        bandit.SendMessage("ActivarAtacantArma", 1);
        Copeja(e, puny, TipusPartCos.TroncSuperior);
        Assert.Equal(100, at.durabilitat);
        bandit.SendMessage("ActivarAtacantArma", 1);
        Copeja(e, puny, TipusPartCos.Cap);
        Assert.InRange(at.durabilitat, 1, 99);
        // Tinted from green towards red by the wear: 0.09 x (60 GrauDestruccio, 60 (1 - GrauDestruccio), 0).
        Assert.Equal(5.4f * at.GrauDestruccio, mat.GetColor("EmissionArmadura").r, 3);
        // The defence stays at the helmet's 30 while any durability is left.
        Assert.Equal(30, e.Esser.armaduraController.DefensaArmaduraActual());
        // Restored, it is the healthy green again.
        e.Casc.GetComponentInChildren<ChangeColorArmadura>().RestaurarArmaArmadura();
        Assert.Equal(0, mat.GetColor("EmissionArmadura").r);
        Assert.Equal(5.4f, mat.GetColor("EmissionArmadura").g, 3);
    }

    [Fact]
    public void EsVesteixIEsMudaLaRoba()
    {
        Escena e = Escena.Construir();
        VestimentaController vc = e.Jugador.GetComponent<VestimentaController>();
        SkinnedMeshRenderer malla = e.Tunica.GetComponentInChildren<SkinnedMeshRenderer>();
        // The tunic's own first bone is kept so the test can check it is restored after the tunic
        // is taken off.
        Transform os = malla.bones[0];
        Collider col = e.Tunica.GetComponentInChildren<Collider>();
        Rigidbody rb = e.Tunica.GetComponent<Rigidbody>();
        Transform espina = e.Esser.GetTipusPartsRobaColliders(TipusPartCos.TroncSuperior).transform;

        // Once worn, bone 0 points at the spine collider and the original bone is parented under
        // it. The collider is off, the rigidbody is kinematic, and the textile value 3 becomes the
        // thermal total.
        Toca(e, e.Tunica);
        e.Tecla(KeyCode.E);
        Assert.Same(e.Tunica, vc.GetPartVestimenta(TipusArmadura.TroncSuperior));
        Assert.Same(espina, malla.bones[0]);
        Assert.Same(espina, os.parent);
        Assert.False(col.enabled);
        Assert.True(rb.isKinematic);
        Assert.Equal(3, vc.TermicActual());

        // Calces with textile 4 on Cama add to the total: 3 + 4 = 7. The Abric (5) then replaces
        // the tunic on the same zone: 7 - 3 + 5 = 9.
        Toca(e, Roba("Calces", TipusArmadura.Cama, 4));
        e.Tecla(KeyCode.E);
        Assert.Equal(7, vc.TermicActual());
        Vestimenta abric = Roba("Abric", TipusArmadura.TroncSuperior, 5);
        Toca(e, abric);
        e.Tecla(KeyCode.E);
        Assert.Same(abric, vc.GetPartVestimenta(TipusArmadura.TroncSuperior));
        Assert.Equal(9, vc.TermicActual());
        // The tunic taken off is left on the floor with its own bones, colliders and body back.
        Assert.Null(e.Tunica.transform.parent);
        Assert.Same(os, malla.bones[0]);
        Assert.Same(malla.transform, os.parent);
        Assert.True(col.enabled);
        Assert.False(rb.isKinematic);
    }

    [Fact]
    public void EsTreuLaRobaAmbUnOsQueElCosNoTeIEsTrobaCadaPartUnCop()
    {
        Escena e = Escena.Construir();
        VestimentaController vc = e.Jugador.GetComponent<VestimentaController>();
        SkinnedMeshRenderer malla = e.Tunica.GetComponentInChildren<SkinnedMeshRenderer>();
        Transform os = malla.bones[0];
        // A bone the body lacks is left unbound while worn.
        malla.bones = new[] { os, new GameObject("Cua").transform };
        Toca(e, e.Tunica);
        e.Tecla(KeyCode.E);
        Assert.Null(malla.bones[1]);

        // The parts worn on a zone, asked twice, then on a bare zone.
        vc.ObtenirVestimentesUbicacio(TipusArmadura.TroncSuperior);
        vc.ObtenirVestimentesUbicacio(TipusArmadura.TroncSuperior);
        // Asking about the same zone twice still yields one entry, and a zone with nothing worn
        // yields none.
        Assert.Single(vc.GetPartsTalladesUbicacio());
        vc.ObtenirVestimentesUbicacio(TipusArmadura.Cap);
        Assert.Empty(vc.GetPartsTalladesUbicacio());

        // Taken off: no longer worn, with its own bones and body back.
        vc.DesequiparVestimentaSeleccionada(e.Tunica);
        // Taking a piece off clears the Equipar flag on its mesh.
        Assert.False(malla.GetComponent<Equipar>().estaEquipada);
        Assert.Same(os, malla.bones[0]);
        Assert.Same(malla.transform, os.parent);
    }

    /// <summary>
    /// The helmet's resistance is 30 on Cap hits. The hit passes max(0, dany - 30) and wears the
    /// piece by min(dany, 30), floored at 0. Worked rows: 100 → 70 passes and 100 becomes 70; 10 →
    /// 0 passes and 100 becomes 90; 50 with 20 left → 20 passes and 0 remain. With 0 durability the
    /// full 50 passes, and a TroncSuperior hit leaves the helmet at 100.
    /// </summary>
    [Theory]
    [InlineData(TipusPartCos.Cap, 100, 100, 70, 70)]
    [InlineData(TipusPartCos.Cap, 10, 100, 0, 90)]
    [InlineData(TipusPartCos.Cap, 50, 20, 20, 0)]
    [InlineData(TipusPartCos.Cap, 50, 0, 50, 0)]
    [InlineData(TipusPartCos.TroncSuperior, 50, 100, 50, 100)]
    public void LArmaduraTreuLaSevaResistenciaIEsGasta(TipusPartCos part, float dany, int durabilitat, float passa, int queda)
    {
        Escena e = Escena.Construir();
        ArmaduraController ac = e.Esser.armaduraController;
        ac.EquiparArmadura(e.Casc);
        AtMaterialItems at = e.Casc.GetAtributsArmadura();
        at.durabilitat = durabilitat;
        Material mat = e.Casc.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial;

        Rigidbody os = e.Esser.GetTipusPartsRobaColliders(part).GetComponent<Rigidbody>();
        Assert.Equal(passa, ac.ImpacteArmadura(os, dany));
        Assert.Equal(queda, at.durabilitat);
        // The defence reads 30 while durability is left and 0 once the piece is spent.
        Assert.Equal(queda > 0 ? 30 : 0, ac.DefensaArmaduraActual());
        // The hit that uses the piece up turns it to the destroyed shader.
        Assert.Equal(durabilitat > 0 && queda == 0, mat.shader == Shader.Find("Shader Graphs/Destruida"));
    }

    [Fact]
    public void InventariEnPosturaPleIZonaBuida()
    {
        Escena e = Escena.Construir();
        ArmaduraController ac = e.Esser.armaduraController;
        // In the stance (R), the inventory button does nothing: the animator stays at 0 and the
        // skills UI stays hidden. R again leaves the stance.
        e.Tecla(KeyCode.R);
        e.Boto("Inventari");
        Assert.Equal(0, e.Anim.GetInteger("Inventari"));
        Assert.False(e.Esser.atributs.atrSkillsMedielerUI.activeSelf);
        e.Tecla(KeyCode.R);

        // A full zone leaves the piece on the floor, in reach and outlined.
        ac.maxInventari = 1;
        Toca(e, e.Casc);
        e.Tecla(KeyCode.E);
        PartArmadura casc2 = Escena.NovaArmadura("Casc2", TipusArmadura.Cap, new Vector3(-2, 0, -1)).GetComponent<PartArmadura>();
        casc2.gameObject.SetActive(true);
        Toca(e, casc2);
        e.Tecla(KeyCode.E);
        // With maxInventari at 1, the second helmet is refused. The count stays 1 and casc2 stays
        // active and outlined on the floor.
        Assert.Equal(1, ac.QuantitatArmadures(PosicioArmaduraInventari.Cap));
        Assert.True(casc2.gameObject.activeSelf);
        Assert.Equal(1, Outline(casc2.GetComponentInChildren<SkinnedMeshRenderer>()));

        // Browsing an empty zone hides the figures; Q there leaves the other zones' pieces worn.
        e.Boto("Inventari");
        // The inventory moves right on Cap, down to the empty Braç, then right again.
        Eix("Horizontal", 1);
        Eix("Vertical", -1);
        Eix("Horizontal", 1);
        Assert.False(ac.uiArmadura.AtributsArmadura.activeSelf);
        // Q on an empty zone drops nothing, so the helmet on Cap stays worn.
        e.Tecla(KeyCode.Q);
        Assert.Same(e.Casc, ac.GetPartArmadura(TipusArmadura.Cap));
    }

    [Fact]
    public void AbastArmaduraAbansQueRobaINoElQueJaDu()
    {
        Escena e = Escena.Construir();
        ArmaduraController ac = e.Esser.armaduraController;
        VestimentaController vc = e.Jugador.GetComponent<VestimentaController>();
        // The tunic enters reach first and the helmet second. One E takes only the helmet into the
        // inventory; the tunic is worn on the next E.
        Toca(e, e.Tunica);
        Toca(e, e.Casc);
        e.Tecla(KeyCode.E);
        Assert.Equal(1, ac.QuantitatArmadures(PosicioArmaduraInventari.Cap));
        Assert.Null(vc.GetPartVestimenta(TipusArmadura.TroncSuperior));
        e.Tecla(KeyCode.E);
        Assert.Same(e.Tunica, vc.GetPartVestimenta(TipusArmadura.TroncSuperior));

        // What the medieler carries is not in reach; what leaves the trigger is not either.
        Toca(e, e.Casc);
        PartArmadura casc2 = Escena.NovaArmadura("Casc2", TipusArmadura.Cap, new Vector3(-2, 0, -1)).GetComponent<PartArmadura>();
        casc2.gameObject.SetActive(true);
        Toca(e, casc2);
        // OnTriggerExit takes casc2 out of reach and clears its outline. The E that follows
        // therefore picks nothing: the count stays 1 and casc2 stays unparented.
        e.Jugador.GetComponentInChildren<pickUpRobaArmadura>().SendMessage("OnTriggerExit", casc2.GetComponentInChildren<Collider>());
        Assert.Equal(0, Outline(casc2.GetComponentInChildren<SkinnedMeshRenderer>()));
        e.Tecla(KeyCode.E);
        Assert.Equal(1, ac.QuantitatArmadures(PosicioArmaduraInventari.Cap));
        Assert.Null(casc2.transform.parent);
    }

    [Fact]
    public void LaTelaRepCadaPartDelCosUnCop()
    {
        Escena e = Escena.Construir();
        GameObject bandera = new GameObject("Bandera");
        bandera.SetActive(false);
        Cloth tela = bandera.AddComponent<Cloth>();
        // The mask holds only the skeleton layer's bit. The flag stays inactive until the mask is
        // set, so AddClothColliders has it when the object activates.
        bandera.AddComponent<AddClothColliders>().robaColliderLayer = 1 << Escena.CapaEsquelet;
        bandera.SetActive(true);
        Collider cap = e.Esser.GetTipusPartsRobaColliders(TipusPartCos.Cap).GetComponent<Collider>();
        GameObject esfera = new GameObject("Esfera") { layer = Escena.CapaEsquelet };
        SphereCollider sc = esfera.AddComponent<SphereCollider>();
        esfera.AddComponent<TipusColisioRoba>().esfera = true;
        // An object on the body's layer, and a body part on another layer: neither is fed.
        Collider objecte = Part(Escena.CapaEsquelet, TipusPartCos.Objecte), altraCapa = Part(0, TipusPartCos.Braç);

        // The head collider is fed twice, the sphere once, and the other two once each. Only one
        // capsule (the head) and one sphere are expected, with the next slot of each left null.
        foreach (Collider c in new[] { cap, cap, sc, objecte, altraCapa })
        {
            bandera.SendMessage("OnTriggerEnter", c);
        }
        Assert.Same(cap, tela.capsuleColliders[0]);
        Assert.Null(tela.capsuleColliders[1]);
        Assert.Same(sc, tela.sphereColliders[0].first);
        Assert.Null(tela.sphereColliders[1].first);
    }

    private static Collider Part(int capa, TipusPartCos part)
    {
        // Builds a capsule collider on the given layer, tagged with a body part through
        // TipusColisioRoba.
        GameObject go = new GameObject(part.ToString()) { layer = capa };
        var col = go.AddComponent<CapsuleCollider>();
        go.AddComponent<TipusColisioRoba>().RobaPartCos = part;
        return col;
    }

    /// <summary>
    /// Puts a piece in the player's reach by sending its first collider to pickUpRobaArmadura's
    /// OnTriggerEnter.
    /// </summary>
    private static void Toca(Escena e, Component peça) =>
        e.Jugador.GetComponentInChildren<pickUpRobaArmadura>().SendMessage("OnTriggerEnter", peça.GetComponentInChildren<Collider>());

    private static void Copeja(Escena e, GameObject puny, TipusPartCos part)
    {
        // Hits the body part by sending the fist a Collision against that part's collider, at the
        // part's position.
        Collider os = e.Esser.GetTipusPartsRobaColliders(part).GetComponent<Collider>();
        puny.SendMessage("OnCollisionEnter", new Collision(os, os.transform.position));
    }

    /// <summary>Holds an axis for one frame, then releases it for one frame.</summary>
    private static void Eix(string nom, float valor)
    {
        // The axis is reset to 0 and a frame runs, so each call is one separate step of the menu.
        Host.SetAxis(nom, valor);
        Host.RunFrames(1);
        Host.SetAxis(nom, 0);
        Host.RunFrames(1);
    }

    /// <summary>
    /// Reads the outline flag on the renderer's shared material: 1 is lit, 0 is off.
    /// </summary>
    private static int Outline(SkinnedMeshRenderer malla) => malla.sharedMaterial.GetInt("_ActivarOutline");

    private static Vestimenta Roba(string nom, TipusArmadura zona, int textil)
    {
        // Spawns clothing with the given textile value at (-3, 0, -1) and activates it.
        GameObject roba = Escena.NovaVestimenta(nom, zona, textil, new Vector3(-3, 0, -1));
        roba.SetActive(true);
        return roba.GetComponent<Vestimenta>();
    }
}
