/*
 * Plays rounds through the host and checks the bars, the zones moving on them, the score, the
 * game-over screen, and what follows a game: the track drawn for a replay, ads and review prompts.
 * Most tests use OpenGame, which skips the help round, then raise all four bars and touch twice to
 * start. Some step HostLoop frame by frame or set touches directly.
 */
using System;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	static void Replay(string button)
	{
		Run("tap " + button, "wait 0.1");
	}

	static exSpriteBorder Bar(string name)
	{
		return GameObject.Find(name).GetComponent<exSpriteBorder>();
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void TheFirstRoundShowsHowToPlayAndATapStartsIt()
	{
		Boot(p => p.GameStartCount = 2);
		Run("tap Play", "wait 1");
		Assert.True(Active("Hand"));
		// One second in, only Piano has risen and plays; Guitar is still at its resting 355.
		Assert.True(Bar("Piano").height >= 760f);
		Assert.True(Bar("Piano").audio.isPlaying);
		Assert.Equal(355f, Bar("Guitar").height);
		Run("wait 10");
		Assert.All(Bars, name => Assert.True(Bar(name).height >= 760f && Bar(name).audio.isPlaying));
		Assert.True(Active("HelpTxtObj"));
		// Tapping PlayerScore ends the help: the hand and the text hide, and the saved profile has
		// IsSwipeHelp false, the flag OpenGame clears to skip this round.
		Run("tap PlayerScore");
		Assert.False(Active("Hand"));
		Assert.False(Active("HelpTxtObj"));
		Assert.False(SavedProfile().IsSwipeHelp);
	}

	[Fact]
	public void ARoundScoresThePlayingInstrumentsAndEndsWhenAllAreSilent()
	{
		OpenGame(p => p.HighScore = 5);
		RaiseBars();
		Assert.True(Active("HelpTxtObj"));
		Run("touch 320 300 0.1", "touch 320 300 0.1");
		Assert.False(Active("HelpTxtObj"));
		Assert.Equal("x4", GameObject.Find("ScoreXObj").renderer.material.mainTexture.name);
		int score = int.Parse(Text("PlayerScore"));
		Run("wait 0.1");
		Assert.Equal(score + 12, int.Parse(Text("PlayerScore")));

		Run("wait 5");
		Assert.Equal("GameOver", GameEngine.CurrentLayer);
		int final = int.Parse(Text("YourScore"));
		// The preset high score of 5 gives way to the round's final score, which is saved, shown
		// as best and submitted to the leaderboard.
		Assert.Equal(final, SavedProfile().HighScore);
		Assert.Equal(final.ToString(), Text("BestScore"));
		Assert.Contains("Swarm: submit score " + final + " to leaderboard 18459", Output.ToString());
		Assert.False(Active("ActiveBtns"));
		// The game-over animation is still running: its buttons appear only after 8 more seconds,
		// and the score panel ends at y -1.1.
		Run("wait 8");
		Assert.True(Active("ActiveBtns"));
		Assert.Equal(-1.1f, Y("ScoreObj"), 2);
	}

	[Fact]
	public void ReleasedBarsFallToTheFloorAndOnePlayingInstrumentKeepsTheRoundGoing()
	{
		OpenGame();
		StartRound();
		exSpriteBorder piano = Bar("Piano");
		for (int frame = 0; frame < 150; frame++)
		{
			// Tying the piano bar's height to its zone's y each frame keeps that one instrument in
			// play while the others are left alone. The 150 frames last 5 s at the stub's 1/30 s.
			piano.height = (Y("PianoZone") + 7.43f) * 100f;
			HostLoop.RunFrame();
		}
		Assert.Equal("Base", GameEngine.CurrentLayer);
		Assert.True(piano.audio.isPlaying);
		Assert.All(new[] { "Guitar", "Beats", "Vocal" }, name =>
		{
			// Left alone, a bar sinks to between 350 and 355 and falls silent.
			Assert.InRange(Bar(name).height, 350f, 355f);
			Assert.False(Bar(name).audio.isPlaying);
		});
		Run("wait 8");
		Assert.Equal("GameOver", GameEngine.CurrentLayer);
	}

	[Fact]
	public void TwoFingersHoldTwoBarsUpAlike()
	{
		OpenGame();
		StartRound();
		float piano = Bar("Piano").height, guitar = Bar("Guitar").height;
		// Raw touch positions use the camera's bottom-left origin as is, unlike the touch command
		// built by Touch, which flips y.
		UnityEngine.Touch Finger(string bar) => new UnityEngine.Touch { position = Camera.main.WorldToScreenPoint(GameObject.Find(bar).renderer.bounds.center) };
		HostLoop.SetTouches(Finger("Piano"), Finger("Guitar"));
		Run("wait 0.3");
		Assert.Equal(Bar("Guitar").height - guitar, Bar("Piano").height - piano, 1);
	}

	[Fact]
	public void ReplayKeepsOrDrawsATrackAndRefillsThePoolAfterAllNine()
	{
		OpenGame(p =>
		{
			// Track 8 is current and tracks 0 to 7 are already used. Clip names count from 1, so
			// track 8 plays as Piano 9, and keeping it brings the used list to all nine.
			p.CurrentTrack = 8;
			p.RemovedTracks.AddRange(new[] { 0, 1, 2, 3, 4, 5, 6, 7 });
		});
		PlayRound();
		Replay("Rep_Same");
		Assert.Equal("Piano 9", Bar("Piano").audio.clip.name);
		Assert.Equal(9, SavedProfile().RemovedTracks.Count);

		PlayRound();
		// With all nine used, drawing another track clears the used list and records only the new
		// track.
		Replay("Rep_Other");
		PlayerPreferance refilled = SavedProfile();
		Assert.Equal(new List<int> { refilled.CurrentTrack }, refilled.RemovedTracks);
		Assert.Equal("Vocal " + (refilled.CurrentTrack + 1), Bar("Vocal").audio.clip.name);

		PlayRound();
		Replay("Rep_Other");
		PlayerPreferance drawn = SavedProfile();
		Assert.NotEqual(refilled.CurrentTrack, drawn.CurrentTrack);
		Assert.Equal(new List<int> { refilled.CurrentTrack, drawn.CurrentTrack }, drawn.RemovedTracks);
	}

	[Fact]
	public void ReplayIsIgnoredUntilTheGameOverAnimationEnds()
	{
		OpenGame();
		StartRound();
		// The buttons showing is not enough: a replay tapped then is ignored and works only 2 s
		// later.
		while (!Active("ActiveBtns"))
			HostLoop.RunFrame();
		Replay("Rep_Same");
		Assert.Equal("GameOver", GameEngine.CurrentLayer);
		Run("wait 2");
		Replay("Rep_Same");
		Assert.Equal("Base", GameEngine.CurrentLayer);
	}

	[Fact]
	public void PauseStopsTheZonesAndMutesTheBarsAndResumeUndoesIt()
	{
		OpenGame();
		StartRound();
		Run("tap Pause");
		// The zone's y is read right after Pause, so an unchanged value 1.6 s later shows that the
		// zones stopped.
		float zone = Y("PianoZone");
		Run("wait 1.6");
		Assert.Equal(zone, Y("PianoZone"));
		Assert.All(Bars, name => Assert.True(Bar(name).audio.mute));
		Run("tap Resume", "wait 0.3");
		Assert.NotEqual(zone, Y("PianoZone"));
		Assert.All(Bars, name => Assert.False(Bar(name).audio.mute));
	}

	[Fact]
	public void AnAdFollowsAGameWhileAdsAreOn()
	{
		OpenGame();
		PlayRound();
		Assert.Contains("Chartboost: show interstitial Default", Output.ToString());
		GS.PlayerProgress.IsShowAds = false;
		Output.GetStringBuilder().Clear();
		Replay("Rep_Same");
		PlayRound();
		Assert.Contains("Swarm: submit score", Output.ToString());
		Assert.DoesNotContain("show interstitial", Output.ToString());
	}

	[Fact]
	public void EveryFifthGameAsksForAReviewUntilThePlayerRates()
	{
		OpenGame(p => p.ReviewCount = 4);
		PlayRound();
		Assert.Contains("Review prompt", Output.ToString());
		// After later, the next game asks nothing. With ReviewCount set back to 4 the prompt
		// returns, and rating saves IsAleradyRevied.
		Run("press later");
		Assert.False(GS.IsInReview);
		Output.GetStringBuilder().Clear();
		Replay("Rep_Same");
		PlayRound();
		Assert.DoesNotContain("Review prompt", Output.ToString());

		GS.PlayerProgress.ReviewCount = 4;
		Replay("Rep_Same");
		PlayRound();
		Assert.Contains("Review prompt", Output.ToString());
		Run("press rate");
		Assert.True(SavedProfile().IsAleradyRevied);
	}
}
