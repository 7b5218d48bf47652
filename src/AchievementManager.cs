/// <summary>
/// Holds string keys as constants: clears of levels 1 to 4, three character unlocks, story read,
/// full silver and full gold, plus one leaderboard key; it has no state or methods, so callers only
/// read these values.
/// </summary>
public class AchievementManager
{
	public const string KEY_LEVEL_CLEAR_1	= "achievement_level_clear_1";
	public const string KEY_LEVEL_CLEAR_2	= "achievement_level_clear_2";
	public const string KEY_LEVEL_CLEAR_3	= "achievement_level_clear_3";
	public const string KEY_LEVEL_CLEAR_4	= "achievement_level_clear_4";

	public const string KEY_UNLOCK_MAGE		= "achievement_unlock_mage";
	public const string KEY_UNLOCK_RACOON	= "achievement_unlock_racoon";
	public const string KEY_UNLOCK_WITCH	= "achievement_unlock_white_witch";

	public const string KEY_STORY_READ	= "achievement_story_read";
	public const string KEY_FULL_SILVER	= "achievement_full_silver";
	public const string KEY_FULL_GOLD	= "achievement_full_gold";

	public const string KEY_LEADERBOARDS = "leaderboard_best_score";
}
