/*
 * Displays and animates the combo counter. Update polls Control.combo on each unpaused frame, and
 * ChangeText rebuilds the text, tier and shake strength only when the value differs from the last
 * one seen. PrepareMove jitters the object sideways by viberationPower. LostCombo resets the combo
 * once lostComboTime calls have passed without a change.
 */
using UnityEngine;
using System.Collections;

public class Combo:MonoBehaviour{

	public int lostComboTime=90;
	protected int lostComboCount=0;

	public int currentCombo=0;
	protected int i=0;

	public fgSpriteTextMesh textMesh;
	public GameObject text;
	public fgSpriteTextMesh txt;

	public float viberationPower=5;

	public int count=0;

	public bool appear;
	public GameObject group;
	protected Vector3 originalPosition;

	
	public virtual void  Start (){
		originalPosition=transform.position;
	}

	public virtual void  Update (){
		if(!Control.pause){
			ChangeText(Control.combo);
			count++;
		}
	}

	public virtual void  OnAppear (){
		if(!appear){
			iTween.ScaleTo(group, new Hashtable{{"x",1f},{"y",1.1f},{"time",0.3f},{"easetype","easeOutBack"}});
			appear=true;
		}
	}

	public virtual void  OnDisappear (){
		if(appear){
			iTween.ScaleTo(group, Vector3.zero+new Vector3(0.0001f,0.0001f,0.0001f), 0.5f);
			appear=false;
		}
	}
	
	public virtual void ChangeText(int comboCount){
		if(Control.combo!=currentCombo){
			currentCombo=Control.combo;
			// Any change in the combo restarts the LostCombo countdown.
			lostComboCount=0;
			
			
			// Tiers: 1 or less hides the group. 2-4 shows "Combo X n", with a scale pop if the
			// group is already visible. 5-9 shows "GREAT!!" and 10 or more "PERFECT!!!", both with
			// a sideways punch, after which RePosition puts x back at 0.
			if(comboCount<=1){
				OnDisappear();
			}
			else if(comboCount<5){
				if(appear){
					iTween.ScaleFrom(this.gameObject,new Hashtable{{"x",1.3f},{"y",1.3f},{"easetype","EaseOutBack"},{"time",0.3f}});
				}
				OnAppear();
				
				viberationPower=0.01f;
				textMesh.Text="Combo X "+comboCount;
			}
			else if(comboCount<10){
				viberationPower=0.03f;
				textMesh.Text="GREAT!! X "+comboCount;
				iTween.PunchPosition(this.gameObject,new Hashtable{{"amount",new Vector3(2,0,0)},{"time",0.5f},{"oncomplete","RePosition"}});
			}
			else{
				viberationPower=0.05f;
				textMesh.Text="PERFECT!!! X "+comboCount;
				iTween.PunchPosition(this.gameObject,new Hashtable{{"amount",new Vector3(3,0,0)},{"time",0.5f},{"oncomplete","RePosition"}});
			}
			
		}
	}
	
	public virtual void LostCombo(){
		if(Control.combo!=0){
			if(lostComboCount<lostComboTime){
				lostComboCount++;
			}
			else{
				Control.scoreChain=0;
				Control.ResetCombo();
				viberationPower=0;
				Vector3 position=transform.position;
				position.x=0;
				transform.position=position;
				print("combo Time out");
			}
		}
	}

	public virtual void RePosition(){
		Vector3 position=transform.position;
		position.x=0;
		transform.position=position;
	}
	
	public virtual void PrepareMove(int time, int comboCount){
		if(Control.gameState=="PLAY" && !Control.pause && comboCount>=3){
			Vector3 position=transform.position;
			position.x+=viberationPower;
			transform.position=position;
			// With power 0.03 the object moves +0.03 per call, and the sign flips on calls where
			// time is a multiple of 5, so it swings back and forth.
			if(time%5==0)viberationPower*=-1;
		}
	}

}
