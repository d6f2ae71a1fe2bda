/*
 * Fades the splash object's alpha to 0.1, waits 2.2 s, fades it to 0.9, and then loads the
 * MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class LoadNextScene : MonoBehaviour {
	public GameObject Splash;
	
	// Use this for initialization
	void Start ()
	{
			iTween.ColorTo(Splash,iTween.Hash("a",0.1f,"time",2.5f,"oncomplete","Fadein"));
	}

	IEnumerator Fadein()
	{
			yield return new WaitForSeconds(2.2f);
			iTween.ColorTo(Splash,iTween.Hash("a",0.9f,"time",1.5f,"oncomplete","LoadMainMenu"));

	}
	
	void LoadMainMenu ()
	{
			Application.LoadLevel("MainMenu");
	}
}
