/*
 * Makes an object hover over the creature passed to InitializeTarget and colors its trail by that
 * creature's attitude. LateUpdate moves it only while target is set.
 */
using UnityEngine;

public class FollowTargetEnemic : FollowTarget
{
   
    [Range(0f, 10f)]
    public float smoothTarget = 0.3f;
   private TrailRenderer trail;
    public Material Agressius;
    public Material Passiu;
    public Material Fugitiu;

    private EsserViuController evTactitud;

    private void Awake()
    {
        // InitializeTarget writes this trail's material, so a TrailRenderer must exist among the
        // children.
        trail = this.gameObject.GetComponentInChildren<TrailRenderer>();
    }

    public void InitializeTarget(EsserViuController targ){
        evTactitud = targ;
        target = evTactitud.GetMedielerController().transform;

        switch(evTactitud.tActitud)
        {
            case TipusActitud.Agressiu:
                trail.material = Agressius;
                break;
            case TipusActitud.Passiu:
                trail.material = Passiu;
                break;
            case TipusActitud.Fugitiu:
                trail.material = Fugitiu;
                break;
            default:
                trail.material = Passiu;
                break;
        }

        // The offset always comes out as (0, 10, 0) whatever the target's position, so the object
        // sits ten units above the target.
        Vector3 nouOffset = new Vector3(target.position.x, target.position.y+10, target.position.z);
        offset = nouOffset - target.position;
    }

    private void LateUpdate () {
        if (target != null) 
        {
            // Unlike the base class, t here is smoothTarget times deltaTime: 0.3 at 60 fps closes
            // 0.005 of the gap per frame.
            transform.position = Vector3.Lerp (transform.position, target.position + offset, smoothTarget * Time.deltaTime);
            transform.LookAt (target);
        }
    }



}
