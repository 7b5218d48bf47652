/*
 * Draws seven buttons, one for each feedback type cast from 0 to 6, and each button triggers that
 * haptic feedback when pressed.
 */
using UnityEngine;

public class iOSHapticFeedbackExample : MonoBehaviour
{
    void OnGUI()
    {
        for (int i = 0; i < 7; i++)
        {
            if (GUI.Button(new Rect(0, i * 60, 300, 50), "Trigger " + (iOSHapticFeedback.iOSFeedbackType)i))
            {
                iOSHapticFeedback.Instance.Trigger((iOSHapticFeedback.iOSFeedbackType)i);
            }
        }
    }
}
