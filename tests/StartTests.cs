using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FreshInstallReachesMainThroughIntro()
	{
		Play.ToMain();
		Assert.True(Play.Logged("Game Data install") || PlayerPrefs.HasKey("Install"));
		Assert.Equal("Main", Engine.sceneName);
		Play.NoErrors();
	}
}
