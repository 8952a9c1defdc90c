/*
 * A single panel shows the cross count from UserData, slides to a y position taken from UICam on
 * Start, and after a countdown slides out and destroys itself. ReCount restarts the countdown and
 * refreshes the text. The static instance is cleared only once the slide-out finishes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
/// <summary>
/// This UI displays the cross count and slides out after a delay.
/// </summary>
public class UI_cross : MonoBehaviour
{
    public TextMesh crossText;

    protected float moveInPos;
    protected float moveOutPos;

    protected float defaultTimeCount = 3.0f;
    protected float timeCount;

    protected bool onCount = false;

    [System.NonSerialized]
    public static UI_cross instance;

    public virtual void Awake()
    {
        // If an instance already exists, Destroy this one
        if (instance != null)
            Destroy(gameObject);
        else
        {
            // Create new instance
            instance = this;
        }
    }

    public virtual void Start()
        {Init();}

    public virtual void Update()
    {
        if (onCount)
        {
            // With defaultTimeCount 3 the panel stays about three seconds, unless ReCount resets
            // the timer.
            timeCount -= Time.deltaTime;

            // Time is up, slide out
            if (timeCount <= 0)
            {
                MoveOut();
                onCount = false;
            }
        }
    }

    public virtual void Init()
    {
        UpdateCross();
        Interface();
        onCount = true;
        timeCount = defaultTimeCount;
        // Interface must run before this tween, because it fills moveInPos.
        iTween.MoveTo(gameObject, new Hashtable { { "y", moveInPos }, { "time", 0.5f } });
    }

    public virtual void ReCount()
    {
        timeCount = defaultTimeCount;
        UpdateCross();
    }

    public virtual void UpdateCross()
    {
        crossText.text = "x " + UserData.Instance().GetCross();
    }

    protected virtual void MoveOut()
    {
        // iTween calls MoveOutComplete by name when this 0.5 second slide ends.
        iTween.MoveTo(gameObject, new Hashtable { { "y", moveOutPos }, { "time", 0.5f }, { "oncomplete", "MoveOutComplete" } });
    }

    protected virtual void MoveOutComplete()
    {
        // Cleared so that Awake of a later panel keeps that panel instead of destroying it.
        instance = null;
        Destroy(gameObject);
    }

    void Interface()
    {
        moveInPos = UICam.instance.InterfaceSize();
        // The out position is one unit below the negated in position: a size of 2 gives 2 in and
        // -3 out.
        moveOutPos = -1 - UICam.instance.InterfaceSize();
    }
}
