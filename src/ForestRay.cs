/*
 * When enabled with playOnStart set, plays the Ray animation after one second. When that animation
 * ends, waits another second, then enables otherRay and plays Ray on it, so the rays chain.
 */
using UnityEngine;

public class ForestRay : MonoBehaviour
{
    public Animator otherRay;

    public bool playOnStart;
    Animator mAnim;

    private void Start()
    {
        mAnim = GetComponent<Animator>();
        if (playOnStart)
        {
            Invoke("playRay", 1);
        }
    }

    public void playRay()
    {
        mAnim.Play("Ray");
    }

    public void playAnim()
    {
        otherRay.enabled = true;
        otherRay.Play("Ray");
    }

    public void animEnd()
    {
        Invoke("playAnim", 1);
    }

    private void OnEnable()
    {
        if (playOnStart)
        {
            Invoke("playRay", 1);
        }
    }
}
