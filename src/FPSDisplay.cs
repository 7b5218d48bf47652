/*
 * Shows a smoothed frame rate with a fixed text suffix.
 */
using UnityEngine;
using TMPro;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    public TextMeshProUGUI fpsLabel;

    void Update()
    {
        // While paused, dashes are shown instead of a rate.
        if(Time.timeScale <= 0)
        {
            fpsLabel.text = "-- fps" + " - Swipe Casters - Beta Version" ;
            return;
        }

        // Each frame moves the average frame time a tenth of the way toward the latest delta; a
        // steady 0.016 s gives 62.5, printed as "63".
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        float fps = 1.0f / deltaTime;

        fpsLabel.text = fps.ToString("0") + " fps" + " - Swipe Casters - Beta Version" ;
    }
}
