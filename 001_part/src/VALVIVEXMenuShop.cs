/*
 * Shop menu base whose three ReceiveButton overloads only log the index. Subclasses override the
 * one they are called through, such as the one that takes a row and a price.
 */
using UnityEngine;

[System.Serializable]
public class VALVIVEXMenuShop : VALVIVEXMenu
{
	/// <summary>
	/// Recives the button.
	/// </summary>
	/// <param name="indexItem">Index item.</param>
	public virtual void ReceiveButton (int indexItem)
	{
		Debug.Log("Recive Button : " + indexItem);
	}

	public virtual void ReceiveButton (int indexItem, ShopTabItem item)
	{
		Debug.Log("Recive Button : " + indexItem);
	}
	
	public virtual void  ReceiveButton (int indexItem, ShopTabItem item, int price)
	{
		Debug.Log("Recive Button : " + indexItem);
	}
}
