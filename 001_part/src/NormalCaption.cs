/*
 * Drives a caption that slides onto the screen, reveals its text a character at a time, then
 * slides back off and destroys itself. Awake parks the object at the off-screen edge chosen by
 * move. Start then calls MoveIn to tween it to destination, and Update feeds ShowText every frame
 * while state is STAY. ShowText sets state to FINISHTEXT once every character is out. The exit
 * comes from a touch in TOUCH mode or from the delayed callback InitTime registers; MoveOut
 * notifies TutorialManager before its exit tween ends in Delete.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class NormalCaption : YieldDelegateCtrl
{
    public GameObject objText;
    public TextMesh textMesh;
    public fgSpriteTextMesh fgText;
    public GameObject dialogBox;

    public bool useFg = true;

    /// <summary>
    /// Only TOUCH is tested in this class; TIME and EVENT are set by InitTime and InitEvent but
    /// change no branch here.
    /// </summary>
    public ActionMode action = ActionMode.TIME; //Events , Time , Touch

    /// <summary>
    /// Off-screen positions: Awake starts the caption at the one matching move and MoveOut tweens
    /// back to it; leftPos and rightPos are x values, upPos and downPos are y values.
    /// </summary>
    public float leftPos = -5;
    public float rightPos = 5;
    public float upPos = 5;
    public float downPos = -5;
    /// <summary>
    /// On-screen target for MoveIn, used as x for LEFT and RIGHT and as y for UP and DOWN; with
    /// Move.NONE, Awake writes it straight into y because MoveIn starts no tween for that case.
    /// </summary>
    public float destination;

    public string text = "test test test";
    protected string textTemp;

    /// <summary>
    /// Number of ShowText calls, one per frame, between revealed characters, not seconds.
    /// </summary>
    public float textDelay = 10;

    /// <summary>
    /// Moves from START to STAY in MoveIn, to FINISHTEXT in ShowText, and to MOVEOUT on a touch
    /// exit; comparisons elsewhere need these exact spellings.
    /// </summary>
    public string state = "START";

    public Move move = Move.LEFT;
    public float moveTime = 2.0f;

    public bool showDialogBox = true;

    public bool runText;

    public string key;

    /// <summary>
    /// i is the count of characters shown so far; c counts calls since the last reveal.
    /// </summary>
    protected int i;
    protected int c;

    protected bool autoNextState;

    /// <summary>
    /// When true, TriggOnCaptionEnd skips the TutorialManager notification.
    /// </summary>
    protected bool noEvent;

    public virtual void Awake ()
    {
        i = 0;
        c = 0;
        if (!showDialogBox)
        {
            // dialogBox must be assigned whenever showDialogBox is false.
            dialogBox.SetActiveRecursively(false);
        }

        switch (move)
        {
            case Move.LEFT:
                var leftPosition = transform.gameObject.transform.position;
                leftPosition.x = leftPos;
                transform.gameObject.transform.position = leftPosition;
                break;
            case Move.RIGHT:
                var rightPosition = transform.gameObject.transform.position;
                rightPosition.x = rightPos;
                transform.gameObject.transform.position = rightPosition;
                break;
            case Move.DOWN:
                var downPosition = transform.gameObject.transform.position;
                downPosition.y = downPos;
                transform.gameObject.transform.position = downPosition;
                break;
            case Move.UP:
                var upPosition = transform.gameObject.transform.position;
                upPosition.y = upPos;
                transform.gameObject.transform.position = upPosition;
                break;
            // NONE has no off-screen start, so the caption is placed at its final y at once.
            case Move.NONE:
                var destPosition = transform.gameObject.transform.position;
                destPosition.y = destination;
                transform.gameObject.transform.position = destPosition;
                break;
            default:
                break;
        }
    }

    // Use this for initialization
    public virtual void Start ()
    {
        // Records 1 under key in PlayerPrefs as soon as the caption starts.
        PlayerPrefs.SetInt(key, 1);
        MoveIn();
    }
	
	// Update is called once per frame
    public override void Update ()
    {
        base.Update();

        if (action == ActionMode.TOUCH)
        {
            // Only the first touch is checked, and only on the frame its phase is Ended.
            if (Input.touches.Length > 0 )
            {
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    if (state == "FINISHTEXT")
                    {
                        // Leaves FINISHTEXT so a tap during the exit tween does not end it again.
                        state = "MOVEOUT";
                        MoveOut();
                    }
                }
            }
        }
        if (state == "STAY") {
            ShowText();
        }
    }

    /// <summary>
    /// With runText, c counts calls, and every textDelay calls i grows by one and the first i
    /// characters are shown. Example: textDelay 10 and the 14-character default text give the full
    /// string at call 140; at call 150, i = 15 passes the length and state becomes FINISHTEXT. An
    /// empty text reaches FINISHTEXT at call 10. Without runText the whole text is written on every
    /// call and state stays STAY.
    /// </summary>
    public virtual void ShowText ()
    {
        if (runText)
        {
            c = c+1;
            if(c >= textDelay)
        {
            c = 0;
            i = i+1;
            
                if (i <= text.Length)
                {
                    textTemp = text.Substring(0, i);
                    if (useFg)
                    {
                        fgText.Text = textTemp;
                    }
                    else
                    {
                        textMesh.text = textTemp;
                    }
                }
                else
                {
                    state = "FINISHTEXT";
                }
        }
        }
        else
        {
            if (useFg)
            {
                fgText.Text = text;
            }
            else
            {
                textMesh.text = text;
            }
        }
    }


    public virtual void MoveIn ()
    {
        // STAY is set before the tween starts, so Update begins revealing text while the caption
        // is still sliding in.
        state = "STAY";

        switch (move)
        {
            case Move.LEFT:
            case Move.RIGHT:
                // iTween calls MoveInCompleted on this object when the tween ends; ignoretimescale
                // keeps it moving while Time.timeScale is 0.
                iTween.MoveTo (gameObject, (new Hash () { 
					
						{ "x", destination }, 
						{ "time", moveTime }, 
						{ "oncomplete", "MoveInCompleted" },
						{"ignoretimescale",true},
					}));
                break;
            case Move.DOWN:
            case Move.UP:
                iTween.MoveTo (gameObject, (new Hash () { 
					
						{ "y", destination }, 
						{ "time", moveTime }, 
						{ "oncomplete", "MoveInCompleted" },
						{"ignoretimescale",true},
					}));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Empty hook for subclasses, reached through the MoveIn tween's oncomplete.
    /// </summary>
    public virtual void MoveInCompleted ()
    {

    }

    public virtual void MoveOut()
    {
        // Notifies before the exit tween starts, so the tutorial reacts as the caption begins to
        // leave rather than when it is destroyed.
        TriggOnCaptionEnd();
        switch (move)
        {
            case Move.LEFT:
                iTween.MoveTo(this.gameObject, (new Hash() {

                        { "x", leftPos },
                        { "time", moveTime },
                        { "oncomplete", "Delete" },
                        {"ignoretimescale",true},
                    }));
                break;
            case Move.RIGHT:
                iTween.MoveTo(this.gameObject, (new Hash() {

                        { "x", rightPos },
                        { "time", moveTime },
                        { "oncomplete", "Delete" },
                        {"ignoretimescale",true},
                    }));
                break;
            case Move.DOWN:
                iTween.MoveTo(this.gameObject, (new Hash() {

                        { "y", downPos },
                        { "time", moveTime },
                        { "oncomplete", "Delete" },
                        {"ignoretimescale",true},
                    }));
                break;
            case Move.UP:
                iTween.MoveTo(this.gameObject, (new Hash() {

                        { "y", upPos },
                        { "time", moveTime },
                        { "oncomplete", "Delete" },
                        {"ignoretimescale",true},
                    }));
                break;
            case Move.NONE:
                // NONE has no off-screen spot, so the caption is destroyed at once.
                Delete();
                break;
            default:
                break;
        }
    }

    public virtual void Delete()
    {
        Object.Destroy(gameObject);
    }

    public virtual void InitTime(string _text, bool _autoNext, float time)
    {
        action = ActionMode.TIME;
        autoNextState = _autoNext;
        Init(_text);
        // Registers MoveOut with the base class's AddYieldDelegate, passing time; unlike the touch
        // exit, state is not set to MOVEOUT here.
        AddYieldDelegate(new DelegateAttributeCallBack( () => MoveOut()), time);
    }

    public virtual void InitEvent(string _text)
    {
        action = ActionMode.EVENT;
        autoNextState = false;
        // Sets noEvent, so this caption's exit sends no OnCaptionEnd to TutorialManager.
        noEvent = true;
        Init(_text);
    }

    public virtual void Init(string _text)
    {
        text = _text;
    }

    public virtual void Init(string _text, bool _autoNext)
    {
        Init (_text);
        autoNextState = _autoNext;
    }

    public virtual void InitNoEvent(string _text)
    {
        Init(_text);
        noEvent = true;
    }

    public virtual void InitNoEvent(string _text, float time)
    {
        InitTime(_text, false, time);
        noEvent = true;
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void TriggOnCaptionEnd()
    {
        // Skipped when no manager instance exists or noEvent is set; autoNextState is passed
        // through unchanged.
        if(TutorialManager.instance && !noEvent)
        TutorialManager.instance.OnCaptionEnd(autoNextState);
    }
}
