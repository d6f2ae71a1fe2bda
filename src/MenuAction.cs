/*
 * Drives the menu and pause overlays and the social share flow for a scene. Button, share and coin
 * notifications arrive through NotificationCentre observers registered in Start and are dispatched
 * on their Data string. Panels slide in and out with iTween while GameEngine.CurrentLayer is
 * switched so input goes to the visible layer. Update lets a touch drag the volume knob, whose
 * value is saved only when the Sound button posts. Facebook and Twitter shares take several steps,
 * each waiting for a plugin event subscribed in OnEnable, and each failure or completion handler
 * hides the progress indicator and returns the layer to Base in MainMenu or GameOver elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Security;

public class MenuAction : MonoBehaviour {
	#region member declarations

	/// <summary>
	/// Panels are shown by tweening to y 0, or -2 for the share panel, and hidden by tweening to y
	/// 20.
	/// </summary>
	public GameObject PauseScreen,OptionsScreen,StoreScreen,sliderVolume;

	/// <summary>
	/// _SoundBtn is the volume knob; its local x runs from 0 to 2.6, which maps to a volume of 0 to
	/// 1.
	/// </summary>
	public Button _SoundBtn,_GameCompleteSoundBtn;
	public TextMesh StoreCoins,playerCoins;
	
	public GameObject ShareFeedBack;

	/// <summary>
	/// Converts the touch point to world space so it can be compared with the knob's 0 to 2.6
	/// range.
	/// </summary>
	public Camera guiCam;

	/// <summary>
	/// Holds the last permission set passed to the Facebook plugin: read permissions on login,
	/// publish permissions on reauthorization.
	/// </summary>
	private string[] permissions;
	/// <summary>
	/// Reset and then filled by ShareDialogSucceededEvent on each share result.
	/// </summary>
	private bool isPosted,isCompleted;
	private string msg;
	#endregion

	#region MonoBehaviour Methods

	/// <summary>
	/// Observers are registered by method name, so the notification names must match the method
	/// names below.
	/// </summary>
	void Start () {
		GameEngine.CurrentLayer = "Base";
		NotificationCentre.Instance.AddObserver (this, "OnButtonClicked");
		NotificationCentre.Instance.AddObserver (this,"OnSliderUpdate");
		NotificationCentre.Instance.AddObserver (this,"OnShareBtnClicked");
		NotificationCentre.Instance.AddObserver (this, "SetStoreCoins");
		if(_SoundBtn!=null)
		{
			// Places the knob from the saved volume, for example 0.5 × 2.6 = 1.3, and writes the
			// volume itself to the shader's _Progress.
			_SoundBtn.transform.localPosition=new Vector3(GS.PlayerProgress.SFXVolume*2.6f,_SoundBtn.transform.localPosition.y,_SoundBtn.transform.localPosition.z);
			sliderVolume.renderer.material.SetFloat("_Progress",GS.PlayerProgress.SFXVolume);
		}
		if(playerCoins !=null)
		{
			// Concatenating with an empty string turns the integer coin count into text.
			playerCoins.text=string.Empty+GS.PlayerProgress.Coins;
		}
	}
	
	/// <summary>
	/// The plugin events are static, so each handler added here is removed in OnDisable; otherwise
	/// callbacks would keep reaching this component after it is disabled.
	/// </summary>
	void OnEnable()
	{
		TwitterManager.requestDidFinishEvent += twitterRequestDidFinishEvent;
		TwitterManager.requestDidFailEvent += twitterRequestDidFailEvent;
		TwitterManager.loginFailedEvent += twitterLoginFailedEvent;
		TwitterManager.loginSucceededEvent += twitterLoginSucceededEvent;
		
		FacebookManager.loginFailedEvent += fbLoginFailedEvent;
        FacebookManager.sessionOpenedEvent += fbSessionOpenedEvent;
		FacebookManager.reauthorizationSucceededEvent += fbPublishPermissionsSuccessEvent;
		FacebookManager.reauthorizationFailedEvent += fbPublishPermissionsFailedEvent;

		FacebookManager.shareDialogSucceededEvent += ShareDialogSucceededEvent;
		FacebookManager.shareDialogFailedEvent += ShareDialogFailedEvent;
	}
	
	void OnDisable()
	{
		TwitterManager.requestDidFinishEvent -= twitterRequestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= twitterRequestDidFailEvent;
		TwitterManager.loginFailedEvent -= twitterLoginFailedEvent;
		TwitterManager.loginSucceededEvent -= twitterLoginSucceededEvent;
		
		//facebook events
		FacebookManager.loginFailedEvent -= fbLoginFailedEvent;
        FacebookManager.sessionOpenedEvent -= fbSessionOpenedEvent;
        FacebookManager.reauthorizationSucceededEvent -= fbPublishPermissionsSuccessEvent;
		FacebookManager.reauthorizationFailedEvent -= fbPublishPermissionsFailedEvent;
		
		FacebookManager.shareDialogSucceededEvent -= ShareDialogSucceededEvent;
		FacebookManager.shareDialogFailedEvent -= ShareDialogFailedEvent;
	}
	/// <summary>
	/// Data names the share target; "Close" hides the panel and gives input back to the scene's
	/// base layer.
	/// </summary>
	void OnShareBtnClicked(ButtonEventArgs args)
	{
		Debug.Log(args.Data);

		switch(args.Data)
		{
		case "FB":
				ShareInFaceBook();
			break;
		case "Twitter":
			ShareInTwitter();
			break;
		case "Close":
			iTween.MoveTo(ShareFeedBack,iTween.Hash("y",20,"time",1.5f));
			if (Application.loadedLevelName=="MainMenu")
			{
				GameEngine.CurrentLayer = "Base";
			}else{
				GameEngine.CurrentLayer = "GameOver";
			}
			break;
		}
	}
	
	/// <summary>
	/// Does nothing when no knob is assigned, which is the case in scenes without a volume slider.
	/// </summary>
	void Update ()
	{
		if(_SoundBtn==null) {
			return;
		}
		if(IxlaVelInput.IsTouchPressed && _SoundBtn.rectButton.Contains (IxlaVelInput.MousePosition))
		{
			Vector3 screenPoint=guiCam.ScreenToWorldPoint(Input.mousePosition);
			// Points outside 0 to 2.6 are ignored rather than clamped, so a touch at x 3.0 leaves
			// the knob where it was.
			if(screenPoint.x>=0 && screenPoint.x<=2.6f)
			{
				_SoundBtn.transform.localPosition=new Vector3(screenPoint.x,_SoundBtn.transform.localPosition.y,_SoundBtn.transform.localPosition.z);
				// Progress is x divided by 2.6; for example, x 1.3 gives 0.5.
				sliderVolume.renderer.material.SetFloat("_Progress",screenPoint.x/2.6f);
			}
		}
	}

	#endregion
	
	#region Notification Methods

	/// <summary>
	/// Data carries the button's name, and unknown names fall through without effect.
	/// </summary>
	void OnButtonClicked(ButtonEventArgs args) {
		switch(args.Data)
		{
		case "Pause":
			GameEngine.CurrentLayer = "Pause";
			// IsPause is set before IsPauseClicked is posted because observers such as
			// TracksController read it to decide whether to mute.
			GameLogic.IsPause=true;
			NotificationCentre.Instance.PostNotification(new Notification(this, "OnPauseClicked"));
			NotificationCentre.Instance.PostNotification(new Notification(this, "IsPauseClicked"));
			iTween.MoveTo(PauseScreen, iTween.Hash("y", 0, "time", 1.5f));
			break;

		case "Replay":
			GameEngine.CurrentLayer = "Base";
			// Cleared before posting so listeners see the resumed state and unmute.
			GameLogic.IsPause=false;
			
			NotificationCentre.Instance.PostNotification(new Notification(this, "IsPauseClicked"));
			NotificationCentre.Instance.PostNotification(new Notification(this, "OnPauseClicked"));
			iTween.MoveTo(PauseScreen, iTween.Hash("y", 20, "time", 1.5f));
			break;

		case "Sound":

			// Reads back the value Update wrote into the material, making the slider the only
			// source of the saved volume.
			GS.PlayerProgress.SFXVolume = sliderVolume.renderer.material.GetFloat("_Progress");
			GS.SavePlayerPreferences();
			break;

		case "Play":
			Application.LoadLevel("GamePlay");
			break;

		case "MainMenu":
			Application.LoadLevel("MainMenu");
			break;
		
		case "Back":
			// Acts only while the options panel is at or below y 0, that is shown; a Back press
			// while it is hidden is ignored.
			if(OptionsScreen.transform.position.y<=0) 
			{
				iTween.MoveTo(OptionsScreen, iTween.Hash("y", 20, "time", 1.5f));
				GS.SavePlayerPreferences();
				
				if (Application.loadedLevelName=="MainMenu")
				{
					GameEngine.CurrentLayer = "Base";
				}else{
					GameEngine.CurrentLayer = "GameOver";
				}
			}
			break;
		case "Options":
			iTween.MoveTo(OptionsScreen, iTween.Hash("y", 0, "time", 1.5f));
			// While the options panel is open, input is routed to the "Store" layer.
			GameEngine.CurrentLayer = "Store";
			break;

		case "Restart":
			// Reloads the scene that is currently loaded, resetting all of its state.
			Application.LoadLevel(Application.loadedLevelName);
			break;
		case "Share":
			iTween.MoveTo(ShareFeedBack,iTween.Hash("y",-2f,"time",1.5f));
			GameEngine.CurrentLayer = "Share";
			break;
		case "GameCenter":
			SwarmLeaderboard.showLeaderboard(18459);
			break;
		}
	}
	

	/// <summary>
	/// Copies the store's coin text, so StoreCoins must be assigned wherever playerCoins is.
	/// </summary>
	void SetStoreCoins(){
		if(playerCoins!=null)
		{
			playerCoins.text=StoreCoins.text;
		}
	}
	#endregion
	
	#region FaceBook And Twitter

	/// <summary>
	/// Hides the share panel, shows a progress indicator and parks input on the "Wait" layer,
	/// keeping the previous layer in GS.LastLayer. There are three routes: a valid session with
	/// publish rights posts at once, a valid session without them asks for publish rights, and no
	/// session starts a login that continues in fbSessionOpenedEvent.
	/// </summary>
	private void ShareInFaceBook()
	{
		iTween.MoveTo(ShareFeedBack,iTween.Hash("y",20,"time",1.5f));
		GS.ProgressIndicator(true);
		GS.LastLayer=GameEngine.CurrentLayer;
		GameEngine.CurrentLayer = "Wait";
		if ( FacebookAndroid.isSessionValid() )
		{
			if(FacebookAndroid.getSessionPermissions().Contains("publish_actions"))
			{
				PostOnFaceBook();	
			}
			else
			{
				GetPublishPermission();
			}
			
		}
		else
		{
			LoginFacebook();
		}
	}

	private void LoginFacebook()
	{
		Debug.Log("Facebook LoginFacebook called: " );
		// Login asks only for the email read permission, because publish rights are requested
		// separately after the session opens.
		FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SuppressSSO);
		permissions = new string[] { "email" };
		FacebookAndroid.loginWithReadPermissions(permissions);
	}
	
	
	/// <summary>
	/// Ends the share attempt: the indicator is hidden and input returns to the scene's base layer.
	/// </summary>
	private void fbLoginFailedEvent( P31Error error )
	{
		Debug.Log( "Facebook login failed: " + error );
		GS.ProgressIndicator(false);
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
	}
	
	/// <summary>
	/// This runs after LoginFacebook succeeds and continues the share in the same order as
	/// ShareInFaceBook.
	/// </summary>
	void fbSessionOpenedEvent()
	{
		Debug.Log("fbSessionOpenedEvent>>>>");
		if(!FacebookAndroid.getSessionPermissions().Contains("publish_actions"))
		{
			GetPublishPermission();
		}
		else
		{
			PostOnFaceBook();
		}
	}
	
	private void GetPublishPermission()
	{
		Debug.Log("Getting Facebook Pulish permission");
		permissions = new string[] { "publish_actions" };
		// The result arrives through fbPublishPermissionsSuccessEvent, which posts, or
		// fbPublishPermissionsFailedEvent, which alerts and ends the flow.
		FacebookAndroid.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Everyone);
	}
	
	
	private void fbPublishPermissionsSuccessEvent()
	{
		Debug.Log("FB Publish Permission success");
		
		PostOnFaceBook();
	}
	
	
	private void fbPublishPermissionsFailedEvent( P31Error error )
	{
		Debug.Log("FB Publish Permission Fail ERROR: "+error);
		EtceteraAndroid.showAlert("MyTunes","Failed to post","OK");
		GS.ProgressIndicator(false);
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
	}
	
	/// <summary>
	/// Opens the share dialog with a link, a title and a description; the outcome comes back
	/// through ShareDialogSucceededEvent or ShareDialogFailedEvent.
	/// </summary>
	private void PostOnFaceBook()
	{
		Debug.Log("Try to posting on facebook");
		Dictionary<string,object> args = new Dictionary<string,object>();

		args.Add("link","http://share.example/mytunes");
		
		args.Add("name","MyTunes");
		args.Add("description","Time to pep up the music and hit some instruments, Play “My Tunes a musical game” to tune in your musician.");
		FacebookAndroid.showFacebookShareDialog(args);
	}
	
	/// <summary>
	/// A null error counts as success; either way the indicator is hidden and the layer is reset by
	/// scene.
	/// </summary>
	private void completionHandler( string error, object result )
	{
		if( error != null )
		{
			EtceteraAndroid.showAlert("MyTunes","Failed to post","OK");
			Debug.LogError( "Posting on Facebook is Failed, ERROR: " + error );
		}
		else
		{
			EtceteraAndroid.showAlert("MyTunes", "Successfully posted", "OK");

			Prime31.Utils.logObject( result );
		}
		GS.ProgressIndicator(false);
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
	}
	
	/// <summary>
	/// The dialog reports success even when nothing was posted, so the result keys are inspected.
	/// Both must hold: the completion gesture equals "post" ignoring case and whitespace, and the
	/// did-complete value contains "true". A dialog closed with any other gesture therefore shows
	/// "Failed to post". The flags are cleared first so a previous result cannot carry over.
	/// </summary>
	private void ShareDialogSucceededEvent(Dictionary<string,object> result)
	{
		msg=string.Empty;
		isPosted=false;
		isCompleted=false;
		foreach( var kv in result )
		{
			if(kv.Key=="com.facebook.platform.extra.COMPLETION_GESTURE" && kv.Value.ToString().Trim().ToLower()=="post")
				isPosted=true;
			
			if(kv.Key=="com.facebook.platform.extra.DID_COMPLETE" && kv.Value.ToString().Trim().ToLower().Contains("true"))
				isCompleted=true;
		}
		Debug.Log("Asuccess"+isPosted+":"+isCompleted);
		if(isPosted&&isCompleted)
			msg="Successfully posted";
		else
			msg="Failed to post";

		EtceteraAndroid.showAlert("MyTunes", msg, "OK");

		Prime31.Utils.logObject( result );
		GS.ProgressIndicator(false);
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
	}
	
	private void ShareDialogFailedEvent(P31Error error)
	{
		Debug.Log("Facebook posting fail : "+error);
		EtceteraAndroid.showAlert("MyTunes","Failed to post","OK");
		GS.ProgressIndicator(false);
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
	}

	/// <summary>
	/// Mirrors the Facebook flow: a logged-in user posts immediately, otherwise the plugin is
	/// initialised and the login dialog shown, and the post continues in
	/// twitterLoginSucceededEvent.
	/// </summary>
	private void ShareInTwitter()
	{
		iTween.MoveTo(ShareFeedBack,iTween.Hash("y",20,"time",1.5f));
		GS.ProgressIndicator(true);
		GS.LastLayer=GameEngine.CurrentLayer;
		GameEngine.CurrentLayer = "Wait";
		if (TwitterAndroid.isLoggedIn())
		{
			TwitterAndroid.postStatusUpdate("Time to pep up the music and hit some instruments, Play “My Tunes a musical game” to tune in your musician.http://share.example/mytunes");
     	}
		else
		{
			Debug.Log("Need to login Twitter");
			TwitterAndroid.init("YOUR_SHARE_TWITTER_CONSUMER_KEY", "YOUR_SHARE_TWITTER_CONSUMER_SECRET", "twitterplugin");
			TwitterAndroid.showLoginDialog(false);
		}
	}
	
	void twitterLoginSucceededEvent(string username)
    {
		// The result of this post arrives through twitterRequestDidFinishEvent or
		// twitterRequestDidFailEvent.
		TwitterAndroid.postStatusUpdate("Time to pep up the music and hit some instruments, Play “My Tunes a musical game” to tune in your musician.http://share.example/mytunes");
    }
	
	void twitterLoginFailedEvent(string error)
	{
		Debug.Log("TwitterFailed:"+error);
		GS.ProgressIndicator(false);
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
	}
	
	void twitterRequestDidFailEvent(string error)
	{
		Debug.Log("requestDidFailEvent: " + error);
		EtceteraAndroid.showAlert("MyTunes", "Failed to post","OK");
		GS.ProgressIndicator(false);
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
	}
	
	/// <summary>
	/// Reports success whether or not a result object came back.
	/// </summary>
	void twitterRequestDidFinishEvent(object result)
    {
		if(result != null )
		{
			Debug.Log("requestDidFinishEvent");
			Prime31.Utils.logObject( result );
		}
		GS.ProgressIndicator(false);
		GameEngine.CurrentLayer = GS.LastLayer;
		EtceteraAndroid.showAlert("MyTunes", "Successfully posted", "OK");
		// The final layer is chosen by scene name, as in the other completion handlers.
		if (Application.loadedLevelName=="MainMenu")
		{
			GameEngine.CurrentLayer = "Base";
		}else{
			GameEngine.CurrentLayer = "GameOver";
		}
    }
	
	#endregion
}
