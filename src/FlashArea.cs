/*
 * Shows its sprite as a brief flash. activateFlash enables the renderer and records the time, and
 * Update hides the sprite again once 0.15 seconds have passed.
 */
using UnityEngine;

public class FlashArea : MonoBehaviour
{
    public static FlashArea Ins;

    bool isHitted;

    float hitTime = 0.15f;
    float lastHitTime;

    SpriteRenderer mRender;

    private void Awake()
    {
        Ins = this;
        mRender = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (isHitted)
        {
            if (Time.time > lastHitTime + hitTime)
            {
                stopFlash();
            }
        }
    }

    public void activateFlash()
    {
        // Calling this during a flash restarts the timer, which extends the flash.
        lastHitTime = Time.time;
        isHitted = true;
        mRender.enabled = true;
    }

    public void stopFlash()
    {
        isHitted = false;
        mRender.enabled = false;
    }
}
