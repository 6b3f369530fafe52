using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using UnityEngine.VFX;

/// <summary>
/// The example scene, built in code with the game's classes as Unity would load it: the ground, the player medieler
/// with its camera and UI, an enemy prefab with its zone and spawner, a weapon on the floor, a breakable barrel, a
/// shop and the build system. Art is placeholders: blank materials, empty meshes, silent clips. Each object is built
/// inactive, given its fields, then activated.
/// </summary>
public class Escena
{
    /// <summary>Layers: ground, build obstacles, breakable objects, creature skeletons (bones and fists).</summary>
    public const int CapaTerra = 8, CapaObstacle = 9, CapaObjectes = 10, CapaEsquelet = 12;

    public GameObject Terra, Jugador, Obstacle;
    public MedielerController Medieler;
    public EsserViuController Esser;
    public Animator Anim;
    public CharacterController Controlador;
    public Camera Camera;
    public TextMeshProUGUI Stamina;
    public MedielerEnemicController EnemicPrefab;
    public EnemyWaves ZonaEnemics;
    public SpawnEnemies Spawn;
    public EquiparArma Arma;
    public DestruibleController Destruible;
    public ShopController Botiga;
    public SistemaConstruccio Construccio;
    public PartArmadura Casc;
    public Vestimenta Tunica;

    // Prefab assets shared by the scene's objects.
    private ParticleSystem sangCop;
    private VisualEffect sangEsquitx;
    private GameObject cristall;

    /// <summary>Clears the engine and builds the scene; its Awakes have run, no frame yet.</summary>
    public static Escena Construir()
    {
        Host.Reset();
        var e = new Escena();
        e.sangCop = Prefab(Nou("SangCop", null)).AddComponent<ParticleSystem>();
        e.sangEsquitx = Prefab(Nou("SangEsquitx", null)).AddComponent<VisualEffect>();
        e.cristall = Nou("CristallFloodies", null);
        e.cristall.AddComponent<SphereCollider>();
        e.cristall.AddComponent<Rigidbody>();
        e.cristall.AddComponent<Sorra>();
        Prefab(e.cristall);
        GameObject marcador = Nou("MarcadorObjectiu", null);
        GameObject fletxa = Nou("Fletxa", marcador.transform);
        fletxa.AddComponent<TrailRenderer>();
        var segueix = fletxa.AddComponent<FollowTargetEnemic>();
        segueix.Agressius = Mat("Agressiu");
        segueix.Passiu = Mat("Passiu");
        segueix.Fugitiu = Mat("Fugitiu");
        Prefab(marcador);
        var articles = new GameObject[5];
        for (int i = 0; i < articles.Length; i++)
        {
            articles[i] = Prefab(e.NovaArma("Article" + i, (TipusCategoriaObjecte)i, Vector3.zero));
            articles[i].GetComponent<CategoriaObjecte>().FloodiesCost = 500 * (i + 1);
        }

        e.Terra = Nou("Terra", null, 0, -0.5f, 0, CapaTerra);
        e.Terra.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        Model(e.Terra, Mat("Terra"));
        e.Obstacle = Nou("Roca", null, 8, 1, -4, CapaObstacle);
        e.Obstacle.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        Model(e.Obstacle, Mat("Roca"));

        // The player: its body, the input, the UI and the camera it reads.
        GameObject jug = e.Jugador = e.Criatura("Medieler", new Vector3(0, 0.08f, 0), true, out Transform cap);
        jug.tag = "Player";
        e.Esser = jug.GetComponent<EsserViuController>();
        e.Anim = jug.GetComponent<Animator>();
        e.Controlador = jug.GetComponent<CharacterController>();
        jug.AddComponent<SoFloodiesView>().FloodiesView = So("floodiesView");
        jug.AddComponent<CountDown>();
        // The floodies view's particles, and its sand time on the sand clock's tick mesh.
        Nou("ParticulesFloodies", jug.transform).AddComponent<ParticleSystem>().gameObject.AddComponent<ActivatePartSystWhenFloodiesView>();
        var tempsSorra = Nou("FloodSandTime", jug.transform).AddComponent<FloodSandTime>();
        tempsSorra.desgastFloodiesCombat = 2000;
        tempsSorra.tic = Nou("Tics", tempsSorra.transform).AddComponent<Tics>();
        tempsSorra.tic.gameObject.AddComponent<SkinnedMeshRenderer>().sharedMaterial = Mat("SorraTemps", "Shader Graphs/FloodiesSand");
        MedielerController med = e.Medieler = jug.AddComponent<MedielerController>();
        jug.AddComponent<RecollirObjectesController>();
        med.gameOptions = jug.AddComponent<GameOptions>();
        jug.AddComponent<ShopClient>();
        jug.AddComponent<LookAtMouse>().speed = 10;
        med.Ground = 1 << CapaTerra;
        med.massa = 1;
        GameObject focus = Trigger("TargetEnemies", jug.transform, 10);
        var objectius = focus.AddComponent<TargetEnemies>();
        objectius.targetInstance = marcador;
        objectius.fov = focus.AddComponent<FieldOfView>();
        objectius.fov.viewAngle = 120;
        objectius.fov.obstacleMask = 1 << CapaObstacle;

        GameObject rig = Nou("CameraRig", null, 0, 2, -6);
        GameObject camGo = Nou("Camera", rig.transform);
        camGo.tag = "MainCamera";
        e.Camera = med.cameraMediepolys = camGo.AddComponent<Camera>();
        med.CShake = camGo.AddComponent<CameraShake>();
        med.CShake.medCon = med;
        med.camController = camGo.AddComponent<CameraController>();
        var volum = camGo.AddComponent<Volume>();
        volum.profile = ScriptableObject.CreateInstance<VolumeProfile>();
        volum.profile.Add<Vignette>();
        volum.profile.Add<ChromaticAberration>();
        volum.profile.Add<DepthOfField>();
        med.camEffect = camGo.AddComponent<CamEffectsFloodiesView>();
        med.camEffect.medCon = med;
        med.camEffect.volume = volum;

        Transform ui = Nou("Canvas", null).transform;
        e.Stamina = med.numStamina = Nou("Stamina", ui).AddComponent<TextMeshProUGUI>();
        med.encadenaVisual = Nou("Encadena", ui);
        med.encadenaVisual.SetActive(false);
        med.amagaOriginal = Nou("Original", ui);
        AtributsController at = e.Esser.atributs;
        at.atrSkillsMedielerUI = Nou("Habilitats", ui);
        at.nArmadures = Nou("Armadures", ui);
        at.numArmadura = at.nArmadures.AddComponent<Text>();
        string[] noms =
        {
            "Cardio", "Constitucio", "Destresa", "Força", "Inteligencia", "Precisio", "Recuperacio", "Resistencia", "Sensibilitat"
        };
        var nums = new Text[noms.Length];
        var marques = new SkillsUIObjects[noms.Length];
        for (int i = 0; i < noms.Length; i++)
        {
            nums[i] = Etiqueta(noms[i], at.atrSkillsMedielerUI.transform);
            // Level-up markers float over the head; hidden until a level-up shows one.
            GameObject marca = Nou("Nivell" + noms[i], null);
            Nou("LevelUp", marca.transform).AddComponent<ParticleSystem>();
            marques[i] = marca.AddComponent<SkillsUIObjects>();
            marques[i].followTarget = cap;
        }
        (at.numCardio, at.numConstitucio, at.numDestresa, at.numForça, at.numInteligencia) =
            (nums[0], nums[1], nums[2], nums[3], nums[4]);
        (at.numPrecisio, at.numRecuperaçao, at.numResistencia, at.numSensibilitat) = (nums[5], nums[6], nums[7], nums[8]);
        (at.cardioUI3d, at.constitucioUI3d, at.destresaUI3d, at.forçaUI3d, at.inteligenciaUI3d) =
            (marques[0], marques[1], marques[2], marques[3], marques[4]);
        (at.precisioUI3d, at.recuperacioUI3d, at.resistenciaUI3d, at.sensibilitatUI3d) =
            (marques[5], marques[6], marques[7], marques[8]);
        GameObject uiArm = Nou("UIArmadura", ui);
        UIArmadura uia = e.Esser.armaduraController.uiArmadura = uiArm.AddComponent<UIArmadura>();
        uia.AtributsArmadura = Nou("AtributsArmadura", uiArm.transform);
        Transform fitxa = uia.AtributsArmadura.transform;
        (uia.txtDany, uia.txtDurabilitat, uia.txtResistencia, uia.txtPes, uia.txtQualitat) =
            (Etiqueta("Dany", fitxa), Etiqueta("Durabilitat", fitxa), Etiqueta("Resistencia", fitxa),
            Etiqueta("Pes", fitxa), Etiqueta("Qualitat", fitxa));

        // Build mode: one buildable (its placed copy is a layer 9 obstacle) and its preview.
        GameObject casa = Nou("Casa", null, 0, 0, 0, CapaObstacle);
        casa.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        Model(casa, Mat("Fusta"));
        GameObject preview = Nou("CasaPreview", null, 0, 0, 0, 2);
        preview.AddComponent<BoxCollider>().isTrigger = true;
        Model(preview, Mat("Preview"));
        var po = preview.AddComponent<PreviewObject>();
        (po.correcte, po.incorrecte, po.colocant) = (Mat("Correcte"), Mat("Incorrecte"), Mat("Colocant"));
        GameObject cons = Nou("Construccio", null);
        e.Construccio = med.sistemaConstruccio = cons.AddComponent<SistemaConstruccio>();
        e.Construccio.construibles.Add(new BuildObject { name = "Casa", preview = Prefab(preview), prefab = Prefab(casa), gold = 100 });
        e.Construccio.offset = 1;
        e.Construccio.gridSize = 2;
        e.Construccio.cam = e.Camera;
        e.Construccio.layer = 1 << CapaTerra;

        // The enemy prefab, its zone and the spawner with its torch.
        GameObject bandit = e.Criatura("Bandit", Vector3.zero, false, out Transform capBandit);
        bandit.tag = "Bandit";
        bandit.GetComponent<RagdollController>().ActivarFloodies = true;
        MembreTallable(capBandit, TipusArmadura.Cap);
        // One armour prefab per tier, Pobre to Reial, for SpawnArmadures.
        var armadures = new GameObject[5];
        for (int i = 0; i < armadures.Length; i++)
        {
            armadures[i] = NovaArmadura("Armadura" + i, TipusArmadura.TroncSuperior, Vector3.zero);
            armadures[i].GetComponent<CategoriaObjecte>().classeObjecte = (TipusCategoriaObjecte)i;
            Prefab(armadures[i]);
        }
        bandit.AddComponent<SpawnArmadures>().armadures = armadures;
        e.EnemicPrefab = bandit.AddComponent<MedielerEnemicController>();
        e.EnemicPrefab.Ground = 1 << CapaTerra;
        e.EnemicPrefab.massa = 1;
        e.EnemicPrefab.esserEnemic = bandit.GetComponent<EsserViuController>();
        bandit.AddComponent<MedielerIA>().searchForEnemies = true;
        var armes = bandit.AddComponent<SpawnWeapons>();
        (armes.destral, armes.pic, armes.martell) = (articles[0], articles[1], articles[2]);
        var visio = Nou("Visio", bandit.transform, 0, 1.6f, 0).AddComponent<FieldOfView>();
        visio.viewRadius = 20;
        visio.viewAngle = 90;
        visio.targetMask = 1 << CapaEsquelet;
        visio.obstacleMask = 1 << CapaObstacle;
        Prefab(bandit);
        GameObject zona = Trigger("ZonaEnemics", null, 5);
        zona.transform.position = new Vector3(0, 0, 30);
        e.ZonaEnemics = zona.AddComponent<EnemyWaves>();
        GameObject spawner = Nou("Spawner", null, 0, 0, 36);
        spawner.AddComponent<RagdollObjectController>();
        e.ZonaEnemics.spawn = e.Spawn = spawner.AddComponent<SpawnEnemies>();
        (e.Spawn.enemic, e.Spawn.CShake, e.Spawn.cameraPrincipal) = (e.EnemicPrefab, med.CShake, e.Camera);
        e.Spawn.spawnPoint = Nou("SpawnPoint", spawner.transform, 0, 0, -2).transform;
        GameObject torxa = Nou("Torxa", spawner.transform, 0, 2, 0);
        torxa.AddComponent<Light>().intensity = 3;
        e.Spawn.llumFoc = torxa.AddComponent<TorchLight>();
        Nou("Flama", torxa.transform).AddComponent<ParticleSystem>();
        for (int i = 0; i < 2; i++)
        {
            GameObject peça = Nou("Fusta" + i, spawner.transform, i - 0.5f, 0.5f, 0);
            peça.AddComponent<BoxCollider>();
            peça.AddComponent<Rigidbody>();
        }

        // A weapon on the floor, a breakable barrel that shatters and drops floodies, and a shop.
        GameObject destral = e.NovaArma("Destral", TipusCategoriaObjecte.Obrer, new Vector3(-3, 0.5f, 3));
        e.Arma = destral.GetComponent<EquiparArma>();
        GameObject trencat = Nou("BarrilTrencat", null, -5, 0.5f, 5);
        Model(Nou("Tros0", trencat.transform), Mat("Barril"));
        Model(Nou("Tros1", trencat.transform), Mat("Barril"));
        GameObject barril = Nou("Barril", null, -5, 0.5f, 5, CapaObjectes);
        barril.AddComponent<BoxCollider>();
        barril.AddComponent<Rigidbody>().isKinematic = true;
        Model(barril, Mat("Barril"));
        barril.AddComponent<AudioSource>();
        var atb = barril.AddComponent<AtMaterialItems>();
        (atb.durabilitatOriginal, atb.resistencia, atb.qualitat) = (12, 1, 100);
        var sod = barril.AddComponent<SoDestruccio>();
        (sod.soDestruir, sod.soColpeja) = (So("trencar"), So("colpejar"));
        e.Destruible = barril.AddComponent<DestruibleController>();
        var smash = barril.AddComponent<SmashElement>();
        (smash.EsEmicolable, smash.shatteredObject) = (true, trencat);
        var drop = barril.AddComponent<DropVida>();
        (drop.vidaCounter, drop.blister, drop.source) = (5, e.cristall, barril.transform);
        GameObject botiga = Trigger("Botiga", null, 3);
        botiga.transform.position = new Vector3(-15, 0, 10);
        botiga.AddComponent<Magatzem>().article = articles;
        e.Botiga = botiga.AddComponent<ShopController>();
        e.Botiga.posicio = Nou("Aparador", botiga.transform, 0, 1, 0).transform;

        // A helmet and a tunic on the floor by the player, low enough to step over.
        e.Casc = NovaArmadura("Casc", TipusArmadura.Cap, new Vector3(-2, 0, -2)).GetComponent<PartArmadura>();
        e.Tunica = NovaVestimenta("Tunica", TipusArmadura.TroncSuperior, 3, new Vector3(-3, 0, -2)).GetComponent<Vestimenta>();
        e.Casc.gameObject.SetActive(true);
        e.Tunica.gameObject.SetActive(true);
        GameObject[] arrels = { e.Terra, e.Obstacle, ui.gameObject, rig, cons, jug, zona, spawner, destral, trencat, barril, botiga };
        foreach (GameObject go in arrels)
        {
            go.SetActive(true);
        }
        // Unity's animator moves the controller by the clips' root motion each frame, which keeps isGrounded
        // current; with no clips the host settles the medieler on the ground once.
        e.Controlador.Move(Vector3.zero);
        return e;
    }

    /// <summary>Holds a button for one frame, then releases it for one frame.</summary>
    public void Boto(string nom)
    {
        Host.SetButton(nom, true);
        Host.RunFrames(1);
        Host.SetButton(nom, false);
        Host.RunFrames(1);
    }

    /// <summary>Holds a key for one frame, then releases it for one frame.</summary>
    public void Tecla(KeyCode tecla)
    {
        Host.SetKey(tecla, true);
        Host.RunFrames(1);
        Host.SetKey(tecla, false);
        Host.RunFrames(1);
    }

    /// <summary>
    /// After a take-off: runs frames until the medieler rests on the ground, then sends the jump clip's landing
    /// events (EstaSaltant(0), ResetSaltar) and runs the landing frame. Returns the frames it took.
    /// </summary>
    public int Aterrar(int maxim = 600)
    {
        int frames = 0;
        while (!Controlador.isGrounded && frames < maxim)
        {
            Host.RunFrames(1);
            frames++;
        }
        Jugador.SendMessage("EstaSaltant", 0);
        Jugador.SendMessage("ResetSaltar");
        Host.RunFrames(1);
        return frames + 1;
    }

    /// <summary>
    /// Not in the default scene, where tests place the camera by hand: the camera rig follows the player and looks at
    /// it, and the camera backs off behind the rig by distancia, in front of the first breakable wall on the way.
    /// </summary>
    public void SeguirJugador(float distancia)
    {
        GameObject rig = Camera.transform.parent.gameObject;
        rig.SetActive(false);
        rig.AddComponent<FollowTarget>().target = Jugador.transform;
        var col = Camera.gameObject.AddComponent<CameraCollisions>();
        (col.target, col.CamPos, col.maxDistance, col.destruibleParets) = (Jugador.transform, rig.transform, distancia, 1 << CapaObjectes);
        rig.SetActive(true);
    }

    /// <summary>
    /// A medieler's body and every component its scripts look up; the caller adds its controller.
    /// </summary>
    private GameObject Criatura(string nom, Vector3 pos, bool jugador, out Transform cap)
    {
        GameObject go = Nou(nom, null, pos.x, pos.y, pos.z);
        Transform t = go.transform;
        Nou("GroundChecker", t);
        go.AddComponent<Animator>();
        // The pivot sits a skin width above the capsule's bottom.
        go.AddComponent<CharacterController>().center = new Vector3(0, 0.92f, 0);
        var evc = go.AddComponent<EsserViuController>();
        evc.tMonstre = jugador ? TipusMonstre.myself : TipusMonstre.NonPlayer;
        evc.monstresCapa = 1 << CapaEsquelet;
        evc.objectesCapa = 1 << CapaObjectes;
        evc.atributs = go.AddComponent<AtributsController>();
        evc.armaduraController = go.AddComponent<ArmaduraController>();
        evc.dropArma = Nou("DropArma", t, 0, 0, 1).transform;
        (evc.trencarDefensaImpacte, evc.trencarDefensaFum) =
            (Nou("TrencarDefensa", t).AddComponent<ParticleSystem>(), Nou("FumDefensa", t).AddComponent<ParticleSystem>());
        go.AddComponent<EstilLluitaController>();
        go.AddComponent<AudioSource>();
        var sons = go.AddComponent<SonsMedielerController>();
        (sons.rebreCops, sons.rebreCopsForts, sons.armesPunys) =
            (new[] { So("cop") }, new[] { So("copFort") }, new[] { So("puny") });
        (sons.defensaEscut, sons.equiparArma, sons.llençarArma, sons.desmembrar) =
            (So("escut"), So("equipar"), So("llençar"), So("desmembrar"));
        (sons.petjadaDreta, sons.petjadaEsquerra, sons.levelUp, sons.buyArticle) =
            (So("petjadaDreta"), So("petjadaEsquerra"), So("levelUp"), So("comprar"));
        go.AddComponent<MagiaController>();
        go.AddComponent<FloodPowerEsenceController>();
        var dissolve = go.AddComponent<DissolveHitController>();
        dissolve.floodiesHitSkin = Nou("FloodiesHitSkin", t);
        dissolve.floodiesHitSkin.SetActive(false);
        go.AddComponent<VestimentaController>();
        var ragdoll = go.AddComponent<RagdollController>();
        ragdoll.floodyBirth = Nou("FloodyBirth", t, 0, 1, 0).transform;
        ragdoll.FloodiesEssense = cristall;

        GameObject rellotge = Nou("SandClock", t, 0, 2.3f, 0);
        Material sorra = Mat("Sorra", "Shader Graphs/FloodiesSand");
        sorra.SetFloat("Liquid", 100);
        rellotge.AddComponent<MeshRenderer>().sharedMaterial = sorra;
        rellotge.AddComponent<SandClock>();
        Nou("UltimateAttack", t).AddComponent<UltimateAttack>();
        Trigger("PickUpWeapons", t, 1.5f).AddComponent<PickUpWeapons>();
        Trigger("PickUpRobaArmadura", t, 1.5f).AddComponent<pickUpRobaArmadura>();
        Trigger("PickUpFloodEsence", t, 1.5f).AddComponent<PickUpFloodEsence>();
        Nou("Momentum", t).AddComponent<MomentumController>();

        // Bones named after HumanBodyBones below the Animator, with ragdoll bodies and cloth colliders.
        Transform maluc = Os("Hips", t, 0, 1, 0, TipusPartCos.TroncInferior);
        Transform espina = Os("Spine", maluc, 0, 0.4f, 0, TipusPartCos.TroncSuperior);
        Transform[] ossos =
        {
            maluc, espina, cap = Os("Head", espina, 0, 0.5f, 0, TipusPartCos.Cap),
            Puny(Os("RightHand", espina, 0.6f, 0, 0, TipusPartCos.Braç)),
            Puny(Os("LeftHand", espina, -0.6f, 0, 0, TipusPartCos.Braç)),
            Os("RightFoot", maluc, 0.2f, -0.9f, 0, TipusPartCos.Cama), Os("LeftFoot", maluc, -0.2f, -0.9f, 0, TipusPartCos.Cama)
        };
        var trepitjar = go.AddComponent<Trepitjar>();
        trepitjar.trepitjarDret = Nou("Pols", ossos[5]).AddComponent<ParticleSystem>();
        trepitjar.trepitjarEsq = Nou("Pols", ossos[6]).AddComponent<ParticleSystem>();
        // One skin mesh per armour zone, with that zone's blend shape and a dissolving material.
        Transform cos = Nou("Cos", t).transform;
        foreach (TipusArmadura zona in System.Enum.GetValues(typeof(TipusArmadura)))
        {
            GameObject pell = Nou(zona.ToString(), cos);
            var smr = pell.AddComponent<SkinnedMeshRenderer>();
            var malla = new Mesh { name = zona.ToString() };
            malla.AddBlendShapeFrame(zona.ToString(), 100, null, null, null);
            (smr.sharedMesh, smr.bones, smr.sharedMaterial) = (malla, ossos, Mat("PellDissolve"));
            pell.AddComponent<SkinnedMeshPartCos>().tArmadura = zona;
            pell.AddComponent<dissolvePart>();
        }
        return go;
    }

    private static Transform Os(string nom, Transform pare, float x, float y, float z, TipusPartCos part)
    {
        GameObject os = Nou(nom, pare, x, y, z, CapaEsquelet);
        os.AddComponent<Rigidbody>();
        var col = os.AddComponent<CapsuleCollider>();
        (col.radius, col.height) = (0.15f, 0.4f);
        os.AddComponent<BoneController>();
        os.AddComponent<TipusColisioRoba>().RobaPartCos = part;
        return os.transform;
    }

    /// <summary>A fist on a hand bone: it hits through the ImpacteArma and SoArma beside it.</summary>
    private Transform Puny(Transform ma)
    {
        ma.gameObject.AddComponent<AudioSource>();
        var so = ma.gameObject.AddComponent<SoArma>();
        (so.impacte, so.impacteArmadura, so.moviment) = (new[] { So("impactePuny") }, So("impacteArmadura"), So("cop d'aire"));
        var impacte = ma.gameObject.AddComponent<ImpacteArma>();
        (impacte.sangCop, impacte.sangParticules) = (sangCop, sangEsquitx);
        ma.gameObject.AddComponent<DetectarCollisions>();
        return ma;
    }

    /// <summary>A weapon: body, category, stats, style, sounds, hits, throw and floating on the floor.</summary>
    private GameObject NovaArma(string nom, TipusCategoriaObjecte categoria, Vector3 pos)
    {
        GameObject arma = Nou(nom, null, pos.x, pos.y, pos.z);
        arma.AddComponent<Rigidbody>();
        arma.AddComponent<BoxCollider>().size = new Vector3(0.2f, 1, 0.2f);
        GameObject model = Model(arma, Mat(nom)).gameObject;
        model.AddComponent<OutlineMaterial>().OutlineMat = Shader.Find("Outline");
        // The wear tint.
        var color = model.AddComponent<ChangeColorArmadura>();
        (color.armaduraMat, color.destroyedMat) = (Mat("Arma", "Shader Graphs/Armadura"), Mat("Trencada", "Shader Graphs/Destruida"));
        Nou("Trail", arma.transform).AddComponent<TrailRenderer>();
        var at = arma.AddComponent<AtMaterialItems>();
        (at.força, at.impacte, at.resistencia, at.durabilitatOriginal, at.pes, at.qualitat) = (20, 5, 10, 100, 5, 80);
        arma.AddComponent<CategoriaObjecte>().classeObjecte = categoria;
        arma.AddComponent<ObjecteSeleccionable>();
        arma.AddComponent<EstilLluitaController>().estilLluita = EnumTipusEstilLluita.ArmaPesada;
        arma.AddComponent<AudioSource>();
        var so = arma.AddComponent<SoArma>();
        (so.impacte, so.impacteLlançament, so.impacteArmadura, so.moviment) =
            (new[] { So("impacte") }, So("caiguda"), So("armadura"), So("moviment"));
        var impacte = arma.AddComponent<ImpacteArma>();
        (impacte.sangCop, impacte.sangParticules, impacte.desmembrar, impacte.nivellTall) = (sangCop, sangEsquitx, true, 1);
        impacte.engantxarPart = Nou("Punta", arma.transform, 0, 0.5f, 0).transform;
        arma.AddComponent<EquiparArma>();
        arma.AddComponent<ThrowWeapon>().maxAngularVelocity = 20;
        // A hit trains the wielder's strength and the target's resistance.
        var recurs = arma.AddComponent<RecursHitted>();
        (recurs.habilitatsPersonatge, recurs.habilitatsEnemic) = (Exp(TipusAtributsEsserViu.força), Exp(TipusAtributsEsserViu.resistencia));
        arma.AddComponent<WeaponOnFloor>();
        return arma;
    }

    /// <summary>
    /// A loose armour piece for a zone, inactive: a body with stats (final resistance 30 of 100 durability), category
    /// and outline, and a skinned mesh on its own bone, named after the body's bone for that zone, with a tint.
    /// </summary>
    public static GameObject NovaArmadura(string nom, TipusArmadura zona, Vector3 pos)
    {
        GameObject peça = Peça(nom, zona, pos, out GameObject malla);
        var at = peça.AddComponent<AtMaterialItems>();
        (at.força, at.resistencia, at.durabilitatOriginal, at.pes, at.qualitat) = (2, 40, 100, 8, 75);
        peça.AddComponent<PartArmadura>().tArmadura = zona;
        var color = malla.AddComponent<ChangeColorArmadura>();
        (color.armaduraMat, color.destroyedMat) = (Mat("Armadura", "Shader Graphs/Armadura"), Mat("Destruida", "Shader Graphs/Destruida"));
        malla.AddComponent<Equipar>();
        return peça;
    }

    /// <summary>
    /// A loose garment for a zone, inactive: like an armour piece with warmth (textil) and no blend shape; its root bone
    /// hangs from the body-part collider of that zone while worn.
    /// </summary>
    public static GameObject NovaVestimenta(string nom, TipusArmadura zona, int textil, Vector3 pos)
    {
        GameObject roba = Peça(nom, zona, pos, out GameObject malla);
        roba.AddComponent<AtMaterialItems>().textil = textil;
        roba.AddComponent<Vestimenta>().ubicacioGenerica = zona;
        malla.AddComponent<PartVestimenta>().ubicacionsPossibles = new[] { zona };
        malla.GetComponent<Equipar>().blendShapes = false;
        malla.transform.GetChild(0).gameObject.AddComponent<RootBoneCloth>().tPartCos = (TipusPartCos)zona;
        return roba;
    }

    private static GameObject Peça(string nom, TipusArmadura zona, Vector3 pos, out GameObject malla)
    {
        GameObject peça = Nou(nom, null, pos.x, pos.y, pos.z);
        peça.AddComponent<Rigidbody>();
        peça.AddComponent<CategoriaObjecte>().classeObjecte = TipusCategoriaObjecte.Militar;
        peça.AddComponent<ObjecteSeleccionable>().esSkin = true;
        malla = Nou("Malla", peça.transform);
        string[] ossos = { "Head", "RightHand", "Spine", "Hips", "RightFoot" };
        Transform os = Nou(ossos[(int)zona], malla.transform).transform;
        var col = malla.AddComponent<BoxCollider>();
        (col.center, col.size) = (new Vector3(0, 0.1f, 0), new Vector3(0.4f, 0.2f, 0.4f));
        var smr = malla.AddComponent<SkinnedMeshRenderer>();
        (smr.sharedMaterial, smr.bones) = (Mat(nom), new[] { os });
        malla.AddComponent<OutlineMaterial>().OutlineMat = Shader.Find("Outline");
        return peça;
    }

    /// <summary>
    /// A limb a cutting weapon of level 1 can sever: a DesmembrarPart on its bone and, hidden under it, the "DESMEMBRAT"
    /// piece that falls in its place: a ragdoll body with a skin mesh on a bone named as the limb's.
    /// </summary>
    private static void MembreTallable(Transform os, TipusArmadura zona)
    {
        var dp = os.gameObject.AddComponent<DesmembrarPart>();
        (dp.nivellTall, dp.armaduraCos) = (1, zona);
        GameObject peça = dp.membreDesmembrat = Nou(os.name + "DESMEMBRAT", os);
        peça.SetActive(false);
        peça.AddComponent<Rigidbody>().isKinematic = true;
        peça.AddComponent<CapsuleCollider>();
        peça.AddComponent<BoneController>();
        peça.AddComponent<RagdollController>();
        peça.AddComponent<MedielerControllerDesmembrat>();
        var smr = dp.PartTalladaSkinnedMesh = peça.AddComponent<SkinnedMeshRenderer>();
        (smr.sharedMesh, smr.bones, smr.sharedMaterial) = (new Mesh { name = os.name }, new[] { Nou(os.name, peça.transform).transform }, Mat("Pell"));
    }

    /// <summary>A new object: a root is made inactive, a child is placed under its parent.</summary>
    private static GameObject Nou(string nom, Transform pare, float x = 0, float y = 0, float z = 0, int capa = 0)
    {
        var go = new GameObject(nom) { layer = capa };
        if (pare == null)
        {
            go.SetActive(false);
        }
        else
        {
            go.transform.SetParent(pare);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static GameObject Trigger(string nom, Transform pare, float radi)
    {
        GameObject go = Nou(nom, pare);
        var col = go.AddComponent<SphereCollider>();
        (col.isTrigger, col.radius) = (true, radi);
        return go;
    }

    /// <summary>Marks an inactive root as a prefab asset and activates it.</summary>
    private static GameObject Prefab(GameObject go)
    {
        Host.MarkPrefab(go);
        go.SetActive(true);
        return go;
    }

    private static MeshRenderer Model(GameObject pare, Material material)
    {
        var r = Nou("Model", pare.transform).AddComponent<MeshRenderer>();
        r.sharedMaterial = material;
        return r;
    }

    private static Text Etiqueta(string nom, Transform pare) => Nou(nom, pare).AddComponent<Text>();

    private static Material Mat(string nom, string shader = "Universal Render Pipeline/Lit") =>
        new Material(Shader.Find(shader)) { name = nom };

    private static AdaptativeSkillParameter[] Exp(TipusAtributsEsserViu habilitat) =>
        new[] { new AdaptativeSkillParameter { tHabilitatAfectada = habilitat, experienciaHabilitat = 1 } };

    private static AudioClip So(string nom) => AudioClip.Create(nom, 4410, 1, 44100, false);
}
