using UnityEngine;

namespace EduUtils.Visual
{
	// Shows one of its children at a time.
	public class ObjectSequence : MonoBehaviour
	{
		private GameObject[] sequence;

		// Read from the transform the first time, so that it works before the sequence was ever active.
		public GameObject[] children
		{
			get
			{
				if (sequence == null)
				{
					sequence = new GameObject[transform.childCount];
					for (int i = 0; i < sequence.Length; i++)
					{
						sequence[i] = transform.GetChild(i).gameObject;
					}
				}
				return sequence;
			}
		}

		public int CurrentChildIndex { get; private set; }

		public GameObject CurrentChild => children[CurrentChildIndex];

		public void setCurrentChildIndex(int index)
		{
			CurrentChildIndex = index;
			for (int i = 0; i < children.Length; i++)
			{
				children[i].SetActive(i == index);
			}
		}
	}
}
