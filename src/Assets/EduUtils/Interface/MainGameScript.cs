using UnityEngine;

namespace EduUtils.Interface
{
	// The base of every game: die ends it with its result, 1 won and 0 lost.
	public abstract class MainGameScript : MonoBehaviour
	{
		protected void die(int result)
		{
			StopAllCoroutines();
			CancelInvoke();
			enabled = false;
			Debug.Log(result == 1 ? "GAME WON" : "GAME LOST");
		}
	}
}
