/*
 * Fills an objective panel from ObjectiveControl's display texts and UserData's clear flags and
 * progress counters. Each slot gets its text, a progress string or CLEARED, and a sign sprite that
 * shrinks with an iTween animation. The panel refreshes on enable when loadOnEnable is set, and
 * again on the first Update after each enable, along with the level and score multiplier labels.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectiveShow : MonoBehaviour 
{
	public fgSpriteTextMesh[] textObjectText;
	public fgSpriteTextMesh[] textObjectiveProcess;
	
	public VALVIVEXSprite[] objectiveSign;
	public fgSpriteTextMesh textObjLvl;
	public fgSpriteTextMesh textMultiply;
	public bool showProgress = true;
	
	public bool loadOnEnable = true;
	
	/// <summary>
	/// Reset in OnDisable so the first Update after the next enable refreshes again.
	/// </summary>
	bool objUpdated;
	public virtual void  OnEnable () 
	{
		if(loadOnEnable)
			SetObjectiveText();
	}
	
	
	public virtual void  OnDisable ()
	{
	
		objUpdated = false;	
	}
	
	
	public virtual void  Update ()
	{
		if(!objUpdated)
		{
			SetObjectiveText();
			objUpdated = true;
		}
	}

	public virtual void SetObjectiveText ()
	{
		string[] objList = ObjectiveControl.Instance().objectiveShowText;
		bool[] objClear = UserData.Instance().isClearObjective;

		
		if(objList != null)
		{
			
			// Slot i of each UI array lines up with objective i, so the arrays must be at least as
			// long as objList.
			for(int i = 0; i < objList.Length; i++)
			{
				textObjectText[i].Text = objList[i];
				
				
				if(objClear[i])
				{
					SetProgressText(i);
					SetObjectiveSign(i, true);
				}
				else
				{
					int condition = ((int)(ObjectiveControl.Instance().objectiveCondition[i] as Hashtable)["COUNT"]);
					SetProgressText(i, condition);
					SetObjectiveSign(i, false);
				}
			}
		}
		else
		{
			Debug.LogWarning("NO MORE OBJECTIVE");
			
			// With no objectives, exactly three text slots are overwritten, so textObjectText
			// needs at least three entries.
			for (int i = 0; i < 3; i++)
				textObjectText[i].Text = "YOU CLEARED ALL OBJECTIVE";
		}	
		
		
		SetLevelText();
		
		SetMultiplierText();
		
	}
	
	public virtual void SetLevelText()
	{
		if(textObjLvl != null)
			textObjLvl.Text = "Level : " + (UserData.Instance().objectiveLevel + 1).ToString();
				
	}
	
	public virtual void SetMultiplierText()
	{
		if(textMultiply != null)
			textMultiply.Text = "Score Multiplier X " + ((10*(1f + UserData.Instance().GetScoreMultiplier()))).ToString();
				
	}
	
	public virtual void SetProgressText(int _id)
	{
		// A slot may have no progress text; it shows its objective only.
		if(textObjectiveProcess[_id] == null)
			return;
		if(showProgress)
			textObjectiveProcess[_id].Text = "CLEARED";
		else
			textObjectiveProcess[_id].Text = string.Empty;
	}
	
	public virtual void SetProgressText(int _id, int _condition)
	{
		// A slot may have no progress text; it shows its objective only.
		if(textObjectiveProcess[_id] == null)
			return;
		if(showProgress)
		{
			int[] objProcess = UserData.Instance().objectiveProcess;
			
			if(textObjectiveProcess[_id] != null)
				textObjectiveProcess[_id].Text = objProcess[_id] + "/" + _condition;
			else
				textObjectiveProcess[_id].Text =  "YOU CLEARED ALL OBJECTIVE";
		}
		else
		{
			if(textObjectiveProcess[_id] != null)
				textObjectiveProcess[_id].Text = string.Empty;
			else
				textObjectiveProcess[_id].Text =  "YOU CLEARED ALL OBJECTIVE";
		}
			
		
	}
	
	public virtual void SetObjectiveSign(int _id, bool _cleared)
	{
		if(_cleared)
			objectiveSign[_id].displayFrame("objective_success.png");
		else
			objectiveSign[_id].displayFrame("credits_close_0001.png");
		
		// Resets to full size first, so the tween always runs from 1 to 0.25 over half a second
		// regardless of time scale.
		objectiveSign[_id].transform.localScale = new Vector3(1, 1, 1);
		
		GameObject targetObject = objectiveSign[_id].gameObject;
		
	    System.Collections.Hashtable args = new Hashtable();
		args.Add("scale", new Vector3(0.25f, 0.25f, 0.25f));
		args.Add("time", 0.5f);
		args.Add("ignoretimescale", true);
		args.Add("easetype", "easeOutCirc");
		
		iTween.ScaleTo(targetObject, args);
		
	}

}
