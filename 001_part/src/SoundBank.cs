using UnityEngine;

[System.Serializable]
public class SoundBank : MonoBehaviour {

	// pass sound from manager to use anywhere else
	// for it will keep this script whendestroy at background music player
	
	public AudioClip[] sound;	// set sound in inspactor

	[System.NonSerialized]
	public static SoundBank soundBank;	// set SoundBank.Soundbank.sound[ Number Sound] for use anywhere

	public AudioSource audioSource;		//set in inspactor

	/// <summary>
	/// Named indices into sound: the two player-hit cries (sound[1], sound[30]) and the blocked-hit
	/// clang (sound[50]) that the enemies play.
	/// </summary>
	public enum eSoundBank
	{
		ZOMBIE_1 = 1,
		ZOMBIE_8 = 30,
		TENTACLE_PROTECT = 50
	}

	// Use this for initialization
	public void Awake () {
		// Removes the previous BGMPlayer so its music does not play on top of this source.
		GameObject _bgm = GameObject.Find("BGMPlayer");	// set BGM Player
		Destroy(_bgm);
	}
	
	public void Start () {

        // Set in Start, not Awake, so a PlaySfx call that comes before this Start finds soundBank
        // null.
        soundBank = this;
		audioSource.loop = true;
		audioSource.Play();
		audioSource.mute = Control.mute;
	}

	// close audio when mute button called
	public void Mute()
	{
		audioSource.mute = Control.mute;
	}
}
