using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TheMenuOpensItsPanelsTheLeaderboardAndTheGameAndTheGameGoesBack()
	{
		Boot(p => p.GameStartCount = 2);
		Run("tap Options", "wait 1.6");
		Assert.Equal(0f, Y("OptionsScreen"), 2);
		Assert.Equal("Store", GameEngine.CurrentLayer);
		// Coins change only in memory here; reading 7 back from the file after Back shows that
		// closing the options saves the profile.
		GS.PlayerProgress.Coins = 7;
		Run("tap Back", "wait 1.6");
		Assert.Equal(20f, Y("OptionsScreen"), 2);
		Assert.Equal("Base", GameEngine.CurrentLayer);
		Assert.Equal(7, SavedProfile().Coins);

		Run("tap Share", "wait 1.6");
		Assert.Equal(-2f, Y("ShareFeedBack"), 2);
		Assert.Equal("Share", GameEngine.CurrentLayer);
		Run("tap Close", "wait 1.6");
		Assert.Equal(20f, Y("ShareFeedBack"), 2);
		Assert.Equal("Base", GameEngine.CurrentLayer);

		Run("tap GameCenter");
		Assert.Contains("Swarm: show leaderboard 18459", Output.ToString());
		Run("tap Play", "wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Run("tap Pause", "wait 1.6", "tap Restart", "wait 0.1");
		// Counting the log line shows that Restart loaded GamePlay a second time, and the fresh
		// pause panel is closed again at 20.
		Assert.Equal(2, Output.ToString().Split("Loaded level GamePlay").Length - 1);
		Assert.Equal(20f, Y("PauseScreen"), 2);
		// With a path, Find starts only from a root object, so this picks the button under
		// PauseScreen rather than any object named MainMenu.
		Run("tap Pause", "wait 1.6", "tap PauseScreen/MainMenu", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ButtonsAnswerOnlyOnTheirLayerAndBackOnlyWhileTheOptionsShow()
	{
		Boot(p => p.GameStartCount = 2);
		// Back, tapped before the options have finished opening, has no effect, and Play is then
		// ignored while Store is current.
		Run("tap Options", "tap Back", "wait 1.6");
		Assert.Equal(0f, Y("OptionsScreen"), 2);
		Assert.Equal("Store", GameEngine.CurrentLayer);
		Run("tap Play", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheKnobFollowsTouchesOnItsTrackAndItsReleaseSavesTheVolume()
	{
		Boot(p => p.GameStartCount = 2);
		Transform knob = GameObject.Find("Sound").transform;
		Assert.Equal(2.6f, knob.localPosition.x, 3);
		Run("tap Options", "wait 1.6", Touch(2.8f, 3f, 0.2f));
		Assert.Equal(2.6f, knob.localPosition.x, 3);
		Run(Touch(2.4f, 3f, 0.2f));
		Assert.Equal(2.4f, knob.localPosition.x, 2);
		// The saved volume is the knob's x divided by 2.6, its starting place: 2.4 / 2.6 ≈ 0.923.
		Assert.Equal(2.4f / 2.6f, SavedProfile().SFXVolume, 2);

		// Booting again without a profile reads the saved file, so both the knob and the Vocal
		// bar's volume come back from it.
		Boot();
		Assert.Equal(2.4f, GameObject.Find("Sound").transform.localPosition.x, 2);
		Run("tap Play", "wait 0.1");
		Assert.Equal(2.4f / 2.6f, GameObject.Find("Vocal").audio.volume, 2);
	}

	[Fact]
	public void TheProgressIndicatorShowsWithItsAnimationAndHides()
	{
		Boot();
		GameObject indicator = GameObject.Find("00_ScriptObject_S0/ProgressIndicator");
		Assert.False(indicator.activeSelf);
		GS.ProgressIndicator(true);
		Assert.True(indicator.activeSelf);
		Assert.True(GameObject.Find("00_ScriptObject_S0/ProgressIndicator/Progress").animation.IsPlaying("RotateProgressIndicator"));
		GS.ProgressIndicator(false);
		Assert.False(indicator.activeSelf);
	}
}
