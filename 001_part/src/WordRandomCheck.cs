/*
 * Runs a spell-a-word bonus. A random word is picked and laid out as grey letter slots, and its
 * letters are spawned one at a time as pickups that must be collected in order. Progress is kept
 * in static fields, so while a word is in progress (isDoing), a new instance's Init reuses it
 * instead of picking another. A collision on layer 11 marks the current letter through ResetValue,
 * and once the last letter is marked, Update pays the reward once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class WordRandomCheck : MonoBehaviour {
	
	[System.NonSerialized]
	public static WordRandomCheck instance;
	
	[System.NonSerialized]
	public static bool isDoing = false;

	[System.NonSerialized]
	public static string inputWord;
	[System.NonSerialized]
	public static int numOfChar = 0;
	[System.NonSerialized]
	public static char[] characterInWord;
	[System.NonSerialized]
	public static bool[] checkCollected;
	[System.NonSerialized]
	public static int indexOfNowChar = 0;
	[System.NonSerialized]
	public static int indexOfNowCharSprite = 0;
	
	public VALVIVEXSprite alphabetVALVIVEXSprite;

	Transform alphabetGroupTrans;

	public float spawnPositionX;
	public float spawnPositionY;
	protected float cameraSize;
	public float aspectRatio;
	Transform mainCamTrans;

	bool nowAppear = false;

	public string showWord;
	public int showRange = 0;
	public int showRangeBool = 0;

	/// <summary>
	/// There are thirteen slots, and Init indexes one slot per character, so a word can have at
	/// most thirteen characters.
	/// </summary>
	public VALVIVEXSprite[] letterSprite = new VALVIVEXSprite[13];
	public Renderer[] letterRend = new Renderer[13];
	public Transform[] letterTrans = new Transform[13];
	public Transform bgLTrans;
	public Transform bgCTrans;
	public Transform bgRTrans;

	public GameObject groupProgress;

	public float letterGap = 0.4f;

	bool isInit = false;

	public void Awake()
	{
		instance = this;
	}

	public void Start()
	{
		Init();
	}

	public void Update()
	{
		if (this.isInit)
		{
			if (Control.gameState == "PLAY" && !Control.pause)
				SpawnLetter();

			// isDoing is cleared first, so the reward is paid only once per word.
			if (checkCollected[numOfChar -1] && isDoing)
		    {
			    isDoing = false;
			    GetReward(50);
		    }

			// ResetValue is started by name so that StopCoroutine can cancel an earlier run that
			// is still waiting to hide the progress group.
			if(showPro)
			{
				StopCoroutine("ResetValue");
				StartCoroutine("ResetValue");
				showPro = false;

			}

			//	BGCenter Scale
			float xScale = numOfChar * 0.34f;

			Vector3 sb = bgCTrans.localScale;
			sb.x =  xScale;
			bgCTrans.localScale = sb;
		}
	}

	protected bool showPro = false;

	public void OnTriggerEnter( Collider theCollision)
	{
		if (theCollision.gameObject.layer == 11)
		{
			showPro = true;
			StartCoroutine(DisableCollectible(10.0f));	
		}


		
	}


	
	public void Init()
	{
		alphabetGroupTrans = transform;

		cameraSize = Control.GetUiCamSize();
		// Adding 0f makes the division floating point; integer division would give 1 for a
		// 1920×1080 screen.
		aspectRatio = UnityEngine.Screen.width / (UnityEngine.Screen.height + 0f);
		mainCamTrans = Control.GetUiCam().transform;

		UserData.Instance().LoadAllWord();
		
		
		int i = 0;

		foreach( VALVIVEXSprite letter in letterSprite )
		{
			letterTrans[i] = letter.gameObject.transform;
			letterRend[i] = letter.gameObject.renderer;
			i++;
		}
		
		if (!isDoing)
		{
			inputWord = UserData.Instance().allWord[ UnityEngine.Random.Range(0, UserData.Instance().allWord.Length) ];

			Debug.Log("Word Load :" +inputWord);
			
			characterInWord = inputWord.ToCharArray();
			numOfChar = characterInWord.Length;
			indexOfNowChar = 0;

			checkCollected = new bool[numOfChar];
			for (int j = 0; j < checkCollected.Length; j++)
			{
				checkCollected[j] = false;
			}

			isDoing = true;

		}
	    

		showWord = inputWord;
		showRange = characterInWord.Length;
		showRangeBool = checkCollected.Length;
		
		// The end caps sit 0.34 per letter beyond three: a five-letter word puts them at -0.68 and
		// 0.68, and Update scales the centre piece to 5 × 0.34 = 1.7.
		float leftX = -((numOfChar-3) * 0.34f);
		
		Vector3 s = bgLTrans.localPosition;
		s.x =  leftX;
		bgLTrans.localPosition = s;

		float rightX = ((numOfChar-3) * 0.34f);
		
		Vector3 s2 = bgRTrans.localPosition;
		s2.x =  rightX;
		bgRTrans.localPosition = s2;

		foreach( var letterRen in letterRend )
			letterRen.enabled = false;
		
		foreach( var letterSpa in letterSprite )
			letterSpa.color = new Color(0.2f, 0.2f, 0.2f, 1);

		// Centres the letters on zero: five letters with a gap of 0.4 land at -0.8, -0.4, 0, 0.4
		// and 0.8.
		float offsetX =	 (numOfChar-1)*-letterGap/2;
		for( i = 0; i < numOfChar; i++ )
		{
			letterRend[i].enabled = true;

			float letterX = offsetX + i*letterGap;
			
			Vector3 s1 = letterTrans[i].localPosition;
			s1.x =  letterX;
			letterTrans[i].localPosition = s1;
			
			// The frame name pads the index to four digits, so index 7 gives
			// item_alphabet_0007.png.
			letterSprite[i].displayFrame( "item_alphabet_" + string.Format( "{0:0000}" , GetLetterIndex( characterInWord[i] )) + ".png");
		}

		// Letters already collected and the next one to collect are shown white, and the rest stay
		// grey.
		for( i = 0 ; i < indexOfNowChar+1; i++ )
		{
			letterSprite[i].color = new Color( 1 , 1 , 1 , 1 );
		}
		
		groupProgress.SetActiveRecursively(false);
		isInit = true;
	    
	}

	public IEnumerator AppearChar()
	{
	    // Setting nowAppear stops SpawnLetter from starting another spawn until DisableCollectible
	    // clears it.
	    nowAppear = true;
	    
	    indexOfNowCharSprite = GetLetterIndex( characterInWord[indexOfNowChar] );
	    
	    alphabetVALVIVEXSprite.displayFrame("item_alphabet_" + string.Format("{0:0000}", indexOfNowCharSprite) + ".png");
	    
	        spawnPositionX = Random.Range(-1.0f, 1.0f);

	    if( Mathf.Abs( spawnPositionX ) <= cameraSize * aspectRatio * 1.2f || Random.value <= 0.75f )
	        spawnPositionY = cameraSize * Random.value +  mainCamTrans.position.y;

	    else
	        spawnPositionY = cameraSize * (1.2f + Random.value) +  mainCamTrans.position.y;
	    

	        alphabetGroupTrans.position = new Vector3( spawnPositionX, 1, Random.Range(105f, 112f) );

	    // A letter that is not collected stays for ten seconds and is then hidden for ten more
	    // before the next spawn.
	    yield return new WaitForSeconds(10.0f);
		StartCoroutine(DisableCollectible(10.0f));
	}

	public void SpawnLetter()
	{
	    if( !nowAppear && indexOfNowChar < numOfChar )
	        StartCoroutine(AppearChar());
	}

	

	public IEnumerator DisableCollectible( float duration )
	{
		// Moving the group far below hides it without disabling the object, so its coroutines keep
		// running.
		alphabetGroupTrans.position = new Vector3( 0, -1000, 0);
		
		yield return new WaitForSeconds(duration);

		nowAppear = false;
	}

	public IEnumerator ResetValue()
	{
		checkCollected[indexOfNowChar] = true;
		letterSprite[indexOfNowChar].color = new Color( 1 , 1 , 1 , 1 );
		groupProgress.SetActiveRecursively(true);
		// The index moves on before the wait, so the next spawn already uses the following letter.
		indexOfNowChar++;
		
		yield return new WaitForSeconds(3.0f);
		groupProgress.SetActiveRecursively(false);
	}


    public void GetReward(float multiplier)
    {
        if (UserData.Instance() != null)
        {
            multiplier *= 2;
        }

        if (Control.gameMode == GameMode.HARD)
        {
            multiplier *= 1.5f;
        }
        else if(Control.gameMode == GameMode.HELL)
        {
            multiplier *= 2.0f;
        }

        // For example, five letters with UserData present on HARD give 50 × 2 × 1.5 = 150 per
        // letter, which is 750 coins.
        var reward = Mathf.CeilToInt(numOfChar * multiplier);
        ObjectiveControl.instance.ShowNotification("WORD COMPLETED, YOU GOT " +reward+" COINS!");
        UserData.Instance().BuyCoins(reward);
    }

    public void GetReward()
    {
        GetReward(50);
    }
	
}
