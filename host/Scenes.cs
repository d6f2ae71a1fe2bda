// The host example's scenes: what the Unity scenes would hold, built in code, with every
// inspector field that the scripts read set. Missing art is a blank, named placeholder.
using IxlaVel.Gaming.Engine;
using UnityEngine;

/// <summary>
/// Host.Boot registers GamePlay, MainMenu and Splash with HostLoop and calls StartUp.
/// HostLoop.LoadLevel calls the registered builder after it destroys every object whose root is not
/// kept.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index i names column i's objects and its track art, so Instruments[i] always goes with
	/// Columns[i]. GamePlay reads both for i from 0 to 3.
	/// </summary>
	static readonly string[] Instruments = { "Piano", "Guitar", "Beats", "Vocal" };
	/// <summary>
	/// Column centres are 2.1 apart and mirrored about x 0, and the black bars are made 2.1 wide to
	/// match.
	/// </summary>
	static readonly float[] Columns = { -3.15f, -1.05f, 1.05f, 3.15f };

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to it: FB at -1.8, 0 under
	/// ShareFeedBack at 0, 20 sits at -1.8, 20. Width and height go into localScale. The Renderer
	/// gives the bounds that Button.rectButton and Host.Centre measure.
	/// </summary>
	static GameObject Quad(string name, GameObject parent, float x, float y, float width = 1f, float height = 1f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		go.transform.localScale = new Vector3(width, height, 1f);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Layer is the GameEngine.CurrentLayer on which the button answers. Message is the
	/// notification it posts, and Data is what its ButtonEventArgs carries.
	/// </summary>
	static Button Btn(string name, GameObject parent, float x, float y, string layer, string message, string data, float width = 1.6f)
	{
		Button button = Quad(name, parent, x, y, width, 0.8f).AddComponent<Button>();
		button.Layer = layer;
		button.Message = message;
		button.Data = data;
		return button;
	}

	/// <summary>
	/// The TextMesh sits on a unit quad, so Host's show can print its text.
	/// </summary>
	static TextMesh Text(string name, GameObject parent, float x, float y)
	{
		return Quad(name, parent, x, y).AddComponent<TextMesh>();
	}

	static Camera MainCamera()
	{
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		// In Unity's terms this is half the view height, so y from -7.5 to 7.5 shows, the 15 units
		// of the splash quad. Panels placed at y 20 stay out of view until moved.
		camera.orthographicSize = 7.5f;
		return camera;
	}

	/// <summary>"00_ScriptObject_S0", kept across loads.</summary>
	public static void StartUp()
	{
		GameObject startUp = new GameObject("00_ScriptObject_S0");
		// HostLoop.LoadLevel keeps any object whose root is kept, so this object and the
		// ProgressIndicator chain under it outlive each level load. Host.Boot's Reset still
		// destroys them.
		Object.DontDestroyOnLoad(startUp);
		startUp.AddComponent<GS>();
		startUp.AddComponent<UIManager>();
		startUp.AddComponent<GoogleInApps>();
		Quad("Progress", Quad("ProgressIndicator", startUp, 0f, 0f), 0f, 0f).AddComponent<Animation>();
	}

	public static void Splash()
	{
		MainCamera();
		GameObject splash = Quad("Splash", null, 0f, 0f, 8.45f, 15f);
		// The splash script is handed the full-screen quad it sits on.
		splash.AddComponent<LoadNextScene>().Splash = splash;
	}

	/// <summary>The share panel, waiting at y 20; its buttons answer on "Share".</summary>
	static GameObject SharePanel()
	{
		GameObject panel = Quad("ShareFeedBack", null, 0f, 20f);
		Btn("FB", panel, -1.8f, 0f, "Share", "OnShareBtnClicked", "FB");
		Btn("Twitter", panel, 1.8f, 0f, "Share", "OnShareBtnClicked", "Twitter");
		Btn("Close", panel, 3f, 1f, "Share", "OnShareBtnClicked", "Close");
		return panel;
	}

	/// <summary>
	/// Menu buttons on "Base"; the options panel, waiting at y 20, on "Store", with the knob
	/// "Sound" on its slider, whose track runs from x 0 to 2.6.
	/// </summary>
	public static void MainMenu()
	{
		MenuAction menu = new GameObject("MenuAction").AddComponent<MenuAction>();
		menu.guiCam = MainCamera();
		Btn("Play", null, 0f, 3f, "Base", "OnButtonClicked", "Play");
		Btn("Options", null, 0f, 1f, "Base", "OnButtonClicked", "Options");
		Btn("Share", null, 0f, -1f, "Base", "OnButtonClicked", "Share");
		Btn("GameCenter", null, 0f, -3f, "Base", "OnButtonClicked", "GameCenter");
		// OptionsScreen and StoreScreen are one object, so MenuAction reaching either one reaches
		// this one panel.
		GameObject options = menu.OptionsScreen = menu.StoreScreen = Quad("OptionsScreen", null, 0f, 20f);
		Btn("Back", options, -3f, 6f, "Store", "OnButtonClicked", "Back");
		// The centre 1.3, plus or minus half of 2.6, gives the track ends 0 and 2.6. The knob
		// below starts at the left end.
		menu.sliderVolume = Quad("sliderVolume", options, 1.3f, 3f, 2.6f, 0.2f);
		menu._SoundBtn = Btn("Sound", options, 0f, 3f, "Store", "OnButtonClicked", "Sound", 0.6f);
		// Data is the first product id in GS.InAppsID, so the posted PurchaseCoin carries that id.
		Btn("RemoveAds", options, 0f, 0f, "Store", "PurchaseCoin", GS.InAppsID[0]);
		Btn("Restore", options, 0f, -2f, "Store", "RestorePurchase", "Restore");
		menu.StoreCoins = Text("StoreCoins", options, 0f, -4f);
		// This sits outside the options panel, so it stays in view while the panel waits at y 20.
		menu.playerCoins = Text("playerCoins", null, 0f, 6f);
		menu.ShareFeedBack = SharePanel();
	}

	/// <summary>
	/// Four columns: a zone and a black bar (bottom at y -7.43, scale 0.01, so height 355 puts
	/// its tip at -3.88) with its audio and nine tracks; the score, help and game-over objects;
	/// Pause on "Base", the pause panel on "Pause", the game-over buttons on "GameOver".
	/// </summary>
	public static void GamePlay()
	{
		Camera camera = MainCamera();
		GameLogic logic = new GameObject("GameLogic").AddComponent<GameLogic>();
		// Each array holds one entry per column, filled by index in the loop below.
		logic.colorBars = new GameObject[4];
		logic.BlackBars = new exSpriteBorder[4];
		logic.instruments = new GameObject[4];
		logic.GameOverInstrumetns = new GameObject[4];
		logic.Particals = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			string name = Instruments[i];
			logic.colorBars[i] = Quad(name + "Zone", null, Columns[i], 0f, 2.15f, 5f);
			// A Button with no Message posts nothing: Button.Update returns at once, and the zone
			// serves only for its rect.
			logic.colorBars[i].AddComponent<Button>();
			logic.instruments[i] = Quad(name + "Instrument", null, Columns[i], -6.5f);
			logic.GameOverInstrumetns[i] = Quad(name + "GameOver", null, Columns[i], -6.5f);
			logic.Particals[i] = Quad(name + "Particles", null, Columns[i], -3f);
			// The bar is built without Quad, so it has no Renderer and its size comes from the
			// exSpriteBorder. At scale 0.01, 210 by 355 is 2.1 by 3.55 world units, one column
			// wide.
			GameObject bar = new GameObject(name);
			bar.transform.localPosition = new Vector3(Columns[i], -7.43f, 0f);
			bar.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
			logic.BlackBars[i] = bar.AddComponent<exSpriteBorder>();
			logic.BlackBars[i].width = 210f;
			logic.BlackBars[i].height = 355f;
			bar.AddComponent<Button>();
			bar.AddComponent<AudioSource>();
			// The chained assignment gives TracksController nine controllers and keeps the same
			// array as tracks for the loop that fills it.
			InstrumentController[] tracks = bar.AddComponent<TracksController>().m_instrument = new InstrumentController[9];
			for (int track = 0; track < 9; track++)
			{
				// Track 0 of Piano gets "Piano 1". The clip and the texture share the name, so
				// either one printed by show names the track.
				string art = name + " " + (track + 1);
				// Each controller points at its column's instrument object, made above in the same
				// pass.
				tracks[track] = new InstrumentController { track = new AudioClip { name = art }, texture = new Texture { name = art }, Instrument = logic.instruments[i] };
			}
		}
		logic.PlayerScore = Text("PlayerScore", null, 0f, 6.5f);
		logic.ScoreObj = Quad("ScoreObj", null, 0f, 20f);
		logic.YourScore = Text("YourScore", logic.ScoreObj, 0f, 0f);
		logic.BestScoreObj = Quad("BestScoreObj", null, 0f, 20f);
		logic.BestScore = Text("BestScore", logic.BestScoreObj, 0f, 0f);
		logic.noMusicTxt = Quad("noMusicTxt", null, 0f, 20f);
		logic.noGameTxt = Quad("noGameTxt", null, 0f, 20f);
		logic.Hand = Quad("Hand", null, -2.74f, -6.77f);
		logic.HelpHandTxt = Quad("HelpHandTxt", null, 0f, 20f);
		// Unlike the score and help panels parked at y 20, HelpTxtObj starts in view at y 1.
		logic.HelpTxtObj = Quad("HelpTxtObj", null, 0f, 1f);
		logic.HelpText = Text("HelpText", logic.HelpTxtObj, 0f, 0f);
		logic.ScoreXObj = Quad("ScoreXObj", null, -3.2f, 6.5f);
		// The order is kept as written: index 0 is x2 and x1 comes last.
		logic.ScoreXMode = new[] { new Texture { name = "x2" }, new Texture { name = "x3" }, new Texture { name = "x4" }, new Texture { name = "x1" } };
		GameObject buttons = logic.ActiveBtns = Quad("ActiveBtns", null, 0f, 0f);
		Btn("Rep_Same", buttons, -3f, 5.2f, "GameOver", "OnReaplayClicked", "Rep_Same");
		Btn("Rep_Other", buttons, -1f, 5.2f, "GameOver", "OnReaplayClicked", "Rep_Other");
		Btn("Share", buttons, 1f, 5.2f, "GameOver", "OnButtonClicked", "Share");
		Btn("MainMenu", buttons, 3f, 5.2f, "GameOver", "OnButtonClicked", "MainMenu");
		// HostLoop runs no Start or Update on inactive objects, so these game-over buttons read no
		// touches until ActiveBtns is activated.
		buttons.SetActive(false);

		// This scene has a second script object, given the same camera as the game logic's scene.
		MenuAction menu = new GameObject("MenuAction").AddComponent<MenuAction>();
		menu.guiCam = camera;
		Btn("Pause", null, 3.6f, 6.9f, "Base", "OnButtonClicked", "Pause");
		GameObject pause = menu.PauseScreen = Quad("PauseScreen", null, 0f, 20f);
		// Resume posts Data "Replay", so the handler sees Replay and not the button's name.
		Btn("Resume", pause, 0f, 2f, "Pause", "OnButtonClicked", "Replay");
		// This button shares the name MainMenu with the game-over button, so Host's show needs a
		// path such as PauseScreen/MainMenu to tell them apart.
		Btn("MainMenu", pause, 0f, 0f, "Pause", "OnButtonClicked", "MainMenu");
		Btn("Restart", pause, 0f, -2f, "Pause", "OnButtonClicked", "Restart");
		menu.ShareFeedBack = SharePanel();
	}
}
