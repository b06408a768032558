/*
 * While canMove is set, each frame turns the fish toward the mouse in world space and moves it
 * there. It mirrors the fish's y scale while the cursor is to its left.
 */
using UnityEngine;

public class HungryFishController : MonoBehaviour
{
    Vector3 mousePosition;

    Transform thisTransform;

    public float moveSpeed = 0.1f;

    /// <summary>
    /// Tracks the current mirror so the scale is written only when the side changes.
    /// </summary>
    bool isFlipped;
    public bool canMove = true;

    void Awake()
    {
        this.thisTransform = this.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!canMove) {
            return;
        }

        mousePosition = Input.mousePosition;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        mousePosition.z = 0;
        thisTransform.LookAt2D(mousePosition);

        // moveSpeed is a distance per frame, not scaled by deltaTime: 0.1 moves at most 0.1 units
        // per Update.
        this.thisTransform.position = Vector2.MoveTowards(this.thisTransform.position, mousePosition, moveSpeed);

        if (this.thisTransform.position.x == mousePosition.x && isFlipped) {
            isFlipped = false;
            this.thisTransform.localScale = new Vector3(1f, 1f, 1f);
        } else if (this.thisTransform.position.x > mousePosition.x && !isFlipped) {
            isFlipped = true;
            this.thisTransform.localScale = new Vector3(1f, -1f, 1f);
        } else if (this.thisTransform.position.x < mousePosition.x && isFlipped) {
            isFlipped = false;
            this.thisTransform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
