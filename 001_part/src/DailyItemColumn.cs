/*
 * Displays one day of the daily gift list. Awake starts with the day number shown and the hole and
 * sign hidden. GiftTaken swaps the day number for the hole, and the setters fill in the day and
 * description text.
 */
using UnityEngine;

public class DailyItemColumn:MonoBehaviour {
	
	public VALVIVEXSprite spriteGift;
	public VALVIVEXSprite spriteHole;
	public VALVIVEXSprite spriteSign;
	
	public TextMesh textDay;
	public TextMesh textDescription;
	
	public virtual void Awake () {
		spriteSign.gameObject.SetActive(false);
		spriteHole.gameObject.SetActive(false);
		textDay.gameObject.SetActive(true);
	}
	
	public virtual void GiftTaken() {
		spriteHole.gameObject.SetActive(true);
		textDay.gameObject.SetActive(false);
    }

    public virtual void SetDay(int _day){
        SetDay(_day.ToString());
    }
    
    public virtual void SetDay(string str){
		textDay.text=str;
	}
	
	public virtual void SetDescription(string str){
		textDescription.text=str;
	}
	
	public virtual void ShowAmount(int amount){
		// For example, an amount of 3 shows "3 X".
		textDescription.text=amount+" X";
	}
}
