using System;
using System.Globalization;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the host, in a folder of its own, with what the game
/// and the stand-ins print captured in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Output = new StringWriter();
	protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(Output);
		Application.persistentDataPath = Folder;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GS.IsEncrypt = false;
		GS.IsInReview = false;
		FacebookAndroid.failStep = null;
		FacebookAndroid.sessionPermissions.Clear();
		TwitterAndroid.failStep = null;
		TwitterAndroid.loggedIn = false;
		GoogleIAB.owned.Clear();
		GoogleIAB.paid.Clear();
	}

	public void Dispose()
	{
		HostLoop.Reset();
		Console.SetOut(console);
		Directory.Delete(Folder, true);
	}

	/// <summary>Launches the game, on a saved profile set up by the caller when there is one.</summary>
	protected void Boot(Action<PlayerPreferance> profile = null)
	{
		if (profile != null)
		{
			GS.PlayerProgress = new PlayerPreferance();
			profile(GS.PlayerProgress);
			GS.SavePlayerPreferences();
		}
		Host.Boot();
		Run("wait 0.1");
	}

	protected static readonly string[] Bars = { "Piano", "Guitar", "Beats", "Vocal" };

	/// <summary>Opens the game on a profile past the help round, with the caller's changes.</summary>
	protected void OpenGame(Action<PlayerPreferance> profile = null)
	{
		Boot(p =>
		{
			p.GameStartCount = 2;
			p.IsSwipeHelp = false;
			profile?.Invoke(p);
		});
		Run("tap Play", "wait 0.1");
	}

	protected static void RaiseBars()
	{
		foreach (string bar in Bars)
			Run("hold " + bar + " 0.5");
	}

	protected static void StartRound()
	{
		RaiseBars();
		Run("touch 320 300 0.1", "touch 320 300 0.1");
	}

	/// <summary>A round left to end by itself, then the whole game-over animation.</summary>
	protected static void PlayRound()
	{
		StartRound();
		Run("wait 15");
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>A touch command at a point of the world, through the camera.</summary>
	protected static string Touch(float x, float y, float seconds)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
		return string.Format(CultureInfo.InvariantCulture, "touch {0} {1} {2}", p.x, Screen.height - p.y, seconds);
	}

	protected static bool Active(string name)
	{
		return GameObject.Find(name).activeSelf;
	}

	protected static float Y(string name)
	{
		return GameObject.Find(name).transform.position.y;
	}

	protected string ProfileFile
	{
		get { return Path.Combine(Folder, "GUEST.dat"); }
	}

	protected PlayerPreferance SavedProfile()
	{
		return (PlayerPreferance)GameEngine.Deserialize(typeof(PlayerPreferance), File.ReadAllText(ProfileFile), SerializationType.XML);
	}
}
