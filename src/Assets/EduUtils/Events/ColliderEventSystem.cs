using UnityEngine;

namespace EduUtils.Events
{
	public class ColliderEventSystem : MonoBehaviour
	{
		public delegate void TriggerDelegate(ColliderEventSystem eventTarget, Collider2D other);

		public event TriggerDelegate TriggerEntered;

		void OnTriggerEnter2D(Collider2D other)
		{
			TriggerEntered?.Invoke(this, other);
		}
	}
}
