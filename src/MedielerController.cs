using UnityEngine;
using UnityEngine.InputSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.VFX;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using TMPro;
using System;

/// <summary>
/// Virtual hooks (InicialitzarVariables, TeclesPolsades, AccionsMedieler, MoureJugador,
/// EstatTeclesMovimentEvent, ComprovarEstatMoviment, CheckComboChain, SetMovimentMedieler) let a
/// subclass replace the input-driven steps while keeping gravity, combat and stamina.
/// </summary>
public class MedielerController : MonoBehaviour
{
    protected PickUpWeapons puw;
    protected pickUpRobaArmadura pura;
    protected PickUpFloodEsence pufce;
    protected TargetEnemies tEnemics;
    protected Animator anim;

    protected RagdollController ragDoll;

    protected EsserViuController mySelf;

    protected MagiaController magiaController;

    protected Trepitjar trepitjar;

    /// <summary>
    /// Acts as gravity twice: in the jump impulse formula and as the per-second decrease of
    /// vertical speed while airborne.
    /// </summary>
    public float velocitatCaigudaOriginal = 9.8f;
    public float limitGravetat = -25.0f;
    /// <summary>
    /// Sets the takeoff speed sqrt(jumpHigh * 2 * g); with 10 and 9.8 that is sqrt(196) = 14 units
    /// per second upward.
    /// </summary>
    public float jumpHigh = 10.0f;

    /// <summary>
    /// Added to anim.speed on every frame of the hit-stop ramp; with the restored speed of 25 and a
    /// step of 0.5 the ramp lasts 50 frames, and it must be positive for the ramp to end.
    /// </summary>
    public float lentitudImpacte = 0.5f;

    /// <summary>
    /// Divides the camera-relative turn rate; a value of 2 halves how fast the body swings toward
    /// the input direction.
    /// </summary>
    public int floodiesViewTime = 1;

    /// <summary>
    /// Per-axis bound on horizontal air movement, applied symmetrically to x and z in Gravity.
    /// </summary>
    public float movimentPerAire = 5.0f;
    /// <summary>
    /// Stamina change for the current frame, rebuilt from scratch by CheckCansament before every
    /// use.
    /// </summary>
    private int modificadorAguante = 100;

    /// <summary>
    /// Scales the Slerp factor used both for camera-relative turning and for locking onto a target;
    /// dash, throw and idle defence restore it from originalTurnSpeed.
    /// </summary>
    public float turnSpeed = 0.5f;

    //Es la velocitat de somoov que es calcula per l'animació (el valor per dependènciaa)
    protected float velocitatCaiguda;

    //Gravetat que afecta al player.
    private float gravetat;

    //Distancia que té que durar el raig per saber si estem en contacte amb l'objecte que estem buscant
    public float groundDistance = 0.5f;

    protected Vector3 inputs = Vector3.zero;
    //Comprovació del salt recent indica si podem o no saltar
    private bool inTheAir;

    //indica si el jugador esta tocant terra
    public bool isGrounded = true;

    /// <summary>
    /// Selected inventory body slot in the range 1 to 5; navigation wraps at both ends and
    /// GetPosArmaduraInventari maps it to an armour position.
    /// </summary>
    private int lastInventari = 1;

    public bool AccioPlus;

    /// <summary>
    /// Sign carries the combat stance: negative means out of stance (inventory may open), positive
    /// means in stance; PosicioAtacCheck negates it to toggle.
    /// </summary>
    protected int posLluita = -1;
    
    protected bool chained = true;
    
    protected int frontDireccio = 1;

    protected Dictionary<string, int> orientacioJugador = new Dictionary<string, int>();

    protected String[] rotarNordJugador = new String[8];

    //atribut per saber quina es la velocitat original de l'animació.
    private float velocitatAnimacioOriginal;
    /// <summary>
    /// Handle of the running hit-stop coroutine, kept so a new impact or a hit can stop it before
    /// anim.speed is touched again.
    /// </summary>
    private Coroutine efecteImpacteCoroutina;

    public CameraShake CShake;

    public GameOptions gameOptions;
    
    /// <summary>
    /// Each movement tier adds this amount to the animator blend, so walk plus trot gives 6.66 and
    /// all three tiers give about 9.99.
    /// </summary>
    private float limitsMoviment = 3.33f;
    [SerializeField]
    public float velocitatMoviment = 1f;
    [SerializeField]
    public float smoothTimeMedieler = 0.1f;

    //Visió de floodies
    private bool visioFloodies = false;
    //Càmeres que són utilitzades pel joc
    public Camera cameraMediepolys;

    public bool FloodiesVewActive => visioFloodies;
    //La càmera que té el poder de controlar la cámera virtual
    private Camera cameraActiva;

    private Vector3 dirFromCameraInAir;

    public CamEffectsFloodiesView camEffect;

    public CameraController camController;

    //Llista de components que es criden quan certes animacions son activades i no tenen una collisió que a
    private DetectarCollisions[] NoArma;

    //Components secundaris
    private SonsMedielerController soMedieler;

    private UltimateAttack ultAttack;

    /// <summary>
    /// Set by ActivarDefensa; while true, PerformAttack takes the guard-break path and returns
    /// before any combo step changes.
    /// </summary>
    private bool trencarDefensa = false;

    /// <summary>
    /// isHitted blocks jumping in Gravity; canRecover lets the next jump or dash be spent as a
    /// recovery instead; recoverFromHit mirrors the animator flag.
    /// </summary>
    private bool isHitted = false;
    private bool canRecover = false;
    private bool recoverFromHit = false;

    /// <summary>
    /// True while no combo is running; the first attack clears it, and UltimCombo, dash and defence
    /// sets it back.
    /// </summary>
    protected bool firstComboAttack = true;

    private bool posturaCombatAnimacio = false;

    /// <summary>
    /// startCoRoutine keeps a single return-to-rest timer alive at a time; reposCoroutina is its
    /// handle for cancelling.
    /// </summary>
    private Coroutine reposCoroutina;
    private bool startCoRoutine = false;

    public GameObject deadMenu;

    private float tempsPosLluitaStop;
    /// <summary>
    /// Seconds of unscaled time spent in stance without attacking, defending or dashing before the
    /// character leaves the stance.
    /// </summary>
    private const float tempsReposStop = 3f;

    /// <summary>
    /// Strength modifier added for the ultimate attack and removed by key when the weapon swing
    /// ends, so the bonus covers one swing only.
    /// </summary>
    private modificadors ultimStrength;

    public bool esUnMembreTallat = false;

    public TextMeshProUGUI numStamina;
    public Text numContraAtac;
    public Text XpCounterAttack;

    protected int assignarMoviment = 1;

    /// <summary>
    /// aguanteMedieler is the stamina ceiling (base times the cardio skill value, e.g. 99 * 2 =
    /// 198); cansament marks exhaustion and switches the drain rules off until stamina climbs back.
    /// </summary>
    private int aguanteMedieler;
    private int aguanteMedielerBase;
    private bool cansament;

    public float airFriction;
    public float rotationFriction;
    public float massa;

    /// <summary>
    /// Jump request flag; set by Saltar and EstaSaltant, and read by Gravity to decide between the
    /// takeoff and landing branches.
    /// </summary>
    private bool saltant;

    public LayerMask Ground;

    //controlador del personatge
    protected CharacterController controller;

    /// <summary>
    /// Controller velocity captured at takeoff, added once to air movement on the next airborne
    /// frame and then zeroed.
    /// </summary>
    protected Vector3 velocitatJugador;

    /// <summary>
    /// x and z hold the latest input, y holds the vertical speed from Gravity; while airborne the
    /// whole vector goes to CharacterController.Move.
    /// </summary>
    protected Vector3 moureJugador;

    protected Vector3 moureJugadorAire;

    public bool killing;

    //Comprovació del terra
    protected Transform groundChecker;
    /// <summary>
    /// Grace period in seconds, refilled to 0.2 on each grounded frame, during which a jump request
    /// is still accepted after leaving the ground.
    /// </summary>
    private float groundTimer;

    //represemta si et premada la tecla de construir o no
    protected bool isBuilding;



    //Component que fa de gestió del sistema de la construcció
    public SistemaConstruccio sistemaConstruccio;
    
    
    //Codi sistema inventari

    private bool inventariPosicio = false;
    //const que indica el màxim de Robaarmadures que pots
    private const int MaxInventari = 5;

    /// <summary>
    /// Defence state sent to the "EstaDefensant" parameter: 0 none, 2 actively defending, 3 defence
    /// idle; any non-zero value makes the movement state Defensar.
    /// </summary>
    protected int defensar;
    //Booleans que controlen els eventos de rotació de inventari
    private bool axisPressedSelectBodyPart = false;
    private bool axisPressedSelectArmour = false;
    private bool axisPressedActitud = false;
    private float originalTurnSpeed;

    //components que participen a l'estil de lluita
    protected EstilLluitaController estilLluita;

    /// <summary>
    /// Holds the same EstilLluitaController instance as estilLluita and is reassigned to it when
    /// entering stance.
    /// </summary>
    protected EstilLluitaController comboMed;

    /// <summary>
    /// Open chain window: true lets the next attack advance comboAttack instead of being ignored.
    /// </summary>
    protected bool encadenarCombo;
    
    //Direccions de moviment cap a les quals s'esta movent el jugador.
    protected float moveHorizontal;
    protected float moveVertical;

    /// <summary>
    /// Raw 2D input as last received; the x and z of moureJugador are copied from it, but air
    /// movement adds to them.
    /// </summary>
    private Vector2 moureJugadorEvent;

    //El moviment de càmera
    private Vector3 CameraDirections;

    //representa l'estat dels moviments del metiepolys
    protected EnumEstatMoviment estatMoviment;
    /// <summary>
    /// Movement state from input alone; unlike estatMoviment it is not overridden by defence.
    /// </summary>
    protected EnumEstatMoviment movimentNatural;

    //el moviment en conte=ta a la animació del medieler
    protected float movimentMedieler;
    //limits de moviment caminar
    protected float caminarJugador;
    //limit de moviment trot
    protected float trotarJugador;
    //limit de moviment esprimt
    protected float esprintarJugador;
    protected float acotxarJugador;

    /// <summary>
    /// 1 while no movement input, 0 while moving; sent to the "StopMoviment" parameter.
    /// </summary>
    protected short stopMoviment;

    protected bool moventMedieler;

    protected bool sprintMedieler = false;

    //Es el nombre de combos que es va realitzant per fer un combo slide.
    protected int comboEnemic;
    //Es el nombre que indica si es realitza un combo slide
    protected int comboAttack;

    public GameObject encadenaVisual;

    public GameObject amagaOriginal;

    protected bool atacantArma;
    protected bool isDashing;

    protected bool crouch;

    public bool crouchToggle;

    protected bool isAttacking;

    public bool ActivarCops = false;
    
    protected int performUltimateAttack = 0;

    /// <summary>
    /// Any non-zero value makes MoureJugador play the "Girar" turn instead of the movement blend.
    /// </summary>
    public int nordJugador;


    public Material colorPell;
    public Material colorPantalons;

    /// <summary>
    /// Per-swing hit registries split by creature type; they are emptied when a swing starts so
    /// each target is counted once per swing.
    /// </summary>
    protected List<EsserViuController> medielersHitted;

    protected List<EsserViuController> animalsHitted;

    protected List<EsserViuController> monsterHitted;

    protected List<DestruibleController> objecteHitted;

    /// <summary>
    /// Order matters: components are fetched first, then the stamina ceiling is derived from the
    /// freshly initialised attributes.
    /// </summary>
    void Awake()
    {

        //Inicialitzem totes les variables
        InicialitzarVariables();

        assignarMoviment = -1;
        mySelf.tActitud = TipusActitud.Agressiu;
        mySelf.AtributController().InicialitzaAtributs();
        // Stamina is forced to 99 and read back as the base, so the ceiling becomes 99 times the
        // cardio value (cardio 3 gives 297).
        mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante = 99;
        aguanteMedielerBase = mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante;
        aguanteMedieler = aguanteMedielerBase * mySelf.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.cardio).ValorFinal;
        // Both weapon-use timestamps start equal, giving a zero-length first interval.
        MediepolysAnalytics.initArma = Time.fixedTime;
        MediepolysAnalytics.finalArma = Time.fixedTime;
    }

    /// <summary>
    /// Fetches and prepares every dependency; estilLluita must be fetched before its style is set,
    /// and NoArma before the camera shake is handed out.
    /// </summary>
    protected virtual void InicialitzarVariables()
    {
        
        medielersHitted = new List<EsserViuController>();

        animalsHitted = new List<EsserViuController>();

        monsterHitted = new List<EsserViuController>();

        objecteHitted = new List<DestruibleController>();

        //emsagatzema el component de MagiaController
        magiaController = GetComponent<MagiaController>();

        //emsagatzema el component de UltimateAttack
        ultAttack = GetComponentInChildren<UltimateAttack>();

        //emsagatzema el component de PickUpWeapon
        puw = GetComponentInChildren<PickUpWeapons>();

        //emsagatzema el component de pickUpRobaArmadura
        pura = GetComponentInChildren<pickUpRobaArmadura>();

        //emsagatzema el component de PickUpFloodEsence
        pufce = GetComponentInChildren<PickUpFloodEsence>();

        tEnemics = GetComponentInChildren<TargetEnemies>();

        //emsagatzema el component de defecte
        estilLluita = GetComponent<EstilLluitaController>();

        // Alias of the same component, not a second instance.
        comboMed = estilLluita;

        estilLluita.DefinirEstilLluita(EnumTipusEstilLluita.Punys);

        // Assignem l'component de "Medieler" i l'inicialitzem

        try
        {
            anim = GetComponent<Animator>();
            anim.speed = 25f;
            velocitatAnimacioOriginal = anim.speed;
        }
        catch
        {

        }

        //emsagatzema el component de DetectarCollision
        NoArma = this.GetComponentsInChildren<DetectarCollisions>();

        //Emagatzema el component de SonsMedieler
        soMedieler = GetComponent<SonsMedielerController>();

        //Emagatzema el component de EsserViu
        mySelf = GetComponent<EsserViuController>();

        // The camera starts as the inspector camera and is passed on to the camera controller when
        // one exists; the CameraActiva property can swap it later.
        cameraActiva = cameraMediepolys;

        // Assignem la càmera Shake del jugador
        if (CShake != null)
        {
            for (int i = 0; i < NoArma.Length; i++)
            {
                NoArma[i].CamShake = CShake;
            }
        }

        if(camController != null)
        {
            camController.SetCurrentCamera(cameraActiva);
        } 
        
        //emsagatzema el component de RagdollController
        ragDoll = GetComponent<RagdollController>();
        // The ragdoll is built, switched off, and given gravity, mass and drag from the inspector
        // fields, so it is ready before any death.
        ragDoll.InicialitzarRagdoll();
        ragDoll.DisableRagdoll();
        ragDoll.SetGravity(true);
        ragDoll.SetMass(massa);
        ragDoll.SetDrag(airFriction);
        ragDoll.SetAngularDrag(rotationFriction);

        // The ground checker is whichever transform is child 0, so the hierarchy order of the
        // children matters.
        groundChecker = transform.GetChild(0);

        controller = GetComponent<CharacterController>();

        trepitjar = GetComponent<Trepitjar>();

        // Trepitjar is optional; when present, both feet start in the stopped state.
        if (trepitjar != null)
        {
            trepitjar.TrepitjarDretaStop();
            trepitjar.TrepitjarEsquerraStop();
        }

        // Cached after inspector values load, so later actions can undo any temporary change to
        // turnSpeed.
        originalTurnSpeed = turnSpeed;

    }

    public Camera CameraActiva
    {
        get { return cameraActiva;}
        set { cameraActiva = value; }
    }

    public SonsMedielerController SonsMedieler()
    {
        return soMedieler;
    }

    /// <summary>
    /// Any positive argument plays the broken-ground variant of the step sound; zero or negative
    /// plays the normal one.
    /// </summary>
    public void SoMedielerTrepitjar(int i)
    {
        bool taTrencat = false;
        if (i > 0)
        {
            taTrencat = true;
        }
        soMedieler.TrepitjaTerraPlay(taTrencat);
    }

    public void SoMedielerRebreCopsFluix()
    {
        soMedieler.RebreCopsPlay(false);
    }

    public void SoMedielerRebreCopsForts()
    {
        soMedieler.RebreCopsPlay(true);
    }

    public void SoMedielerCopPunys()
    {
        soMedieler.ArmesPunysPlay();
    }

    public TargetEnemies EnemiesFocused()
    {
        return tEnemics;
    }

    public PickUpWeapons PickUpWeaponsController()
    {
        return puw;
    }

    public pickUpRobaArmadura PickUpRobaArmaduraController()
    {
        return pura;
    }

    public void DispararBoles()
    {
        mySelf.Magia().EfectuarAtacMagic();
    }

    public void kamehameha()
    {
        mySelf.Magia().EfectuarAtacMagic();
    }

    public void AtacArea()
    {
        mySelf.Magia().EfectuarAtacMagic();
    }

    /// <summary>
    /// Creature types other than Animal and Monstre are filed with the medielers; BuscaTargetHitted
    /// uses the same mapping, so the pair always agrees.
    /// </summary>
    public void AddTargetHitted(EsserViuController eViu)
    {
        switch (eViu.tEsserViu)
        {
            case TipusEsserViu.Medieler:
                medielersHitted.Add(eViu);
                break;
            case TipusEsserViu.Animal:
                animalsHitted.Add(eViu);
                break;
            case TipusEsserViu.Monstre:
                monsterHitted.Add(eViu);
                break;
            default:
                medielersHitted.Add(eViu);
                break;
        }
    }

    public void AddDestruibleHitted(DestruibleController dc)
    {
        objecteHitted.Add(dc);
    }

    /// <summary>
    /// Called at the start of each weapon swing through ActivarAtacantArma(1), which resets the
    /// once-per-swing hit tracking.
    /// </summary>
    public void FlushTargetHitted()
    {
        medielersHitted.Clear();

        animalsHitted.Clear();

        monsterHitted.Clear();

        objecteHitted.Clear();
    }

    /// <summary>
    /// Looks only in the list chosen by the creature's type, so the result is true only if
    /// AddTargetHitted saw the same object since the last flush.
    /// </summary>
    public bool BuscaTargetHitted(EsserViuController eViu)
    {
        bool found = false;

        switch (eViu.tEsserViu)
        {
            case TipusEsserViu.Medieler:
                if(medielersHitted.Contains(eViu))
                {
                    found = true;
                }
                break;
            case TipusEsserViu.Animal:
                if (animalsHitted.Contains(eViu))
                {
                    found = true;
                }
                break;
            case TipusEsserViu.Monstre:
                if (monsterHitted.Contains(eViu))
                {
                    found = true;
                }
                break;
            default:
                if (medielersHitted.Contains(eViu))
                {
                    found = true;
                }
                break;
        }

        return found;
    }

    public bool BuscaObjecteHitted(DestruibleController dc)
    {
        bool found = false;

        if (objecteHitted.Contains(dc))
        {
            found = true;
        }

        return found;
    }

    /// <summary>
    /// After throwing, the style field goes straight back to fists without calling
    /// DefinirEstilLluita.
    /// </summary>
    public void LlençarObjecte()
    {
        puw.LlençarObjecte();
        estilLluita.estilLluita = EnumTipusEstilLluita.Punys;
    }

    public void RecollirArma(bool rec)
    {
        anim.SetBool("PickUp", rec);
    }

    /// <summary>
    /// Tries all three pickups (weapon, armour, crystal) on every call; each one decides for itself
    /// whether something is in reach.
    /// </summary>
    public void AgafarObjecteTerra()
    {
        puw.Recollir();
        pura.RecollirRobaArmadura();
        pufce.RecollirCristall();
    }

    public EstilLluitaController EstilDeLluita()
    {
        return estilLluita;
    }

    public Material ColorPell
    {
        get { return colorPell; }
        set { colorPell = value; }
    }

    public bool GetActivantArma()
    {
        return atacantArma;
    }

    /// <summary>
    /// Turning the collider flags on also resets the fighting style to fists through
    /// DefinirEstilLluitaMedieler with no weapon.
    /// </summary>
    public void ActivarPunysArmes(bool activar)
    {
        for (int i = 0; i < NoArma.Length; i++)
        {
            NoArma[i].activarArma = activar;
        }

        if(activar)
        {
            DefinirEstilLluitaMedieler();
        }
    }

    /// <summary>
    /// Takes an int: 1 opens a swing (clears hit lists, enables the main and any secondary weapon
    /// with trails); any other value closes it, removes the ultimate strength bonus and clears the
    /// ultimate flag.
    /// </summary>
    public void ActivarAtacantArma(int activar)
    {
        if (activar == 1)
        {
            FlushTargetHitted();
            atacantArma = true;
            if (puw != null && puw.ArmaEquipadaActualment() != null)
            {
                puw.ArmaEquipadaActualment().ActivarArma(true);
                puw.ArmaEquipadaActualment().ActivarTrailArma(true);
                if (puw.ExisteixArmaSecundaria())
                {
                    puw.ArmaSecundariaEquipadaActualment().ActivarArma(true);
                    puw.ArmaSecundariaEquipadaActualment().ActivarTrailArma(true);
                }
            }
        }
        else
        {
            // Removes the modifier that CalcularForçaAtacDefinitiu added, under the same key, so a
            // charged bonus never outlives the swing.
            mySelf.atributs.SkillsMedieler().HabilitatsPersonatge.AtFisiquesPersonatge.Força.EliminarModificador(ultimStrength.key, ultimStrength);
            if (puw.ArmaEquipadaActualment())
            {
                puw.ArmaEquipadaActualment().ActivarArma(false);
                puw.ArmaEquipadaActualment().ActivarTrailArma(false);
                if (puw.ExisteixArmaSecundaria())
                {
                    puw.ArmaSecundariaEquipadaActualment().ActivarArma(false);
                    puw.ArmaSecundariaEquipadaActualment().ActivarTrailArma(false);
                }

            }
            ultAttack.ActivarAtacDefinitiu = false;
            atacantArma = false;
        }
        
    } 

    public Material ColorPantalons
    {
        get { return colorPantalons; }
        set { colorPantalons = value; }
    }

    public RagdollController RagdollPhysics()
    {
        return ragDoll;
    }
    

    //Calculem el límit de moviment segons l'estat de la variable "estatMoviment"
    protected virtual void ComprovarEstatMoviment()
    {
        switch (estatMoviment)
        {
            case EnumEstatMoviment.Acotxar:
                caminarJugador = limitsMoviment;
                trotarJugador = 0;
                esprintarJugador = 0;
                break;
            case EnumEstatMoviment.AcotxarRapid:
                caminarJugador = limitsMoviment;
                trotarJugador = limitsMoviment;
                esprintarJugador = 0;
                break;
            case EnumEstatMoviment.Caminar:
                caminarJugador = limitsMoviment;
                esprintarJugador = 0;
                acotxarJugador = 0;
                break;
            case EnumEstatMoviment.Trotar:
                caminarJugador = limitsMoviment;
                trotarJugador = limitsMoviment;
                esprintarJugador = 0;
                break;
            case EnumEstatMoviment.Correr:
                caminarJugador = limitsMoviment;
                trotarJugador = limitsMoviment;
                esprintarJugador = limitsMoviment;
                //jugador pot agafar velocitat
                break;
            case EnumEstatMoviment.Idle:
                caminarJugador = 0;
                trotarJugador = 0;
                esprintarJugador = 0;
                break;
            case EnumEstatMoviment.LluitarEnemic:
                // Entering enemy combat with no combo running opens a chain window at once.
                if (firstComboAttack)
                {
                    CheckComboChain(1);
                }
                break;
            case EnumEstatMoviment.Defensar:
                anim.SetInteger("EstaDefensant", defensar);
                break;
            case EnumEstatMoviment.LluitarMedieler:
                break;
            default:
                break;
        }
    }

    #region Trepitjar Events
    private void TrepitjaDretaStart()
    {
        trepitjar.TrepitjarDretaStart();
    }

    private void TrepitjaEsquerraStart()
    {
        trepitjar.TrepitjarEsquerraStart();
    }

    private void TrepitjaDretaStop()
    {
        trepitjar.TrepitjarDretaStop();
    }

    private void TrepitjaEsquerraStop()
    {
        trepitjar.TrepitjarEsquerraStop();
    }
    #endregion


    //Registrem el moviment del jugador
    public void MoureJugador(Vector2 moure)
    {
        moureJugadorEvent = moure;
        moveHorizontal = moureJugadorEvent.x;
        moveVertical = moureJugadorEvent.y;
        moureJugador.x = moveHorizontal;
        moureJugador.z = moveVertical;
        ComprovarMovimentJugador();
    }


    //Comprovem el moviment del jugador.
    /**
     * Si esta calculat que el jugador es mou, es calcula el seu estat de moviment i la animació ho entèn.
     */
    private void ComprovarMovimentJugador()
    {
        if (moureJugadorEvent.x == 0 && moureJugadorEvent.y == 0)
        {
            estatMoviment = EnumEstatMoviment.Idle;
            movimentNatural = EnumEstatMoviment.Idle;
        }
        else
        {
            if (!AccioPlus)
            {
                estatMoviment = EnumEstatMoviment.Trotar;
                movimentNatural = EnumEstatMoviment.Trotar;
            }
            else
            {
                estatMoviment = EnumEstatMoviment.Correr;
                movimentNatural = EnumEstatMoviment.Correr;
            }
        }
        if (defensar != 0)
        {
            estatMoviment = EnumEstatMoviment.Defensar;
        }
        ComprovarEstatMoviment();
    }

    //Aquesta funció només s'assigna a la classe descendent, la qual es la que permet que l'estat de moviment del medieler, es defineixi mitjançant el clasificador
    public virtual void SetMovimentMedieler(EnumEstatMoviment estat)
    {
        estatMoviment = estat;
    }

    /// <summary>
    /// The ragdoll stays kinematic unless ActivarCops is true.
    /// </summary>
    private void EvaluateKinematics()
    {
        ragDoll.SetKinematic(!ActivarCops);


    }

    private void FightLayer(float value)
    {
    }

    #region Funcions de la classe


    /*3. Control de Update:
     * els controls de la classe comprenen:
     *  - Transformacio de la direccio de la càmera a la direccio en la que es mou el jugador segons la càmera.
     *  - Procés gravitatori del jugador depenen si esta tocant terra o no.
     *  - Accions que calculen els pulsos de teclat.
     *  - Sortida del mode construccio.
     */
    void Update()
    {
        if (!gameOptions.EstaPausat() && !ragDoll.IsDead)
        {
            TeclesPolsades();
            Gravity();
            

            if (anim.GetBool("LlençarObjecte"))
            {
                if (tEnemics.targetFocused && comboAttack > 0 && !moventMedieler)
                {
                    LookAtTargetPosition();
                }
            }
            else
            {
                if (tEnemics.targetFocused && comboAttack > 0 && !moventMedieler)
                {
                    LookAtTargetPosition();
                }
                else if (EstaTocantTerra())
                {
                    TransformarRotacioSegonsCamera();
                }
            }
        }

        
    }

    /// <summary>
    /// Converts the input from camera space to world space and zeroes y so only the horizontal
    /// heading remains; nothing turns while the inventory is open or momentum is controlled.
    /// </summary>
    private void TransformarRotacioSegonsCamera()
    {
        if(cameraActiva.enabled)
        {
            //Transformem la direcció del medieler per la direcció de la c
            CameraDirections = cameraActiva.transform.TransformDirection(new Vector3(moureJugadorEvent.x, moureJugador.y, moureJugadorEvent.y));
            CameraDirections.y = 0;

            //Rotem el jugador segons la direcció en la que es mou
            if (!inventariPosicio && !mySelf.GetMomentum().IsControllingMomentum())
            {
                if (moureJugadorEvent != Vector2.zero)
                {
                    // Turning stops with zero input, so the last heading is kept; the factor is
                    // deltaTime * turnSpeed / floodiesViewTime.
                    controller.transform.rotation = Quaternion.Slerp(controller.transform.rotation, Quaternion.LookRotation(CameraDirections.normalized), Time.deltaTime * (turnSpeed/floodiesViewTime));
                }
            }
        }
    }

    /// <summary>
    /// Drops the equipped weapon only if one exists and reports itself as equipped.
    /// </summary>
    public void DesequiparArmaAlMorir()
    {
        if(puw.ArmaEquipadaActualment() && puw.ArmaEquipadaActualment().EstaEquipada())
        {
            puw.ArmaEquipadaActualment().ActivarArma(true);
            puw.TirarArmes();
        }
    }

    /// <summary>
    /// Uses unscaled time, so the lock-on turn keeps its pace when the time scale is slowed;
    /// keeping only y and w limits the rotation to the vertical axis.
    /// </summary>
    private void LookAtTargetPosition()
    {
        if (tEnemics.NumberOfTargets() > 0)
        {
            Quaternion lookTransform = Quaternion.LookRotation(tEnemics.CurrentTarget().transform.position - transform.position);
            Quaternion target = Quaternion.Slerp(transform.rotation, lookTransform, turnSpeed*Time.unscaledDeltaTime);
            this.transform.rotation = new Quaternion(0, target.y, 0, target.w);
        }
    }

    /// <summary>
    /// Runs only for the object tagged "Player". While not exhausted, it adds up costs from the
    /// animator state: e.g. idle with no combo gives +25, while defending (-50) during combo step 2
    /// (-35) gives -85. While exhausted the delta is 0, so only the recovery skill refills stamina.
    /// Applied once per Update.
    /// </summary>
    private void CheckCansament()
    {
        if (mySelf.tag == "Player")
        {
            if (!cansament)
            {
                int comb = anim.GetInteger("ComboLluita");
                float movNormal = anim.GetFloat("MovimentNormal");
                int defensa = anim.GetInteger("EstaDefensant");
                bool ll = anim.GetBool("LlençarObjecte");
                bool dsh = anim.GetBool("Dash");
                modificadorAguante = 0;


                if (defensa>0)
                {
                    modificadorAguante += -50;
                }

                if (ll == true)
                {
                    modificadorAguante += -60;
                }


                if (dsh == true)
                {
                    modificadorAguante += -100;
                }


                // Movement cost counts only outside a combo; the bands follow the blend value, so
                // sprinting at about 9.99 costs 50 and standing still regains 25.
                if (comboAttack == 0)
                {
                    if (movNormal < 1)
                    {
                        modificadorAguante += 25;
                    }
                    else if ((movNormal >= 1) && (movNormal < 3))
                    {
                        modificadorAguante += -15;
                    }
                    else if ((movNormal >= 3) && (movNormal < 5))
                    {
                        modificadorAguante += -35;
                    }
                    else if (movNormal >= 5)
                    {
                        modificadorAguante += -50;
                    }


                }

                // Reads the animator's combo step, not comboAttack; steps above 6 add no cost.
                switch (comb)
                {
                    case 0:
                        break;
                    case 1:
                        modificadorAguante += -30; 
                        break;
                    case 2:
                        modificadorAguante += -35; 
                        break;
                    case 3:
                        modificadorAguante += -45; 
                        break;
                    case 4:
                        modificadorAguante += -55; 
                        break;
                    case 5:
                        modificadorAguante += -60; 
                        break;
                    case 6:
                        modificadorAguante += -75; 
                        break;
                    default: 
                        break;
                }
                CheckAguanteJugador();
            }
            else
            {
                modificadorAguante = 0;
                CheckAguanteJugador();
            }
        }
    }

    public EnumEstatMoviment EstatMoviment()
    {
        return estatMoviment;
    }

    /// <summary>
    /// Changing the sprint modifier recomputes the movement state at once, so holding the button
    /// switches Trotar to Correr without new stick input.
    /// </summary>
    public void EstaAccioPlus(bool plus)
    {
        AccioPlus = plus;
        ComprovarMovimentJugador();
    }

    /// <summary>
    /// While hit and recoverable, the action is spent on recovery: the freeze is cancelled,
    /// "RecoverFromHit" is set and the combo reset; true tells the caller to abort its own action.
    /// </summary>
    private bool CheckIsHitted()
    {
        if (isHitted)
        {
            if (canRecover)
            {
                CancelaEfecteImpacteIVisuals();
                recoverFromHit = true;
                anim.SetBool("RecoverFromHit", recoverFromHit);
                UltimCombo();
                return true;
            }
        }
        return false;
    }

    //Verificacio de la variable Saltar i crida a la animacio.
    /***
     * Efecte de caiguda depen de la velocitat del personatge.
     * L'efecte de salt es calcula amb la formula d'un fisic coneguda que es: Math.Sqrt(alçadaSalt * 2 * gravetat)
     */
    public void Saltar()
    {
        if (CheckIsHitted())
        {
            return;
        }

        saltant = true;
        anim.SetBool("Saltar", true);
    }


    /// <summary>
    /// Any non-zero value marks the character as jumping; 0 clears it.
    /// </summary>
    private void EstaSaltant(int salt)
    {
        saltant = Convert.ToBoolean(salt);
    }

    //Funcio afegida a CheckJumping
    /**
     * Comprova amb el xoc d'un raig la distancia entre el control i el terra.
     */
    private bool EstaTocantTerra()
    {
        // Assumim que no estarem tocant terra pel principi de la funció
        isGrounded = false;

        RaycastHit hit;


        //Dibuixem el raig per comprovar si el personatge toca algun objecte i la capa de LayerMask
        if (Physics.Raycast(controller.transform.position, Vector3.down, out hit, groundDistance, Ground))
        {
            isGrounded = true;
        }
        return isGrounded;
    }

    /*
     * Funcio que calcula el moviment de l'eix vertical del controlador per dotar-lo de moviment gravitatori.
     * calcula la velocitat de caiguda actual a base de calcular la gravetat * el temps entre frames per això és necessari delta time.
     */
    private void Gravity()
    {

        if (!ragDoll.IsDead)
        {
            if (controller.isGrounded)
            {
                // Refilling to 0.2 while the controller is grounded and counting down otherwise
                // gives a short window in which a late jump still succeeds.
                groundTimer = 0.2f;
            }

            if (groundTimer > 0)
            {
                groundTimer -= Time.deltaTime;
            }

            // Takeoff: with jumpHigh 10 and g 9.8, vertical speed rises by 14; the timer is zeroed
            // so the impulse is added only once per jump.
            if (saltant && !inTheAir && !isHitted)
            {
                if (groundTimer > 0)
                {
                    groundTimer = 0.0f;
                    //Constant tipica de la fórmula de velocitat i de spaccio que és la Gravetat.
                    velocitatCaiguda += Mathf.Sqrt(jumpHigh * 2f * velocitatCaigudaOriginal);
                    velocitatJugador = controller.velocity;
                    inTheAir = true;
                }

            }
            //si isgrounnded, deixa de saltar.
            else if (EstaTocantTerra() && !saltant)
            {
                velocitatCaiguda = 0.0f;
                inTheAir = false;
                saltant = false;
            } 
            //Si el personatge es a l'aire i es controla el salt.
            else if (inTheAir)
            {
                // With a 14 takeoff speed and g 9.8, the peak comes after about 1.43 seconds; an
                // airborne dash is stopped.
                velocitatCaiguda -= velocitatCaigudaOriginal * Time.deltaTime; // La velocitat de caiguda cada frame es una constant que fa que el personatge baixi amb velocitat constant
                if (isDashing)
                {
                    StopDash();
                }
            }
            //si el personatge no esta a terra, el personatge no s'activa l'animació de salt
            else if (!EstaTocantTerra())
            {
                //Si esta llençant un combo es cancelant i passa a primer estat de combo
                if (!firstComboAttack)
                {
                    UltimCombo();
                }

                inTheAir = true;

                anim.SetBool("Saltar", true);
            }

            //Assginem el valor del booleà que controla si s'esta caient o no.
            anim.SetBool("isGrounded", !inTheAir);
            // The last value computed while alive is kept in gravetat, so y still uses it when the
            // dead check skips the update.
            gravetat = velocitatCaiguda;
        }

        moureJugador.y = gravetat;

        // Air control: each frame adds the normalized camera-relative direction, plus the takeoff
        // velocity once, to the stored x and z, then clamps each axis. E.g. x = 1 from input, +1
        // direction, +3 takeoff gives 5, held at movimentPerAire 5.
        if (inTheAir)
        {
            // If the ray already finds ground while still marked airborne, horizontal drift is
            // cancelled so only the vertical step is applied.
            if(EstaTocantTerra())
            {
                moureJugador.x = 0;
                moureJugador.z = 0;
            }
            else
            {
                dirFromCameraInAir = cameraActiva.transform.TransformDirection(moureJugadorEvent.x, moureJugador.y, moureJugadorEvent.y);

                moureJugador.x += dirFromCameraInAir.normalized.x+velocitatJugador.x;
                moureJugador.z += dirFromCameraInAir.normalized.z+velocitatJugador.z;

                moureJugadorAire.x = moureJugador.x;
                moureJugadorAire.z = moureJugador.z;

                velocitatJugador = Vector3.zero;

                if (moureJugador.x > movimentPerAire)
                {
                    moureJugador.x = movimentPerAire;
                }
                if (moureJugador.x < -movimentPerAire)
                {
                    moureJugador.x = -movimentPerAire;
                }
                if (moureJugador.z > movimentPerAire)
                {
                    moureJugador.z = movimentPerAire;
                }
                if (moureJugador.z < -movimentPerAire)
                {
                    moureJugador.z = -movimentPerAire;
                }
            }
            // Scaled by deltaTime because x, y and z are speeds, not distances.
            controller.Move(moureJugador * Time.deltaTime);
        }
    }

    private void isJumping()
    {
        inTheAir = true;
        anim.SetBool("inTheAir", inTheAir);
    }

    //Comprova si es realitza alguna acció polsada pel jugador a través del Timing de la variable de moviment horizontal i vertical
    protected virtual void TeclesPolsades()
    {

        if (!ragDoll.IsDead)
        {
            if (isBuilding)
            {
                sistemaConstruccio.EstaConstruint(isBuilding);
            }
            else
            {
                sistemaConstruccio.EstaConstruint(isBuilding);
                AccionsMedieler();
                ObrirInventariVell();
                
                
            }

            EnterBuildMode();

        }

        Sortir();
    }

    private void PararMagia()
    {
        magiaController.StopMagia();
    }

    private void StopDesenfunda()
    {
        SetDesenfunda(false);
        UltimCombo();
    }

    private void SetDesenfunda(bool desenf = false)
    {
        anim.SetBool("Desenfunda", desenf);
    }

    private void ActivarMagies()
    {
        magiaController.ActivarMagiesMans(true);
        SetDesenfunda(false);
    }

    private void DesactivarMagies()
    {
        magiaController.ActivarMagiesMans(false);
    }

    #region Accions

    /// <summary>
    /// Atorga experiència a l'habilitat de recuperació
    /// </summary>
    public void RecuperarAle()
    {
        //Habilitat a afectar amb la puntuació.
        AdaptativeSkillParameter adaptatiu;
        adaptatiu = new AdaptativeSkillParameter();

        adaptatiu.tGrupHabilitat = TipusGrupSkill.Fisica;
        adaptatiu.tHabilitatAfectada = TipusAtributsEsserViu.recuperacio;

        adaptatiu.experienciaHabilitat = 3;

        mySelf.atributs.AdquirirPuntsHabilitat(adaptatiu);
    }

    /// <summary>
    /// Adds 1 experience point to cardio; the stamina ceiling only picks up the new cardio value
    /// when it is recomputed on exhaustion.
    /// </summary>
    public void GuanyarFons()
    {
        //Habilitat a afectar amb la puntuació.
        AdaptativeSkillParameter adaptatiu;
        adaptatiu = new AdaptativeSkillParameter();

        adaptatiu.tGrupHabilitat = TipusGrupSkill.Fisica;
        adaptatiu.tHabilitatAfectada = TipusAtributsEsserViu.cardio;

        adaptatiu.experienciaHabilitat = 1;

        mySelf.atributs.AdquirirPuntsHabilitat(adaptatiu);
    }
    #endregion

    /// <summary>
    /// New stamina = old + recovery skill + modifier, clamped to [0, ceiling]; reaching 0 triggers
    /// exhaustion. E.g. 50 + 2 - 35 = 17, and with a ceiling of 198 the result is 17 * 100 / 198 =
    /// 8 percent (integer division). The ceiling must be non-zero.
    /// </summary>
    private int ModificarAguante(int modificador)
    {
        mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante = mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante + (mySelf.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.recuperacio).ValorFinal + modificador);
        if (mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante <= 0)
        {
            mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante = 0;
            mySelf.AtributController().SkillsMedieler().EstatPersonatge.restoreBreath = true;

            EstaCansat(1);
        }
        else if (mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante >= aguanteMedieler)
        {
            mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante = aguanteMedieler;
            mySelf.AtributController().SkillsMedieler().EstatPersonatge.restoreBreath = false;
        }

        return (mySelf.AtributController().SkillsMedieler().EstatPersonatge.Aguante * 100) / aguanteMedieler;
    }

    protected virtual void AccionsMedieler()
    {
        //Comprovem les accions del medieler
        if (!ragDoll.IsDead)
        {
            MoureJugador();
            CheckCansament();
        }
    }

    /// <summary>
    /// Exhaustion ends only once stamina is back to at least 75 percent; the percentage is also
    /// shown when a text field is assigned.
    /// </summary>
    private void CheckAguanteJugador()
    {
        int torna = ModificarAguante(modificadorAguante);
        if (torna >= 75 && cansament)
        {
            EstaCansat(0);
            
        }
        if (numStamina != null)
        {
            numStamina.text = torna.ToString();
        }
    }

    /// <summary>
    /// Only enters build mode; leaving it is handled by Sortir with Escape.
    /// </summary>
    private void EnterBuildMode()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            isBuilding = true;
        }
    }

    /// <summary>
    /// Any input marks the character as moving and unlocks the walk tier; with no input, the state
    /// falls to Idle unless defending.
    /// </summary>
    protected virtual void EstatTeclesMovimentEvent()
    {
        if ((moureJugadorEvent.x != 0 || moureJugadorEvent.y != 0))
        {
            moventMedieler = true;
            caminarJugador = limitsMoviment;
            stopMoviment = 0;
            anim.SetInteger("StopMoviment", stopMoviment);
        }
        else
        {
            stopMoviment = 1;
        
            if (defensar == 0)
            {
                estatMoviment = EnumEstatMoviment.Idle;
            }
            anim.SetInteger("StopMoviment", stopMoviment);
            moventMedieler = false;
        }
    }

    /// <summary>
    /// Builds the "MovimentNormal" blend: the larger absolute stick axis times 10, capped by
    /// walk+trot, or set to the full tier sum while sprinting. E.g. stick (0.3, -0.8) gives 8,
    /// capped to 6.66 in Trotar. It also starts or cancels the return-to-rest timer.
    /// </summary>
    protected virtual void MoureJugador()
    {
        //Mentres estigui el menu d'inventari desplegat, no es recull el sistema de moviment.
        if (inventariPosicio)
        {
            // With the inventory open, movement and the rest timer are both skipped.
            return;
        }

        //si es gira fa una animació de moviment més específic i per tant no deixa que et moguis lliurement
        if (nordJugador != 0)
        {
            anim.SetInteger("Girar", nordJugador);
        }
        else
        {
            EstatTeclesMovimentEvent();

            if(moveHorizontal < 0)
            {
                moveHorizontal *= -1;
            }

            if(moveVertical < 0)
            {
                moveVertical *= -1;
            }

            float moviment = moveVertical * 10;

            if ((moveHorizontal * 10) > (moveVertical * 10))
            {
                moviment = (moveHorizontal * 10);
            }

            if (AccioPlus)
            {
                // Sprinting ignores stick magnitude: in Correr the blend target is about 9.99, but
                // it uses whatever limits the current state last set.
                moviment = (caminarJugador + trotarJugador + esprintarJugador);
            }
            else
            {
                if (moviment > (caminarJugador + trotarJugador))
                {
                    moviment = (caminarJugador + trotarJugador);
                }
            }

            if(!mySelf.GetMomentum().IsControllingMomentum())
            {
                // Eases toward the target over smoothTimeMedieler seconds; controlled momentum
                // forces the blend to 0 instead.
                movimentMedieler = Mathf.SmoothDamp(movimentMedieler, moviment, ref velocitatMoviment, smoothTimeMedieler);
            }
            else
            {
                movimentMedieler = 0;
            }

            anim.SetFloat("MovimentNormal", movimentMedieler);//no apliquem el diferencial de moviment perque el parameter ja existeix

            
        }

        // Out of combo, defence and dash while in stance, one 3-second rest timer starts unless an
        // ultimate is playing; any combo, defence or dash in stance cancels it.
        if (comboAttack == 0 && defensar == 0 && !isDashing)
        {
            bool ultAtkActive = anim.GetBool("EfectuarUltimateAtac");
            if (!startCoRoutine && posLluita > 0 && defensar == 0 && !ultAtkActive)
            {
                Debug.Log("ComençaCorutina de Estat de Repos");
                startCoRoutine = true;
                reposCoroutina = StartCoroutine(RecuperaEstatRepos());
            }
        }
        else if (posLluita > 0 && startCoRoutine)
        {
            CancelarCansamentCoroutine();
        }
    }

    private void CancelarCansamentCoroutine()
    {
        if (reposCoroutina != null)
        {
            StopCoroutine(reposCoroutina);
        }

        startCoRoutine = false;
    }

    public void PararTrotar()
    {
        anim.SetFloat("MovimentNormal", 0);
    }

    /// <summary>
    /// Resets all combo and chain state, ends any weapon-swing flag and hides the chain visual.
    /// </summary>
    public void UltimCombo(int comb = 0)
    {
        firstComboAttack = true;
        comboAttack = 0;
        anim.SetInteger("ComboLluita", comboAttack);
        encadenarCombo = false;
        trencarDefensa = false;
        atacantArma = false;
        ActivarChainVisual(encadenarCombo);
    }

    private void StopSaltar()
    {
        anim.SetBool("Saltar", false);
    }

    protected EstilLluitaController GetLluitaComboMedieler()
    {
        return estilLluita;
    }

    public void ChangeAnimLayer(int layer, float activate)
    {
    }

    public bool IsPlayerAttacking()
    {
        return isAttacking;
    }

    public void Attacking(int attack)
    {
        if (attack == 1)
        {
            ChangeAnimLayer(1, 1);
            isAttacking = true;
        }
        else
        {
            isAttacking = false;
        }

        
    }

    /// <summary>
    /// Clears the pickup flag only when the animator is moving into the "PickUp" state.
    /// </summary>
    private void StopPickingUp()
    {
        if (anim.GetNextAnimatorStateInfo(0).IsName("PickUp"))
        {
            anim.SetBool("PickUp", false);
        }
    }

    /// <summary>
    /// Switches to defence idle (3), drops the combo step and restores the normal turn speed.
    /// </summary>
    private void SituarDefensaIdle()
    {
        defensar = 3;

        comboAttack = 0;

        anim.SetInteger("EstaDefensant", defensar);

        turnSpeed = originalTurnSpeed;
    }

    /// <summary>
    /// Applies the defence-idle reset only while the animator is moving into "PosicioDefensa".
    /// </summary>
    private void StopPosicionarDefensa()
    {
        if (anim.GetNextAnimatorStateInfo(0).IsName("PosicioDefensa"))
        {
            defensar = 3;

            encadenarCombo = false;

            firstComboAttack = true;

            anim.SetInteger("ComboLluita", 0);

            isHitted = false;
            anim.SetBool("isHitted", isHitted);

            anim.SetInteger("EstaDefensant", defensar);
        }
    }

    public void StopHitDefense()
    {
        isHitted = false;
        anim.SetBool("isHitted", isHitted);
    }

    public void CanNotRecover()
    {
        canRecover = false;
        recoverFromHit = false;
        anim.SetBool("RecoverFromHit", recoverFromHit);
    }

    public void EndHitRecovering()
    {
        isHitted = false;
    }

    protected void StopAtac180()
    {
        anim.SetInteger("Girar", 0);
        UltimCombo();
    }

    protected void StopUltimateAttack()
    {
        anim.SetBool("EfectuarUltimateAtac", false);
    }

    /// <summary>
    /// The swing is always closed first; the hit flags and combat parameters are reset only when
    /// the next animator state is one of the eight hit reactions.
    /// </summary>
    protected void StopGettingHit()
    {
        ActivarAtacantArma(0);
        AnimatorStateInfo stateInfo = anim.GetNextAnimatorStateInfo(0);
        if (stateInfo.IsName("HitDarrera") || stateInfo.IsName("HitDavant") || stateInfo.IsName("HitEsquerra") || stateInfo.IsName("HitDreta")
            || stateInfo.IsName("HitHeavyDarrera") || stateInfo.IsName("HitHeavyDavant") || stateInfo.IsName("HitHeavyEsquerra") || stateInfo.IsName("HitHeavyDreta"))
        {
            anim.SetBool("isHitted", false);
            anim.SetInteger("ContraAtac", 0);
            anim.SetBool("PosicioAtac", true);
            anim.SetInteger("EstilLluita", estilLluita.CaracteristiquesCombat().idLluita);
        }
    }

    /// <summary>
    /// Entering the tired pose clears every combat parameter and sets "EstaCansat" to 2, the value
    /// that, per the comments in EstaCansat, starts no new coroutine.
    /// </summary>
    private void StopGettingTired()
    {
        if (anim.GetNextAnimatorStateInfo(0).IsName("PosicionarCansament"))
        {
            Debug.Log("ActivarCansament!");
            ActivarAtacantArma(0);
            anim.SetInteger("EstaCansat", 2);
            anim.SetInteger("UltimateAttack", 0);
            anim.SetInteger("EstaDefensant", 0);
            anim.SetInteger("ComboLluita", 0);
            anim.SetInteger("ContraAtac", 0);
            anim.SetBool("LlençarObjecte", false);
            anim.SetBool("PickUp", false);
            
            
        }
    }

    /// <summary>
    /// Clears dash and defence only when the next animator state is "SaltariAcotxar".
    /// </summary>
    private void StopGettingDash()
    {
        AnimatorStateInfo state = anim.GetNextAnimatorStateInfo(0);
        if (state.IsName("SaltariAcotxar"))
        {
            ActivarAtacantArma(0);
            anim.SetBool("Dash", false);
            anim.SetInteger("EstaDefensant", 0);
        }
    }

    /// <summary>
    /// Any non-zero value takes the exhausted path: magic stops, the stamina ceiling is recomputed
    /// from the current cardio value and the combo resets.
    /// </summary>
    public void EstaCansat(int cansa)
    {
        //0 No esta cansat
        //1 esta cansat + Comença la corutina
        //2 està cansat i no ha de començar una corutina.
        if (cansa == 0)
        {
            cansament = false;
        }
        else
        {
            PararMagia();
            cansament = true;
            aguanteMedieler = aguanteMedielerBase * mySelf.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.cardio).ValorFinal;
            UltimCombo();
            
        }

        anim.SetInteger("EstaCansat", cansa);
    }


    /// <summary>
    /// Hit-stop on landing a blow: any running freeze is stopped and speed restored before a new
    /// one starts, so two ramps never overlap.
    /// </summary>
    public void EfecteImpactaEnemic()
    {

        CancelaEfecteImpacteIVisuals();
        efecteImpacteCoroutina = StartCoroutine(EfecteImpacte());
    }

    /// <summary>
    /// Freezes the animator, then raises its speed by lentitudImpacte per frame until it reaches
    /// the baseline; the last step is clamped so it never goes past it.
    /// </summary>
    private IEnumerator EfecteImpacte()
    {

        anim.speed = 0;

        float currentVelocitatAnimacio = 0;

        while (currentVelocitatAnimacio < velocitatAnimacioOriginal)
        {
            currentVelocitatAnimacio += lentitudImpacte;
            anim.speed = currentVelocitatAnimacio;
            if(currentVelocitatAnimacio>velocitatAnimacioOriginal)
            {
                anim.speed = velocitatAnimacioOriginal;
            }
            yield return null;
        }
    }


    /// <summary>
    /// Shows the chain visual and hides the original object as a pair; amagaOriginal has to be
    /// assigned whenever encadenaVisual is.
    /// </summary>
    public void ActivarChainVisual(bool activar)
    {
        if(encadenaVisual != null) 
        {
            encadenaVisual.SetActive(activar);
            amagaOriginal.SetActive(!activar);
        }
        
    }

    public void CancelaEfecteImpacteIVisuals()
    {
        if (efecteImpacteCoroutina != null)
        {
            StopCoroutine(efecteImpacteCoroutina);
        }
        anim.speed = velocitatAnimacioOriginal;
        ActivarChainVisual(false);
    }

    /// <summary>
    /// Counts unscaled seconds, then forces the stance off with posLluita -1, hides hand magic and
    /// allows a new timer.
    /// </summary>
    private IEnumerator RecuperaEstatRepos()
    {
        tempsPosLluitaStop = 0;
        while (tempsPosLluitaStop < tempsReposStop)
        {
            tempsPosLluitaStop += Time.unscaledDeltaTime;
            yield return null;
        }
        PosicioAtacCheck(true, -1);
        DesactivarMagies();
        startCoRoutine = false;
    }


    /// <summary>
    /// Charge level 10, 20 or 30 gives a bonus of 0.75, 1.5 or 3 times current strength, rounded
    /// up; e.g. strength 13 at level 20 gives ceil(19.5) = 20. Any other level reuses the value
    /// left in the struct from the last time.
    /// </summary>
    public void CalcularForçaAtacDefinitiu()
    {
        AtributsStruct atForça = mySelf.atributs.SkillsMedieler().HabilitatsPersonatge.ObtenirPuntsHabilitatFisiques(TipusAtributsEsserViu.força);
        ultimStrength.idModificador = ultAttack.lastChargingLevel;
        ultimStrength.modificadorNom = "UltimAttack";
        switch (ultAttack.lastChargingLevel)
        {
            case 10:
                ultimStrength.valor = (int)Mathf.Ceil(atForça.ValorFinal*0.75f);
                break;
            case 20:
                ultimStrength.valor = (int)Mathf.Ceil(atForça.ValorFinal*1.5f);
                break;
            case 30:
                ultimStrength.valor = (int)Mathf.Ceil(atForça.ValorFinal*3f);
                break;
            default:
                break;
        }
        mySelf.atributs.SkillsMedieler().HabilitatsPersonatge.AtFisiquesPersonatge.Força.AfegirModificador(ultimStrength.key, ultimStrength);
        Debug.Log(" Força ATAC Definitiu   ------  : " + mySelf.atributs.SkillsMedieler().HabilitatsPersonatge.ObtenirPuntsHabilitatFisiques(TipusAtributsEsserViu.força).ValorFinal);
    }
    
    /// <summary>
    /// Returns true when the press was used. While sprinting, a charged press fires the ultimate;
    /// an uncharged one sets step 1 and carries on, so a first attack then goes on to step 2. A
    /// guard-break returns before combo changes. A first press goes from 0 to 1; later presses
    /// advance only inside a chain window.
    /// </summary>
    private bool PerformAttack()
    {

        if (AccioPlus)
        {
            
            if(ultAttack.chargingLevel>0)
            {
                ultAttack.AtacarUltimateAttack();
            }
            else
            {
                ultAttack.currentChargingLevel = 0;
                comboAttack = 1;
                anim.SetInteger("ComboLluita", comboAttack);
            }

            
        }

        if (trencarDefensa)
        {
            atacantArma = false;
            anim.SetInteger("EstaDefensant", 0);

            anim.SetBool("EfectuarUltimateAtac", false);
            return true;
        }

        estatMoviment = EnumEstatMoviment.LluitarMedieler;
        
        //es el primer atac del combo, per tant, podem seleccionar quin estil es vol utilitzar.
        if (firstComboAttack)
        {
            firstComboAttack = false;

            comboAttack++;
            ActivarChainVisual(false);
            anim.SetInteger("ComboLluita", comboAttack);

            encadenarCombo = false;

            return true;

        }
        else if (encadenarCombo)
        {
            //Comprovem si el seu estil de lluita no es de puny hi l'arma agafada es del mateix estil de lluita que el del personatge
            if (estilLluita.estilLluita != EnumTipusEstilLluita.Punys)
            {
                //Si les condicionals son compleixes s'efectua el combo
                if (puw.ArmaEquipadaActualment().EstaEquipada() && comboAttack == puw.ArmaEquipadaActualment().categoriaObj.MaxCombo())
                {
                    return true;
                }
            }

            ActivarChainVisual(false);
            //Es el combo punyetero
            comboAttack++;
            encadenarCombo = false;
            anim.SetInteger("ComboLluita", comboAttack);
            return true;
        }
        else
        {
            //Si el medieler no esta en posició d'atac es situa en la postura de combat
            if (posturaCombatAnimacio)
            {
                posturaCombatAnimacio = false;
                startCoRoutine = false;
            }
        }

        return false;
    }

    public MagiaController GetMagiaController()
    {
        return magiaController;
    }

    /// <summary>
    /// Ignored in the air. An active magic attack switches back to fists first, and every grounded
    /// press cancels the rest timer before trying the attack.
    /// </summary>
    public void Attack()
    {
        if (inTheAir)
        {
            return;
        }

        if(magiaController.atacMagic>0)
        {
            DefinirEstilLluitaMedieler();
        }

        {
            CancelarCansamentCoroutine();
            PerformAttack();
        }
    }

    public int IsInAttackPosition()
    {
        return posLluita;
    }

    public void SetAttackPosition()
    {
        posLluita = 1;
    }

    public int ComboNumber()
    {
        return comboAttack;
    }

    /// <summary>
    /// 0 closes the window and resets the combo. Otherwise fists always chain, while a weapon
    /// chains only below its MaxCombo: with a maximum of 3, step 2 chains and step 3 does not.
    /// </summary>
    protected virtual void CheckComboChain(int _encadena)
    {
        if (_encadena == 0)
        {
            encadenarCombo = false;
            UltimCombo();
        }
        else
        {
            if (estilLluita.estilLluita == EnumTipusEstilLluita.Punys)
            {
                encadenarCombo = true;
            }
            else
            {
                if (puw.ArmaEquipadaActualment().EstaEquipada() && comboAttack < puw.ArmaEquipadaActualment().categoriaObj.MaxCombo())
                {
                    encadenarCombo = true;
                }
            }

        }
        ActivarChainVisual(encadenarCombo);
    }

    #region Inventari MediePOLYS
    /// <summary>
    /// Called on every frame the inventory is closed, so the panel and armour highlights stay off.
    /// </summary>
    public void TancarInventari()
    {
        anim.SetInteger("Inventari", 0);
        anim.SetBool("ObrirInventari", false);
        mySelf.AtributController().SkillsUIMedieler(false);
        mySelf.armaduraController.IluminarTotesArmaduresInventari(0);
        mySelf.armaduraController.AmagarAtributsArmaduraUI();
    }

    /// <summary>
    /// Reopens at the last selected slot and refreshes attributes and that slot's armour count.
    /// </summary>
    public void ObrirInventari()
    {
        anim.SetInteger("Inventari", lastInventari);
        anim.SetBool("ObrirInventari", true);
        mySelf.AtributController().UpdateAtributsFisicsMedielerActual();
        mySelf.AtributController().SkillsUIMedieler(true);
        mySelf.AtributController().numArmadura.text = mySelf.armaduraController.QuantitatArmadures(GetPosArmaduraInventari()).ToString();
        mySelf.armaduraController.IluminarTotesArmaduresInventari(1);
    }

    /// <summary>
    /// The toggle works only out of stance (posLluita negative). When it closes the inventory,
    /// ObrirInventari still runs, but the else branch below closes everything again in the same
    /// call.
    /// </summary>
    private void ObrirInventariVell()
    {
        if (UnityEngine.Input.GetButtonDown("Inventari") || UnityEngine.Input.GetButtonDown("GamePad_RBumper"))
        {
            if (posLluita < 0)
            {
                inventariPosicio = !inventariPosicio;
                ObrirInventari();
            }
        }
        NavegarPerInventari();

        //Mentres aquest actiu, es controla quina armadura pot ser equipada.
        if (inventariPosicio)
        {
            // One action per press: horizontal input cycles armour within the slot and Q or the
            // pad's Y button drops the selected piece, until both horizontal axes read zero.
            if (!axisPressedSelectArmour)
            {
                if (UnityEngine.Input.GetKeyDown(KeyCode.Q) || UnityEngine.Input.GetButtonDown("GamePad_Y"))
                {
                    DesequiparArmadura();
                }
                else if ((UnityEngine.Input.GetAxisRaw("Horizontal") > 0) || (UnityEngine.Input.GetAxis("GamePad_DPadX") > 0))
                {
                    NavegarInventariDreta();
                }
                else if ((UnityEngine.Input.GetAxisRaw("Horizontal") < 0) || (UnityEngine.Input.GetAxis("GamePad_DPadX") < 0))
                {
                    NavegarInventariEsquerra();
                }
            }

            if ((UnityEngine.Input.GetAxis("GamePad_DPadX") == 0) && (UnityEngine.Input.GetAxisRaw("Horizontal") == 0))
            {
                axisPressedSelectArmour = false;
            }

        }
        else
        {
            TancarInventari();
        }


    }

    public void DesequiparArmadura()
    {
        mySelf.armaduraController.DropArmaduraSeleccionada(GetPosArmaduraInventari());
    }

    public void NavegarInventariDreta()
    {
        axisPressedSelectArmour = true;
        mySelf.armaduraController.SeleccionarArmadura(GetPosArmaduraInventari(),1);
    }

    public void NavegarInventariEsquerra()
    {
        axisPressedSelectArmour = true;
        mySelf.armaduraController.SeleccionarArmadura(GetPosArmaduraInventari(), -1);
    }

    /// <summary>
    /// Slot 1 to 5 maps to head, arm, upper torso, lower torso and leg; any other value falls back
    /// to head.
    /// </summary>
    private PosicioArmaduraInventari GetPosArmaduraInventari()
    {
        PosicioArmaduraInventari a;
        switch (lastInventari)
        {
            case 1:
                a = PosicioArmaduraInventari.Cap;
                break;
            case 2:
                a = PosicioArmaduraInventari.Braç;
                break;
            case 3:
                a = PosicioArmaduraInventari.TroncSuperior;
                break;
            case 4:
                a = PosicioArmaduraInventari.TroncInferior;
                break;
            case 5:
                a = PosicioArmaduraInventari.Cama;
                break;
            default:
                a = PosicioArmaduraInventari.Cap;
                break;
        }

        return a;
    }

    private void StopObrirInventari()
    {
        anim.SetBool("ObrirInventari", false);
    }
    #endregion

    #region navegació elements del inventari
    /// <summary>
    /// Steps up and wraps: 5 goes to 6 and back to 1, then the armour count shown is refreshed.
    /// </summary>
    public void NavegarInventariAmunt()
    {


        axisPressedSelectBodyPart = true;
        //si es fa click cap amunt es desplassa dintre de l'inventari cap a dalt
        lastInventari++;
        
        if (lastInventari == 6)
        {
            lastInventari = 1;
        }

        anim.SetInteger("Inventari", lastInventari);
        mySelf.AtributController().numArmadura.text = mySelf.armaduraController.QuantitatArmadures(GetPosArmaduraInventari()).ToString();
    }
    /// <summary>
    /// Steps down and wraps: 1 goes to 0 and back to 5.
    /// </summary>
    public void NavegarInventariAvall()
    {
        axisPressedSelectBodyPart = true;

        lastInventari--;

        if (lastInventari == 0)
        {
            lastInventari = 5;
        }

        anim.SetInteger("Inventari", lastInventari);
        mySelf.AtributController().numArmadura.text = mySelf.armaduraController.QuantitatArmadures(GetPosArmaduraInventari()).ToString();
    }

    /// <summary>
    /// A negative vertical axis calls NavegarInventariAmunt and a positive one
    /// NavegarInventariAvall, once per press.
    /// </summary>
    private void NavegarPerInventari()
    {
        if (inventariPosicio)
        {
            if (!axisPressedSelectBodyPart)
            {
                if ((UnityEngine.Input.GetAxisRaw("Vertical") < 0) || (UnityEngine.Input.GetAxis("GamePad_DPadY") < 0))
                {
                    NavegarInventariAmunt();
                }
                else if ((UnityEngine.Input.GetAxisRaw("Vertical") > 0) || (UnityEngine.Input.GetAxis("GamePad_DPadY") > 0))
                {
                    NavegarInventariAvall();
                }
            }

            if ((UnityEngine.Input.GetAxis("GamePad_DPadY") == 0) && (UnityEngine.Input.GetAxisRaw("Vertical") == 0))
            {
                axisPressedSelectBodyPart = false;
            }
        }
    }
    #endregion

    public bool EstaTrencantLaDefensa()
    {
        return trencarDefensa;
    }

    public void DefensaHit()
    {
        isHitted = true;
        anim.SetBool("isHitted", isHitted);
    }

    /// <summary>
    /// Hits are ignored while the ultimate is active. Otherwise the freeze is cancelled, the combo
    /// reset and recovery allowed, so the next jump or dash can be spent recovering.
    /// </summary>
    public void IsHitted(bool hit)
    {
        if(ultAttack.ActivarAtacDefinitiu)
        {
            return;
        }
        CancelaEfecteImpacteIVisuals();
        isHitted = hit;
        anim.SetBool("isHitted", isHitted);
        canRecover = true;
        UltimCombo();
    }

    public void ReiniciaUltimateAttack()
    {
        anim.SetInteger("UltimateAttack", 0);
        anim.SetInteger("PrepararContraAtac", 0);
        isDashing = false;
        anim.SetBool("Dash", false);
    }


    public UltimateAttack GetUltimateAttack()
    {
        return ultAttack;
    }

    /// <summary>
    /// Grounded only. Also arms trencarDefensa, so an attack pressed while defending takes the
    /// guard-break path in PerformAttack.
    /// </summary>
    public void ActivarDefensa()
    {
        if (inTheAir)
        {
            return;
        }

        CancelaEfecteImpacteIVisuals();
        atacantArma = false;        
        defensar = 2;

        estatMoviment = EnumEstatMoviment.Defensar;
        

        trencarDefensa = true;

        anim.SetInteger("EstaDefensant", defensar);

    }

    /// <summary>
    /// Leaving defence resets the combo and hit state and returns to the combat movement state
    /// rather than Idle.
    /// </summary>
    public void DesactivarDefensa()
    {
        defensar = 0;

        anim.SetInteger("EstaDefensant", defensar);

        UltimCombo();
        atacantArma = false;
        isHitted = false;
        anim.SetBool("isHitted", isHitted);
        estatMoviment = EnumEstatMoviment.LluitarMedieler;
    }

    private void TrencarLaDefensa(int trencar)
    {
        trencarDefensa = Convert.ToBoolean(trencar);
        
    }

    /// <summary>
    /// Es una copia d'activar posició atac, tot i que en aquest cas es canvia de classificador
    /// </summary>
    /// <param name="lluita"></param>
    public void ActivarPosLluita(int lluita)
    {
        posLluita = lluita;
    }

    /// <summary>
    /// Logs the current style before changing it. With no weapon it goes back to fists and turns
    /// hand magic off; with a weapon it copies the weapon's style and sends its id. The ultimate
    /// charge is always reset.
    /// </summary>
    public void DefinirEstilLluitaMedieler(EquiparArma arma = null)
    {
        MediepolysAnalytics.AnalisiLluita(estilLluita);
        //Comprovem si li hem passat algun paràmetre que es del tipus de l'arma
        if (arma == null)
        {
            if (magiaController != null)
            {
                magiaController.ActivarMagiesMans(false);
            }
            
            estilLluita.estilLluita = EnumTipusEstilLluita.Punys;
            estilLluita.DefinirEstilLluita(EnumTipusEstilLluita.Punys);
            
            anim.SetInteger("EstilLluita", estilLluita.CaracteristiquesCombat().idLluita);
        }
        else
        {
            estilLluita.estilLluita = arma.GetEstilLluitaArma().estilLluita;
            estilLluita.DefinirEstilLluita(estilLluita.estilLluita);
            anim.SetInteger("EstilLluita", arma.GetEstilLluitaArma().CaracteristiquesCombat().idLluita);
        }
        
        ultAttack.currentChargingLevel = 0;
    }

    /// <summary>
    /// Retorna la posició de lluita del medieler
    /// </summary>
    public int GetPosicioLluita()
    {
        return posLluita;
    }

    /// <summary>
    /// Comprova quin tipus de posició d'atac s'ha de posar en función de la lluita
    /// </summary>
    /// <param name="modAtac">Indica si s'assigna directament la posició d'atac</param>
    /// <param name="posAtac">Posició d'atac a assignar</param>
    public void PosicioAtacCheck(bool modAtac = false, int posAtac = 0)
    {

        if (inTheAir)
        {
            return;
        }

        if (modAtac)
        {
            posLluita = posAtac;
        }
        else
        {
            posLluita = posLluita * (-1);
        }

            

        if (posLluita > 0)
        {

            mySelf.GetFloodies().consumeixArena = true;
            inventariPosicio = false;
            anim.SetInteger("Inventari", 0);
            comboMed = GetLluitaComboMedieler();
            estatMoviment = EnumEstatMoviment.LluitarMedieler;
            anim.SetBool("PosicioAtac", true);
            // A style whose idLluita is 7 is replaced by the fists style before the id is sent to
            // the animator.
            if (estilLluita.CaracteristiquesCombat().idLluita == 7)
            {
                DefinirEstilLluitaMedieler();
            }
            anim.SetInteger("EstilLluita", estilLluita.CaracteristiquesCombat().idLluita);

        }
        else
        {
            mySelf.GetFloodies().consumeixArena = true;
            estatMoviment = EnumEstatMoviment.Idle;
            anim.SetBool("PosicioAtac", false);
            SetDesenfunda();
            anim.SetInteger("EstilLluita", 0);
        }
        
    }

    /// <summary>
    /// Activa la variable de posició d'atac del medieler.
    /// </summary>
    protected void ActivarPosicioAtac()
    {
        anim.SetBool("PosicioAtac", true);
    }

    private void ResetSaltar()
    {
        anim.SetBool("Saltar", false);
    }

    private void ResetDash()
    {
        anim.SetBool("Dash", false);
        isDashing = false;
    }

    private void StopDash()
    {
        anim.SetBool("Dash", false);
        isDashing = false;
    }

    private void StartDash()
    {
        isDashing = true;
    }

    #region SmashEvents

    private void SmashGroundStart()
    {
    }

    #endregion
    /// <summary>
    /// Uses the CharacterController's own grounded flag, not the raycast. A recoverable hit spends
    /// the press on recovery. Otherwise dash clears defence, counter-attack and combo, sets the
    /// Saltar state, and stays blocked until StopDash, ResetDash, ReiniciaUltimateAttack or an
    /// airborne frame clears isDashing.
    /// </summary>
    public bool Dash()
    {
        if(!controller.isGrounded)
        {
            return false;
        }

        if(CheckIsHitted())
        {
            return false;
        }
        //Si el medieler no esta realitzant la accio del dash, permetem la realització de realitzar un dash.
        if (!isDashing)
        {
            EndHitRecovering();
            CancelaEfecteImpacteIVisuals();
            mySelf.FloodEsenceMedieler().ActivarEvent(TipusEventMedieler.Dash);
            turnSpeed = originalTurnSpeed;

            //Dotem al personatge de l'estat de moviment de dash.
            estatMoviment = EnumEstatMoviment.Saltar;

            anim.SetInteger("ComboLluita", 0);
            encadenarCombo = false;
            firstComboAttack = true;

            defensar = 0;


            anim.SetInteger("EstaDefensant", defensar);
            anim.SetInteger("ContraAtac", 0);

            //Assignem el booleà del Dash a cert
            anim.SetBool("Dash", true);
            isDashing = true;

            UltimCombo();

            return true;
        }
        return false;
    }

    

    public bool IsDashing()
    {
        return isDashing;
    }

    /// <summary>
    /// Canvia la visió del joc
    /// </summary>
    public void CanviarVisioFloodies()
    {
        if (visioFloodies)
        {
            ActivarVisioNormal();
        }
        else
        {
            ActivarVisioFloodies();
        }
    }

    public bool IsInFloodiesView()
    {
        return visioFloodies;
    }

    public void ActivarVisioNormal()
    {
        mySelf.FloodEsenceMedieler().ActivarEvent(TipusEventMedieler.MeidepolysView);
        mySelf.dissolveHit.SpeedUpTime();
        visioFloodies = false;
        soMedieler.SortirFloodiesView();
        camEffect.TurnOffFloodiesViewEffect();
    }

    public void ActivarVisioFloodies()
    {
        mySelf.FloodEsenceMedieler().ActivarEvent(TipusEventMedieler.FloodiesView);
        visioFloodies = true;
        soMedieler.EnterFloodiesView();
        mySelf.dissolveHit.SlowDownTime();
        camEffect.TurnOnFloodiesViewEffect();
    }

    private void RagDoll()
    {
        Input.GetKey(KeyCode.K);
    }

    /// <summary>
    /// Switches to the dead ragdoll when killing is set or the argument is positive.
    /// </summary>
    public void IsDead(int i)
    {
        if (killing || i>0)
        {
            ragDoll.EnableRagdollDead();
        }
    }

    /// <summary>
    /// Only grounded, while sprinting, with an equipped weapon and no secondary one. posLluita is
    /// set to 1 and also sent as "EstilLluita", and ActivarPunysArmes(true) resets the style to
    /// fists.
    /// </summary>
    public void LlençarArma()
    {
        if (inTheAir)
        {
            return;
        }

        if(!AccioPlus)
        {
            return;
        }

        if(!puw.ArmaEquipadaActualment().EstaEquipada())
        {
            return;
        }

        if (!puw.ExisteixArmaSecundaria())
        {
            CancelaEfecteImpacteIVisuals();
            puw.ArmaEquipadaActualment().ActivarArma(true);
            anim.SetBool("LlençarObjecte", true);
            turnSpeed = originalTurnSpeed;
            anim.SetBool("PosicioAtac", true);
            posLluita = 1;
            anim.SetInteger("EstilLluita", posLluita);
            UltimCombo();
            ActivarPunysArmes(true);
        }
        
    }

    private void StopThrowThings()
    {
        anim.SetBool("LlençarObjecte", false);
    }

    private void RecoverFromRagdoll()
    {
    }

    /// <summary>
    /// Comprova que es situï al mode de construccio, per així poder sortir del mateix.
    /// </summary>
    private void Sortir()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (isBuilding)
            {
                isBuilding = false;
            }
        }
    }
    /// <summary>
    /// Retorna l'animacio del medieler
    /// </summary>
    public Animator GetAnimatorPlayer()
    {

        return anim;
    }

    /// <summary>
    /// Obté la posició del medieler
    /// </summary>
    public Transform GetPosition()
    {
        return transform;
    }

    /// <summary>
    /// Obté la direcció de cara a on es orientat l'enemic i ajusta la posició de ragdoll del model 3D del medieler
    /// </summary>
    /// <param name="enemy">Enemic que colpeja, per calcular la seva posició relativa del medieler</param>
    /// <returns>Ajust de la posició del ragdoll del medieler</returns>
    public int GetDireccioHit(EsserViuController enemy, bool die)
    {
        int valor = 0;

        float angle = Vector3.SignedAngle(enemy.GetRagdollController().transform.position - ragDoll.transform.position, ragDoll.transform.forward, Vector3.up);

        if (angle < 45f && angle > -45f)
        {
            valor = 3;
        }
        else if (angle > 135f || angle < -135f)
        {
            valor = 2;
        }
        else if (angle > 45f && angle < 135f)
        {
            valor = 1;
        }
        else
        {
            valor = 4;
        }
        AtributsStruct atkForce = enemy.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força);
        AtributsStruct defResistence = mySelf.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.resistencia);
        // With no floodies left, a rounded-up force/resistance ratio above 4 multiplies the result
        // by 100. E.g. force 25 against resistance 5 turns 3 into 300, while force 20 (ratio 4)
        // leaves it at 3.
        if (mySelf.GetFloodies().GetCurrentFloodies() <= 0)
        {
            double c;
            
            double formula = (double)atkForce.ValorFinal / defResistence.ValorFinal;
            double f = System.Math.Ceiling(formula);
            Debug.Log("Resultat de la divisio: " + f);
            if (f > 4)
            {
                c = 100;
            }
            else
            {
                c = 1;
            }
            
            valor = (int)(valor * c);
        }

        return valor;
    }

    #endregion
}
