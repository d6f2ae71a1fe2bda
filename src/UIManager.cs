/*
 * A scene-level manager that registers itself as the shared instance in Awake and starts the ad,
 * Facebook, Twitter and leaderboard plugins. Start resets input to the "Base" layer. OnEnable and
 * OnDisable pair the plugin event subscriptions: the Chartboost callbacks only log, while the
 * review-prompt callbacks update the review flags in GS and save player preferences.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Security;

public class UIManager : MonoBehaviour {
	
	private Button stopButton;
	/// <summary>
	/// Static, so one reference is shared across all instances and survives until it is reassigned.
	/// </summary>
	private static UIManager inst;
	
	/// <summary>
	/// Returns the cached instance; if none is cached, it uses the first UIManager found in the
	/// scene, and if there is none it creates a new GameObject carrying one.
	/// </summary>
	public UIManager Instance{
		get
		{
			if(inst == null)
			{
				if (FindObjectOfType<UIManager>()) 
					inst = FindObjectOfType<UIManager>();
				else
					inst = new GameObject("UIManager").AddComponent<UIManager>();
			}
			return inst;
		}
	private set{
			
			inst=value;
		}
	}

	void Awake () 
	{
		// Overwrites any earlier value, so if several managers exist the last one to wake becomes
		// the instance.
		Instance = this;

		//chartboost
		ChartboostAndroid.init ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE",true);  // your app id and app signature for Android
		ChartboostAndroid.setImpressionsUseActivities(true);
		// Caches the "Default" interstitial ahead of time; the outcome arrives through
		// didCacheInterstitialEvent or didFailToCacheInterstitialEvent.
		ChartboostAndroid.cacheInterstitial("Default");
		FacebookAndroid.init(true);  // logs all requests material to the console when true

		// MenuAction calls TwitterAndroid.init again with its own key pair before showing the
		// login dialog.
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET","twitterplugin");
		Swarm.init(0,"YOUR_SWARM_APP_AUTH");
	}

	void Start () 
	{
		GameEngine.CurrentLayer = "Base";
	}
	// Update is called once per frame
	void Update () 
	{

	}

	void FixedUpdate(){
		
	}
	
	void LateUpdate(){
		
	}
	void OnTriggerEnter(Collider collider) {
	}
	void OnCollisionEnter(Collision collision) {
	}
	void OnEnable()
	{
		//Chartboost Events
		ChartboostAndroidManager.didFailToCacheInterstitialEvent+= ChartboostCacheInterstitialFailedEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent+= ChartboostFinishInterstitialEvent;
		ChartboostAndroidManager.didCacheInterstitialEvent+= ChartboostCacheInterstitialEvent;
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent+= ChartboostCacheMoreAppsFailedEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent+= ChartboostFinishMoreAppsEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent+= ChartboostCacheMoreAppsEvent;
	
		// "Remind me later" and "don't ask again" both go to AskForReviewLater, so neither marks
		// the game as reviewed.
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent +=AskForReviewLater;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent +=AskForReviewLater;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent +=AskForReviewOk;


	}
	void OnDisable()
	{
		//Chartboost Events
		ChartboostAndroidManager.didFailToCacheInterstitialEvent-= ChartboostCacheInterstitialFailedEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent-= ChartboostFinishInterstitialEvent;
		ChartboostAndroidManager.didCacheInterstitialEvent-= ChartboostCacheInterstitialEvent;
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent-= ChartboostCacheMoreAppsFailedEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent-= ChartboostFinishMoreAppsEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent-= ChartboostCacheMoreAppsEvent;


		EtceteraAndroidManager.askForReviewRemindMeLaterEvent -=AskForReviewLater;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -=AskForReviewOk;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent -=AskForReviewLater;

	}
	void AskForReviewLater() {
		GS.IsInReview=false;

	}
	
	/// <summary>
	/// Records that the player went to the store to review and saves the change so the prompt is
	/// not shown again.
	/// </summary>
	void AskForReviewOk() {
		GS.PlayerProgress.IsAleradyRevied=true;
		GS.IsInReview=false;
		GS.SavePlayerPreferences();

	}

	/// <summary>
	/// Acts only while a review prompt is open. Several spellings of OK and "Yes" mark the game as
	/// reviewed and save; "Cancel" or "CANCEL" just closes the prompt, and any other text leaves
	/// IsInReview set.
	/// </summary>
	void alertButtonClicked( string text )
	{
		if(GS.IsInReview)
		{
			if(text=="OK!" || text=="Ok!" || text=="OK" || text=="Ok" || text=="Yes")
			{
				GS.PlayerProgress.IsAleradyRevied=true;
				GS.IsInReview=false;
				GS.SavePlayerPreferences();
			}
			if(text=="Cancel" || text=="CANCEL")
				GS.IsInReview=false;
			

		}
	}
	void OnGUI(){
		
	}
	
	void OnApplicationPause(bool isPaused)
	{
		if(isPaused)
		{}
		else
		{}
	}

	#region Chrartboost event callback
	/// <summary>
	/// These Chartboost callbacks only write diagnostics through MyDebug and change no state.
	/// </summary>
	void  ChartboostCacheInterstitialFailedEvent(string error)
	{
		MyDebug.Log("UIMangeer::ChartboostCacheInterstitialFailedEvent ==> Chartboost failed Interstitial: "+error.ToString());
	}
	
	void  ChartboostFinishInterstitialEvent(string message,string error)
	{
		MyDebug.Log("UIMangeer::ChartboostFinishInterstitialEvent ==> Chartboost finish Interstitial: "+message);
	}
	
	void  ChartboostCacheInterstitialEvent(string message)
	{
		MyDebug.Log("UIMangeer::ChartboostCacheInterstitialEvent ==> Chartboost cache Interstitial: "+message.ToString());
	}
	void  ChartboostCacheMoreAppsFailedEvent(string location)
	{
		MyDebug.Log("UIMangeer::Chartboost ==> failed MoreApps:" +location);
	}
	
	void  ChartboostFinishMoreAppsEvent(string location,string reason)
	{
		MyDebug.Log("UIMangeer::ChartboostFinishMoreAppsEvent ==> Chartboost finish MoreApps: "+location+":"+reason);
	}

	void  ChartboostCacheMoreAppsEvent(string location)
	{
		MyDebug.Log("AdsManager::ChartboostCacheMoreAppsEvent ==> Chartboost Cache MoreApps:" +location);
	}
#endregion
	/// <summary>
	/// Handlers that take button-notification arguments but have empty bodies, so a call to either
	/// has no effect.
	/// </summary>
	void SShare(ButtonEventArgs args)
	{
	}
	void Highscore(ButtonEventArgs args)
	{
	}
}
