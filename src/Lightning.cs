/*
 * When a strike ends, shakes the camera and triggers the shared flash area.
 */
using UnityEngine;

public class Lightning : MonoBehaviour
{
    void Start()
    {

    }

    public void endStrike()
    {
        CameraShake.Ins.start2Shake();
        FlashArea.Ins.activateFlash();
    }
}
