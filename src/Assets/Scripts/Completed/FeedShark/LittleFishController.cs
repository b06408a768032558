/*
 * Moves a spawned fish horizontally to x = ±11 over moveSpeed seconds on a linear ease, then
 * destroys it; ChangeRotation mirrors it by negating its x scale.
 */
using UnityEngine;
using DG.Tweening;

public class LittleFishController : MonoBehaviour {

	public float moveSpeed = 5f;
	private Transform thisTransform;

	void Awake() {
		thisTransform = transform;
	}

	public void StartMoving(int direction) {
		thisTransform.DOMoveX(direction*11f, moveSpeed).SetEase(Ease.Linear)
			.OnComplete(() => Destroy(gameObject));
	}

	public void ChangeRotation()
	{
		thisTransform.localScale = new Vector3(-1*thisTransform.localScale.x, thisTransform.localScale.y, thisTransform.localScale.z);
	}
}
