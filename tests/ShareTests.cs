using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
	static void Share(string button)
	{
		Run("tap Share", "wait 1.6", "tap " + button);
	}

	void AssertDone(string alert, string layer)
	{
		// With a null alert the expected text is just the "Alert: name: " prefix, so asserting
		// false means no alert of any kind appeared.
		Assert.Equal(alert != null, Output.ToString().Contains("Alert: " + GS.APPLICATION_NAME + ": " + alert));
		Assert.False(Active("00_ScriptObject_S0/ProgressIndicator"));
		Assert.Equal(layer, GameEngine.CurrentLayer);
		// Clearing here makes the next DoesNotContain checks see only output from the following
		// share.
		Output.GetStringBuilder().Clear();
	}

	[Fact]
	public void FacebookLogsInAsksToPublishAndPostsThenPostsStraightAway()
	{
		Boot(p => p.GameStartCount = 2);
		Share("FB");
		Assert.Contains("Facebook: login with read permissions email", Output.ToString());
		Assert.Contains("Facebook: ask for publish permissions publish_actions", Output.ToString());
		Assert.Contains("Facebook: share dialog link=http://share.example/" + GS.APPLICATION_NAME.ToLowerInvariant() + ",", Output.ToString());
		AssertDone("Successfully posted", "Base");
		Share("FB");
		// A second share reuses the earlier login and publish permission, so neither prompt is
		// logged again.
		Assert.DoesNotContain("Facebook: login", Output.ToString());
		Assert.DoesNotContain("Facebook: ask", Output.ToString());
		AssertDone("Successfully posted", "Base");
	}

	[Fact]
	public void EachFailedFacebookStepHidesTheIndicatorAndGivesInputBack()
	{
		Boot(p => p.GameStartCount = 2);
		// A failed login ends with no alert, while the later failing steps each end with "Failed
		// to post".
		FacebookAndroid.failStep = "login";
		Share("FB");
		AssertDone(null, "Base");
		foreach (string step in new[] { "publish", "dialog", "cancel" })
		{
			FacebookAndroid.failStep = step;
			Share("FB");
			AssertDone("Failed to post", "Base");
		}
	}

	[Fact]
	public void TwitterLogsInWhenNeededAndPostsFromTheMenuAndTheGameOverScreen()
	{
		Boot(p =>
		{
			p.GameStartCount = 2;
			p.IsSwipeHelp = false;
		});
		Share("Twitter");
		Assert.Contains("Twitter: login dialog", Output.ToString());
		Assert.Contains("Twitter: post Time to pep up the music", Output.ToString());
		AssertDone("Successfully posted", "Base");
		Run("tap Play", "wait 0.1");
		PlayRound();
		// Drops the round's output so the login check below sees only the second share.
		Output.GetStringBuilder().Clear();
		Share("Twitter");
		Assert.DoesNotContain("Twitter: login", Output.ToString());
		// Sharing from the game over screen returns to the GameOver layer, not Base.
		AssertDone("Successfully posted", "GameOver");
	}

	[Fact]
	public void AFailedTwitterLoginOrPostHidesTheIndicatorAndGivesInputBack()
	{
		Boot(p => p.GameStartCount = 2);
		TwitterAndroid.failStep = "login";
		Share("Twitter");
		AssertDone(null, "Base");
		TwitterAndroid.failStep = "post";
		Share("Twitter");
		AssertDone("Failed to post", "Base");
	}
}
