using UnityEngine;
using UnityEngine.Analytics;

// Tuto en el que se basa el código
// https://docs.unity3d.com/es/current/Manual/UnityAnalyticsCustomEvents.html

public class Analytics_M : MonoBehaviour
{
	public static Analytics_M Ins;

	public static string KEY_STAGE_1_CLEAR = "Stage1Clear";
	public static string KEY_STAGE_2_CLEAR = "Stage2Clear";
	public static string KEY_STAGE_3_CLEAR = "Stage3Clear";
	public static string KEY_STAGE_4_CLEAR = "Stage4Clear";
	public static string KEY_STORY_SELECT = "StorySelect";
	public static string KEY_UNLOCJABLES_SELECT = "UnlockablesSelect";

	private void Awake()
	{
		Ins = this;
	}

	//==============================================
	//		STAGES CLEAR ANALYTICS

	public void reportStageClear()
	{
		switch (Game.c_Level)
		{//nivel bueno por menú Main Menu (estadísticas)
			case 1:         //Report Stage 1
				Analytics.CustomEvent(Analytics_M.KEY_STAGE_1_CLEAR);
				break;
			case 2:        //Report Stage 2
				Analytics.CustomEvent(Analytics_M.KEY_STAGE_2_CLEAR);
				break;
			case 3:         //Report Stage 3
				Analytics.CustomEvent(Analytics_M.KEY_STAGE_3_CLEAR);
				break;
			case 4:        //Report Stage 4
				Analytics.CustomEvent(Analytics_M.KEY_STAGE_4_CLEAR);
				break;
		}
	}

	//==============================================
	//		  MENUS ANALYTICS

	public void reportStorySelect()
	{
		Analytics.CustomEvent(Analytics_M.KEY_STORY_SELECT);
	}

	public void reportUnlockablesSelect()
	{
		Analytics.CustomEvent(Analytics_M.KEY_UNLOCJABLES_SELECT);
	}
}
