/*
 * Links a carousel child to its Unlockable and shows it either half transparent or fully opaque.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockableConnector : MonoBehaviour {
    public Unlockable unlockable;
    public Image img;

    public void setTransparent()
    {
        img.color = new Color(255, 255, 255, 0.5f);
    }
    public void setNormal()
    {
        img.color = new Color(255, 255, 255, 1.0f);
    }
}
