/*
 * Keeps the game's shared state in static fields and moves player progress between memory and
 * storage. Awake registers this component for named notifications and makes it the instance. Start
 * then finds the progress indicator objects and loads saved progress. It opens the splash scene
 * for the first two launches and the main menu after that, then saves. Any load failure posts
 * LoadDefaultData, which this component observes and handles by replacing progress with defaults.
 * Image entries are read from a tab-separated resource into a master list, copied to a working
 * list, and pruned by file name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.P31;
using IxlaVel.Gaming.Engine.Security;

public class GS : MonoBehaviour {
	
	/// <summary>
	/// Save and load read the static IsEncrypt and SecurityKey below, not these two instance
	/// fields.
	/// </summary>
	public					bool			IsEncryptDataFile = false;
	public					string			EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
	public const float						APPLICATION_VERSION = 1.0f;
	public const string						APPLICATION_URL	= "http://app.mytunes.example/";
	public const string						APPLICATION_NAME = "MyTunes";
	public const string						FEEDBACK_EMAIL = "feedback@mytunes.example";
	/// <summary>
	/// Load and LoadDefaultData replace this object rather than editing it, so a reference held
	/// elsewhere will not see later progress.
	/// </summary>
	public static PlayerPreferance	      			PlayerProgress = new PlayerPreferance();
	public static GameStatus				GamePlayStatus = GameStatus.None;
	public static GameStatus 				lastGamePlayStatus = GameStatus.None;
	public static string					NextScene = string.Empty;
	public static readonly string[]				GameEndMessage =  {(string.Empty)};
	private static GS 					instance;
	public static string					SecurityKey;
	public static int           				Score;
	public static bool           				IsEncrypt = false;
	private string[]					highscore;
	public static   StoreKitP31				StoreKit;
	public static   GameCenterP31				GameCenterKit;
        public Transform                                         SoundControlers;
        private static GameObject                               progressBar;
        private static GameObject                               progressIndicator;
        public static bool                                          IsInReview;
        public static string                                      LastLayer;
        public static bool IsTicking = false;
        public static int PointsForCoin = 10;
        public static int CoinsOnPoints = 1;
        public static int PointSinceLastCoin = 0;
        public static int StopCost = 100;
        public static int StopTime = 5;
        public static int CountDownValue = 15;
        public static Bounds gameAreaBounds = new Bounds(-2.04f, -7.14f, 6.12f , 2.04f);
        public static float TileWidth2 = 2.04f;
        public static float GenPosY = -8.1975f;
        public static string[] InAppsID = { "mytunes.removeads" };

        /// <summary>
        /// MainImageInfo holds every entry read from the resource. ImageInfo is the working list
        /// that RemoveRevealedImage shrinks and ResetImageData rebuilds.
        /// </summary>
        public static List<ImageData> ImageInfo = new List<ImageData>();
        public static List<ImageData> MainImageInfo = new List<ImageData>();
        public static List<int> SoundTracks = new List<int>();

	public static GS Instance
	{
		get
		{
			// AddComponent runs Awake, which also assigns the field, so the getter returns the new
			// component either way.
			if (instance == null)
				instance = new GameObject("GS").AddComponent<GS>();
			return instance;
		}
	}
	
	float gametime;
	string gametimedata;


        void Awake()
	{
		GamePlayStatus = GameStatus.Open;
		NotificationCentre.Instance.AddObserver(this, "LoadLocalSettings");
		//Observer for Sharing Game
		NotificationCentre.Instance.AddObserver(this, "ShareGame");
		//Observer for Sharing Game Score
		NotificationCentre.Instance.AddObserver(this, "ShareScore");
		//Observer for Sharing Game Chalange
		NotificationCentre.Instance.AddObserver(this, "Chalange");
		//Observer for Loading Default Data
		NotificationCentre.Instance.AddObserver(this, "LoadDefaultData");
		NotificationCentre.Instance.AddObserver(this, "UserPrefrenceLoaded");
		NotificationCentre.Instance.AddObserver(this, "ShowLeaderboard");
		NotificationCentre.Instance.AddObserver(this, "AdsAward");
		NotificationCentre.Instance.AddObserver(this, "FreeCoins");
		NotificationCentre.Instance.AddObserver(this, "FreeCoinsFail");
		// Overwrites any earlier value, so the most recently awakened GS is the one Instance
		// returns.
		instance = this;
	}
	
	void Start ()
	{
        // ProgressIndicator uses both lookups, so these objects must exist at these paths when
        // Start runs.
        progressBar = GameObject.Find("00_ScriptObject_S0/ProgressIndicator");
        progressIndicator = GameObject.Find("00_ScriptObject_S0/ProgressIndicator/Progress");
        ProgressIndicator(false);
        LoadPlayerPreferences();
        SoundTracks = new List<int>();
        for (int i = 0; i < 9; i++)
        {
            SoundTracks.Add(i);
        }
        // A stored version older than the constant is stamped up to it; a saved 0.9 becomes 1.0.
        if (PlayerProgress.AppVersion < APPLICATION_VERSION)
		{
			UpdateVersion();
		}
		
		
		// GameStartCount goes from 0 to 1 on the first launch and from 1 to 2 on the second, each
		// time showing Splash. From the third launch on it stays at 2 and MainMenu loads.
		if(PlayerProgress.GameStartCount < 2)
		{
			PlayerProgress.GameStartCount++;
			Application.LoadLevel("Splash");
		}
		else
		{
			Application.LoadLevel("MainMenu");
		}
		
		// Saving here keeps the incremented start count and the upgraded version.
		SavePlayerPreferences();
	}

	void LoadDefaultData ()
	{
		// Handles the LoadDefaultData notification that loading posts on failure; the new object
		// starts from SetDefaults.
		PlayerProgress = new PlayerPreferance();
	}
	
	void UserPrefrenceLoaded ()
	{
		MyDebug.Log("User Preferance Loaded");
		
		if (PlayerProgress.AppVersion < APPLICATION_VERSION)
		{
			UpdateVersion();
		}
		
		SavePlayerPreferences();
	}
	
	void UpdateVersion ()
	{
	    PlayerProgress.AppVersion = APPLICATION_VERSION ;
	}
	
	public static bool SavePlayerPreferences()
	{
		bool retValue = false;
		
		try
		{
			// Progress is written as XML, encrypted only when IsEncrypt is set, and stored under
			// the fixed GUEST name. LoadPlayerPreferences must use the same name and encryption
			// setting to read it back.
			string xmlStr = GameEngine.Serialize(typeof(PlayerPreferance), PlayerProgress, SerializationType.XML);
			
			if (IsEncrypt)
			{
				xmlStr = Encryption.Encrypt(xmlStr, SecurityKey);
			}
			
			retValue = GameEngine.SavePlayerData("GUEST", xmlStr);

		}
		catch (System.Exception ex)
		{
			// A save failure logs, returns false and also asks the application to quit.
			Debug.LogError(ex.Message + '\n' + ex.Data);
			retValue = false;
			Application.Quit();
		}
		
		return retValue;
	}
	
	public static bool LoadPlayerPreferences()
	{
		bool retValue = false;
		bool  fileLoaded = false;
		string str = string.Empty;

		try
		{			
			
			fileLoaded = GameEngine.LoadPlayerData("GUEST", ref str );

			// Only loaded data is decrypted. A decrypt or deserialize exception lands in the catch
			// below, which posts the same default-data notification.
			if (IsEncrypt && fileLoaded)
			{
				str = Encryption.Decrypt(str, SecurityKey);
			}
			
			if (fileLoaded)
			{
				PlayerPreferance playerProgress = (PlayerPreferance) GameEngine.Deserialize(typeof(PlayerPreferance), str, SerializationType.XML);
				if (playerProgress != null)
				{
					PlayerProgress = playerProgress;
					str = string.Empty;
					retValue = true;
				}
				else
				{
					NotificationCentre.Instance.PostNotification(null, "LoadDefaultData");
				}
				
			}
			else
			{
				NotificationCentre.Instance.PostNotification(null, "LoadDefaultData");
			}
		}
		catch
		{
			retValue = false;
			NotificationCentre.Instance.PostNotification(null, "LoadDefaultData");
		}
		
		return retValue;
	}
    /// <summary>
    /// Rotation starts only when showing. Calling this before Start has found the objects uses
    /// unset fields.
    /// </summary>
    public static void ProgressIndicator(bool onOff)
    {
        progressBar.SetActive(onOff);
        if (onOff)
            progressIndicator.animation.Play("RotateProgressIndicator");
    }

	/// <summary>
	/// Holds CurrentLayer at "Wait" until GameEngine.Wait(t) completes, then sets newLayer. Code
	/// that checks the layer, such as the store purchase check, does nothing in the meantime.
	/// </summary>
	public IEnumerator ChangeLayer(float t, string newLayer)
	{
		GameEngine.CurrentLayer = "Wait";
		
		yield return StartCoroutine(GameEngine.Wait(t));
		
		GameEngine.CurrentLayer = newLayer;
	}
	
	public void ResetScore()
	{
		PlayerProgress.ResetLeaderboards();
		SavePlayerPreferences();
	}
	
	public void ResetSettings()
	{
		PlayerProgress.ResetSettings();
		SavePlayerPreferences();
	}
	
	public void ResetGame()
	{
		PlayerProgress.SetDefaults();
		SavePlayerPreferences();
	}

	/// <summary>
	/// Each row needs at least six tab-separated columns: file name, x tiling, y tiling, x offset,
	/// y offset and answer. The numbers are parsed with the invariant culture, so "0.5" reads the
	/// same on any locale. A short row or a bad number throws.
	/// </summary>
	public static void ReadImageFromFolder()
	{
		MainImageInfo = new List<ImageData>();
		List<List<string>> rawData = IxlaVel.Gaming.Engine.IO.File.GetDataFromResources("Config/GuessPressions", '\t');
		foreach (List<string> row in rawData)
		{
			MainImageInfo.Add(new ImageData(row[0], float.Parse(row[1], CultureInfo.InvariantCulture), float.Parse(row[2], CultureInfo.InvariantCulture), float.Parse(row[3], CultureInfo.InvariantCulture), float.Parse(row[4], CultureInfo.InvariantCulture), row[5]));
		}
		ResetImageData();
	}

	public static void ResetImageData()
	{
		ImageInfo = new List<ImageData>();
		// References are copied, so both lists share the same ImageData objects and only their
		// membership is independent.
		foreach (ImageData i in MainImageInfo)
		{
			ImageInfo.Add(i);
		}
	}

	public static void RemoveRevealedImage(string fileName)
	{
			// The loop runs backwards so RemoveAt never shifts an unvisited item. Every entry with
			// the name is removed, and no match leaves the list unchanged.
			for (int loopCounter = ImageInfo.Count - 1; loopCounter >= 0; loopCounter--)
			{
				if (ImageInfo[loopCounter].FileName == fileName)
				{
					ImageInfo.RemoveAt(loopCounter);
				}
			}
	}
}

[System.Serializable]
public class ImageData
{
	public string	FileName = string.Empty;
	public string	Answer = string.Empty;
	public float	XTiling = 1.0f;
	public float	YTiling = 1.0f;
	public float	Xoffset;
	public float	Yoffset;

	/// <summary>
	/// The argument order differs from the field order: answer comes last.
	/// </summary>
	public ImageData(string fileName, float xTiling, float yTiling, float xOffset, float yOffset, string answer)
	{
		FileName = fileName;
		XTiling = xTiling;
		YTiling = yTiling;
		Xoffset= xOffset;
		Yoffset = yOffset;
		Answer = answer;
	}
}
