/*
 * Exercises the remove-ads purchase, restore and offline paths of the store screen opened from
 * Options. Paid and owned items are set through the static sets on GoogleIAB, and results are read
 * from the output, the current layer and the saved profile.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	void OpenOptions()
	{
		Boot(p => p.GameStartCount = 2);
		Run("tap Options", "wait 1.6");
	}

	[Fact]
	public void RemoveAdsFailsUnpaidAndTurnsTheAdsOffOncePaid()
	{
		OpenOptions();
		Run("tap RemoveAds", "wait 0.1");
		Assert.Contains("Alert: " + GS.APPLICATION_NAME + ": Purchase not paid", Output.ToString());
		Assert.Equal("Store", GameEngine.CurrentLayer);
		// An unpaid purchase keeps ads on and leaves the screen on the Store layer.
		Assert.True(SavedProfile().IsShowAds);

		// Item 0 of the in-app list is the remove-ads item, as the success message and IsShowAds
		// show.
		GoogleIAB.paid.Add(GS.InAppsID[0]);
		Run("tap RemoveAds", "wait 0.1");
		Assert.Contains("Purchase of Remove Ads is Successful", Output.ToString());
		Assert.False(SavedProfile().IsShowAds);
		Assert.Equal("Store", GameEngine.CurrentLayer);
		Assert.False(Active("00_ScriptObject_S0/ProgressIndicator"));
	}

	[Fact]
	public void RestoreGrantsWhatIsOwnedOrSaysThereIsNothing()
	{
		OpenOptions();
		Run("tap Restore");
		Assert.Contains("There are nothing to Restore.", Output.ToString());
		GoogleIAB.owned.Add(GS.InAppsID[0]);
		Run("tap Restore");
		Assert.Contains("Restore Sucessfully.", Output.ToString());
		Assert.False(SavedProfile().IsShowAds);
	}

	[Fact]
	public void TheStoreSaysWhenThereIsNoNetwork()
	{
		OpenOptions();
		Application.internetReachability = NetworkReachability.NotReachable;
		Run("tap RemoveAds", "wait 0.1");
		Assert.Equal("Store", GameEngine.CurrentLayer);
		Assert.False(Active("00_ScriptObject_S0/ProgressIndicator"));
		Run("tap Restore", "tap Back", "wait 1.6");
		// Three pieces after the split mean the message appeared exactly twice across these taps.
		Assert.Equal(3, Output.ToString().Split("Internet Connection Not Available").Length);
		// Offline, no billing query is made.
		Assert.DoesNotContain("Google billing: query", Output.ToString());
		// After Back, the options screen's Y is 20 to two decimal places.
		Assert.Equal(20f, Y("OptionsScreen"), 2);
	}
}
