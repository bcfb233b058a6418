using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void TheStartShowsTheMainMenuWithThePlayersIdAndTheExampleSessionVisitsAchievement()
	{
		Assert.Contains("Camera/MainMenu/PlayerId: ID:" + com.aldenia.gamecenter.sdk.offline.api.SdkAPI.getUid(), Screen);
		Do("click AchieveButton", "wait 2");
		Assert.Contains("Camera/Achievement/Return", Screen);
		Assert.DoesNotContain("Camera/MainMenu/", Screen);
		Do("click Return", "wait 2");
		Assert.Contains("Camera/MainMenu/AchieveButton", Screen);
		Assert.DoesNotContain("Error", Log.ToString());
	}
}
