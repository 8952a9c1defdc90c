using UnityEngine;
using System.Collections;

[System.Serializable]
public class SoundManager : MonoBehaviour {

	[System.NonSerialized]
	public static SoundManager instance;

	public AudioSource[] sfx;			//  0 hero, enemy 1
	
	public AudioSource[] bgm;
	public float fadeSpeed;			// speec of animation set in Inspactor
	private int currentBgmSlot;		// id of BGM

	public SoundManager()
	{
		fadeSpeed = 0.01f;
	}
	
	// Play Sfx
	public void PlaySfx(int soundId )
	{

		// Always uses sfx[0], so a new sound replaces any sound still playing on it.
		sfx[0].clip = SoundBank.soundBank.sound[soundId];
		sfx[0].Play();
	}
	
	public void ChangeBGM(int soundId )
	{
		// Ends the fades of an earlier change, so no slot is faded in and out at once.
		StopAllCoroutines();
		StartCoroutine( FadeOut(bgm[currentBgmSlot]));

		// The other slot plays the asked track, fades in and becomes the current slot.
		bgm[1 - currentBgmSlot].clip = SoundBank.soundBank.sound[soundId];
		bgm[1 - currentBgmSlot].Play();
		if (currentBgmSlot == 0)
			StartCoroutine( FadeIn(bgm[1]));
		else
			StartCoroutine( FadeIn(bgm[0]));
		currentBgmSlot = 1 - currentBgmSlot;
	}
	
	public IEnumerator FadeOut(AudioSource source)
	{
		
		while (source.volume >0)
		{
			// The step runs once per frame. With fadeSpeed 0.01, a full fade takes about 100
			// frames.
			source.volume -= fadeSpeed;
			yield return null;
		}
		
		source.volume = 0;
		source.Stop();
	}
	
	public IEnumerator FadeIn(AudioSource source)
	{
		
		source.volume = 0;
		
		while (source.volume < 1)
		{
			source.volume += fadeSpeed;
			yield return null;
		}
		

		source.volume = 1;	// the last step may pass 1
	}
}
