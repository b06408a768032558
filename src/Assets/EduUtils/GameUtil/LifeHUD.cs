using UnityEngine;

namespace EduUtils.GameUtil
{
	// Shows the lives left as its first active children.
	public class LifeHUD : MonoBehaviour
	{
		public int decreaseLifes()
		{
			int lifes = 0;
			while (lifes < transform.childCount && transform.GetChild(lifes).gameObject.activeSelf)
			{
				lifes++;
			}
			if (lifes > 0)
			{
				transform.GetChild(--lifes).gameObject.SetActive(false);
			}
			return lifes;
		}
	}
}
