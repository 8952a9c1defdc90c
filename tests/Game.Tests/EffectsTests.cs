/*
 * Drives the engine loop through the game's effects and checks the state left behind. It covers
 * the load screen and its fade prefab, a button whose fade-out loads a scene, the music bank and
 * its two-slot crossfade, and the camera shake. Each fact builds its objects by hand and then
 * advances game time with Run.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	/// <summary>
	/// Registers the object under its own name as a loadable prefab; the alpha checked below is
	/// read from its GUITexture colour.
	/// </summary>
	static GameObject FadePrefab(string name)
	{
		var prefab = new GameObject(name);
		prefab.AddComponent<GUITexture>();
		prefab.AddComponent<Fade>().speed = 0.1f;
		Resources.Register(name, prefab);
		return prefab;
	}

	[Fact]
	public void LoadScreenFadesAndAFadeOutLoadsItsScene()
	{
		FadePrefab("FadeIn");
		var screen = new GameObject("LoadScreen");
		screen.AddComponent<MeshRenderer>();
		screen.AddComponent<TextMesh>();
		var load = screen.AddComponent<LoadScreen>();
		load.fadeBg = screen.renderer;
		load.loadText = screen.GetComponent<TextMesh>();
		var spinner = new GameObject("Spinner");
		spinner.AddComponent<MeshFilter>();
		load.spinSprite = spinner.AddComponent<VALVIVEXSprite>();
		load.rotateSpeed = 90;
		// The load screen switches itself off when it starts, so it stays hidden until Show is
		// called.
		Run(0.1f);
		Assert.False(screen.active);

		// Show turns the screen on, sets the text and uses its second argument as the background
		// material's alpha.
		load.Show("LOADING...", 0.5f);
		Assert.True(screen.active);
		Assert.Equal("LOADING...", load.loadText.text);
		Assert.Equal(0.5f, load.fadeBg.material.color.a);

		load.FadeOut(0.3f);
		Run(0.1f);
		// A rotateSpeed of 90 over 0.1 s of play turns the spinner 90 × 0.1 = 9 degrees about z.
		Assert.Equal(9f, load.spinSprite.transform.eulerAngles.z, 3);
		var fade = (Fade)Object.FindObjectOfType(typeof(Fade));
		Assert.Equal(0.5f, fade.guiTexture.color.a, 3);
		// After DestroyFadeOut and Hide, half a second is enough for the fade object to be gone
		// and the screen to be off.
		load.DestroyFadeOut();
		load.Hide();
		Run(0.5f);
		Assert.Null(Object.FindObjectOfType(typeof(Fade)));
		Assert.False(screen.active);

		// A button's fade-out prefab loads the button's scene once it is opaque.
		var fadeOut = FadePrefab("FadeOut");
		fadeOut.GetComponent<Fade>().fadeType = "FADEOUT";
		var button = new GameObject("Play");
		// The touch at (5, 5) lies inside this 100 by 50 inset, so a Began touch followed by an
		// Ended touch counts as a press and a release.
		button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		var play = button.AddComponent<GUI_Button>();
		play.fadeOutWhenGoToScene = true;
		play.fadeOut = fadeOut;
		// One frame first lets the button start before any touch arrives.
		EngineLoop.Frame();
		Input.SetTouches(new Touch(0, new Vector2(5, 5), Vector2.zero, TouchPhase.Began));
		EngineLoop.Frame();
		Input.SetTouches(new Touch(0, new Vector2(5, 5), Vector2.zero, TouchPhase.Ended));
		// The scene is not yet loaded 0.1 s after the release, but it is by 0.3 s, once the
		// fade-out has become opaque.
		Run(0.1f);
		Assert.NotEqual("ModeCannon", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("ModeCannon", Application.loadedLevelName);
	}

	[Fact]
	public void SoundBankReplacesTheOldMusicAndFollowsMute()
	{
		// An older music player already in the scene is destroyed when the bank starts.
		new GameObject("BGMPlayer");
		var bank = Add<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		// Mute is set before the bank starts, so the music it starts plays muted; Mute() later
		// reads Control.mute again.
		Control.mute = true;
		Run(0.1f);
		Assert.Null(GameObject.Find("BGMPlayer"));
		Assert.True(bank.audioSource.isPlaying);
		Assert.True(bank.audioSource.mute);
		Control.mute = false;
		bank.Mute();
		Assert.False(bank.audioSource.mute);
	}

	[Fact]
	public void ChangingTheMusicFadesTheAskedTrackInOnTheOtherSlot()
	{
		var bank = Add<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		var sound = Add<SoundManager>();
		sound.bgm = new[] { Child<AudioSource>(sound.gameObject, "bgm0"), Child<AudioSource>(sound.gameObject, "bgm1") };
		sound.bgm[0].Play();
		Run(0.1f);

		// ChangeBGM(i) puts bank.sound[i] on the slot that is not playing and fades it in; 2.5 s
		// is enough for it to reach full volume and for the old slot to stop.
		sound.ChangeBGM(1);
		Run(2.5f);
		Assert.Same(bank.sound[1], sound.bgm[1].clip);
		Assert.True(sound.bgm[1].isPlaying);
		Assert.Equal(1f, sound.bgm[1].volume);
		Assert.False(sound.bgm[0].isPlaying);

		sound.ChangeBGM(2);                               // and back to the first slot
		Run(2.5f);
		Assert.Same(bank.sound[2], sound.bgm[0].clip);
		Assert.True(sound.bgm[0].isPlaying);
		Assert.Equal(1f, sound.bgm[0].volume);
		Assert.False(sound.bgm[1].isPlaying);

		// A second change made 1 s into the fade toward slot 1 still ends with slot 0 at full
		// volume and slot 1 stopped.
		sound.ChangeBGM(1);                               // a change while the last one still fades
		Run(1f);
		sound.ChangeBGM(2);
		Run(2.5f);
		Assert.True(sound.bgm[0].isPlaying);
		Assert.Equal(1f, sound.bgm[0].volume);
		Assert.False(sound.bgm[1].isPlaying);
	}

	[Fact]
	public void TheCameraComesBackToRestAfterAShake()
	{
		var rig = Make("Rig", g =>
		{
			var move = g.AddComponent<MoveCam>();
			move.shake = Child<Shake>(g, "Camera");
			move.camTransform = move.shake.transform;
		}, false);
		var eye = rig.GetComponent<MoveCam>().shake;
		eye.smoothShaking = false;
		// The rest position is taken only after a first run, so that the rig has already placed
		// the camera.
		Run(0.1f);
		var rest = eye.transform.position;
		// The 0.2 s run that follows is enough for this shake to end and for the camera to return
		// to where it rested.
		MoveCam.instance.Shake(0.5f, 0.2f);
		Run(0.1f);
		Assert.True((eye.transform.position - rest).magnitude > 0.01f);
		Run(0.2f);
		Assert.False(eye.isShaking);
		Assert.Equal(0f, (eye.transform.position - rest).magnitude, 4);
		// A shake stopped half way, as the end of a round stops it, takes its offset back too.
		MoveCam.instance.Shake(0.5f, 1f);
		Run(0.1f);
		MoveCam.instance.StopShake();
		EngineLoop.Frame();
		Assert.False(eye.isShaking);
		Assert.Equal(0f, (eye.transform.position - rest).magnitude, 4);
	}
}
