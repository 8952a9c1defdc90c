/*
 * Shows one collectible slot: its picture, name and owned count when the player owns any, or else
 * the picture for -1 with a blank count.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CollectibleButton : MonoBehaviour 
{

	public VALVIVEXSprite collectibleSprite;
	public TextMesh count;
	public fgSpriteTextMesh nameText;
	
	public int index = 0;
	
	public void Start ()
	{
			
	}

	public void Init (object id)
	{
		// The id must be a boxed int, since any other type fails this cast.
		index = (int)id;
		
		if(UserData.Instance().GetCollectible(index) > 0)
		{
			ChangePic(index);
			ChangeName(index);
			count.text = string.Empty + UserData.Instance().GetCollectible(index);
		}
		else
		{
			ChangePic(-1);
			count.text = string.Empty;
		}

	}
	
	
	public void ChangePic (int id)
	{		
		collectibleSprite.displayFrame(DecorateManager.instance.GetCollectibleSprite(id));				
	}	
	
	public void ChangeName (int id)
	{		
		nameText.Text = (string) DecorateManager.instance.GetCollectibleName(id);			
	}
	
}
