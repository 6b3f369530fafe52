/*
 * Fights enemies spawned from the scene's prefab using weapons, fists, throws and a trap, and
 * checks damage, wear, experience, animator values, sounds and analytics events. Cops holds the
 * shared gestures. A swing is ActivarAtacantArma(1) followed by Contacte, which moves the weapon
 * onto a bone over two frames and then sends OnCollisionEnter. Destresa sums the three physical
 * skills that the damage, wear and barrel formulas use. Each test builds its own scene. The order
 * of steps matters: Recull must equip the weapon before swings count against it, and contacts
 * count only inside an opened swing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>
/// What a fight needs from the host: enemies, bones, the physics' contacts and the animator's swing events.
/// </summary>
internal static class Cops
{
    public static EsserViuController Enemic(Escena e, float x, float z)
    {
        // Spawns an enemy from the prefab and stands it at (x, 0.08, z).
        MedielerEnemicController en = Object.Instantiate(e.EnemicPrefab);
        en.transform.position = new Vector3(x, 0.08f, z);
        return en.GetComponent<EsserViuController>();
    }

    /// <summary>
    /// Returns the first BoneController with that name. First throws when there is none.
    /// </summary>
    public static Transform Os(Component cos, string nom) =>
        cos.GetComponentsInChildren<BoneController>().First(b => b.name == nom).transform;

    /// <summary>
    /// A swing (ActivarAtacantArma(1)): the weapon or fist comes onto the bone by d over one fixed step, then the
    /// physics reports the contact.
    /// </summary>
    public static void Cop(Escena e, Component arma, Transform os, Vector3 d)
    {
        e.Jugador.SendMessage("ActivarAtacantArma", 1);
        Contacte(arma, os, d);
    }

    public static void Contacte(Component arma, Transform os, Vector3 d)
    {
        // The weapon starts one d short of the bone, and a frame runs, then it moves onto the bone
        // for a second frame. Its travel over that step is therefore |d|: 1 for Vector3.forward
        // and 0 for Vector3.zero. The collision is reported only after both frames.
        arma.transform.position = os.position - d;
        Host.RunFrames(1);
        arma.transform.position = os.position;
        Host.RunFrames(1);
        arma.SendMessage("OnCollisionEnter", new Collision(os.GetComponent<Collider>(), os.position));
    }

    /// <summary>The player's strength, dexterity and precision, which every hit's force adds up.</summary>
    public static int Destresa(Escena e) =>
        new[] { TipusAtributsEsserViu.força, TipusAtributsEsserViu.destresa, TipusAtributsEsserViu.precisio }
            .Sum(h => e.Esser.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, h).ValorFinal);

    /// <summary>
    /// Returns the accumulated experience of a physical skill, used to check the +1 a hit grants.
    /// </summary>
    public static int Exp(EsserViuController esser, TipusAtributsEsserViu h) =>
        esser.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, h).ExperienciaAcumulada;

    public static float Floodies(EsserViuController esser) => esser.GetFloodies().GetCurrentFloodies();

    /// <summary>
    /// Returns the name of the last clip played on the component's AudioSource.
    /// </summary>
    public static string So(Component c) => c.GetComponent<AudioSource>().lastPlayedClip.name;
}

/// <summary>
/// Pick up a weapon, hit with it, wear and break it, throw it, fists and breakable objects; then the rules.
/// </summary>
public class ArmesTests
{
    /// <summary>
    /// True when any recorded custom event has this name and a parameter under the given key.
    /// </summary>
    private static bool Event(string nom, string clau) =>
        Analytics.customEvents.Any(ev => ev.Key == nom && ev.Value.ContainsKey(clau));

    /// <summary>The weapon beside the player, its trigger contact, then E.</summary>
    private static void Recull(Escena e)
    {
        // The weapon is placed one unit to the right and half a unit up before it enters reach.
        e.Arma.transform.position = e.Jugador.transform.position + new Vector3(1, 0.5f, 0);
        e.Medieler.PickUpWeaponsController().SendMessage("OnTriggerEnter", e.Arma.GetComponent<Collider>());
        e.Tecla(KeyCode.E);
    }

    [Fact]
    public void RecullColpejaIEsTrenca()
    {
        Escena e = Escena.Construir();
        EsserViuController enemic = Cops.Enemic(e, 0, 2);
        // The enemy stands 2 ahead and is turned 180 degrees to face the player.
        enemic.transform.rotation = Quaternion.Euler(0, 180, 0);
        Recull(e);
        PickUpWeapons puw = e.Medieler.PickUpWeaponsController();
        Assert.Same(e.Arma, puw.ArmaEquipadaActualment());
        Assert.True(e.Arma.EstaEquipada());
        Assert.Same(e.Anim.GetBoneTransform(HumanBodyBones.RightHand), e.Arma.transform.parent);
        Assert.Equal(EnumTipusEstilLluita.ArmaPesada, e.Medieler.EstilDeLluita().estilLluita);
        Assert.Equal(2, e.Anim.GetInteger("EstilLluita"));
        Assert.Equal("equipar", Cops.So(e.Jugador.transform));
        // The analytics events record the style being left (Punys) and the weapon's category.
        Assert.True(Event("EstilLluita", "Punys") && Event("CategoriaArma", "Obrer"));
        // The stance keeps the weapon's style.
        e.Tecla(KeyCode.R);
        Assert.Equal(2, e.Anim.GetInteger("EstilLluita"));

        // Weapon force (20 + skills) x weight 5 x quality 0.8, times the step's travel (1) / 100; no armour.
        e.Boto("Fire1");
        int s = Cops.Destresa(e);
        float floodies = Cops.Floodies(enemic);
        (int força, int resistencia) = (Cops.Exp(e.Esser, TipusAtributsEsserViu.força), Cops.Exp(enemic, TipusAtributsEsserViu.resistencia));
        Transform os = Cops.Os(enemic, "Spine");
        Cops.Cop(e, e.Arma, os, Vector3.forward);
        // Worked example: if s = 30, the loss is (20 + 30) × 5 × 0.8 × 1 / 100 = 2 floodies.
        Assert.Equal(floodies - (20 + s) * 4 / 100f, Cops.Floodies(enemic), 2);
        // The bone is pushed along the blow (BoneController), at a finite speed (its mass is not 0).
        Vector3 empenta = os.GetComponent<Rigidbody>().velocity;
        Assert.True(empenta.z > 0 && float.IsFinite(empenta.magnitude));
        // The enemy faces the player: a hit from the front.
        Assert.Equal(3, enemic.GetComponent<Animator>().GetInteger("hitDirection"));
        // A hit that lands adds one strength experience to the attacker and one resistance
        // experience to the target.
        Assert.Equal(força + 1, Cops.Exp(e.Esser, TipusAtributsEsserViu.força));
        Assert.Equal(resistencia + 1, Cops.Exp(enemic, TipusAtributsEsserViu.resistencia));
        // The camera is shaken, so its local position is off zero.
        Assert.NotEqual(Vector3.zero, e.Camera.transform.localPosition);

        // The wear (skills x 5 x 0.8) exceeds its 100 durability: it breaks and the fists come back.
        Host.RunFrames(1);
        Assert.True(e.Arma == null);
        Assert.False(puw.ArmaEquipadaActualment().EstaEquipada());
        Assert.Equal(EnumTipusEstilLluita.Punys, e.Medieler.EstilDeLluita().estilLluita);
        Assert.True(Event("EstilLluita", "ArmaPesada"));
        // With the fists back, every DetectarCollisions on the player has activarArma set.
        Assert.All(e.Jugador.GetComponentsInChildren<DetectarCollisions>(), d => Assert.True(d.activarArma));
    }

    [Fact]
    public void UnaSegonaArmaALAbastVaALaMaEsquerra()
    {
        Escena e = Escena.Construir();
        PickUpWeapons puw = e.Medieler.PickUpWeaponsController();
        EquiparArma primera = Object.Instantiate(e.Arma);
        primera.transform.position = e.Jugador.transform.position + new Vector3(-1, 0.5f, 0);
        // The copy enters reach before e.Arma, so Recull's E equips it first. The next E puts
        // e.Arma in the left hand as the secondary weapon.
        puw.SendMessage("OnTriggerEnter", primera.GetComponent<Collider>());
        Recull(e);
        Assert.Same(primera, puw.ArmaEquipadaActualment());
        e.Tecla(KeyCode.E);
        Assert.Same(e.Arma, puw.ArmaSecundariaEquipadaActualment());
        Assert.Same(e.Anim.GetBoneTransform(HumanBodyBones.LeftHand), e.Arma.transform.parent);
    }

    [Fact]
    public void EsDesgastaIColpejaUnCopPerEnemicISwing()
    {
        Escena e = Escena.Construir();
        EsserViuController primer = Cops.Enemic(e, 0, 2), segon = Cops.Enemic(e, -1, 2);
        Recull(e);
        AtMaterialItems at = e.Arma.GetComponent<AtMaterialItems>();
        // The durability is raised to 2000, so three hits wear the weapon without breaking it.
        at.durabilitatOriginal = at.durabilitat = 2000;
        // The wear per hit is skills × 5 × 0.8, which equals skills × 4.
        int desgast = Cops.Destresa(e) * 4;
        Cops.Cop(e, e.Arma, Cops.Os(primer, "Spine"), Vector3.forward);
        float floodies = Cops.Floodies(primer);
        // A second contact with the same enemy in the same swing wears the weapon but deals no
        // damage.
        Cops.Contacte(e.Arma, Cops.Os(primer, "Head"), Vector3.forward);
        Assert.Equal(2000 - desgast, at.durabilitat);
        Assert.Equal(floodies, Cops.Floodies(primer));
        // A different enemy in the same swing is both damaged and wears the weapon again.
        Cops.Contacte(e.Arma, Cops.Os(segon, "Spine"), Vector3.forward);
        Assert.Equal(2000 - 2 * desgast, at.durabilitat);
        // The player stands behind it: a hit from the back.
        Assert.Equal(2, segon.GetComponent<Animator>().GetInteger("hitDirection"));
        Cops.Cop(e, e.Arma, Cops.Os(primer, "Head"), Vector3.forward);
        Assert.Equal(2000 - 3 * desgast, at.durabilitat);
        // Three hits landed, so the charge level is 3.
        Assert.Equal(3, e.Medieler.GetUltimateAttack().currentChargingLevel);

        // Tinted from green (0, 5.4, 0) to red (5.4, 0, 0) by GrauDestruccio.
        Color tint = e.Arma.GetComponentInChildren<MeshRenderer>().sharedMaterial.GetColor("EmissionArmadura");
        Assert.Equal(5.4f * at.GrauDestruccio, tint.r, 3);
        Assert.Equal(5.4f * (1 - at.GrauDestruccio), tint.g, 3);
    }

    [Theory]
    [InlineData(false, 7)]
    [InlineData(true, 4)]
    public void AmbArmaElComboSAturaAlMaximDeLaCategoria(bool arma, int combo)
    {
        Escena e = Escena.Construir();
        if (arma)
        {
            Recull(e);
        }
        // The stance is taken before the combo. Each of the seven Fire1 presses is followed by
        // CheckComboChain(1). Fists reach 7, and the weapon's category stops the combo at 4.
        // encadenaVisual shows only with fists.
        e.Tecla(KeyCode.R);
        for (int i = 0; i < 7; i++)
        {
            e.Boto("Fire1");
            e.Jugador.SendMessage("CheckComboChain", 1);
        }
        Assert.Equal(combo, e.Anim.GetInteger("ComboLluita"));
        Assert.Equal(!arma, e.Medieler.encadenaVisual.activeSelf);
    }

    [Fact]
    public void EsLlançaIColpejaUnCop()
    {
        Escena e = Escena.Construir();
        EsserViuController enemic = Cops.Enemic(e, 0, 4);
        Recull(e);
        e.Arma.GetComponent<AtMaterialItems>().durabilitat = 2000;
        // Holding Fire3 while pressing G starts the throw. The animator flag is set and the style
        // returns to fists before the release.
        Host.SetButton("Fire3", true);
        e.Tecla(KeyCode.G);
        Assert.True(e.Anim.GetBool("LlençarObjecte"));
        Assert.Equal(EnumTipusEstilLluita.Punys, e.Medieler.EstilDeLluita().estilLluita);
        // The animation's release frame: toward 2 ahead and 1 up, at (strength - weight 5) x 1.5 / mass 5.
        float força = e.Esser.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal;
        Transform cos = e.Jugador.transform;
        Vector3 mira = cos.position + cos.forward * 2 + Vector3.up;
        Vector3 des = e.Arma.transform.position;
        e.Jugador.SendMessage("LlençarObjecte");
        Assert.Null(e.Arma.transform.parent);
        Assert.True(e.Arma.Llençant && !e.Arma.EstaEquipada());
        // Worked example: at strength 40, (40 - 5) × 1.5 = 52.5, which lies inside the clamp [30,
        // 100]. Dividing by the mass gives 10.5, so the velocity is 10.5 × (mira - des).
        Comu.Igual((mira - des) * Mathf.Clamp((força - 5) * 1.5f, 30, 100) / 5, e.Arma.GetComponent<Rigidbody>().velocity);
        Assert.Equal("llençar", Cops.So(cos));
        Host.SetButton("Fire3", false);

        float floodies = Cops.Floodies(enemic);
        // The first contact during the throw damages the enemy; a frame runs before its floodies
        // are read.
        Cops.Contacte(e.Arma, Cops.Os(enemic, "Spine"), Vector3.forward);
        Host.RunFrames(1);
        float primer = Cops.Floodies(enemic);
        Assert.True(primer < floodies);
        // A second contact in the same throw leaves the floodies unchanged.
        Cops.Contacte(e.Arma, Cops.Os(enemic, "Head"), Vector3.forward);
        Assert.Equal(primer, Cops.Floodies(enemic));
        // Landing on the ground ends the throw and plays the fall sound.
        e.Arma.SendMessage("OnCollisionEnter", new Collision(e.Terra.GetComponent<Collider>(), e.Arma.transform.position));
        Assert.False(e.Arma.Llençant);
        Assert.Equal("caiguda", Cops.So(e.Arma));
    }

    [Fact]
    public void ElsPunysTrenquenElBarrilIDeixaFloodies()
    {
        Escena e = Escena.Construir();
        DestruibleController barril = e.Destruible;
        Transform puny = e.Anim.GetBoneTransform(HumanBodyBones.RightHand);
        GameObject trencat = barril.GetComponent<SmashElement>().shatteredObject;
        Vector3 lloc = barril.transform.position;
        Host.RunFrames(1);
        // Each hit: (int)(skills / 30) less the barrel's resistance 1, from 12.
        int dany = Cops.Destresa(e) / 30 - 1;
        for (int durabilitat = 12; durabilitat > 0; durabilitat -= dany)
        {
            Assert.Equal(durabilitat, barril.CaracteristiquesObjecte().durabilitat);
            Assert.False(barril.alreadyDestruit);
            // A zero d means the fist sits on the barrel with no travel.
            Cops.Cop(e, puny, barril.transform, Vector3.zero);
            // Every hit plays colpejar except the one that uses up the remaining durability, which
            // plays trencar.
            Assert.Equal(durabilitat > dany ? "colpejar" : "trencar", Cops.So(barril));
            Host.RunFrames(1);
        }
        Assert.Equal(0, barril.CaracteristiquesObjecte().durabilitat);
        // The barrel is destroyed and its shattered copy is active.
        Assert.True(barril == null);
        Assert.True(trencat.activeSelf);
        // One blister each time 5 more are lost: at 6 and at 12.
        int cristalls = Physics.OverlapSphere(lloc + Vector3.up * 3, 3).Count(c => c.name == "CristallFloodies(Clone)");
        Assert.Equal(2, cristalls);
    }

    /// <summary>The axe on the floor, with no owner, set as a trap on the bones' layer.</summary>
    [Fact]
    public void UnaTrampaSenseAmoEmpenyITallaUnBanditViu()
    {
        Escena e = Escena.Construir();
        EsserViuController enemic = Cops.Enemic(e, 0, 2);
        Host.RunFrames(1);
        ImpacteArma trampa = e.Arma.GetComponent<ImpacteArma>();
        (trampa.esTrampa, trampa.trampaLayer) = (true, enemic.monstresCapa);
        Rigidbody espina = Cops.Os(enemic, "Spine").GetComponent<Rigidbody>();
        trampa.TargetHitted(espina, Vector3.forward, Vector3.zero, 10, false);
        // A hit on the spine sets isHitted and pushes the bone along +z.
        Assert.True(enemic.GetComponent<Animator>().GetBool("isHitted"));
        Assert.True(espina.velocity.z > 0);
        // A trap cuts a limb of a target that still has floodies.
        DesmembrarPart cap = enemic.GetComponentInChildren<DesmembrarPart>();
        trampa.TargetHitted(cap.GetComponent<Rigidbody>(), Vector3.forward, Vector3.zero, 10, false);
        Assert.True(cap.membreDesmembrat.activeSelf);
        // The barrel is not on its layer: untouched.
        trampa.TargetHitted(e.Destruible.GetComponent<Rigidbody>(), Vector3.forward, Vector3.zero, 10, false);
        Assert.Equal(12, e.Destruible.CaracteristiquesObjecte().durabilitat);
    }

    /// <summary>
    /// Lliure is a free target; Defensa has its guard raised; TrencaDefensa has the guard raised
    /// with a break armed; Dash is mid-dash; SenseSwing is a contact with no swing opened.
    /// </summary>
    public enum Cas { Lliure, Defensa, TrencaDefensa, Dash, SenseSwing }

    /// <summary>The left fist on an enemy: damage, strength and charge only on a free target during a swing.</summary>
    [Theory]
    [InlineData(Cas.Lliure)]
    [InlineData(Cas.Defensa)]
    [InlineData(Cas.TrencaDefensa)]
    [InlineData(Cas.Dash)]
    [InlineData(Cas.SenseSwing)]
    public void ElPunyColpejaNomesUnEnemicLliure(Cas cas)
    {
        Escena e = Escena.Construir();
        EsserViuController enemic = Cops.Enemic(e, 0, 2);
        Host.RunFrames(1);
        if (cas == Cas.Defensa || cas == Cas.TrencaDefensa)
        {
            enemic.SendMessage("ActivarDefensa");
        }
        if (cas == Cas.TrencaDefensa)
        {
            // Fire1 under a raised guard arms the guard break.
            Host.SetButton("Fire2", true);
            e.Boto("Fire1");
        }
        if (cas == Cas.Dash)
        {
            enemic.SendMessage("StartDash");
        }
        int s = Cops.Destresa(e);
        (int força, int resistencia) = (Cops.Exp(e.Esser, TipusAtributsEsserViu.força), Cops.Exp(enemic, TipusAtributsEsserViu.resistencia));
        float floodies = Cops.Floodies(enemic);
        Transform os = Cops.Os(enemic, "Spine");
        Transform puny = e.Anim.GetBoneTransform(HumanBodyBones.LeftHand);
        if (cas == Cas.SenseSwing)
        {
            // The fist touches the bone without ActivarAtacantArma, so no swing is open.
            Cops.Contacte(puny, os, Vector3.forward);
        }
        else
        {
            Cops.Cop(e, puny, os, Vector3.forward);
        }
        bool lliure = cas == Cas.Lliure;
        // Only a hit on a free target shakes the camera.
        Assert.Equal(lliure, e.Camera.transform.localPosition != Vector3.zero);
        Host.RunFrames(1);
        // A fist removes skills / 100 with no weight or quality factor; only the free case loses
        // floodies.
        Assert.Equal(lliure ? floodies - s / 100f : floodies, Cops.Floodies(enemic), 2);
        Assert.Equal(lliure ? 1 : 0, e.Medieler.GetUltimateAttack().currentChargingLevel);
        Assert.Equal(lliure ? força + 1 : força, Cops.Exp(e.Esser, TipusAtributsEsserViu.força));
        // A blocked hit trains the enemy's resistance only when the guard is not being broken.
        Assert.Equal(cas == Cas.Defensa ? resistencia + 1 : resistencia, Cops.Exp(enemic, TipusAtributsEsserViu.resistencia));
        ParticleSystem efecte = enemic.trencarDefensaImpacte;
        // The guard-break particles play only in TrencaDefensa and are placed at the struck bone.
        Assert.Equal(cas == Cas.TrencaDefensa, efecte.isPlaying);
        if (cas == Cas.TrencaDefensa)
        {
            Comu.Igual(os.position, efecte.transform.position);
        }
    }
}
