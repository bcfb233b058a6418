/// <summary>
/// Constant strings shared by the code.
/// </summary>
public static class R
{
	public const string GiveUserReward_Add = "GiveUserReward_Add";
}
