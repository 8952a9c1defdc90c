/*
 * Wraps MiniJSON for encoding a Hashtable or ArrayList, and for decoding text, which gives null
 * when the top-level JSON value is of the other kind.
 */
using System.Collections;
 
public class CGMJSON {
	public CGMJSON (){}
	
	public static string ToJSON(Hashtable h){
		return MiniJSON.jsonEncode(h);
	}
	public static string ToJSON(ArrayList a){
		return MiniJSON.jsonEncode(a);
	}
	
	public static Hashtable ToHashtable(string json){
		return MiniJSON.jsonDecode(json) as Hashtable;
	}
	public static ArrayList ToArrayList(string json){
		return MiniJSON.jsonDecode(json) as ArrayList;
	}
}
