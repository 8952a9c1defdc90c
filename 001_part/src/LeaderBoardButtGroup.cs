/*
 * One row of the leaderboard, showing name, score, rank, an asynchronously loaded picture and an
 * optional background stripe. LeaderBoardButtManager refills rows as they scroll.
 */
using UnityEngine;

public class LeaderBoardButtGroup : MonoBehaviour
{
	public int idPos;
	public int scoreNum;
	public TextMesh textName;
	public TextMesh textScore;
	public TextMesh textRank;
	public VALVIVEXSpriteAsyn spritePic;
	public VALVIVEXSprite spriteBg;
	
	[HideInInspector]
	public Transform thisTrans;
	
	public void Start()
	{
		thisTrans = transform;
	}

	public void SetName(string str)
	{
		// Names longer than 12 characters keep 12 and gain "...": 15 letters become 12 plus the
		// dots.
		if(str.Length> 12)
		{
			str = str.Substring(0,12);
			str = str + "...";
		}
		
		textName.text = str;
	}
	
	public void SetScore()
	{
		SetScore(scoreNum);
	}
	
	public void SetScore(int amount)
	{
		this.textScore.text = string.Empty + amount;
	}
	
	public void SetScore(string amount)
	{
		this.textScore.text = string.Empty + amount;
	}
	
	public void SetRank(int amount)
	{
		textRank.text = string.Empty + amount;
	}
	
	public void SetBg()
	{
		SetBg(idPos);
	}
	
	public void SetBg(int id)
	{
		// Even ids show the stripe and odd ids hide it, so the rows alternate.
		if(id % 2 == 0) spriteBg.gameObject.SetActive(true);
		else spriteBg.gameObject.SetActive(false);
	}
	
	public void ForceSetBg(bool b)
	{
		spriteBg.gameObject.SetActive(b);
	}
	
	public void SetSpritePic(string url)
	{
		if(url != null) spritePic.setURL(url);
		else Debug.Log("url = null");
	}
}
