/*
 * While seleccionable is set, turns the object about its vertical axis by velocitatRotacio degrees
 * each frame. It also bobs the object around the height it had at Awake, which overwrites
 * tempVal's inspector value, along a sine of the given amplitude and angular frequency.
 */
using UnityEngine;

public class WeaponOnFloor : MonoBehaviour
{

    public float amplitude = 1.0f;
    public float velocitatRotacio = 1.0f;
    public float velocitatFlotacio = 1.0f;
    public float tempVal = 4.0f;
    Vector3 rotate;
    Vector3 tempPos;
    bool flotant;

    public bool seleccionable;

	private void Awake()
	{
        tempVal = transform.position.y;
	}

	// Update is called once per frame
	void Update()
    {
        if (seleccionable)
        {
            GirarVoltant();
            Levitar();
        }
    }

    void GirarVoltant()
    {
        rotate = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + velocitatRotacio, transform.eulerAngles.z);
        transform.eulerAngles = rotate;
    }

    void Levitar()
	{
        tempPos.x = transform.position.x;
        // For example, a starting height of 2 with amplitude 1 moves y between 1 and 3.
        tempPos.y = (tempVal + amplitude * Mathf.Sin(velocitatFlotacio * Time.time));
        tempPos.z = transform.position.z;
        transform.position = tempPos;
    }

}
