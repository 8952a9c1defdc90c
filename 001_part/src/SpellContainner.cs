/*
 * Keeps up to five spell slots as a stack that fills from the top, and tweens a background bar to
 * match how many slots are filled. A slot counts as filled exactly when its button GameObject is
 * active. AddItem fills the first inactive slot, and RemoveItem closes a gap by shifting later
 * slots up through MoveItem. ClearItem empties every slot. Each of these resizes bgScale along y
 * to GetScale of the filled count.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public partial class SpellContainner : MonoBehaviour
{
	public VALVIVEXDragableButton stack01;
	public VALVIVEXDragableButton stack02;
	public VALVIVEXDragableButton stack03;
	public VALVIVEXDragableButton stack04;
	public VALVIVEXDragableButton stack05;
	
	/// <summary>
	/// Both statics point to the same object after Awake, and the last Awake to run wins.
	/// </summary>
	[System.NonSerialized] public static SpellContainner spellContainner;
	[System.NonSerialized] public static SpellContainner instance;
	
	public GameObject bgScale; 
	public GameObject spellBg;
	
	public float timeScale = 1.0f;

	//awake function
	public virtual void Awake ()
	{
		instance = this;
		spellContainner = this;
		
		// A zero y scale hides the background until the first item arrives.
		Vector3 tmpScale = bgScale.transform.localScale;
		tmpScale.y = 0;
		bgScale.transform.localScale = tmpScale;
		
		stack01.gameObject.SetActiveRecursively(false);
		stack02.gameObject.SetActiveRecursively(false);
		stack03.gameObject.SetActiveRecursively(false);
		stack04.gameObject.SetActiveRecursively(false);
		stack05.gameObject.SetActiveRecursively(false);
	}
	
	//action when user get new item
	public virtual void AddItem (string str)
	{
		// maxSlot from user data caps the slot index, so slots past the player's limit are never
		// activated.
		int maxSlot = UserData.Instance().GetPowerSlot();
		int slot = 0;
		
		// The first inactive slot is chosen. If all five are active, slot 4 is reused and
		// stack05's sprite is replaced.
		if(!stack01.gameObject.active)
			slot = 0;
		else if(!stack02.gameObject.active)
			slot = 1;
		else if(!stack03.gameObject.active)
			slot = 2;
		else if(!stack04.gameObject.active)
			slot = 3;
		else
			slot = 4;
		
		// Example: with maxSlot 2 and stacks 1 to 3 active, slot 3 is clamped to 2. stack03 is
		// then overwritten and the background target stays GetScale(3).
		slot = Mathf.Clamp(slot, 0, maxSlot);
		Debug.Log("add"+str+" to slot "+slot);
		
		// Filling slot n scales the background to GetScale(n + 1), which is the new count of
		// filled slots.
		switch(slot)
		{
			case 0:
				stack01.gameObject.SetActiveRecursively(true);
				stack01.ChangeSprite(str);
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(1), "time", 0.5f, "easetype", "easeInOutQuad"));
				break;
			case 1:
				stack02.gameObject.SetActiveRecursively(true);
				stack02.ChangeSprite(str);
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(2), "time", 0.5f, "easetype", "easeInOutQuad"));
				break;
			case 2:
				stack03.gameObject.SetActiveRecursively(true);
				stack03.ChangeSprite(str);
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(3), "time", 0.5f, "easetype", "easeInOutQuad"));
				break;
			case 3:
				stack04.gameObject.SetActiveRecursively(true);
				stack04.ChangeSprite(str);
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(4), "time", 0.5f, "easetype", "easeInOutQuad"));
				break;
			case 4:
				stack05.gameObject.SetActiveRecursively(true);
				stack05.ChangeSprite(str);
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(5), "time", 0.5f, "easetype", "easeInOutQuad"));
				break;
		}
	}
	
	//action when item is used
	public virtual void RemoveItem ()
	{
		// The used slot is expected to be deactivated already, and the first inactive slot is
		// treated as the gap. The background target first drops to the gap index, then rises one
		// step for each later slot that moves up. Example: stack01 off, stack02 and stack03 on
		// gives targets 0, then 1 after 2→1, then 2 after 3→2, ending at 0.46.
		if(!stack01.gameObject.active)
		{
			iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(0), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack02, stack01))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(1), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack03, stack02))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(2), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack04, stack03))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(3), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack05, stack04))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(4), "time", 0.5f, "easetype", "easeInOutQuad"));
		}
		else if(!stack02.gameObject.active)
		{
			iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(1), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack03, stack02))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(2), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack04, stack03))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(3), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack05, stack04))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(4), "time", 0.5f, "easetype", "easeInOutQuad"));
		}
		else if(!stack03.gameObject.active)
		{
			iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(2), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack04, stack03))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(3), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack05, stack04))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(4), "time", 0.5f, "easetype", "easeInOutQuad"));
		}
		else if(!stack04.gameObject.active)
		{
			iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(3), "time", 0.5f, "easetype", "easeInOutQuad"));
			if(MoveItem(stack05, stack04))
				iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(4), "time", 0.5f, "easetype", "easeInOutQuad"));
		}
		else
		{
			// No gap means all five slots are active, so only the background is set, to
			// GetScale(4).
			iTween.ScaleTo(bgScale, iTween.Hash("y", GetScale(4), "time", 0.5f, "easetype", "easeInOutQuad"));
		}
	}
	
	//action when there is a change of spell numbers
	public virtual bool MoveItem (VALVIVEXDragableButton from, VALVIVEXDragableButton to)
	{
		// Returns true only if from was filled. to takes from's spriteName and from is emptied, so
		// the calls run from lower slots to higher ones to keep the order.
		if(from.gameObject.active)
		{
			to.gameObject.SetActiveRecursively(true);
			to.ChangeSprite(from.spriteName);
			from.gameObject.SetActiveRecursively(false);
			return true;
		}
		return false;
	}
	
	//action when spell is cleared
	public virtual void ClearItem ()
	{
		// Unlike the other methods, this empties every slot and snaps the background to zero
		// without a tween.
		stack01.gameObject.SetActiveRecursively(false);
		stack02.gameObject.SetActiveRecursively(false);
		stack03.gameObject.SetActiveRecursively(false);
		stack04.gameObject.SetActiveRecursively(false);
		stack05.gameObject.SetActiveRecursively(false);
		
		Vector3 tmpScale = bgScale.transform.localScale;
		tmpScale.y = 0;
		bgScale.transform.localScale = tmpScale;
	}
	
	//control time scale
	public virtual IEnumerator SlowTime (float amount, float time)
	{
		// Sets this component's timeScale field, not Unity's Time.timeScale, then restores 1.0
		// after time seconds. If calls overlap, the first to finish resets the value while a later
		// call is still waiting.
		Debug.Log("Start slow time");
		timeScale = amount;
		yield return new WaitForSeconds(time);
		Debug.Log("end slow time");
		timeScale = 1.0f;
	}
	
	//get size of spellcontainer background
	public virtual float GetScale ( int id )
	{
		// id is the number of filled slots: 0 gives 0 and 5 gives 1.1. Any other value falls back
		// to 0.
		switch(id)
		{
			case 0: return 0;
			case 1: return 0.25f;
			case 2: return 0.46f;
			case 3: return 0.7f;
			case 4: return 0.9f;
			case 5: return 1.1f;
			default: return 0;
		}
	}
}
