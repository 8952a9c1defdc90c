/*
 * Button handlers for a shop window. Each of the four category handlers does the same thing: it
 * shows ballMenu and hides the catagory panel. ExitBtn hides windowObject. SetActiveRecursively
 * makes all children follow.
 */
using UnityEngine;

[System.Serializable] public partial class ShopCatagoryBtn : VALVIVEXButton {
	public GameObject windowObject;
	public GameObject ballMenu;
	public GameObject catagory;

	public virtual void BallBtn () {
		Debug.Log("BallBtn");
		ballMenu.SetActiveRecursively(true);
		catagory.SetActiveRecursively(false);
	}
	
	public virtual void StyleBtn () {
		Debug.Log("BallBtn");
		ballMenu.SetActiveRecursively(true);
		catagory.SetActiveRecursively(false);
	}
	
	public virtual void UtilityBtn () {
		Debug.Log("BallBtn");
		ballMenu.SetActiveRecursively(true);
		catagory.SetActiveRecursively(false);
	}
	
	public virtual void CoinBtn () {
		Debug.Log("BallBtn");
		ballMenu.SetActiveRecursively(true);
		catagory.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Only windowObject is hidden here; ballMenu and catagory keep whatever state they had.
	/// </summary>
	public virtual void ExitBtn () {
		Debug.Log("ExitBtn");
		windowObject.SetActiveRecursively(false);
	}
}
