using UnityEngine;

public class CameraCollisions : MonoBehaviour
{
    public Transform target;//Posició a la que es mirarà
    public Transform CamPos;//posició de la càmera
    public float maxDistance = 25f;
    public LayerMask destruibleParets;  //capes amb els colliders destruibles (per limitar els cops a la càmera només als objectes destruibles)
    RaycastHit r;

    void LateUpdate()
    {
        Debug.DrawRay(CamPos.position, -CamPos.forward);
        // Rays backward from CamPos, so the camera sits 0.75 units off the first destructible wall
        // behind it; unscaled time keeps it moving while time scale is 0.
        if (Physics.Raycast(CamPos.position, -CamPos.forward, out r, maxDistance, destruibleParets))//Comprovem si la càmera està bloquejada per un objecte destruible
            transform.position = Vector3.Lerp(transform.position, r.point + r.normal * 0.75f, Time.unscaledDeltaTime * 50);
        else transform.position = Vector3.Lerp(transform.position, CamPos.position - CamPos.forward * maxDistance, Time.unscaledDeltaTime * 50);
    }

}
