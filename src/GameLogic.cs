/*
 * Runs a four-instrument music game. Each black bar's height is driven by touch, and an instrument
 * plays while its bar's top sits inside a coloured target bar that wanders up and down. Reset
 * picks and persists a soundtrack and restores every bar, and an optional swipe tutorial can run
 * before play. Update then checks that all bars are raised and waits for a tap to start. After the
 * start, Update handles audio, falling bars and scoring until all four instruments have stopped,
 * and SetGameOver then plays the end animation, which unlocks replay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxlaVel.Gaming.Engine;
using System.Collections;

public class GameLogic : MonoBehaviour
{
	public GameObject[] colorBars;
	public exSpriteBorder[] BlackBars;
	public TextMesh PlayerScore;
	public TextMesh YourScore;
	public TextMesh BestScore;
	public TextMesh HelpText;
	public GameObject noMusicTxt;
	public GameObject noGameTxt;
	public GameObject ScoreObj;
	public GameObject BestScoreObj;
	public GameObject Hand;
	public GameObject HelpHandTxt;
	Button[] colorBtns;
	Button[] BlackBtns;
	/// <summary>
	/// Per bar: true while no finger is on it, so Update lets it fall; cleared again when it
	/// reaches its floor height.
	/// </summary>
	bool[] isReleased;
	/// <summary>
	/// Per bar: whether its instrument is currently on; the game ends when all four are false.
	/// </summary>
	bool[] isPlaying;
	bool isGameOver = false;
	float DownSpeed = 100f;
	float UpSpeed = 500f;
	/// <summary>
	/// Multiplies fall speed and sets the coloured bars' tween speed; starts at 1 and creeps toward
	/// 5 in SetColorBarScale.
	/// </summary>
	float ColorBarSpeed = 1f;
	float MinY = -3.88f;
	float MaxY = 6f;
	float RandomVal = 0f;
	float tempScale;
	int CurrentTrack;
	bool isSameTrack = true;
	public GameObject[] GameOverInstrumetns;
	public GameObject[] Particals;
	public GameObject[] instruments;
	public GameObject ActiveBtns;
	int score;
	/// <summary>
	/// Number of instruments playing, kept between 0 and 4 by SetAudioController; it is both the
	/// score per frame and the multiplier shown.
	/// </summary>
	int instrumentCounter;
	
	/// <summary>
	/// Static, so it is shared with any other code that toggles pause; Update, MoveRandomPos and
	/// OnButtonPress all stop acting while it is set.
	/// </summary>
	public static bool IsPause;

	Vector2 flipVector=Vector2.zero;
	bool isGameStarted;

	public Texture[] ScoreXMode;
	public GameObject ScoreXObj;
	int lastInstCount;
	/// <summary>
	/// Tutorial step 0 to 3: which bar the hand points at and which bar Update raises.
	/// </summary>
	int helpCounter;
	bool tapToStart;
	/// <summary>
	/// Set once all bars are raised high enough; from then on a touch ending can start the game.
	/// </summary>
	bool ActiveTapping;
	/// <summary>
	/// Replay requests are ignored until the game-over animation sets this.
	/// </summary>
	bool isGameOverAnimComplete;
	public GameObject HelpTxtObj;
	int randomtrack;

	// Use this for initialization
	void Start ()
	{
		NotificationCentre.Instance.AddObserver(this,"OnReaplayClicked");
		NotificationCentre.Instance.AddObserver(this,"OnPauseClicked");
		Hand.SetActive(false);
		isSameTrack = true;
		ColorBarSpeed=1f;
		// Walks backwards so removing an entry doesn't shift the indices still to be visited; this
		// drops tracks already recorded as played.
		for(int i=GS.SoundTracks.Count-1;i>=0;i--)
		{
			for(int j=0;j<GS.PlayerProgress.RemovedTracks.Count;j++)
			{
				if(GS.SoundTracks[i]==GS.PlayerProgress.RemovedTracks[j])
				{
						GS.SoundTracks.Remove(GS.SoundTracks[i]);
						break;
				}
			}
		}
		
		Reset();
	}

	void Reset()
	{
		isGameOverAnimComplete=false;
		tapToStart=false;
		ActiveTapping=false;
		lastInstCount=0;
		// ScoreXMode[3] is the image for fewer than two instruments, matching the branch in
		// Update.
		ScoreXObj.renderer.material.mainTexture = ScoreXMode[3];
		isGameStarted=false;
		GameEngine.CurrentLayer="Base";
		iTween.MoveTo(noMusicTxt, iTween.Hash("y",20,"time",0.1f));
		iTween.MoveTo(noGameTxt, iTween.Hash("y",20,"time",0.1f));
		iTween.MoveTo(ScoreObj, iTween.Hash("y",20,"time",0.1f));
		iTween.MoveTo(BestScoreObj, iTween.Hash("y",20,"time",0.1f));
		ActiveBtns.SetActive(false);
		DownSpeed = 100f;
		UpSpeed = 500f;
		isReleased = new bool[4];
		isPlaying=new bool[4];
		NotificationCentre.Instance.AddObserver(this, "OnButtonPress");
		NotificationCentre.Instance.AddObserver(this, "OnButtonUp");
		colorBtns = new Button[4];
		BlackBtns = new Button[4];
		
		colorBars[0].renderer.material.color=new Color(245/255f,45/255f,35/255f,1f);
		colorBars[1].renderer.material.color=new Color(255/255f,203/255f,0/255f,1f);
		colorBars[2].renderer.material.color=new Color(250/255f,70/255f,136/255f,1f);
		colorBars[3].renderer.material.color=new Color(0f,229/255f,255/255f,1f);

		// isSameTrack is true on the first Start, so the first round reuses the track saved in
		// PlayerProgress.
		if(isSameTrack==false)
		{
		if(GS.SoundTracks.Count>0)
		{

			// Other track: draw from the unplayed tracks, record it as current and played, and
			// persist, so it won't repeat until the pool runs out.
			randomtrack= UnityEngine.Random.Range(0,GS.SoundTracks.Count);
			
			CurrentTrack=GS.SoundTracks[randomtrack];
			
			GS.PlayerProgress.CurrentTrack=CurrentTrack;
			GS.PlayerProgress.RemovedTracks.Add(GS.SoundTracks[randomtrack]);
			GS.SoundTracks.Remove(GS.SoundTracks[randomtrack]);
			GS.SavePlayerPreferences();
			
			
		}
		else
		{
			// Pool exhausted: refill it with tracks 0 to 8, forget the played list and draw again.
			GS.SoundTracks.Clear();
			GS.PlayerProgress.RemovedTracks.Clear();
			GS.PlayerProgress.RemovedTracks=new List<int>();
			GS.SoundTracks=new List<int>();

			for(int i=0;i<9;i++)
			{
				GS.SoundTracks.Add(i);	
			}

			randomtrack= UnityEngine.Random.Range(0,GS.SoundTracks.Count);
			
			CurrentTrack=GS.SoundTracks[randomtrack];
			
			GS.PlayerProgress.CurrentTrack=CurrentTrack;
			GS.PlayerProgress.RemovedTracks.Add(GS.SoundTracks[randomtrack]);
			GS.SavePlayerPreferences();
			GS.SoundTracks.Remove(GS.SoundTracks[randomtrack]);
		}
		}
		else
		{
			for(int i=0;i<GS.SoundTracks.Count;i++)
			{
				// Same track: if the current track is still in the pool, move it to the played
				// list.
				if(GS.SoundTracks[i]==CurrentTrack)
				{
					GS.PlayerProgress.RemovedTracks.Add(GS.SoundTracks[i]);
					GS.SavePlayerPreferences();
					GS.SoundTracks.Remove(GS.SoundTracks[i]);
				}
			}
			
		}
		// Reloads the persisted choice, which in the same-track case is the only place
		// CurrentTrack comes from.
		CurrentTrack=GS.PlayerProgress.CurrentTrack;

		// Indexes Particals, BlackBars and the other arrays by the colour bar index, so each needs
		// at least colorBars.Length entries, and the 4-slot arrays cap that at four.
		for(int i=0;i<colorBars.Length;i++)
		{
			Particals[i].SetActive(false);
			isReleased[i]=true;
			colorBars[i].transform.localScale = new Vector3 (2.15f,5f,1f);
			colorBars[i].transform.localPosition = new Vector3 (colorBars[i].transform.localPosition.x,0f,colorBars[i].transform.localPosition.z);
			colorBtns[i]=colorBars[i].GetComponent<Button>();
			BlackBtns[i]=BlackBars[i].GetComponent<Button>();
			BlackBars[i].color = new Color (255/255f,255/255f,255/255f,1f);
			instruments[i].SetActive(true);
			GameOverInstrumetns[i].SetActive(false);
			// 355 is the floor height that falling bars stop at in Update.
			BlackBars[i].height=355f;
			BlackBtns[i].GetComponent<TracksController>().SetAudiotrack(CurrentTrack);
			isPlaying[i]=true;
		}
		
		isGameOver = false;
		MaxY = 6f;
		MinY = -3.88f;
		RandomVal = 0f;

		ColorBarSpeed=1f;
		score=0;
		PlayerScore.text=string.Empty;
		IsPause=false;
		instrumentCounter=0;

		if(GS.PlayerProgress.IsSwipeHelp)
		{
			HelpTxtObj.SetActive(false);
			Hand.SetActive(true);
			helpCounter=0;
			iTween.MoveTo(HelpHandTxt, iTween.Hash("y",0,"time",1.5f));
			// The hand's arrival calls WaitforHelp, which chains the rest of the tutorial motion.
			iTween.MoveTo(Hand, iTween.Hash("position",new Vector3(-2.74f,-6.77f,9.5f),"time",1.5f,"oncomplete","WaitforHelp", "oncompletetarget",this.gameObject));
		}

	}

	/// <summary>
	/// Each call waits 1 s, advances helpCounter and moves the hand 2.1 units right, and that
	/// move's completion calls this again. The hand therefore visits x = -2.74, -0.64, 1.46 and
	/// 3.56, and the chain ends once helpCounter reaches 3.
	/// </summary>
	IEnumerator WaitforHelp()
	{
		if(helpCounter<3)
		{
			yield return new WaitForSeconds(1f);
			helpCounter++;
			iTween.MoveTo(Hand, iTween.Hash("position",new Vector3(-2.74f+2.1f*helpCounter,-6.77f,9.5f),"time",1.5f,"oncomplete","WaitforHelp", "oncompletetarget",this.gameObject));
		}
		else
		{
			yield break;
		}
	}
	void OnReaplayClicked(ButtonEventArgs args)
	{
			if(!isGameOverAnimComplete){
					return;
			}

			switch(args.Data)
			{
					case "Rep_Same":
							isSameTrack=true;
							Reset();
							break;

					case "Rep_Other":
							isSameTrack=false;
							Reset();
							break;
			}
	}

	/// <summary>
	/// Called every 1.5 s by InvokeRepeating once play starts. While any instrument is off, each
	/// coloured bar shrinks by 0.1 in height, stopping above 0.3.
	/// </summary>
	void SetColorBarScale()
	{
		if(isGameOver || IsPause)
			return;
		float duration = 1.5f;

		if(!isPlaying[0]||!isPlaying[1]||!isPlaying[2]||!isPlaying[3])
		{
			if(colorBars[0].transform.localScale.y > 0.3f)
			{
				tempScale = colorBars[0].transform.localScale.y - 0.1f;
				if(tempScale > 0.3f)
					iTween.ScaleTo(colorBars[0], iTween.Hash ("y", tempScale, "time", duration));
			}

			if(colorBars[1].transform.localScale.y > 0.3f)
			{
				tempScale = colorBars[1].transform.localScale.y - 0.1f;
				if(tempScale > 0.3f)
					iTween.ScaleTo(colorBars[1], iTween.Hash ("y", tempScale, "time", duration));
			}

			if(colorBars[2].transform.localScale.y > 0.3f)
			{
				tempScale = colorBars[2].transform.localScale.y - 0.1f;
				if(tempScale > 0.3f)
					iTween.ScaleTo(colorBars[2], iTween.Hash ("y", tempScale, "time", duration));
			}

			if(colorBars[3].transform.localScale.y > 0.3f)
			{
				tempScale = colorBars[3].transform.localScale.y - 0.1f;
				if(tempScale > 0.3f)
					iTween.ScaleTo(colorBars[3], iTween.Hash ("y", tempScale, "time", duration));
			}
		}

		// Fewer instruments speed the game up more: with 2 playing, each tick adds 0.02, so going
		// from 1 to 5 takes 200 ticks (300 s). The check is made before adding, so the value can
		// end slightly above 5.
		if(instrumentCounter > 0)
		{
			if(ColorBarSpeed<5f)
				{
					ColorBarSpeed += 0.04f / instrumentCounter;
				}
		}
		else 
			if(ColorBarSpeed<5f)
			{
					ColorBarSpeed += 0.010f;
			}	
	}

	/// <summary>
	/// Only acts on a change of state, so calling it every frame doesn't restart audio or recount
	/// instruments.
	/// </summary>
	void SetAudioController(int id, bool Active)
	{
		if(Active)
		{
				if(!BlackBars[id].audio.isPlaying)
				{
					if(instrumentCounter < 4)
					{
						instrumentCounter++;
					}
						isPlaying[id]=true;
						BlackBars[id].audio.Play();
						Particals[id].SetActive(true);
				}
		}
		else
		{
				if(BlackBars[id].audio.isPlaying)
				{
					if(instrumentCounter > 0)
					{
						instrumentCounter--;
					}
						isPlaying[id]=false;
					// An AudioSource named Vocal is paused and resumes where it left off; the
					// others stop and restart from the beginning.
					if(BlackBars[id].audio.name=="Vocal")
					{
						BlackBars[id].audio.Pause();
					}
						else
						{
							BlackBars[id].audio.Stop();
						}
						Particals[id].SetActive(false);
				}
		}
	}

	// Update is called once per frame
	void Update () {

		if( isGameOver || IsPause)
			return;	

		if(!GS.PlayerProgress.IsSwipeHelp)
		{
			if(Input.touches.Length > 0)
			{


				for(int i=0; i<Input.touches.Length; i++)
				{


					flipVector = Input.touches[i].position;
					// Touch positions have their origin at the bottom of the screen; flipping y
					// puts them in top-origin coordinates for rectButton.
					flipVector.y = Screen.height - flipVector.y;


					// The first touch marks each bar outside it released; any touch on a bar
					// marks it held, so a bar is released only when no finger is on it.
					for(int j=0;j<4;j++)
					{
						if (BlackBtns[j].rectButton.Contains(flipVector))
						{
								// Called once per finger per frame, so two fingers on one bar
								// raise it twice as fast.
								OnButtonPress(j);
								isReleased[j]=false;
						}else if(i==0)
						{
							isReleased[j]=true;
						} 
					}
				}
			}
			else if(!isReleased[0]||!isReleased[1]||!isReleased[2]||!isReleased[3])
			{
				for(int i=0;i<4;i++)
				{
					isReleased[i]=true;	
				}
			}
		}
		if(!isGameStarted)
		{
			// The tutorial raises the bar the hand points at by itself, up to 760.
			if(GS.PlayerProgress.IsSwipeHelp)
			{
					switch(helpCounter)
					{
						case 0:
							if(BlackBars[0].height <760f)
							{
								BlackBars [0].height += Time.deltaTime * UpSpeed;
							}
							break;
						case 1:
							if(BlackBars[1].height <760f)
							{
								BlackBars [1].height += Time.deltaTime * UpSpeed;
							}
							break;
						case 2:
							if(BlackBars[2].height <760f)
							{
								BlackBars [2].height += Time.deltaTime * UpSpeed;
							}
							break;
						case 3:
							if(BlackBars[3].height <760f)
							{
								BlackBars [3].height += Time.deltaTime * UpSpeed;
							}
							break;

					}
			}


			// Before the start, any bar at 520 or more turns its instrument on, and nothing turns
			// it off.
			if(BlackBars[0].height >= 520f)
			{
				SetAudioController(0,true);
				
			}
			if(BlackBars[1].height >= 520f)
			{
				SetAudioController(1,true);
				
			}
			if(BlackBars[2].height >= 520f)
			{
				SetAudioController(2,true);
				
			}
			if(BlackBars[3].height >= 520f)
			{
				SetAudioController(3,true);
				
			}
			if(GS.PlayerProgress.IsSwipeHelp)
			{
				// In the tutorial the flags are both set here, so a single finished touch starts
				// the game.
				if(BlackBars[0].height >= 760f && BlackBars[1].height >= 760f && BlackBars[2].height >= 760f && BlackBars[3].height >= 760f) 
				{
					tapToStart=true;
					ActiveTapping=true;
					iTween.MoveTo(HelpHandTxt, iTween.Hash("y",20,"time",0.3f));
					HelpTxtObj.SetActive(true);
				}
			}
			else
			{
				if(BlackBars[0].height >= 520f && BlackBars[1].height >= 520f && BlackBars[2].height >= 520f && BlackBars[3].height >= 520f) 
				{
					ActiveTapping=true;
					HelpTxtObj.SetActive(true);
				}
			}
			// Without the tutorial, the first touch that ends after all bars reach 520 only arms
			// tapToStart. An ended touch appears for one frame only, so a second tap is needed to
			// start.
			if(ActiveTapping && !tapToStart)
			{
				if(Input.touches.Length > 0)
				{
					Touch touch = Input.touches[0];
					if (touch.phase == TouchPhase.Ended)
					{
						tapToStart=true;
					}
				}
				
			}
			else if(ActiveTapping && tapToStart)
			{
				if(Input.touches.Length > 0)
				{
					Touch touch = Input.touches[0];
					if (touch.phase == TouchPhase.Ended){
						
						HelpTxtObj.SetActive(false);
						tapToStart=false;
						if(GS.PlayerProgress.IsSwipeHelp)
						{
							Hand.SetActive(false);
							GS.PlayerProgress.IsSwipeHelp=false;
							GS.SavePlayerPreferences();
						}
						isGameStarted = true;
						for(int i = 0; i < colorBars.Length; i++)
						{
							MoveRandomPos(i);
						}
						// Starts the periodic shrink and speed-up, which is cancelled at game
						// over.
						InvokeRepeating("SetColorBarScale", 0.0f, 1.5f);
					}
					
				}
			}
		}
		else
		{
			// During play, an instrument is on exactly when GameEngine.Between accepts the black
			// bar's yMin against its coloured bar's yMin to yMax.
			if(GameEngine.Between(BlackBtns[0].rectButton.yMin, colorBtns[0].rectButton.yMin, colorBtns[0].rectButton.yMax))
			{
				SetAudioController(0,true);
			}
			else
			{
				SetAudioController(0,false);
			}
			
			if(GameEngine.Between(BlackBtns[1].rectButton.yMin, colorBtns[1].rectButton.yMin, colorBtns[1].rectButton.yMax))
			{
				SetAudioController(1,true);
			}
			else
			{
				SetAudioController(1,false);
			}
			
			if(GameEngine.Between(BlackBtns[2].rectButton.yMin, colorBtns[2].rectButton.yMin, colorBtns[2].rectButton.yMax))
			{
				SetAudioController(2,true);
			}
			else
			{
				SetAudioController(2,false);
			}
			
			if(GameEngine.Between(BlackBtns[3].rectButton.yMin, colorBtns[3].rectButton.yMin, colorBtns[3].rectButton.yMax))
			{
				SetAudioController(3,true);
			}
			else
			{
				SetAudioController(3,false);
			}
			
			// A released bar falls at DownSpeed × ColorBarSpeed per second, e.g. 100 × 2 = 200
			// height units per second, until it reaches 355. The flag is then cleared so it stays
			// there until touches release it again.
			if(isReleased[0])
			{
				if(BlackBars[0].height > 355f)
					BlackBars[0].height -= Time.deltaTime * DownSpeed*ColorBarSpeed;
				else 
					isReleased[0]=false;
			}
			
			if(isReleased[1])
			{
				if(BlackBars[1].height > 355f)
					BlackBars[1].height -= Time.deltaTime * DownSpeed*ColorBarSpeed;
				else 
					isReleased[1]=false;
			}
			
			if(isReleased[2])
			{
				if(BlackBars[2].height > 355f)
					BlackBars[2].height -= Time.deltaTime * DownSpeed*ColorBarSpeed;
				else 
					isReleased[2]=false;
			}
			
			if(isReleased[3])
			{
				if(BlackBars[3].height > 355f)
					BlackBars[3].height -= Time.deltaTime * DownSpeed*ColorBarSpeed;
				else 
					isReleased[3]=false;
			}	
			// The multiplier image changes only when the count changes: 4 uses [2], 3 uses [1], 2
			// uses [0], and fewer uses [3].
			if(lastInstCount != instrumentCounter)
			{
					if(instrumentCounter > 3)
					{
							lastInstCount=instrumentCounter;
							ScoreXObj.renderer.material.mainTexture = ScoreXMode[2];
					}
					else if(instrumentCounter>2)
					{
							lastInstCount=instrumentCounter;
							ScoreXObj.renderer.material.mainTexture = ScoreXMode[1];
					}
					else if(instrumentCounter > 1)
					{
							lastInstCount=instrumentCounter;
							ScoreXObj.renderer.material.mainTexture = ScoreXMode[0];
					}
					else{
							lastInstCount=instrumentCounter;
							ScoreXObj.renderer.material.mainTexture = ScoreXMode[3];
					}
			}
			
			// Added every frame, so the score depends on frame rate: 3 instruments at 60 frames
			// per second add 180 per second.
			score+= instrumentCounter;
			
			
			
			if(!IsPause)
			{
					if(!isPlaying[0] && !isPlaying[1] && !isPlaying[2] && !isPlaying[3])
					{
							
							// isGameOver halts Update and stops MoveRandomPos from rescheduling;
							// the named tweens on the coloured bars are stopped so they freeze.
							CancelInvoke("SetColorBarScale");
							isGameOver = true;
							for(int i = 0; i < 4; i++)
							{
									iTween.StopByName(colorBars[i], colorBars[i].name);
							}
							
							if(score > GS.PlayerProgress.HighScore)
							{
									GS.PlayerProgress.HighScore=score;
									GS.SavePlayerPreferences();
							}

							GameEngine.CurrentLayer="GameOver";
							YourScore.text=""+score;
							BestScore.text=""+GS.PlayerProgress.HighScore;
							SwarmLeaderboard.submitScore(18459,score);
							StartCoroutine("SetGameOver");
						
					}
			
			
			}
			PlayerScore.text=""+score;


			
		}
	}


	/// <summary>
	/// The four callbacks below receive each step of SetGameOver's ValueTo tweens and write the
	/// value into one bar's height.
	/// </summary>
	void PianoScale(float value){
			BlackBars[0].height= value;
	}
	void GuitarScale(float value){
			BlackBars[1].height= value;
	}
	void BeatsScale(float value){
			BlackBars[2].height= value;
	}
	void vocalScale(float value){
			BlackBars[3].height= value;
	}

	/// <summary>
	/// Staged end screen: each coloured bar drops and grows, the black bars tween to fixed heights,
	/// texts slide in and instruments swap to their game-over versions. Only after all this is
	/// replay allowed.
	/// </summary>
	IEnumerator SetGameOver()
	{
			for(int i = 0; i < 4; i++)
			{
					colorBars[i].transform.localPosition = new Vector3 (colorBars[i].transform.localPosition.x,-0.8f,colorBars[i].transform.localPosition.z);
					yield return new WaitForSeconds(0.5f);
					iTween.ScaleTo(colorBars[i], iTween.Hash ("y", 15.0f, "time", 1.5f));
					GameOverInstrumetns[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.5f);

			iTween.ValueTo(BlackBars[0].gameObject,iTween.Hash("from",BlackBars[0].height,"to",877f,"time",1.0f,"onupdate","PianoScale","onupdatetarget",this.gameObject));
			yield return new WaitForSeconds(0.1f);

			iTween.ValueTo(BlackBars[1].gameObject,iTween.Hash("from",BlackBars[1].height,"to",900f,"time",1.0f,"onupdate","GuitarScale","onupdatetarget",this.gameObject));
			yield return new WaitForSeconds(0.1f);

			iTween.ValueTo(BlackBars[2].gameObject,iTween.Hash("from",BlackBars[2].height,"to",613f,"time",1.0f,"onupdate","BeatsScale","onupdatetarget",this.gameObject));
			yield return new WaitForSeconds(0.1f);

			iTween.ValueTo(BlackBars[3].gameObject,iTween.Hash("from",BlackBars[3].height,"to",484f,"time",1.0f,"onupdate","vocalScale","onupdatetarget",this.gameObject));

			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(noMusicTxt, iTween.Hash("y",3.22f,"time",1.5f));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(noGameTxt, iTween.Hash("y",3.79f,"time",1.5f));
			
			for(int i = 0; i < 4; i++)
			{
					// The delays grow each pass (0, 0.3, 0.6, 0.9 s), so the swaps spread over 1.8
					// s.
					yield return new WaitForSeconds(0.3f*i);
					instruments[i].SetActive(false);
					GameOverInstrumetns[i].SetActive(true);
					iTween.RotateTo(GameOverInstrumetns[i], iTween.Hash("y", 720f, "time", 1.5f));
			}
	
			ActiveBtns.SetActive(true);
			yield return new WaitForSeconds(0.15f);
			iTween.MoveTo(ScoreObj, iTween.Hash("y",-1.1f,"time",1.5f));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(BestScoreObj, iTween.Hash("y",-2.39f,"time",1.5f));
			yield return new WaitForSeconds(1f);
			isGameOverAnimComplete=true;

			if(GS.PlayerProgress.IsShowAds)
			{
				ChartboostAndroid.showInterstitial("Default");
				ChartboostAndroid.cacheInterstitial("Default");
			}
			if(!GS.PlayerProgress.IsAleradyRevied){
				GS.PlayerProgress.ReviewCount++;
				// Every fifth finished game, the counter resets and a review prompt is shown.
				if(GS.PlayerProgress.ReviewCount%5==0){
					GS.PlayerProgress.ReviewCount=0;
					GS.SavePlayerPreferences();
					GS.IsInReview=true;
					EtceteraAndroid.askForReviewNow("Do you like this game?", "Please rate us on app store as you like", false);
				}
			}
	}

	/// <summary>
	/// Whether tweens are paused or resumed follows IsPause as it stands when this notification
	/// arrives.
	/// </summary>
	void OnPauseClicked()
	{
		for(int i = 0; i < 4; i++)
		{
			if(IsPause)
			{
				iTween.Pause(colorBars[i]);
				iTween.Pause(BlackBars[i].gameObject);				
			}
			else
			{
				iTween.Resume(colorBars[i]);
				iTween.Resume(BlackBars[i].gameObject);
			}
		}
	}

	void OnButtonPress(int Id)
	{
		if(isGameOver || IsPause)
			return;	
		
		switch(Id)
		{
			case 0:
					// The bar grows by UpSpeed × deltaTime, about 8 units per call at 60 frames
					// per second. The check is made before adding, so the height can end slightly
					// above 1400.
					if(BlackBars[0].height <=1400f)
					{
							BlackBars [0].height += Time.deltaTime * UpSpeed;
					}
					break;
			case 1:
					if(BlackBars[1].height <=1400f)
					{
							BlackBars [1].height += Time.deltaTime * UpSpeed;
					}
					break;
			case 2:
					if(BlackBars[2].height <=1400f)
					{
							BlackBars [2].height += Time.deltaTime * UpSpeed;
					}
					break;
			case 3:
					if(BlackBars[3].height <=1400f)
					{
							BlackBars [3].height += Time.deltaTime * UpSpeed;
					}
					break;
				
		}
	}

	/// <summary>
	/// Picks a new random height for coloured bar i and tweens it there linearly. The tween's
	/// completion calls this again with the same index, which keeps each bar moving until game over
	/// or pause ends the chain.
	/// </summary>
	void MoveRandomPos(int i)
	{
		if(isGameOver || IsPause)
			return;

		// Shorter bars may rise higher: with a scale of 5, MaxY = 4.2 − 0.16 = 4.04 and the
		// minimum is −3.88 + 2.5 = −1.38.
		MaxY = 4.2f + (4.2f - colorBars[i].transform.localScale.y) * 0.2f;
		RandomVal = UnityEngine.Random.Range (MinY + colorBars[i].transform.localScale.y / 2.0f, MaxY);
		// The tween is named after the bar so that game over can stop it by name.
		iTween.MoveTo(colorBars[i], iTween.Hash ("name",colorBars[i].name, "y", RandomVal, "speed", ColorBarSpeed, "oncomplete", "MoveRandomPos", "oncompletetarget", this.gameObject, "oncompleteparams", i , "easeType", iTween.EaseType.linear));
	}
}
