/*
 * Times the splash logo level in frames against its FixedUpdate ticks. The logo sounds play on
 * schedule, level 1 then loads on its own at tick 250, and a touch skips ahead only after tick 20.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplashTests
{
	static AudioSource Logo(string name)
	{
		// Finds a logo sound object under GameFlowControl by name and returns its AudioSource.
		return Play.Find("GameFlowControl/" + name).GetComponent<AudioSource>();
	}

	[Fact]
	public void TheLogoPlaysItsSoundsThenTheLoginLevelLoadsByItself()
	{
		Play.Start();
		Host.Frames(18); // 15 FixedUpdate ticks
		// After 15 ticks, SELogo1 has played twice.
		Assert.Equal(2, Logo("SELogo1").playCount);
		Host.Frames(281); // tick 249
		Assert.Equal(5, Logo("SELogo1").playCount);
		Assert.Equal(1, Logo("SELogo2").playCount);
		// At tick 249 the level is still 0; the next frame reaches tick 250.
		Assert.Equal(0, Application.loadedLevel);
		Host.Frame(); // tick 250
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Master").GetComponent<Master>());
		Assert.NotNull(GameObject.Find("SDK_Xiaomi").GetComponent<CN_Sdk_Xiaomi>());
		Assert.NotNull(GameObject.Find("DataMaster").GetComponent<DataMaster>());
		Assert.NotNull(GameObject.Find("GameFlowControl").GetComponent<LoginUseMainFlow>());
		// The objects of level 1 exist and CompanyLogo is gone.
		Assert.Null(GameObject.Find("CompanyLogo"));
	}

	[Fact]
	public void ATouchSkipsTheLogoOnlyAfterTick20()
	{
		// Touches are read in FixedUpdate, so each one is made in a frame that runs a tick.
		Play.Start();
		Host.Frames(10);
		Play.Command("touch");
		Host.Frame(); // tick 9
		Host.Frames(20);
		// The touch at tick 9 came too early and is ignored, so 20 more frames still leave level
		// 0.
		Assert.Equal(0, Application.loadedLevel);
		Play.Command("touch");
		Host.Frame(); // tick 26
		Assert.Equal(1, Application.loadedLevel);
	}
}
