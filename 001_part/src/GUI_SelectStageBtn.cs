/*
 * Stage scroll button: on touch it shifts ControlStage.currentPosition by goToPos if the result
 * stays within minX to maxX. It then moves target's x to that position over one second with
 * iTween.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUI_SelectStageBtn : GUI_Button
{

    public Transform target;

    public float minX;
    public float maxX;
    public float length;

    public float goToPos;
    protected float posStart;
    protected float posUpdate;

    override public void OnTouch()
    {
        float _pos = ControlStage.currentPosition + goToPos;
        // The bounds check uses the unrounded sum; a move that would land outside the range is
        // dropped entirely.
        if (!(_pos < minX))
            if (!(_pos > maxX))
            {
                // The sum is truncated to an int when stored. For example, position 0 with goToPos
                // 2.5 passes the check as 2.5 but stores 2, which is where the tween goes.
                ControlStage.currentPosition = (int)(ControlStage.currentPosition + this.goToPos);

                GameObject _object = this.target.gameObject;
                Hashtable _hashMove = new Hashtable();

                _hashMove.Add("x", ControlStage.currentPosition);
                _hashMove.Add("time", 1);
                iTween.MoveTo(_object, _hashMove);
            }
    }
};
