// The host example: it does Unity's part for this game on a console. It builds the start-up
// object and each scene in code, runs frames of 1/30 s, feeds touches from the commands typed on
// standard input, one a line, and prints what shows:
//   tap NAME, hold NAME SECONDS, touch X Y SECONDS (screen pixels, top-left origin),
//   wait SECONDS, show NAME (a name or a path such as PauseScreen/MainMenu), press ANSWER.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("Cannot run \"" + line + "\": " + e.Message);
			}
		}
	}

	/// <summary>Starts the game afresh: every object gone, the scenes registered, the start-up object built.</summary>
	public static void Boot()
	{
		HostLoop.Reset();
		HostLoop.RegisterScene("Splash", Scenes.Splash);
		HostLoop.RegisterScene("MainMenu", Scenes.MainMenu);
		HostLoop.RegisterScene("GamePlay", Scenes.GamePlay);
		Scenes.StartUp();
	}

	public static void Run(string command)
	{
		string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? string.Empty : words[0])
		{
			case "wait":
				for (int i = Frames(words[1]); i > 0; i--)
					HostLoop.RunFrame();
				break;
			case "tap":
				Touch(Centre(words[1]), 1);
				break;
			case "hold":
				Touch(Centre(words[1]), Frames(words[2]));
				break;
			case "touch":
				Touch(new Vector2(Number(words[1]), Screen.height - Number(words[2])), Frames(words[3]));
				break;
			case "show":
				Show(words[1]);
				break;
			case "press":
				EtceteraAndroid.press(words[1]);
				break;
			case "":
				break;
			default:
				Console.WriteLine("Unknown command: " + command);
				break;
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static int Frames(string seconds)
	{
		return Math.Max(1, (int)Math.Round(Number(seconds) * 30f));
	}

	/// <summary>The object's centre on screen, origin at the bottom left as touches have it.</summary>
	static Vector2 Centre(string name)
	{
		return Camera.main.WorldToScreenPoint(GameObject.Find(name).renderer.bounds.center);
	}

	/// <summary>Began, held for the frames, then Ended on the frame after.</summary>
	static void Touch(Vector2 position, int frames)
	{
		for (int i = 0; i <= frames; i++)
		{
			HostLoop.SetTouches(new Touch { position = position, phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Stationary });
			HostLoop.RunFrame();
		}
		HostLoop.SetTouches();
	}

	static void Show(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine(name + ": not found");
			return;
		}
		string shown = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position;
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null)
			shown += ", text \"" + mesh.text + "\"";
		exSpriteBorder bar = go.GetComponent<exSpriteBorder>();
		if (bar != null)
			shown += ", height " + bar.height.ToString("F0");
		else if (go.renderer != null && go.renderer.material.mainTexture != null)
			shown += ", texture " + go.renderer.material.mainTexture.name;
		AudioSource audio = go.audio;
		if (audio != null)
			shown += ", clip " + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? ", playing" : ", silent") + (audio.mute ? ", muted" : string.Empty) + ", volume " + audio.volume.ToString("F2");
		Console.WriteLine(shown);
	}
}
