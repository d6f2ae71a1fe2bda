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
