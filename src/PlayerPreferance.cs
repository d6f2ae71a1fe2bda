/*
 * Holds the player's settings and progress, which GS serializes as XML. The constructor runs
 * SetDefaults, which calls ResetSettings and ResetLeaderboards and then sets the rest, such as 150
 * starting coins and ads shown. ResetSettings turns sound, music and swipe help on, with both
 * volumes at full.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerPreferance
{
	
	public float			AppVersion;
	public bool				IsSwipeHelp;
	public bool				IsShowAds;
	public bool				IsSFX;
	public float			SFXVolume;
	public bool				IsMusic;
	public float			MusicVolume;
	public float			Coins;
	public bool				IsAleradyRated;
	public bool				IsAleradyRevied;
	public int				LevelCount;
	public int				ReviewCount;
	public int				HighScore;
	public int				GameOverCount;
	public int				GameStartCount;
	public int                              CurrentTrack;
        public List<int>                        RemovedTracks;
	
	public PlayerPreferance ()
	{
		SetDefaults();
	}

        bool isReset;
	public void SetDefaults()
	{
            ResetSettings();
            ResetLeaderboards();
	    // Fresh defaults carry the current version, so the upgrade check in GS does not fire for
	    // them.
	    AppVersion = GS.APPLICATION_VERSION;
	    IsAleradyRated = false;
	    IsAleradyRevied = false;
            Coins = 150;
	    LevelCount = 0;
	    ReviewCount = 0;
	    HighScore = 0;
	    GameOverCount = 0;
	    GameStartCount = 0;
	    IsShowAds = true;
            CurrentTrack = 0;
            RemovedTracks = new List<int>();
	}
	
	public void ResetSettings()
	{
		IsSFX = true;
		SFXVolume = 1.0f;
		IsMusic = true;
		MusicVolume = 1.0f;
	    IsSwipeHelp = true;
	}
	
	public void ResetLeaderboards()
	{
		HighScore = 0;
	}
}
