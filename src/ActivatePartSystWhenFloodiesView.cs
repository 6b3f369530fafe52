/*
 * Plays this object's particle system while the parent MedielerController has its floodies view
 * active, and stops it otherwise, checking each frame after Update.
 */
using UnityEngine;

public class ActivatePartSystWhenFloodiesView : ActivateWhenFloodiesView
{

	private ParticleSystem FloodiesParticles;

	void Awake()
	{
		medCont = GetComponentInParent<MedielerController>();
		FloodiesParticles = GetComponent<ParticleSystem>();
	}

    // Update is called once per frame
    void LateUpdate()
    {
		if (medCont.FloodiesVewActive)
		{
			if (FloodiesParticles.isStopped)
			{
				FloodiesParticles.Play();
			}

		}
		else
		{
			if (FloodiesParticles.isPlaying)
			{
				FloodiesParticles.Stop();
			}
		}
    }
}
