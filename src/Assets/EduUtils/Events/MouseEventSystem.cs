using UnityEngine;

namespace EduUtils.Events
{
	public class MouseEventSystem : GenericMouseEvent<GameObject>
	{
		protected override GameObject Target => gameObject;
	}
}
