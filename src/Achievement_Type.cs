/// <summary>
/// Achievement indexes for UIManager.ChangeAchievement.
/// </summary>
public static class Achievement_Type
{
	public const int ResurgenceTimes = 3;
	public const int PcLevelUpTimes = 4;
}
