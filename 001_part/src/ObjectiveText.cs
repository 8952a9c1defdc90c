/*
 * Animates one objective popup that fades in while drifting down and slowing, holds for
 * middleDelay frames, then fades out while rising faster and destroys itself. Destruction hands
 * control back to ObjectiveControl so the next queued message can appear. Start hides the text and
 * sprite, plays the attached sound unless muted, and narrows the dialog box by the camera
 * difference.
 */
using UnityEngine;


[System.Serializable]
public class ObjectiveText :  MonoBehaviour 
{	
	public string state = "MOVEIN";
	
	public int middleDelay = 90;
	public float moveSpeed = 0.02f;
	protected float move;

	public float viberationPower = 0.5f;
	
	public TextMesh textMesh;
	
	public VALVIVEXSprite valvivex;
	
	[System.NonSerialized]
	public static int tag;
	
	public Transform dialogBox;
	
	public Renderer render;
	
	public Transform successIcon;
	
	public virtual void  Start () 
	{	
		Color color = render.material.color;
		color.a = 0;
		render.material.color = color;
		
		valvivex.color.a = 0;
		
		move = moveSpeed;
		
		audio.mute = Control.mute;
		audio.Play();
		
		Interface();
	}
	
	public virtual void  Update ()
	{
		switch (state)
		{
			case "MOVEIN":
			{	
				//alpha appearance
				Color color = render.material.color;
				// Fade and movement step once per frame rather than per second. Example: move
				// starts at 0.02 and drops 0.001 per frame, so the drift stops after about 20
				// frames, by which point alpha has reached about 0.8.
				color.a = render.material.color.a + 0.04f;
				render.material.color = color;
				
				color = render.material.color;
				color.a = Mathf.Clamp01(render.material.color.a);
				render.material.color = color;
				
				valvivex.color.a = render.material.color.a;
				
				transform.Translate(0, -move, 0);
				move -= 0.001f;
				if (move <= 0)
				{
					state = "MIDDLE";
					move = 0;
				}
			
				break;
			}
			case "MIDDLE":
			{
				// middleDelay counts frames, so the default holds the popup for 90 frames.
				if (middleDelay > 0)
				{
					middleDelay--;
				}
				else
				{
					state = "MOVEOUT";
				}
			
				break;
			}
			case "MOVEOUT":
			{
				Color color = render.material.color;
				color.a = render.material.color.a - 0.03f;
				render.material.color = color;
				
				color = render.material.color;
				color.a = Mathf.Clamp01(render.material.color.a);
				render.material.color = color;
				
				valvivex.color.a = render.material.color.a;
				
				
				// move is now negative, so the box rises and speeds up while alpha drops 0.03 per
				// frame, about 27 frames from 0.8.
				transform.Translate(0, -move, 0);
				move -= 0.001f;
				if (render.material.color.a <= 0)
				{
					Destroy(gameObject);
				}
			
				break;
			}
		}
	}
	
	public virtual void  OnDestroy () 
	{	
		// Releases the one-popup lock and pulls the next queued message.
		ObjectiveControl.instance.showObjective = false;
		ObjectiveControl.instance.ShowObjectiveFromQueue();
	}
	
	public virtual void PrepareMove(int time)
	{
		Vector2 offset = guiText.pixelOffset;
		offset.x += viberationPower;
		guiText.pixelOffset = offset;
		// Flips the offset direction on every fifth value of time, so repeated calls shake the
		// text side to side.
		if (time % 5 == 0)
			viberationPower *= -1;
	}
	
	public virtual void Interface()
	{
		Vector3 scale = dialogBox.localScale;
		scale.x -= UICam.instance.GetCamdiff()/10f;
		dialogBox.localScale = scale;
	}
	
	public virtual void SetText(string _text)
	{
		textMesh.text = _text;
		
		// Texts longer than 45 characters get a fixed smaller scale of 0.011.
		if(_text.Length > 45)
		{
			Vector3 scale = textMesh.transform.localScale;
			scale.x = 0.011f;
			scale.y = 0.011f;
			textMesh.transform.localScale = scale;
		}
	}
}
