/*
 * Opens and closes the restore-purchases menu through the shared instance set in Awake; closing
 * the menu and restoring both play the GUI click sound.
 */
using UnityEngine;

public class RestorePurchases : MonoBehaviour
{
    public static RestorePurchases Ins;

    public GameObject restoreMenu;

    void Awake()
    {
        Ins = this;
    }

    public void showRestoreMenu()
    {
        restoreMenu.SetActive(true);
    }

    public void hideRestoreMenu()
    {
        SoundFX.Ins.PlayGuiSnd();
        restoreMenu.SetActive(false);
    }

    public void restorePurchases ()
    {
        SoundFX.Ins.PlayGuiSnd();
    }


}
