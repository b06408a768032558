/*
 * Mouse events whose target is the ObjectSequence on the same object.
 */
using EduUtils.Visual;

namespace EduUtils.Events
{
	public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
	{
		protected override ObjectSequence Target => GetComponent<ObjectSequence>();
	}
}
