/*
 * Checks how the profile is saved, encrypted, loaded and reset, how the image list is read from
 * its text resource, and how ChangeLayer holds input on a Wait layer. Some tests call GS directly
 * without booting. Each test writes GUEST.dat in its own temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Security;
using Xunit;

public class ProfileTests : GameTest
{
	[Fact]
	public void AnEncryptedProfileHoldsNoXmlAndLoadsBackOnlyWithItsKey()
	{
		GS.IsEncrypt = true;
		GS.SecurityKey = "a key";
		GS.PlayerProgress = new PlayerPreferance { HighScore = 42 };
		GS.PlayerProgress.RemovedTracks.Add(3);
		Assert.True(GS.SavePlayerPreferences());
		// The encrypted file must not contain the type name that the plain XML form would carry.
		Assert.DoesNotContain("PlayerPreferance", File.ReadAllText(ProfileFile));

		GS.PlayerProgress = new PlayerPreferance();
		Assert.True(GS.LoadPlayerPreferences());
		Assert.Equal(42, GS.PlayerProgress.HighScore);
		Assert.Equal(new List<int> { 3 }, GS.PlayerProgress.RemovedTracks);
		GS.SecurityKey = "another key";
		// Under another key, loading fails by returning false rather than by throwing.
		Assert.False(GS.LoadPlayerPreferences());
	}

	[Fact]
	public void EncryptionRoundTripsOnlyUnderTheSameKey()
	{
		string secret = Encryption.Encrypt("<profile/>", "key");
		// Encrypting the same text twice gives different results, yet each result decrypts back to
		// the text.
		Assert.NotEqual(secret, Encryption.Encrypt("<profile/>", "key"));
		Assert.Equal("<profile/>", Encryption.Decrypt(secret, "key"));
		// ThrowsAny also accepts subclasses of CryptographicException.
		Assert.ThrowsAny<CryptographicException>(() => Encryption.Decrypt(secret, "kez"));
	}

	[Fact]
	public void TheResetsPutTheirPartOfTheProfileBackAndSaveIt()
	{
		Boot(p =>
		{
			p.Coins = 3;
			p.SFXVolume = 0.2f;
			p.IsSwipeHelp = false;
			p.HighScore = 9;
			p.ReviewCount = 2;
		});
		// The test changes LevelCount after boot and never saves it itself. Finding 4 in the file
		// shows that ResetScore saves the whole profile and zeroes only HighScore.
		GS.PlayerProgress.LevelCount = 4;
		GS.Instance.ResetScore();
		PlayerPreferance saved = SavedProfile();
		Assert.Equal(0, saved.HighScore);
		Assert.Equal(4, saved.LevelCount);
		Assert.Equal(3, saved.Coins);
		Assert.Equal(0.2f, saved.SFXVolume);
		GS.Instance.ResetSettings();
		saved = SavedProfile();
		Assert.Equal(1f, saved.SFXVolume);
		Assert.True(saved.IsSwipeHelp);
		Assert.Equal(3, saved.Coins);
		GS.Instance.ResetGame();
		saved = SavedProfile();
		Assert.Equal(150, saved.Coins);
		Assert.Equal(0, saved.HighScore + saved.ReviewCount + saved.LevelCount + saved.GameStartCount);
	}

	[Fact]
	public void TheImageListComesFromItsResourceAndRevealedImagesLeaveOnlyTheWorkingCopy()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture uses a comma as the decimal separator, so this checks that the 0.5 offset
		// is still read as one half.
		CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
		GS.ReadImageFromFolder();
		CultureInfo.CurrentCulture = culture;
		Assert.Equal(4, GS.MainImageInfo.Count);
		Assert.Equal("Guitar", GS.MainImageInfo[1].FileName);
		Assert.Equal(0.5f, GS.MainImageInfo[1].Xoffset);
		Assert.Equal("GUITAR", GS.MainImageInfo[1].Answer);
		// A second Guitar entry makes 5 in all, so the removal must take out every copy: 3 remain,
		// while MainImageInfo keeps its 4.
		GS.ImageInfo.Add(GS.ImageInfo[1]);
		GS.RemoveRevealedImage("Guitar");
		Assert.Equal(3, GS.ImageInfo.Count);
		Assert.DoesNotContain(GS.ImageInfo, image => image.FileName == "Guitar");
		Assert.Equal(4, GS.MainImageInfo.Count);
		GS.ResetImageData();
		Assert.Equal(GS.MainImageInfo, GS.ImageInfo);
	}

	[Fact]
	public void AnImageRowWithTooFewColumnsThrows()
	{
		string resource = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "GuessPressions.txt");
		string original = File.ReadAllText(resource);
		File.WriteAllText(resource, "Drums\t0.5\t0.5\t0\t0\n");
		try
		{
			Assert.Throws<ArgumentOutOfRangeException>(GS.ReadImageFromFolder);
		}
		finally
		{
			// The shared resource is written back even when the assertion fails, because other
			// tests read it.
			File.WriteAllText(resource, original);
		}
	}

	[Fact]
	public void ChangeLayerParksInputOnWaitThenSwitches()
	{
		Boot();
		// Wait becomes current as soon as the coroutine starts, and Store only after the 1 s
		// delay: still Wait at 0.9 s, Store by 1.1 s.
		GS.Instance.StartCoroutine(GS.Instance.ChangeLayer(1f, "Store"));
		Assert.Equal("Wait", GameEngine.CurrentLayer);
		Run("wait 0.9");
		Assert.Equal("Wait", GameEngine.CurrentLayer);
		Run("wait 0.2");
		Assert.Equal("Store", GameEngine.CurrentLayer);
	}
}
