/*
 * Reparents the charSet transform under the level's current hero, through the instance set in
 * Awake.
 */
using UnityEngine;

public class SetManager : MonoBehaviour
{
    public static SetManager Ins;

    public Transform charSet;
    void Awake()
    {
        Ins = this;
    }

    public void attachToHero ()
    {
        charSet.SetParent(LevelManager.Ins.CurrentHero.transform);
    }
}
