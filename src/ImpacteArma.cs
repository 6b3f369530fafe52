/*
 * Works out what a weapon or trap part does when it hits a rigidbody. FixedUpdate keeps the
 * previous physics sample, and the Calcular methods derive impact velocity and spin from it.
 * TargetHitted is the entry point for a hit and uses layer masks to sort the hit into a living
 * being or a destructible object. It then fires hit events, may sever a limb, and calls
 * AtacarEnemic or AtacarObjecte. These apply ragdoll reactions, blood, sound and bone forces, and
 * may pin the struck body to this part with a FixedJoint. The blood effect instances made in
 * InicialitzarImpacte are reused for every hit.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Concurrent;

[RequireComponent(typeof(SoArma))]
public class ImpacteArma : MonoBehaviour
{
	public Rigidbody rigidBodyPart;
	/// <summary>
	/// esTrampa makes the AtMaterialItems come from the parent and stops the attacker's DonarHit
	/// event. desmembrar allows limbs to be severed.
	/// </summary>
	public bool esTrampa = false, desmembrar;
	FixedJoint rigidBodyClavatFixe;
	/// <summary>
	/// ClavantAlMembre clears this once poderPenetracio counts down below 1.
	/// </summary>
	public bool esClavable = true;
	public int poderPenetracio = 1;
	/// <summary>
	/// Each axis of the velocity returned by CalcularVelocitatImpacte is clamped to plus or minus
	/// this value.
	/// </summary>
	public float limitVelocitat = 1000;
	[SerializeField]
	List<EsserViuController> llistaEsserViuClavats = new List<EsserViuController>();
	[SerializeField]
	List<DestruibleController> llistaObjectesDestruibles = new List<DestruibleController>();
	bool clavarDesmembrat = false;
	public EsserViuController mySelf;
	[SerializeField]
	public LayerMask trampaLayer;
	AtMaterialItems atributArma;
	public Transform engantxarPart;

	/// <summary>
	/// The Llegida fields hold the latest physics sample and the Actual fields hold the one before
	/// it. posicioImpacte and direccioImpacte are written by CalcularVelocitatImpacte and reused to
	/// place and aim the blood effects.
	/// </summary>
	protected Vector3
		direccioImpacte, posicioImpacte, rotacioImpacte,
		posicioLlegida, rotacioLlegida, posicioActual, rotacioActual;
	public bool alwaysSpiky = false;
	public TipusImpacte tImpacte;

	/// <summary>
	/// A limb is severed only when nivellTall reaches the part's own nivellTall. deepness is passed
	/// to the bone force methods to set how far forces spread.
	/// </summary>
	public int nivellTall, deepness;

	public ParticleSystem sangCop;

	public VFX.VisualEffect sangParticules;
	public VFX.VisualEffect armaduraCollision;

	VFX.VisualEffect hitPartArmadura;
	VFX.VisualEffect hitPartSangEsquitxa;
	ParticleSystem hitPartSangImpacte;

	public SoArma soWeapon;

	public bool itsatrap;

	void Awake()
	{
		InicialitzarImpacte();
	}

	/// <summary>
	/// Makes private stopped copies of the blood effects at the weapon's position, so each hit only
	/// moves and replays them. If no EsserViuController is found in the parents, or the lookup
	/// throws, the part is treated as a trap through itsatrap.
	/// </summary>
	public void InicialitzarImpacte()
	{
		if (armaduraCollision != null)
		{
			hitPartArmadura = armaduraCollision;
		}

		hitPartSangEsquitxa = Instantiate(sangParticules);
		hitPartSangEsquitxa.Stop();
		hitPartSangEsquitxa.transform.position = this.gameObject.transform.position;
		hitPartSangImpacte = Instantiate(sangCop);
		hitPartSangImpacte.Stop();
		hitPartSangImpacte.transform.position = this.gameObject.transform.position;

		llistaEsserViuClavats = new List<EsserViuController>();
		if (rigidBodyPart == null)
		{
			rigidBodyPart = GetComponent<Rigidbody>();
		}
		try
		{
			if (mySelf == null)
			{
				mySelf = GetComponentInParent<EsserViuController>();
			}
			itsatrap = mySelf == null;
		}
		catch
		{
			itsatrap = true;
		}

		soWeapon = gameObject.GetComponent<SoArma>();
		
		if (esTrampa)
			atributArma = GetComponentInParent<AtMaterialItems>();
		else
			atributArma = GetComponent<AtMaterialItems>();
    }

    public bool EsClavable { get => esClavable; set => esClavable = value; }

    /// <summary>
    /// Shifts the last sample into the Actual fields before reading a new one. After each step,
    /// posicioActual is therefore the position one physics step earlier. rotacioLlegida stores an
    /// angular velocity, not a rotation.
    /// </summary>
    void FixedUpdate()
	{
		posicioActual = posicioLlegida;
		rotacioActual = rotacioLlegida;
		if (rigidBodyPart != null)
		{
			posicioLlegida = rigidBodyPart.transform.position;
			rotacioLlegida = rigidBodyPart.angularVelocity;
		}
	}

	/// <summary>
	/// Takes the change in angular velocity since the previous step and scales it by its own
	/// magnitude over fixedDeltaTime. For example, a change of (0,2,0) with a step of 0.02 gives
	/// (0,2,0)·100 = (0,200,0). Without a rigidbody the result is zero.
	/// </summary>
	public Vector3 CalcularRotacioImpacte()
	{
		if (rigidBodyPart == null)
		{
			return Vector3.zero;
		}
		rotacioImpacte = rigidBodyPart.angularVelocity;
		Vector3 velAngular = rotacioImpacte - rotacioActual;
		return velAngular * (velAngular.magnitude / Time.fixedDeltaTime);
	}

	/// <summary>
	/// Returns impObj's displacement from this part's previous sampled position, per physics step,
	/// with each axis clamped to plus or minus limitVelocitat. With a limit of 1000,
	/// (1500,-20,-1200) becomes (1000,-20,-1000). The unclamped value is kept in direccioImpacte.
	/// </summary>
	public Vector3 CalcularVelocitatImpacte(Rigidbody impObj)
	{
		posicioImpacte = impObj.transform.position;
		Vector3 hitVelocity = posicioImpacte - posicioActual;
		direccioImpacte = hitVelocity;
		float velX, velY, velZ;
		if (hitVelocity.x > limitVelocitat)
			velX = limitVelocitat;
		else if (hitVelocity.x < -limitVelocitat)
			velX = -limitVelocitat;
		else
			velX = hitVelocity.x;
		if (hitVelocity.y > limitVelocitat)
			velY = limitVelocitat;
		else if (hitVelocity.y < -limitVelocitat)
			velY = -limitVelocitat;
		else
			velY = hitVelocity.y;
		if (hitVelocity.z > limitVelocitat)
			velZ = limitVelocitat;
		else if (hitVelocity.z < -limitVelocitat)
			velZ = -limitVelocitat;
		else
			velZ = hitVelocity.z;
		hitVelocity = new Vector3(velX, velY, velZ);
		
		Debug.DrawLine(posicioImpacte, posicioActual, Color.red, 5f);
		return hitVelocity;
	}


	/// <summary>
	/// TargetHitted moment when the arma hit something, char or not char!!! Part function ATacarEnemic
	/// </summary>
	/// <param name="objClavat"></param>
	/// <param name="direction">Current Velocity of the weapon</param>
	/// <param name="rotacio"></param>
	/// <param name="força">Calculat assigant una multiplicació dels atributs de l'arma, amb el de la velocitat del cos que es mou... la velocitat de la punta</param>
	/// <param name="die">Si hi ha una victima seleccionada matar-la es part de la tipificacio de atacs</param>
	public void TargetHitted(Rigidbody objClavat, Vector3 direction, Vector3 rotacio, float força, bool die)
	{
		int capesObjectiu = 0;
		// Set again only by a cut and pin of this hit.
		clavarDesmembrat = false;
        // A trap layer mask takes precedence when set. Otherwise the owner's monster mask decides
        // which layers count as living targets.
        if (trampaLayer.value > 0)
        {
			capesObjectiu = trampaLayer.value;
		}
        else
        {
			capesObjectiu = mySelf.monstresCapa.value;
		}

		// Tests the struck object's layer bit against the mask. For example, layer 9 is tested
		// with bit 1<<9 = 512.
		if ((capesObjectiu & (1 << objClavat.gameObject.layer)) > 0)
		{
            EsserViuController evcObjecteClavat = objClavat.gameObject.GetComponentInParent<EsserViuController>();

            // Each being is recorded once, however many times it is hit.
            if (!llistaEsserViuClavats.Contains(evcObjecteClavat))
			{
				llistaEsserViuClavats.Add(evcObjecteClavat);
			}

			try 
			{

                // The target always receives RebreHit. The owner receives DonarHit only when this
                // part is not a trap.
                evcObjecteClavat.FloodEsenceMedieler().ActivarEvent(TipusEventMedieler.RebreHit);

				if(!esTrampa)
                    mySelf.FloodEsenceMedieler().ActivarEvent(TipusEventMedieler.DonarHit);

                DesmembrarPart dp = objClavat.GetComponent<DesmembrarPart>();

                // Any non-default impact type skips limb handling entirely and attacks the struck
                // part.
                if (tImpacte != default(TipusImpacte))
                {
                    AtacarEnemic(
                        evcObjecteClavat,
                        objClavat, direction, rotacio, força, die);
                }
                else if (dp != null)
                {
                    MediepolysAnalytics.AnalisiTalls(
                        dp.gameObject.name
                        );                      

                    if (desmembrar)
					{
                        // A limb can only be cut when the target's floodies are at 0 or below, or
                        // when the hit comes from an ownerless part. Otherwise this is an ordinary
                        // attack.
                        if (evcObjecteClavat.GetFloodies().GetCurrentFloodies() <= 0f ||
							itsatrap)
						{
                            // When the cut level is enough, the target drops its weapon and the
                            // limb is severed. Any matching armour piece is moved onto the severed
                            // mesh. The attack then lands on the severed limb instead of the
                            // struck body.
                            if (nivellTall >= dp.nivellTall)
							{
                                evcObjecteClavat.GetMedielerController().DesequiparArmaAlMorir();

                                dp.TallarMembre();

                                if (evcObjecteClavat.armaduraController.ExisteixPartArmadura(dp.armaduraCos))
                                {
                                    var part = evcObjecteClavat.armaduraController.GetPartArmadura(dp.armaduraCos);
                                    part.SkinnedMeshEquipar(dp.PartTalladaSkinnedMesh);
                                    part.EquiparDesti();
                                }

                                AtacarEnemic(
                                    evcObjecteClavat,
                                    dp.GetMembreTallat(), direction, rotacio, força, die);

                                // The severed limb is pinned only if the target is now dead.
                                if (esClavable && evcObjecteClavat.GetRagdollController().IsDead)
                                {
                                    ClavantAlMembre(dp.GetMembreTallat());
                                    clavarDesmembrat = true;
                                }
                            }
							else
							{
								// The cut level is too low, so this is an ordinary attack. A dead
								// target drops its weapon and the struck part may be pinned.
								AtacarEnemic(
									evcObjecteClavat,
									objClavat, direction, rotacio, força, die);
								if (evcObjecteClavat.GetRagdollController().IsDead)
								{
                                    evcObjecteClavat.GetMedielerController().DesequiparArmaAlMorir();
									if (esClavable)
										ClavantAlMembre(objClavat);
								}
							}
						}
						else
						{
							AtacarEnemic(
								evcObjecteClavat,
								objClavat, direction, rotacio, força, die);
                            if (evcObjecteClavat.GetRagdollController().IsDead)
                            {
                                evcObjecteClavat.GetMedielerController().DesequiparArmaAlMorir();
								if (esClavable)
									ClavantAlMembre(objClavat);
                            }
                        }
                    }
                    else
                    {
						AtacarEnemic(
							evcObjecteClavat,
							objClavat, direction, rotacio, força, die);
                        if (evcObjecteClavat.GetRagdollController().IsDead)
                        {
                            evcObjecteClavat.GetMedielerController().DesequiparArmaAlMorir();
							if (esClavable)
								ClavantAlMembre(objClavat);
                        }
					}
				}
				else
				{
                    // The struck body has no DesmembrarPart, so it is attacked without any cut.
                    Debug.Log("NoEs desmembra Part... :(((");
                    AtacarEnemic(
                        evcObjecteClavat,
                        objClavat, direction, rotacio, força, die);
				}

                // If anything inside the try throws, the rest of the branch is skipped (the error
                // is logged), but pinning and blood below still run.
                ImpacteSang(direction, força);
			}
			catch (System.Exception ex)
			{
				Debug.Log("ImpacteArma.cs: " + ex.Message);
			}

            // This runs outside the try, so it still runs after an exception. The struck body is
            // pinned here after a cut and pin on a dead target, or on every hit when alwaysSpiky
            // is set. ClavantAlMembre's early return stops a second joint to this weapon.
            if (clavarDesmembrat && evcObjecteClavat.GetRagdollController().IsDead
                || alwaysSpiky)
				ClavantAlMembre(objClavat);

            ImpacteSang(direction, força);
		}
		else if(mySelf != null && (mySelf.objectesCapa.value & (1 << objClavat.gameObject.layer)) > 0)
		{
            DestruibleController dcObjecteClavat = objClavat.gameObject.GetComponentInParent<DestruibleController>();
			if (!llistaObjectesDestruibles.Contains(dcObjecteClavat))
			{
				llistaObjectesDestruibles.Add(dcObjecteClavat);
			}

			try
			{
				AtacarObjecte(dcObjecteClavat, direction, força, die);

				// The object is pinned only while it still has durability after the hit.
				if (esClavable && dcObjecteClavat.CaracteristiquesObjecte().durabilitat > 0)
				{
					ClavantAlMembre(objClavat);
					clavarDesmembrat = true;
				}
			}
			catch (System.Exception ex)
			{
				Debug.Log("ImpacteArma.cs: " + ex.Message);
			}
        }


	}

	private void ImpacteSang(Vector3 velocitat, float força)
	{
		// Moves the shared impact particle to the last impact position, aims it along the hit
		// velocity and replays it.
		hitPartSangImpacte.transform.position = posicioImpacte;

		hitPartSangImpacte.transform.forward = velocitat;
		hitPartSangImpacte.Play();

	}

	/// <summary>
	/// Casts a ray 20 units down to find the ground so the splash knows the floor height; on a
	/// miss, hit.distance is 0. The ray uses the owner's Ground mask, or the default layers when
	/// there is no owner. Ratio is força/250 with armour and força/80 without, but any força up to
	/// 100 uses the rounded force itself. For example, 400 gives 1.6 armoured or 5 unarmoured,
	/// while 90 gives 90. Armour changes only the sound and ratio, not the effect used.
	/// </summary>
	public void SangrarEsquitx(Vector3 direccio, float força, bool armadura)
    {
		VFX.VisualEffect hitPart;
		float ratio = 0;

        Physics.Raycast(
			transform.position,
			Vector3.down,
			out RaycastHit hit,
			20f,
			mySelf != null ? (int)mySelf.GetMedielerController().Ground : Physics.DefaultRaycastLayers);

		if (armadura)
		{
			hitPart = hitPartSangEsquitxa;
			ratio = força / 250f;
			soWeapon.SoImpacteArmadura();
		}
		else
		{
			hitPart = hitPartSangEsquitxa;
			ratio = força / 80f;
			soWeapon.SoImpacte();
		}

        if (força <= 100f)
			ratio = Mathf.RoundToInt(força);

		hitPart.enabled = true;
		hitPart.transform.position = posicioImpacte;
		Quaternion rotation = Quaternion.LookRotation(direccioImpacte, Vector3.up);
		hitPart.transform.rotation = rotation;

		hitPart.SetFloat("alturaTerra",
			transform.position.y - hit.distance);
		hitPart.SetFloat("ratio",
			ratio);

		hitPart.Play();

	}

	/// <summary>
	/// Pins the body by snapping it to engantxarPart and joining it to this part's rigidbody. When
	/// pinning is not allowed and alwaysSpiky is off, poderPenetracio is decremented instead.
	/// </summary>
	void ClavantAlMembre(Rigidbody objClavat)
	{
		// A body already pinned to this weapon is not pinned again.
		FixedJoint clavat = objClavat.GetComponent<FixedJoint>();
		if (clavat != null && clavat.connectedBody == rigidBodyPart)
			return;
		if ((poderPenetracio > 0 && esClavable) || alwaysSpiky)
		{
			objClavat.transform.position = engantxarPart.position;
			rigidBodyClavatFixe = objClavat.gameObject.AddComponent<FixedJoint>();
			rigidBodyClavatFixe.connectedBody = rigidBodyPart;
		}
		else
		{
			poderPenetracio--;
			if (poderPenetracio < 1)
			{
				esClavable = false;
			}
		}
	}

	/// <summary>
	/// Ataquejar un objectiu, hem de tenir la prioritat de si s'ha de clavar el cos o es el seu arma.
	/// </summary>
	/// <param name="evcObjecteClavat">ESSER VIU a clavar, second de la llista de clavats</param>
	/// <param name="clavarObjecte">Part del peresonatge que impacte amb el dardo</param>
	/// <param name="direction">velocitat del cop al impactar amb el cos tambe en cas contrari, direccio on impacta al no desmembrar</param>
	/// <param name="rotacio">Rotacio del cop</param>
	/// <param name="força">multiplicador de la força de l'arma. i força sobre la que s'apliquen els calcuels en alguns casos</param>
	/// <param name="die">Mata al objectiu o l'intenta noquejar</param>
	public void AtacarEnemic(EsserViuController evcObjecteClavat, Rigidbody clavarObjecte, Vector3 direction, Vector3 rotacio, float força, bool die)
	{
		RagdollController ragdollEnemic = evcObjecteClavat.GetRagdollController();
		BoneController bcObjecteClavat = clavarObjecte.GetComponent<BoneController>();
		bool armaduraEquipada = false;

		int direccioAtac = -1;

		float forcaRagdoll = força;

		// Only force above 9999 is cut, and it drops to 5000. So 9000 stays 9000 but 10000 becomes
		// 5000.
		if (força > 9999)
			força = 5000;

		// The ragdoll force for living targets is capped separately at 2000, from the original
		// value.
		if (forcaRagdoll > 2000)
			forcaRagdoll = 2000;

		// A trap has no owner, so its hit has no direction.
		if (mySelf != null)
			direccioAtac = evcObjecteClavat.GetMedielerController().GetDireccioHit(mySelf, die);

		// -1 means there is no owner, so the ragdoll is not given a hit position.
		if(direccioAtac != -1)
            ragdollEnemic.SetPosicioCop(direccioAtac);
            
        // A living target in the Defensar state gets a blocked reaction. The reaction plays when
        // die is set (the owner also drops the target from its focus), for traps, or when the
        // target's resistance is below twice the attacker's strength. For example, resistance 15
        // against strength 8 reacts because 15 < 16. Blood and forces apply either way.
        if (!ragdollEnemic.IsDead)
		{
			bool blockAttack = false;

			if (evcObjecteClavat.GetMedielerController().EstatMoviment() == EnumEstatMoviment.Defensar
						)
			{
				blockAttack = true;
			}

            if (die)
			{
				if (mySelf != null)
					mySelf.GetMedielerController().EnemiesFocused().EliminarTarget(evcObjecteClavat);
				ragdollEnemic.RagdollHitReaction(blockAttack);
			}
			else if (itsatrap)
			{
                ragdollEnemic.RagdollHitReaction(blockAttack);
            }
			else if (evcObjecteClavat != null && mySelf != null &&
				evcObjecteClavat.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.resistencia).ValorFinal
				<
				mySelf.AtributController().ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal * 2)
			{
				if (mySelf.GetMedielerController().EstilDeLluita().estilLluita == EnumTipusEstilLluita.ArmaPesada)
					mySelf.GetMedielerController().SoMedielerRebreCopsForts();
				else
					mySelf.GetMedielerController().SoMedielerRebreCopsFluix();

				ragdollEnemic.RagdollHitReaction(blockAttack);
			}

			// Armour counts only when its current defence is positive. Any exception is treated as
			// no armour.
			try
			{
				if (evcObjecteClavat.armaduraController.DefensaArmaduraActual() > 0)
				{
					armaduraEquipada = true;
				}
				else
				{
					armaduraEquipada = false;
				}
			}
			catch
			{
				armaduraEquipada = false;
			}							

			SangrarEsquitx(direction, força, armaduraEquipada);


            // If this hit killed the target, the owner drops it from focus and a second splash
            // plays.
            if (ragdollEnemic.IsDead)
			{
				mySelf.GetMedielerController().EnemiesFocused().EliminarTarget(evcObjecteClavat);
				try
				{
					if (evcObjecteClavat.armaduraController.DefensaArmaduraActual() > 0)
					{
						armaduraEquipada = true;
					}
					else
					{
						armaduraEquipada = false;
					}
				}
				catch
				{
					armaduraEquipada = false;
				}

				SangrarEsquitx(direction, força, armaduraEquipada);
			}
            
            // Spreads the force up and down the bone hierarchy to depth deepness, with the force
            // capped at 2000 for a target that was alive.
            bcObjecteClavat.applyForcesPare(direction, forcaRagdoll, deepness, deepness - 1);
            bcObjecteClavat.applyForcesFills(direction, forcaRagdoll, deepness, deepness - 1);
		}
		else
		{
			// A target that was already dead takes the full força, which is limited only by the
			// 9999 rule.
			bcObjecteClavat.applyForcesPare(direction, força, deepness, deepness - 1);
            bcObjecteClavat.applyForcesFills(direction, força, deepness, deepness - 1);
		}

	}

	/// <summary>
	/// Atacar objetcbe
	/// </summary>
	/// <param name="dcObjecteClavat"></param>
	/// <param name="hittingPoint"></param>
	/// <param name="força"></param>
	/// <param name="destruir"></param>
	public void AtacarObjecte(DestruibleController dcObjecteClavat, Vector3 hittingPoint, float força, bool destruir)
	{
		// Force is capped at 2500 and then reduced by the object's resistance. For example, 3000
		// with resistance 400 deals 2500 − 400 = 2100. With destruir set, the object is destroyed
		// outright instead.
		if (força > 2500)
			força = 2500;

		if (destruir)
		{
			dcObjecteClavat.DestruirObjecte();
        }
        else
        {
			dcObjecteClavat.HitttingObjecte((int)força - dcObjecteClavat.CaracteristiquesObjecte()
				.ResistenciaFinal(), hittingPoint);
		}
	}
}
