// Crowns for a time-trial best time against the hole's gold time.
public static class TimeTrialCard
{
	/// <summary>
	/// 3 at or under the gold time, 2 up to one and a half times it, 1 for any slower time, and 0
	/// when there is no best time yet.
	/// </summary>
	public static int GetNumberOfCrowns(float bestTime, float goldTime)
	{
		if (bestTime <= 0.0f)
		{
			return 0;
		}

		if (bestTime <= goldTime)
		{
			return 3;
		}

		if (bestTime <= goldTime * 1.5f)
		{
			return 2;
		}

		return 1;
	}
}
