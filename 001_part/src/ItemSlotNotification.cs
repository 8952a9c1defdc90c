/*
 * Runs an in-game bar of five consumable items: heal, bomb, acid, thunder and slow. Each tap
 * handler checks the game state and spends one item through UserData. Heal raises Control.life;
 * the other handlers start an effect coroutine. Every successful tap also starts a cooldown
 * coroutine that disables that item's button for a while. The bar slides in and out by tweening
 * its x between two values, refreshing counts and button states each time it slides in; outside
 * the tutorial it slides back out after 3 seconds. Per-item cooldown flags let the refresh keep a
 * button disabled while its cooldown is still running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemSlotNotification : VALVIVEXMenu
{
	/// <summary>
	/// Set in Awake, so it points at whichever instance woke last.
	/// </summary>
	[System.NonSerialized] public static ItemSlotNotification instance;
	
	/// <summary>
	/// True while the bar is shown or sliding in; ToggleUI and the tutorial branch of ItemArrowTab
	/// read it to decide whether to show or hide.
	/// </summary>
	public bool arrowState = false; //state of var to show is false
	 
	public fgSpriteTextMesh healCountText;
	public fgSpriteTextMesh bombCountText;
	public fgSpriteTextMesh acidCountText; 
	public fgSpriteTextMesh thunderCountText;
	public fgSpriteTextMesh slowCountText; 
	
	public VALVIVEXMenuItem healBtn;
	public VALVIVEXMenuItem bombBtn;
	public VALVIVEXMenuItem acidBtn;
	public VALVIVEXMenuItem thunderBtn;
	public VALVIVEXMenuItem slowBtn;
	
	
	/// <summary>
	/// Set for the length of a SetCooldown wait and cleared by it or by ForceActivateButton;
	/// UpdateitemCount reads them so that reopening the bar cannot re-enable a button in mid
	/// cooldown.
	/// </summary>
	private bool healCooldown = false;
	private bool bombCooldown = false;
	private bool acidCooldown = false;
	private bool thunderCooldown = false;
	private bool slowCooldown = false;

	//transform.position.x default is -1.38 (this var use to show up)
	private float arrowPosIn = -1.38f;
	//transform.position.x default is -1.9 (this var use to hide down)
	private float arrowPosOut = -1.9f;
	
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public override void Start() 
	{
		base.Start();
		
		// Data is loaded before the counts are read, in the same order that UpdateitemCount uses.
		UserData.Instance().LoadItemData();
		
		// Concatenating with string.Empty turns the item count into the label text.
		healCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.HEAL);
		bombCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.BOMB);
		acidCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.ACID);
		thunderCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.THUNDER);
		slowCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.SLOW);
		
		
	}

	public virtual void HealTab() 
	{
		// The state is compared as a string; in any state other than "PLAY", taps do nothing.
		if(Control.gameState == "PLAY"){
			// Heal is refused in handgun mode, in tutorial mode, and when the count is zero or
			// below.
			if(UserData.Instance().GetItem(ITEM.HEAL) > 0 && !Control.handgunMode && !Control.tutorialMode)
			{
				FlurryBinding.logEvent("ON_PLAY_CONSUMEBAR_LIFE", false);
			
				// UseItem runs first, so the label and the saved data already show the new count
				// before the effect starts.
				UseItem(ITEM.HEAL);
				Control.life ++;
				// Heal waits 60 seconds before it can be used again; the other items wait 10.
				StartCoroutine_Auto(SetCooldown(ITEM.HEAL, 60.0f));
				ActivateText.instance.ChangeText("FIRST AID KIT");
			}
		}		
	}
	
	public virtual void BombTab()
	{
		if(Control.gameState == "PLAY"){
			if(UserData.Instance().GetItem(ITEM.BOMB) > 0 && !Control.handgunMode)
			{
				// Outside the tutorial the bomb logs its event and shows text; inside it, the bomb
				// fires only at tutorial state 24 and skips both.
				if(!Control.tutorialMode){
					FlurryBinding.logEvent("ON_PLAY_CONSUMEBAR_BOMB", false);
					
					UseItem(ITEM.BOMB);
					
					GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("BallFx"));
					BallFx fx = (BallFx)obj.GetComponent(typeof(BallFx));
					
					// Effect 0 is the timed grid of blasts in CreateEffect.
					StartCoroutine_Auto(CreateEffect(0));	
					StartCoroutine_Auto(SetCooldown(ITEM.BOMB, 10.0f));	
					ActivateText.instance.ChangeText("C4");
				}
				else{
					if(TutorialManager.instance.GetState() == 24){
						UseItem(ITEM.BOMB);
					
					GameObject.Instantiate(Resources.Load("BallFx"));
						StartCoroutine_Auto(CreateEffect(0));	
						StartCoroutine_Auto(SetCooldown(ITEM.BOMB, 10.0f));	
					}
				}
				
			}
		}		
	}
	
	public virtual void AcidTab() 
	{
		if(Control.gameState == "PLAY"){
			if(UserData.Instance().GetItem(ITEM.ACID) > 0 && !Control.handgunMode && !Control.tutorialMode)
			{
				FlurryBinding.logEvent("ON_PLAY_CONSUMEBAR_POISON", false);
				
				UseItem(ITEM.ACID);
			
				GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("BallFx"));
				BallFx fx = (BallFx)obj.GetComponent(typeof(BallFx));
			
				// Effect 5 poisons tagged enemies inside a sphere around this object.
				StartCoroutine_Auto(CreateEffect(5));
				StartCoroutine_Auto(SetCooldown(ITEM.ACID, 10.0f));
				ActivateText.instance.ChangeText("POISON CLOUD");
			}
		}		
	}
	
	public virtual void ThunderTab() 
	{
		if(Control.gameState == "PLAY"){
			if(UserData.Instance().GetItem(ITEM.THUNDER) > 0 && !Control.handgunMode && !Control.tutorialMode)
			{
				FlurryBinding.logEvent("ON_PLAY_CONSUMEBAR_LIGHTNING", false);
				
				UseItem(ITEM.THUNDER);
			
				GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("BallFx"));
				BallFx fx = (BallFx)obj.GetComponent(typeof(BallFx));
			
				// Effect 4 is the stream of thunder bolts, which lasts about 6 seconds.
				StartCoroutine_Auto(CreateEffect(4));			
				StartCoroutine_Auto(SetCooldown(ITEM.THUNDER, 10.0f));	
				ActivateText.instance.ChangeText("THUNDER STORM");
			}
		}		
	}
	
	public virtual void SlowTab() 
	{
		if(Control.gameState == "PLAY"){
			if(UserData.Instance().GetItem(ITEM.SLOW) > 0 && !Control.handgunMode && !Control.tutorialMode)
			{
				// This event name does not follow the CONSUMEBAR pattern used by the other items.
				FlurryBinding.logEvent("ON_PLAY_OBJBAR_BULLETTIME", false);
				
				UseItem(ITEM.SLOW);
			
				GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("BallFx"));
				BallFx fx = (BallFx)obj.GetComponent(typeof(BallFx));
			
				// Effect 3 hands the slowdown to SpellContainner.
				StartCoroutine_Auto(CreateEffect(3));			
				StartCoroutine_Auto(SetCooldown(ITEM.SLOW, 10.0f));
				ActivateText.instance.ChangeText("TIMER");
			}
		}		
	}
	
	/// <summary>
	/// Outside the tutorial, taps toggle the bar during play when not in handgun mode. In the
	/// tutorial, taps only open it, at state 23 and when hidden, and then tell TutorialManager it
	/// was opened.
	/// </summary>
	public virtual void ItemArrowTab() {
		Debug.Log ("hit arrow button");//to check whether slide arrow button work?
		
		if(!Control.tutorialMode){
			if(Control.gameState == "PLAY" && !Control.handgunMode) {
				ToggleUI();
			}
		}
		else{
			if(TutorialManager.instance.GetState() == 23){
				if(!arrowState){
					StartCoroutine_Auto( ShowUI() );
					TutorialManager.instance.OnConsumableOpen();
				}
			}
		}
	}
	
	/// <summary>
	/// arrowState is set before the tween, so a tap during the slide-in hides the bar. In tutorial
	/// mode there is no 3-second wait, so the bar stays open until hidden. HideUI does not cancel a
	/// pending wait, so a coroutine from an earlier show still calls HideUI when its 3 seconds end.
	/// </summary>
	public virtual IEnumerator ShowUI(){ //first state --> show
		arrowState = true;
		FlurryBinding.logEvent("ON_PLAY_CONSUMEBAR_ON", false);
		
		// Reloads counts and re-checks every button, so the bar shows current data each time it
		// slides in.
		UpdateitemCount();												// show update

		Hashtable tweenHash = new Hashtable();
		tweenHash.Add("x", arrowPosIn);
		tweenHash.Add("time", 0.5f);
		// iTween moves only x to -1.38 over 0.5 seconds; y and z keep their values.
		iTween.MoveTo(this.gameObject, tweenHash);	
		if(!Control.tutorialMode){
			yield return new WaitForSeconds (3.0f);							// wait 3 seconds 
			HideUI();	// call part HIDE
		}
	}
	
	/// <summary>
	/// Clears arrowState first, then tweens x to -1.9 over 0.5 seconds.
	/// </summary>
	public virtual void HideUI() { //second state --> hide (out arrow out this.gameObject)
		arrowState = false;												                        // arrowState is false
		FlurryBinding.logEvent("ON_PLAY_CONSUMEBAR_OFF", false);
		
		Hashtable tweenHash = new Hashtable();
		tweenHash.Add("x", arrowPosOut);
		tweenHash.Add("time", 0.5f);
		iTween.MoveTo(this.gameObject, tweenHash);
	}
	
	/// <summary>
	/// Chooses show or hide from arrowState alone.
	/// </summary>
	public virtual void ToggleUI() {
		if(!arrowState){
			StartCoroutine_Auto( ShowUI() );
		} else{
			HideUI();
		}
	}
	
	/// <summary>
	/// Finds the label that matches the item, writes the value returned by UserData.UseItem as the
	/// new count, then saves, so a spent item stays spent.
	/// </summary>
	public virtual void UseItem(ITEM item) {
		
		fgSpriteTextMesh fg = null;
		switch(item){
			case(ITEM.HEAL):
				fg = healCountText;
				break;
			case(ITEM.BOMB):
				fg = bombCountText;
				break;
			case(ITEM.THUNDER):
				fg = thunderCountText;
				break;
			case(ITEM.ACID):
				fg = acidCountText;
				break;
			case(ITEM.SLOW):
				fg = slowCountText;
				break;			
		}
		
		fg.Text = string.Empty +  UserData.Instance().UseItem(item);
		
		UserData.Instance().SaveItemData();
		
	}
	
	/// <summary>
	/// Picks an effect by number: 0 bomb grid, 1 ice, 2 falling mini balls, 3 slow time, 4 thunder,
	/// 5 poison. The tap handlers in this class pass 0, 3, 4 and 5.
	/// </summary>
	public virtual IEnumerator CreateEffect(int ballNum) {
		
		GameObject fx = null;
		switch(ballNum){
		// Nine blasts at x of -2.5, 0 and 2.5 and z of 113, 110 and 107, each a BlastForce plus a
		// FxBomb2. With eight 0.1-second waits, the last blast lands 0.8 seconds after the first.
		case (0): //create bomb on stage
			Instantiate(Resources.Load("LineFlash"));
			Instantiate(Resources.Load("BlastForce"), new Vector3(2.5f, 0, 113), transform.rotation);
		
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3( 2.5f, 0, 113), Quaternion.identity);
			// Only the yaw is forced to 180; the prefab's own x and z rotation are kept.
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
		
			Instantiate(Resources.Load("BlastForce"), new Vector3(-2.5f, 0, 113), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(-2.5f, 0, 113), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
		
			Instantiate(Resources.Load("BlastForce"), new Vector3(0, 0, 113), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(0, 0, 113), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
		
			Instantiate(Resources.Load("BlastForce"), new Vector3(-2.5f, 0, 110), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(-2.5f, 0, 110), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
		
			Instantiate(Resources.Load("BlastForce"), new Vector3(0, 0, 110), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(0, 0, 110), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
			Instantiate(Resources.Load("BlastForce"), new Vector3(2.5f, 0, 110), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(2.5f, 0, 110), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			fx = null;
			yield return new WaitForSeconds(0.1f);
			Instantiate(Resources.Load("BlastForce"), new Vector3(-2.5f, 0, 107), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(-2.5f, 0, 107), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
		
			Instantiate(Resources.Load("BlastForce"), new Vector3(0, 0, 107), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(0, 0, 107), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
		
			Instantiate(Resources.Load("BlastForce"), new Vector3(2.5f, 0, 107), transform.rotation);
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("Fx/FxBomb2"), new Vector3(2.5f, 0, 107), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
			fx = null;
			break;
			
		case (1):
			// Places IceFx 5 units back on z from this object and switches its spell on. It then
			// takes six IceObj and six IceObj_02 from the pool, alternating between two spots 0.8
			// units up.
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("IceFx"), (this.transform.position+(new Vector3(0,0,-5))), Quaternion.identity);
			IceFx icfx = (IceFx)fx.GetComponent(typeof(IceFx));
			icfx.activateSpell = true;
			fx = null;
			icfx = null;
		
			ObjectPool.instance.GetObjectForType("IceObj", false, transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false, transform.position + new Vector3(0, 0.8f, -1), Quaternion.identity);
		
			ObjectPool.instance.GetObjectForType("IceObj", false, transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false, transform.position + new Vector3(0, 0.8f, -1), Quaternion.identity);
			
			ObjectPool.instance.GetObjectForType("IceObj", false, transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false, transform.position + new Vector3(0, 0.8f, -1), Quaternion.identity);
			
			
			ObjectPool.instance.GetObjectForType("IceObj_02", false, transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false, transform.position + new Vector3(0, 0.8f, -1), Quaternion.identity);
		
			ObjectPool.instance.GetObjectForType("IceObj_02", false, transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false, transform.position + new Vector3(0, 0.8f, -1), Quaternion.identity);
			
			ObjectPool.instance.GetObjectForType("IceObj_02", false, transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false, transform.position + new Vector3(0, 0.8f, -1), Quaternion.identity);
			
			break;
			
		case (2): //create mini ball from sky
			// Spawns fifteen balls at (0, 0.15, 116), each pushed by (0, 10, -250) plus a random
			// force. The int overloads give x from -100 to 99 and z from -50 to -1; y is a float
			// from -2 to 25.
			for( int i = 0;i<15;i++  ) {
				GameObject miniBall = (GameObject)GameObject.Instantiate(Resources.Load ("MiniBall"), new Vector3(0, 0.15f, 116), Quaternion.identity);
				Rigidbody miniRigBall = (Rigidbody)miniBall.gameObject.GetComponent(typeof(Rigidbody));
				miniRigBall.AddForce(new Vector3(0, 10, -250));
			
				float rmX = Random.Range (-100,100);
				float rmY = Random.Range (-2.0f,25.0f);
				float rmZ = Random.Range (-50, 0);
			
				miniRigBall.AddForce (rmX, rmY, rmZ);	
			}		
			break;
		
		case (3): //slowtime function
			// Started on this component, so the slowdown runs under this object's coroutines.
			StartCoroutine_Auto(SpellContainner.instance.SlowTime(0.1f, 3.0f));
			break;
		
		
		case (4): //summon thunder
			// One bolt appears 1.2 units above the bar. Then 30 bolts follow at random x in [-5,
			// 5] and z in [90, 115], one every 0.2 seconds.
			fx = (GameObject)GameObject.Instantiate(Resources.Load ("FxThunder"), this.transform.position + new Vector3(0, 1.2f, 0), Quaternion.identity);
			fx.transform.rotation = Quaternion.Euler(fx.transform.rotation.eulerAngles.x, 180, fx.transform.rotation.eulerAngles.z);
			
			float randX;
			float randZ;
			Vector3 randV3;
			for(int i = 0;i<30;i++){
				randX = Random.Range(-5.0f, 5.0f);
				randZ = Random.Range(90.0f, 115.0f);
				randV3 = new Vector3(randX, 1.2f, randZ);
				fx = (GameObject)GameObject.Instantiate(Resources.Load ("FxThunder"), randV3, Quaternion.Euler(0, 180, 0));
				// Sets the yaw to 180 again, even though the spawn rotation already used 180.
				fx.transform.eulerAngles = new Vector3(fx.transform.eulerAngles.x, 180, fx.transform.eulerAngles.z);

				yield return new WaitForSeconds(0.2f);
			}
			fx = null;
			break;
		
		case (5): //summon poison cloud on enemies around
			// A GreenFlash plays once, then every collider within 200 units of this object is
			// checked.
			GameObject.Instantiate(Resources.Load("GreenFlash"));
		
			Collider[] colliders = Physics.OverlapSphere(this.transform.position, 200.0f);
			foreach (Collider coll in colliders) 
			{
				// Unity's bool conversion skips destroyed colliders; only those with a rigidbody
				// and the "Enemy" tag get OnPoison.
				if(coll){
					if(coll.rigidbody &&  coll.tag == "Enemy"){
						Enemy zom = (Enemy)coll.gameObject.GetComponent("Enemy");
						zom.OnPoison();
					}
				}
			}
			break;
		}//end case
	}//end function
	
	/// <summary>
	/// Turns on all five buttons without checking counts or cooldowns; UpdateitemCount applies
	/// those checks the next time the bar slides in.
	/// </summary>
	public override void OnAppear() {
		base.OnAppear();
		healBtn.ActivateButton();
		bombBtn.ActivateButton();
		acidBtn.ActivateButton();
		thunderBtn.ActivateButton();
		slowBtn.ActivateButton();
	}
	
	public override void OnDisappear() {
		base.OnDisappear();
	}
	
	/// <summary>
	/// Finds the item's button, raises its flag, disables the button, waits, then re-enables it and
	/// clears the flag.
	/// </summary>
	public virtual IEnumerator SetCooldown(ITEM item, float time) {
		
		VALVIVEXMenuItem butt = null;
		switch(item){
			case(ITEM.HEAL):
				butt = healBtn;
				break;
			case(ITEM.BOMB):
				butt = bombBtn;
				break;
			case(ITEM.THUNDER):
				butt = thunderBtn;
				break;
			case(ITEM.ACID):
				butt = acidBtn;
				break;
			case(ITEM.SLOW):
				butt = slowBtn;
				break;			
		}
		
		SetCoolDownCheck(item, true);
		butt.DeactivateButton();
		// WaitForSeconds counts in scaled game time.
		yield return new WaitForSeconds(time);
		butt.ActivateButton();
		SetCoolDownCheck(item, false);
	}
	
	/// <summary>
	/// After redrawing the counts, each button is disabled when its count is zero or below or its
	/// cooldown flag is set. For example, two bombs on cooldown leave the bomb button disabled, and
	/// so do zero bombs with no cooldown.
	/// </summary>
	public virtual void UpdateitemCount() {
		UserData.Instance().LoadItemData();
		
		healCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.HEAL);
		bombCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.BOMB);
		acidCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.ACID);
		thunderCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.THUNDER);
		slowCountText.Text  = string.Empty + UserData.Instance().GetItem(ITEM.SLOW);
		
		// GetCoolDownCheck returns a boxed bool, so it is unboxed here.
		if(UserData.Instance().GetItem(ITEM.HEAL) <= 0 || (bool)GetCoolDownCheck(ITEM.HEAL))
			healBtn.DeactivateButton();
		else
			healBtn.ActivateButton();
		
		if(UserData.Instance().GetItem(ITEM.BOMB) <= 0 || (bool)GetCoolDownCheck(ITEM.BOMB))
			bombBtn.DeactivateButton();
		else
			bombBtn.ActivateButton();
		
		if(UserData.Instance().GetItem(ITEM.ACID) <= 0 || (bool)GetCoolDownCheck(ITEM.ACID))
			acidBtn.DeactivateButton();
		else
			acidBtn.ActivateButton();
			
		if(UserData.Instance().GetItem(ITEM.THUNDER) <= 0 || (bool)GetCoolDownCheck(ITEM.THUNDER))
			thunderBtn.DeactivateButton();
		else
			thunderBtn.ActivateButton();
			
		if(UserData.Instance().GetItem(ITEM.SLOW) <= 0 || (bool)GetCoolDownCheck(ITEM.SLOW))
			slowBtn.DeactivateButton();
		else
			slowBtn.ActivateButton();
	}
	
	/// <summary>
	/// Writes the flag that matches the item; other values change nothing.
	/// </summary>
	public virtual void SetCoolDownCheck(ITEM item, bool onCooldown) {
		
		switch(item){
			case(ITEM.HEAL):
				healCooldown = onCooldown;
				break;
			case(ITEM.BOMB):
				bombCooldown = onCooldown;
				break;
			case(ITEM.THUNDER):
				thunderCooldown = onCooldown;
				break;
			case(ITEM.ACID):
				acidCooldown = onCooldown;
				break;
			case(ITEM.SLOW):
				slowCooldown = onCooldown;
				break;			
		}
	}
	
	/// <summary>
	/// Returns the flag boxed as an object, or null for a value not matched here.
	/// </summary>
	public virtual object GetCoolDownCheck(ITEM item) {
		switch(item){
		case(ITEM.HEAL):
			return( healCooldown );
		case(ITEM.BOMB):
			return( bombCooldown );
		case(ITEM.THUNDER):
			return( thunderCooldown );
		case(ITEM.ACID):
			return( acidCooldown );
		case(ITEM.SLOW):
			return( slowCooldown );
		}
		return null;
	}
	
	/// <summary>
	/// Clears the flag and enables the button at once. A SetCooldown coroutine still running for
	/// that item is not stopped, and it will enable the button and clear the flag again when its
	/// wait ends.
	/// </summary>
	public virtual void ForceActivateButton(ITEM item) {
		switch(item){
		case(ITEM.HEAL):
			healCooldown = false;
			healBtn.ActivateButton();
			break;
		case(ITEM.BOMB):
			bombCooldown = false;
			bombBtn.ActivateButton();
			break;
		case(ITEM.THUNDER):
			thunderCooldown = false;
			thunderBtn.ActivateButton();
			break;
		case(ITEM.ACID):
			acidCooldown = false;
			acidBtn.ActivateButton();
			break;
		case(ITEM.SLOW):
			slowCooldown = false;
			slowBtn.ActivateButton();
			break;			
		}
	}
	
}//end class
