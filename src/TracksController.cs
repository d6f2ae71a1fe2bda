/*
 * Plays instrument tracks on the attached AudioSource, muting it whenever a pause notification
 * arrives and swapping the clip and texture by instrument index.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class TracksController : MonoBehaviour {
	[SerializeField]
	public InstrumentController[] m_instrument;

	void Start () 
	{
		NotificationCentre.Instance.AddObserver (this,"IsPauseClicked");
		audio.volume=GS.PlayerProgress.SFXVolume;
	}

	void IsPauseClicked()
	{
		audio.mute=GameLogic.IsPause;
	}

	/// <summary>
	/// Id must be a valid index into m_instrument; the clip is assigned but not started here.
	/// </summary>
	public void SetAudiotrack(int Id)
	{
		audio.clip=m_instrument[Id].track;
		m_instrument[Id].Instrument.renderer.material.mainTexture=m_instrument[Id].texture;
	}
}
