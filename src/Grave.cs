/*
 * When callResult is called, starts the level 6 story if StoryManager flags it, otherwise shows
 * the Defeat result screen.
 */
using UnityEngine;

public class Grave : MonoBehaviour
{
    public void callResult()
    {
        if (StoryManager.Ins.showStoryLevel6)
        {
            StoryManager.Ins.startStoryBase6();
        }
        else
        {
            ResultScreen.Ins.showResultScreen("Defeat");
        }
    }
}
