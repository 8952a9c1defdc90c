/*
 * A loading overlay with a spinning sprite, a text line and a background whose transparency the
 * caller sets. Show turns the overlay on and starts the spin. Hide stops it, spawns a fade-in
 * object with the last alpha used, removes any fade-out object and turns the overlay off. Start
 * calls Hide, so the overlay starts hidden.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour
{
	static public LoadScreen instance;
	
	public VALVIVEXSprite spinSprite;
	public TextMesh loadText;
	public Renderer fadeBg;
	public float rotateSpeed = 0;
	
	protected bool loading;
	protected float alphaTemp;
	protected Fade fadeOut;
	
	public void Start() 
	{ 
		instance = this;
		Hide();
	} 

	public void Update() 
	{ 		
		if(loading)
			SpinLoad();
			
	}
	
	public void Show()
	{
		Show("LOADING...", 1);
	}
	
	public void Show(string _text)
	{
		Show(_text, 1);
	}
	
	public void Show(string _text, float _alpha)
	{
		SetText(_text);
		SetOcpacity(_alpha);
		// The alpha is kept so Hide fades in with the same value.
		alphaTemp = _alpha;
		
		gameObject.SetActiveRecursively(true);
		loading = true;
	}

	public void Hide() 
	{ 
		loading = false;
		FadeIn(alphaTemp);
		gameObject.SetActiveRecursively(false); 
	}
	
	
	public void FadeIn()
	{
		FadeIn(alphaTemp);
	}
	
	public void FadeIn(float _alpha)
	{
		GameObject fadeObj = (GameObject)Instantiate(Resources.Load("FadeIn"));
		Fade fadeScript = (Fade)fadeObj.GetComponent(typeof(Fade));
		fadeScript.Init("FADEIN", _alpha);
		DestroyFadeOut();
	}

	public void FadeOut(float _alpha)
	{	
		GameObject fadeObj = (GameObject)Instantiate(Resources.Load("FadeIn"));
		// The fade-out is kept in a field so DestroyFadeOut can remove it when a fade-in begins.
		fadeOut = (Fade)fadeObj.GetComponent(typeof(Fade));
		fadeOut.Init("FADEOUT", 1);
	}
	
	public void DestroyFadeOut()
	{
		if(fadeOut != null) Destroy(fadeOut.gameObject);
	}
	
	private void SetText(string _text)
	{
		loadText.text = _text;
	}
	
	private void SetOcpacity(float _alpha)
	{
		// Reading material gives this renderer its own material copy, so the alpha change does not
		// reach other renderers.
		Color colorTemp = fadeBg.material.color;
		colorTemp.a =_alpha;
		fadeBg.material.color = colorTemp;
	}
	
	private void SpinLoad() 
	{ 
		spinSprite.transform.Rotate(0, 0, rotateSpeed * Time.deltaTime); 
	} 
} 
