/*
 * Captures either the whole screen or the screen area under a UI RectTransform into a new
 * Texture2D and passes it to a callback. The public methods only start coroutines on this
 * component. Each coroutine allocates the texture, waits until the frame has finished rendering,
 * then reads the screen pixels into it. The texture is handed to the callback and is neither kept
 * nor destroyed here, so the receiver owns it.
 */
using System;
using System.Collections;
using UnityEngine;

public class ScreenTaker : MonoBehaviour
{
    public static ScreenTaker instance;

    private void Awake()
    {
        // Only the first instance to wake becomes the shared one. Later instances still work but
        // cannot be reached through it.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void CaptureScreen(Action<Texture2D> onShotComplete, TextureFormat format = TextureFormat.RGB24)
    {
        StartCoroutine(ScreenCapture(onShotComplete, format));
    }

    public void CaptureRect(RectTransform screenArea, Action<Texture2D> onShotComplete, TextureFormat format = TextureFormat.RGB24, Camera camera = null)
    {
        StartCoroutine(RectCapture(screenArea, onShotComplete, camera != null ? camera : Camera.main, format));
    }

    private IEnumerator ScreenCapture(Action<Texture2D> onShotComplete, TextureFormat format)
    {
        Texture2D shot = new Texture2D(Screen.width, Screen.height, format, false);

        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        shot.Apply();

        if (onShotComplete != null)
        {
            onShotComplete(shot);
        }
    }

    private IEnumerator RectCapture(RectTransform screenArea, Action<Texture2D> onShotComplete, Camera camera, TextureFormat format)
    {
        Vector3[] corners = new Vector3[4];
        screenArea.GetWorldCorners(corners);
        // Corner 0 is bottom-left and corner 2 is top-right, giving the screen-space minimum and
        // maximum. For example, min (100.4, 50) and max (300.6, 150) give a 200 by 100 texture
        // after rounding.
        Vector2 screenMin = RectTransformUtility.WorldToScreenPoint(camera, corners[0]);
        Vector2 screenMax = RectTransformUtility.WorldToScreenPoint(camera, corners[2]);

        Texture2D shot = new Texture2D(Mathf.RoundToInt(screenMax.x - screenMin.x), Mathf.RoundToInt(screenMax.y - screenMin.y), format, false);

        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        shot.ReadPixels(new Rect(screenMin.x, screenMin.y, screenMax.x - screenMin.x, screenMax.y - screenMin.y), 0, 0);
        shot.Apply();

        if (onShotComplete != null)
        {
            onShotComplete(shot);
        }
    }
}
