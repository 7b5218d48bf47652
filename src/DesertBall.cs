/*
 * Loops the ball. Each pass snaps it to initPos, moves it linearly to endPos over five seconds,
 * then waits 2.2 seconds before repeating. Enabling the object restarts the loop.
 */
using DG.Tweening;
using UnityEngine;

public class DesertBall : MonoBehaviour
{
    public Transform initPos;
    public Transform endPos;

    Transform mTrans;

    Tweener moveTween;

    private void Awake()
    {
        mTrans = GetComponent<Transform>();
    }

    public void move()
    {
        moveTween.Kill();
        mTrans.position = initPos.position;
        moveTween = mTrans.DOMove(endPos.position, 5).SetEase(Ease.Linear).OnComplete(endMove);
    }

    public void endMove()
    {
        Invoke("move", 2.2f);
    }

    void OnEnable()
    {
        move();
    }
}
