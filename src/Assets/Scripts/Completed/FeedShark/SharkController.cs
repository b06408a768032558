/*
 * Makes the object chase the mouse pointer each frame and turns it toward the pointer, flipping
 * its scale by side; setting isEnd freezes it in place.
 */
using UnityEngine;
using EduUtils.Common;

public class SharkController : MonoBehaviour {

	public float moveSpeed = 0.1f;
	public float noFlipTimeTreshhold = 0.0001f;
    public bool isEnd = false;

    private Vector3 mousePosition;
	private Transform thisTransform;
	private bool isFlipped;
	private float noFlipTime;

	void Awake() {
		thisTransform = transform;
	}

	void Update ()
    {
        if (isEnd)
            return;

		mousePosition = Input.mousePosition;
		mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
		mousePosition.z = 0f;
		// moveSpeed is a step in world units per frame, so the chase speed depends on frame rate.
		thisTransform.position = Vector2.MoveTowards(thisTransform.position, mousePosition, moveSpeed);

		// Turning and flipping are throttled to once per noFlipTimeTreshhold seconds.
		if (noFlipTime > 0f) noFlipTime -= Time.deltaTime;
		else {
			noFlipTime = noFlipTimeTreshhold;
			thisTransform.LookAt2D(mousePosition);

			if (thisTransform.position.x == mousePosition.x && isFlipped) {
				isFlipped = false;
				thisTransform.localScale = new Vector3(-1, 1, 1);
			}
			else if (thisTransform.position.x > mousePosition.x && !isFlipped) {
				isFlipped = true;
				thisTransform.localScale = new Vector3(-1, -1, 1);
			}
			else if (thisTransform.position.x < mousePosition.x && isFlipped) {
				isFlipped = false;
				thisTransform.localScale = new Vector3(-1, 1, 1);
			}
		}
	}
}
