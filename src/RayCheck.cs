/*
 * While the unlockables menu is open, casts a 2D ray each frame from this object and passes any
 * hit to UnlockablesManager.checkItemData.
 */
using UnityEngine;
using UnityEngine.Events;

public class RayCheck : MonoBehaviour {

    private RaycastHit2D buttonHit;

    private void Update()
    {
        if (!UnlockablesManager.Ins.isMenuOpen)
            return;

        // Physics2D.Raycast takes a direction, so buttonEndPos's local position is used as a
        // direction vector, not as a target point.
        buttonHit = Physics2D.Raycast(transform.position, UnlockablesManager.Ins.buttonEndPos.localPosition);

        if (buttonHit)
        {
            UnlockablesManager.Ins.checkItemData(buttonHit);
        }

    }

}
