/*
 * Maps numeric decoration ids to ball textures and collectible names or sprite file names, and
 * turns certain level numbers into ball style unlocks. Awake publishes the component through the
 * static instance and fills the collectible name list, so lookups through instance work only after
 * that Awake has run. Ball ids share one number space: -1 is the default texture, ids below
 * ballLvStartId are shop styles, and ids from ballLvStartId upward are level rewards.
 * UnlockBallLevel hands out ids from that upper range, which GetBallDec then resolves.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DecorateManager : MonoBehaviour{

	[NonSerialized]
	public static DecorateManager instance;
	public Texture ballDefautTexture;
	public Texture[] ballLvTextures;
	public Texture[] ballShopTextures;
	public int ballLvStartId = 100;
	[HideInInspector]
	public UnityScript.Lang.Array collectibleNames;
	
	public virtual void Awake(){
		instance = this;
		InitCollectibleName();
	}
	
	/// <summary>
	/// Example: with ballLvStartId at 100, id 103 becomes index 3 of ballLvTextures, and id 7 is
	/// index 7 of ballShopTextures.
	/// </summary>
	public virtual Texture GetBallDec (int id){
		Texture texture;
		if(id == -1){
			texture = ballDefautTexture;
		}else{
			if(id < ballLvStartId){
				texture = ballShopTextures[id];
			}else{
				id -= ballLvStartId;
				texture = ballLvTextures[id];
			}
		}
		return texture;
	}
	
	/// <summary>
	/// Every third level from 3 to 30 unlocks style 100 + level / 3 - 1, so level 9 gives 102 and
	/// level 30 gives 109. Any other level unlocks nothing and returns -1.
	/// </summary>
	public virtual int UnlockBallLevel (int level){
		int lvID;
		if(level == 3){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(100);
			lvID = 100;
		}else if(level == 6){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(101);
			lvID = 101;
		}else if(level == 9){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(102);
			lvID = 102;
		}else if(level == 12){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(103);
			lvID = 103;
		}else if(level == 15){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(104);
			lvID = 104;
		}else if(level == 18){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(105);
			lvID = 105;
		}else if(level == 21){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(106);
			lvID = 106;
		}else if(level == 24){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(107);
			lvID = 107;
		}else if(level == 27){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(108);
			lvID = 108;
		}else if(level == 30){
			Debug.Log("ball Unlock");
			UserData.Instance().UnlockBallStyle(109);
			lvID = 109;
		} else{
			lvID = -1;
		}
		return lvID;
	}
	
	
	/// <summary>
	/// Names are appended in id order, so each name's list position is its collectible id. The 30
	/// named items fill ids 0 to 29, and the loop below adds 15 more, for 45 entries.
	/// </summary>
	public virtual void InitCollectibleName (){
		collectibleNames = new UnityScript.Lang.Array();
		AddCollectibleName("LONELY BOOT");
		AddCollectibleName("CRUEL STICK");
		AddCollectibleName("SILVER SKULL");
		AddCollectibleName("GOLDEN SKULL");
		AddCollectibleName("LIZARD TAIL");
		AddCollectibleName("ANGRY BULL SKULL");
		AddCollectibleName("CHAMPION BELT");
		AddCollectibleName("DEATH ANCHOR");
		AddCollectibleName("BLOODY SHIELD");
		AddCollectibleName("POISONED CAP");
		AddCollectibleName("WHISTLE OF DEATH");
		AddCollectibleName("BRAIN BOMB");
		AddCollectibleName("DEAD ROCK TROPHY");
		AddCollectibleName("CHAMPION GLOVE");
		AddCollectibleName("INK OF WRATH");
		AddCollectibleName("RING OF DEATH");
		AddCollectibleName("HORNS OF ANGER");
		AddCollectibleName("SKULLY WHISTLE");
		AddCollectibleName("POISONED GLOVE");
		AddCollectibleName("GOLDEN CLEAT");
		AddCollectibleName("POISONED DRINK");
		AddCollectibleName("THE LAST LETTER");
		AddCollectibleName("FATTER OF SUFFER");
		AddCollectibleName("TICKET TO HELL");
		AddCollectibleName("SQUID KEYRING");
		AddCollectibleName("BULL KEYRING");
		AddCollectibleName("CRACKED HELMET");
		AddCollectibleName("HAUNTING DOLL");
		AddCollectibleName("POISONED VEST");
		AddCollectibleName("BLOODED SCARF");
		// The HELL ids 30-44 have no names yet: blank placeholders.
		for(int i = 30; i < 45; i++)
			AddCollectibleName(string.Empty);
	}
	
	public virtual void AddCollectibleName (string name){
		collectibleNames.Add(name);
	}
	
	/// <summary>
	/// Overwrites the name at an existing index instead of appending, so it does not change the
	/// list length.
	/// </summary>
	public virtual void AddCollectibleName (string namme, int id){
		collectibleNames[id] = namme;
	}
	
	public virtual object GetCollectibleName (int id){
		return collectibleNames[id];
	}
	
	/// <summary>
	/// The file number is id + 1, zero-padded to four digits: id 4 gives "collect_item_0005.png".
	/// An id of -1 gives the empty-slot sprite.
	/// </summary>
	public virtual string GetCollectibleSprite (int id){
		return ((id != -1) ? ("collect_item_" + string.Format("{0:0000}",id + 1) + ".png") : "collect_item_no.png");
	}
	
	/// <summary>
	/// Unity applies serialized inspector values after the constructor runs, so a value set in the
	/// inspector replaces this 100.
	/// </summary>
	public DecorateManager (){
		ballLvStartId = 100;
	}
	
	public virtual void Main (){
	}
}
