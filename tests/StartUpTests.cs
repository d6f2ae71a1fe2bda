/*
 * Checks where each launch lands and what the saved profile holds. The first two boots show the
 * splash and the third opens the main menu.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests : GameTest
{
	[Fact]
	public void TheFirstTwoLaunchesShowTheSplashThenTheMenuAndTheThirdOpensTheMenu()
	{
		Boot();
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(1, SavedProfile().GameStartCount);
		Run("wait 7");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Boot();
		Assert.Equal("Splash", Application.loadedLevelName);
		Boot();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The count stops at 2 once the splash is skipped.
		Assert.Equal(2, SavedProfile().GameStartCount);
	}

	[Fact]
	public void AProfileThatIsNotXmlFallsBackToTheDefaults()
	{
		// Nonzero in-memory values show that the defaults replace them when the file cannot be
		// read.
		GS.PlayerProgress.GameStartCount = 5;
		GS.PlayerProgress.Coins = 3;
		File.WriteAllText(ProfileFile, "not a profile");
		Boot();
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(1, SavedProfile().GameStartCount);
		Assert.Equal(150, SavedProfile().Coins);
	}
}
