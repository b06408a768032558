using UnityEngine;

namespace EduUtils.Events
{
	public enum MouseEventType
	{
		CLICK,
		SINGLECLICK,
		MOUSE_DOWN
	}

	// Tells its listeners of the mouse on its object: a press, and a click (under both of its names).
	public abstract class GenericMouseEvent<T> : MonoBehaviour
	{
		public delegate void MouseDelegate(T target, MouseEventType type);

		public event MouseDelegate MouseEvent;

		protected abstract T Target { get; }

		void OnMouseDown()
		{
			MouseEvent?.Invoke(Target, MouseEventType.MOUSE_DOWN);
		}

		void OnMouseUpAsButton()
		{
			MouseEvent?.Invoke(Target, MouseEventType.CLICK);
			MouseEvent?.Invoke(Target, MouseEventType.SINGLECLICK);
		}
	}
}
