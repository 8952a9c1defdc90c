/*
 * Holds one inbox request's fields as strings, plus trade-only item and step fields, an expiry
 * flag and the raw Hashtable.
 */
using System.Collections;

public struct InboxData
{
	public string requestID;
	public string senderID;
	public string recipientID;
	public string message;
	public string createTime;
	public string type;
	// Trade専用
	public string itemSendID;
	public string itemRequestID;
	public string step;
	public string tradeRequestID;
	public bool isExpire;
  public Hashtable rawData;
}
