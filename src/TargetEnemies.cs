using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script the Creatures Tag 
/// </summary>
public class TargetEnemies : MonoBehaviour
{

    private MedielerList<EsserViuController> EnemiesTarget;
    public bool targetFocused;
   
    private EsserViuController myself;

    public GameObject targetInstance;

    protected FollowTargetEnemic targetObject;

    #region Axis
    //per el controlador de PS4
    private bool axisPressed;
    private bool changeTarget;
    private int seguent;
    #endregion

    public FieldOfView fov;
    

    void Awake()
    {
        myself = GetComponentInParent<EsserViuController>();
        // inicialitzem la llista de targets
        EnemiesTarget = new MedielerList<EsserViuController>();
        // targetInstance must contain a FollowTargetEnemic in its children or this line throws.
        targetObject = Instantiate(targetInstance).GetComponentInChildren<FollowTargetEnemic>();
        targetObject.gameObject.SetActive(false);

    }
    // Update is called once per frame
    void Update()
    {
        FocusOnTarget();
        if (targetFocused)
            CheckEnemiesDead();
    }
   
    private void CheckEnemiesDead()
    {
        // mirem si teniem algun target i si esta despitjat
        if (EnemiesTarget.Count > 0 && EnemiesTarget != null) 
        {
            // MedielerList enumerates a copy, so every dead enemy is removed in one pass.
            foreach (EsserViuController enemic in EnemiesTarget)
            {
                if (enemic.GetRagdollController().IsDead && EnemiesTarget.Contains(enemic))
                {
                    EnemiesTarget.Remove(enemic);
                    EnemiesTarget.CalculaIndex();
                }
            }
        }
    }
    /// <summary>
    /// Activem el Target i activem el gameObjecte on visualitzem a qui tenim focalitzat
    /// </summary>
    void FocusOnTarget()
    {
        // In WarmUp the focus is forced on every frame, so Q cannot turn it off during that
        // attitude.
        if (myself.tActitud.Equals(ActitudsPersonatge.WarmUp)) { targetFocused = true; targetObject.gameObject.SetActive(targetFocused); }
        else if (Input.GetKeyDown(KeyCode.Q))
        {
            targetFocused = !targetFocused;
            targetObject.gameObject.SetActive(targetFocused);
        }
        if (EnemiesTarget.Count > 0)
        {
            // Iniciem el canvi de target si l'axis es superior a un valor.
            if ((Input.GetAxis("Mouse ScrollWheel") > 0f || ((Input.GetAxis("GamePad_DPadX") > 0f) && !axisPressed)))
            {
                axisPressed = true;
                changeTarget = true;
                seguent = 1;
            }
            else if ((Input.GetAxis("Mouse ScrollWheel") < 0f || ((Input.GetAxis("GamePad_DPadX") < 0f) && !axisPressed)))
            {
                axisPressed = true;
                changeTarget = true;
                seguent = -1;
            }
            if (Input.GetAxis("GamePad_DPadX") == 0)
            {
                axisPressed = false;
            }
        }
        // Realitzem el canvi de target
        if (changeTarget)
        {
            changeTarget = false;
            switch (seguent)// segons la direccio en la que ens movem en la llista
            {
                case 1:
                    EnemiesTarget.MoveNext();
                    break;
                case -1:
                    EnemiesTarget.MovePrevious();
                    break;
            }
        }
        //  if la variable de targuefocused esta activada i el gameobjecte esta activat realitzem el focuseig del target. 
        if (targetFocused && targetObject.enabled && EnemiesTarget.Count > 0)
        {            
            targetObject.InitializeTarget(EnemiesTarget.Current());
        }
    }

    public void ClearTargets()
    {
        EnemiesTarget.Clear();
    }
    /// <summary>
    /// Get the target that is currently being targeted
    /// </summary>
    public EsserViuController CurrentTarget()
    {
        return EnemiesTarget.Current();
    }
    /// <summary>
    /// get the number of possible targets
    /// </summary>
    public int NumberOfTargets()
    {
        return EnemiesTarget.Count;
    }

    /** AssignarTarget
	 *  Afegim l'esser a la llista de targets si no esta mort, no hi es ja i no som nosaltres mateixos.
	 */
    public void AssignarTarget(EsserViuController med)
    {
        if (!med.GetRagdollController().IsDead && !EnemiesTarget.Contains(med) && med != myself)
        {
            EnemiesTarget.Add(med);
            // Moving next after adding keeps the current index valid when the first enemy is
            // added.
            EnemiesTarget.MoveNext();
        }
    }

    public void EliminarTarget(EsserViuController med)
    {
        if (EnemiesTarget.Contains(med))
        {
            EnemiesTarget.Remove(med);
            if (EnemiesTarget.Count > 0) { EnemiesTarget.CalculaIndex(); }
        }
    }

   
    private void OnTriggerEnter(Collider col)
    {
        EsserViuController esser = col.gameObject.GetComponentInParent<EsserViuController>();
        if (esser == null) return;
        if(esser.tMonstre != TipusMonstre.myself && !esser.GetRagdollController().IsDead && !EnemiesTarget.Contains(esser) && targetFocused)
        {
            Transform target = esser.gameObject.transform;
            Vector3 dirTarget = (target.position - transform.position).normalized;

            // Only enemies within half the view angle either side of forward are considered; a 90
            // degree viewAngle accepts up to 45 degrees off axis.
            if (Vector3.Angle(transform.forward, dirTarget) < fov.viewAngle/2)
            {
                float disTarget = Vector3.Distance(transform.position, target.position);

                // Any obstacleMask hit between us and the enemy's root hides it; the ray aims at
                // the transform position, not the collider centre.
                if (!Physics.Raycast(transform.position, dirTarget, disTarget, fov.obstacleMask))
                {
                    AssignarTarget(esser);
                    
                }
            }
        }
    }
    private void OnTriggerExit(Collider col)
    {
        // Enter accepts any collider with an EsserViuController, but exit only reacts to layer 12,
        // so targets entering through other layers are not removed here.
        if (col.gameObject.layer == 12) // el layer 12 es el layer de l'sceleton
        {
            // obtenim l'EsserViuController del root i el treiem de la llista de targets
            EsserViuController esser = col.gameObject.GetComponentInParent<EsserViuController>();
            if (EnemiesTarget.Count > 0 && EnemiesTarget.Contains(esser))
            {
                EliminarTarget(esser); 
            }
        }
    }
}
