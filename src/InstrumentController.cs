/*
 * A serializable record pairing an audio track with a texture and the instrument object that
 * texture is applied to.
 */
using UnityEngine;

[System.Serializable]
public class InstrumentController {
	public AudioClip track;
	public Texture texture;
	public GameObject Instrument;
}
