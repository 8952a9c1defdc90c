/*
 * Holds one user's ID, name, picture URL, score text and picture material.
 */
using UnityEngine;

public struct FacebookData
{
	public string  userID;
	public string  userName;
	public string  userPicURL;
	public string  score;
	public Material pic;		// ユーザ画像
}
