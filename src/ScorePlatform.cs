// Which score services AchievementController and ScoreController report to.
public static class ScorePlatform
{
	public static bool OpenfeintAvailability = true;
	public static bool GamecentreAvailability = true;
}
