/*
 * Makes this object's AudioSource reachable from a static field, set in Start.
 */
using UnityEngine;

public class MainAudioSource : MonoBehaviour
{
	static public AudioSource mainAudioSource;

	public void Start () {
		mainAudioSource = audio;
	}

	public void OnAplicationPause () { 
	}
}
