/*
 * The best score, saved under the PlayerPrefs key "Best" (the result screen reads it there).
 * checkBestScoreUx shows the best score label once a game, when the score passes a saved best;
 * checkBestScore saves a higher score and reports the best to the leaderboard.
 */
using UnityEngine;

public class BestScore : MonoBehaviour
{
	public static BestScore Ins;

	public const string KEY_BEST = "Best";

	public bool bestScoreShowed;

	void Awake ()
	{
		Ins = this;
	}

	public void checkBestScoreUx ()
	{
		if (bestScoreShowed)
			return;

		int _best = PlayerPrefs.GetInt (KEY_BEST);
		if (_best > 0 && LevelManager.Ins.mScore > _best) {
			bestScoreShowed = true;
			UxManager.Ins.activateBestScoreLabel ();
		}
	}

	public void checkBestScore ()
	{
		int _best = PlayerPrefs.GetInt (KEY_BEST);
		if (LevelManager.Ins.mScore > _best) {
			_best = LevelManager.Ins.mScore;
			PlayerPrefs.SetInt (KEY_BEST, _best);
		}

		GooglePlay.Ins.reportBestScore (_best);
	}
}
