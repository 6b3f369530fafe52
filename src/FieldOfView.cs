/*
 * Cone-of-sight check for an AI. FindVisibleTargets looks for colliders within range and within
 * half the view angle, with no obstacle in between. It hands the first non-Bandit one to
 * MedielerIA, then stops searching until TargetLost is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldOfView : MonoBehaviour
{
	public float viewRadius;
	[Range(0,360)]
	public float viewAngle;
	public LayerMask targetMask;
	public LayerMask obstacleMask;
	[HideInInspector]
	public List<Transform> targetsVisibles = new List<Transform>();
	private MedielerIA medIA;
	private EsserViuController evc;
	private bool activateTarget;
	private int seg;
	private int maxSeg = 12;
	private bool actitudMedieler, enemicTrobat, posicioCombat;

	void Awake()
	{
		medIA = GetComponentInParent<MedielerIA>();
		evc = GetComponentInParent<EsserViuController>();

		if (evc.tMonstre == TipusMonstre.myself)
		{
			actitudMedieler = true;
		}
	}


	public void FindVisibleTargets()
	{
		if (!activateTarget)
		{
			targetsVisibles.Clear();
			Collider[] targetsInViewRadius = Physics.OverlapSphere(transform.position, viewRadius, targetMask);
			foreach (Collider c in targetsInViewRadius)
			{
				Transform target = c.transform;
				Vector3 dirToTarget = (target.position - transform.position).normalized;
				// The angle is measured both ways from forward, so viewAngle 90 covers 45 degrees
				// to each side.
				if (Vector3.Angle(transform.forward, dirToTarget) < viewAngle / 2)
				{
					float dstToTarget = Vector3.Distance(transform.position, target.position);
					if (!Physics.Raycast(transform.position, dirToTarget, dstToTarget, obstacleMask))
					{
						// Every target found must have a parent EsserViuController; the loop
						// breaks, so only the first qualifying target is taken.
						EsserViuController enemics = target.GetComponentInParent<EsserViuController>();
						if (enemics.tag != "Bandit")
						{
							medIA.TargetInRange(enemics);
							activateTarget = true;
							if (!targetsVisibles.Contains(target))
							{
								targetsVisibles.Add(target);
							}
							break;
						}
					}
				}
			}
		}
	}

	public void TargetLost()
	{
		activateTarget = false;
	}


	/// <summary>
	/// Turns a yaw in degrees into a flat unit vector: 0 gives (0,0,1) and 90 gives (1,0,0). A
	/// local angle is first offset by this object's yaw.
	/// </summary>
	public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
	{
		if (!angleIsGlobal)
		{
			angleInDegrees += transform.eulerAngles.y;
		}
		return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0, Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
	}
}
