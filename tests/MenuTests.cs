using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MissionMenuShowsTheMissionsThatProgressHasOpened()
	{
		PlayerPrefs.SetInt("Quest_1", 2);
		Load("Men");
		Click("Story");
		Engine.Frame();
		Assert.True(Shows("Mission 3"));
		Assert.False(Shows("Mission 4"));
		Assert.False(Shows("Bonus mission"));
	}
}
