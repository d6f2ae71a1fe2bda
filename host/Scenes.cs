// The host example's scenes: what the Unity scenes would hold, built in code, with every
// inspector field that the scripts read set. Missing art is a blank, named placeholder.
using UnityEngine;

public static class Scenes
{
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

	static Camera MainCamera()
	{
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.orthographicSize = 7.5f;
		return camera;
	}

	/// <summary>"00_ScriptObject_S0", kept across loads.</summary>
	public static void StartUp()
	{
		GameObject startUp = new GameObject("00_ScriptObject_S0");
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
		splash.AddComponent<LoadNextScene>().Splash = splash;
	}

	public static void MainMenu()
	{
		MainCamera();
	}
}
