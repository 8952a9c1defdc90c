/*
 * Shows a banner announcing a cleared objective level, then removes it. Init spawns a LineFlash
 * effect, fills in the level number, the optional ball material and the score multiplier, and
 * starts a slide to y 0. Two seconds after arrival the banner slides to y 6.5 and destroys itself.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class ObjectiveClearText : MonoBehaviour
{
    public TextMesh txtLevel;
    public Renderer ballMatt;
    public Transform ball;

    public TextMesh textMultiply;

    protected GameObject tempBg;

    public virtual void Init(int _id, int _unlockId)
    {
        Instantiate(Resources.Load("LineFlash"));

        // Displays _id + 1, so id 0 shows as level 1.
        ChangeLevel(_id + 1);
        // Unlock ids are offset by 100 from material numbers: _unlockId 103 loads
        // Materials/ball_lv_003.
        ChangeBallMatt(_unlockId- 100);

        SetMultiplierText(_id);
        
        MoveIn();
        UserData.Instance().EquipBall(_unlockId);
    }

    public virtual void Init(int _id)
    {
        Instantiate(Resources.Load("LineFlash"));

        ChangeLevel(_id + 1);

        SetMultiplierText(_id);

        MoveIn();
    }

    public virtual void MoveIn()
    {
        // Without ignoretimescale, these tweens and the WaitForSeconds in MoveOut follow
        // Time.timeScale.
        iTween.MoveTo(this.gameObject, (new Hash() {

				{ "y", 0 },
				{ "time", 2 },
				{ "oncomplete", "OnMoveInComplete" }
			}));
    }

    public virtual void OnMoveInComplete()
    {
        StartCoroutine(MoveOut(2));
    }
	
	public virtual IEnumerator MoveOut( float _time){
		yield return new WaitForSeconds(_time);
        Destroy(tempBg);
        iTween.MoveTo(this.gameObject, new Hash()
        {
            {"y", 6.5f},
            {"time", 2},
            {"oncomplete", "OnMoveOutComplete"}
        });

    }

    public virtual void OnMoveOutComplete()
    {
        Destroy(this.gameObject);
    }

    public virtual void ChangeBallMatt(int _id)
    {
        ballMatt.material = (Material)(Resources.Load(string.Format("Materials/ball_lv_{0:000}", _id)));
    }

    public virtual void ChangeLevel(int _id)
    {
        txtLevel.text = "" + _id;
    }

    public virtual void SetMultiplierText(int _id)
    {
        if (textMultiply != null)
            textMultiply.text = "SCORE X " + ((10) * ((1f + Control.scoreMultiplier * _id)));
    }
}
