/*
 * Swims a spawned fish along x to direction * 11 with a linear tween, destroys it on arrival, and
 * can mirror it.
 */
using DG.Tweening;
using UnityEngine;
public class FishController : MonoBehaviour
{
    Transform thisTransform;
    public float moveSpeed = 5.0f;

    void Awake()
    {
        this.thisTransform = this.transform;
    }

    public void StartMoving(int direction)
    {
        // moveSpeed is the tween duration in seconds, so a larger value is slower.
        this.thisTransform.DOMoveX(direction * 11, moveSpeed).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    public void ChangeRotation()
    {
        this.thisTransform.localScale = new Vector3(-1 * this.thisTransform.localScale.x, this.thisTransform.localScale.y, this.thisTransform.localScale.z);
    }
}
