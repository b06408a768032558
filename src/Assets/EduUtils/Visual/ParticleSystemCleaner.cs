using UnityEngine;

namespace EduUtils.Visual
{
	// Sits on an effect: when its particle system has ended it says so once and destroys its object.
	public class ParticleSystemCleaner : ParticleSystemEvent
	{
		private ParticleSystem system;

		void Start()
		{
			system = GetComponent<ParticleSystem>();
			system.Play();
		}

		void Update()
		{
			if (!system.IsAlive())
			{
				enabled = false;
				RaiseParticleSystemDone();
				Destroy(gameObject);
			}
		}
	}
}
