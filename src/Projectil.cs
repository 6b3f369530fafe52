/*
 * Snaps the projectile to the catapult's loading point on Start and on every Carregar call.
 * PlotTrajectory draws a debug parabola from the constant-gravity formula, one segment per
 * timestep. It stops at maxTime or at the first segment that crosses a collider.
 */
using UnityEngine;

public class Projectil : MonoBehaviour
{
    public TipusProjectil tp;
	public Transform carregarCatapulta;
    Rigidbody rbProjectil;
    bool llença;

    private void Start()
    {
        rbProjectil = GetComponent<Rigidbody>();
        Carregar();
    }

	public void Carregar()
	{
		transform.position = carregarCatapulta.position;
		transform.rotation = carregarCatapulta.rotation;
	}

    public Vector3 PlotTrajectoryAtTime(Vector3 start, Vector3 startVelocity, float time)
	{
		// For example, start (0,0,0), velocity (0,10,0), t = 1 and gravity (0,-9.81,0) give (0,10
		// − 4.905,0).
		return start + startVelocity * time + Physics.gravity * time * time * 0.5f;
	}

	public void PlotTrajectory(Vector3 start, Vector3 startVelocity,
		float timestep, float maxTime)
	{
		var prev = start;
		for (int i = 1; ; i++)
		{
			float t = timestep * i;
			if (t > maxTime) break;
			var pos = PlotTrajectoryAtTime(start, startVelocity, t);
			if (Physics.Linecast(prev, pos)) break;
			Debug.DrawLine(prev, pos, Color.red);
			prev = pos;
		}
	}

}
