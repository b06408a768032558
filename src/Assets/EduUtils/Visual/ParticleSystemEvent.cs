/*
 * Lets a subclass tell listeners, with itself as target, that its particle system is done.
 */
using UnityEngine;

namespace EduUtils.Visual
{
	public class ParticleSystemEvent : MonoBehaviour
	{
		public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);

		public event ParticlySystemDoneDelegate ParticleSystemDone;

		protected void RaiseParticleSystemDone()
		{
			ParticleSystemDone?.Invoke(this);
		}
	}
}
