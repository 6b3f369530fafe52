/*
 * Orbits this object around TargetingObject about the world up axis, at speed degrees per second,
 * while activar is on; ActivarTargeting shows or hides the target object and sets activar
 * together.
 */
using UnityEngine;

public class RotateAroundTarget : MonoBehaviour
{
    public int speed = 100;
    public bool activar;
    private Vector3 offset;
    public GameObject TargetingObject;


    private void ActivarTargeting(bool act)
    {
        TargetingObject.SetActive(act);
        activar = act;
    }

    // Use this for initialization
    void Start()
    {
        offset = transform.position - TargetingObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (activar)
        {
            transform.RotateAround(TargetingObject.transform.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
