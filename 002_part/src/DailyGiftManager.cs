/*
 * Decides whether to show the daily gift popup and keeps gift slots in PlayerPrefs. Awake caches
 * the FIRSTGIFT flag, which defaults to 1. ShowDailyGiftPopup instantiates the "DailyGift"
 * resource when CheckDeviceDayTime reports either a first play or a saved LASTDATETIME on a
 * different calendar day from the device clock. The static load and save helpers use keys made of
 * a fixed prefix and a two-digit slot number. CheckDayTime separately asks the Facebook Graph FQL
 * endpoint for the server time and only logs what it parses.
 */
using UnityEngine;
using System;
using System.Collections;


using P31RestKit;

public class DailyGiftManager : MonoBehaviour {

        public static DailyGiftManager instance ;

        /// <summary>
        /// Read once in Awake. SetFirstGift writes 0 to PlayerPrefs but leaves this field
        /// unchanged, so CheckDeviceDayTime keeps returning true until the next Awake.
        /// </summary>
        int firstGift ;
 public static readonly int maxCollected = 10;

        void Awake()
        {
                instance = this ;

                firstGift = PlayerPrefs.GetInt("FIRSTGIFT" , 1);

        }

        //Time Count
        public bool CheckDeviceDayTime()
        {
                if ( firstGift == 1 ) {
                        Debug.Log("first played gift");
                        return true ;
                }

                // With no saved value the default is the current time, so the dates match and the
                // method returns false. Convert.ToDateTime parses with the current culture, so the
                // saved string must be in a format that culture reads.
                string lastTodayPlayed = PlayerPrefs.GetString("LASTDATETIME", DateTime.Now.ToString());

                Debug.Log("last time played" + Convert.ToDateTime(lastTodayPlayed).Date.Day );
                Debug.Log("Time now" + DateTime.Now.Date.Day );

                if( Convert.ToDateTime(lastTodayPlayed).Date != DateTime.Now.Date )
                {
                        Debug.LogWarning("Difference date");
                        return true;
                }
                Debug.LogWarning("Same date");
                return false;
        }

        public void CheckDayTime()
        {
                string fqlRequest =  "SELECT now() FROM link_stat WHERE url = \"facebook.com\"";

                // Spaces become '+' and double quotes become %22 so the query fits in the q
                // parameter; every other character is left as is.
                fqlRequest =  convertStringFQLRequest(fqlRequest);

                string requestLink = "https://graph.facebook.com/fql?q=" + fqlRequest;

                CGMHTTPRequest request = CGMHTTPRequest.requestWithURL(requestLink);
                request.finishDelegate = delegate(CGMHTTPRequest r)
                {
                        if (r.error != null)
                        {

                                Debug.Log("error : " + r.error);
                        }
                        else
                        {
                                Debug.Log("response : " + r.responseString);
                                Hashtable serverTimeJsonData = MiniJsonExtensions.hashtableFromJson(r.responseString);
                                Debug.Log("serverTime : " + serverTimeJsonData);

                                foreach(object o in serverTimeJsonData.Keys)
                                        Debug.Log(o.ToString());

                                // The response must hold a "data" array whose first element has an
                                // "anon" entry; a missing key or an empty array throws inside this
                                // callback.
                                ArrayList serverTimeDataArray = serverTimeJsonData[ "data" ] as ArrayList;
                                Debug.Log("data : " + serverTimeDataArray);

                                Hashtable dataDetail = serverTimeDataArray[0] as Hashtable;

                                Debug.Log("serverTime : " + dataDetail["anon"] );

                                long serverTime = long.Parse(dataDetail["anon"].ToString());
                                Debug.Log( "timeNow" + DateTime.FromFileTime(serverTime) );

                                int tmpTime = int.Parse( dataDetail["anon"].ToString() );
                        }
                };

                request.Send();
        }

        private string convertStringFQLRequest(string input)
        {
                string output = input.Replace(' ', '+');
                output = output.Replace("\"" , "%22" );
                return output;
        }

        public void ShowDailyGiftPopup()
        {
                if ( CheckDeviceDayTime())
                {
                        Instantiate(  Resources.Load( "DailyGift" ) );
                }
        }

        /// <summary>
        /// Loads the gift from saving.
        /// </summary>
        public static int LoadGiftTypeData(int _slot)
        {
                // The slot is zero-padded to two digits, so slot 3 reads "DAILYGIFTID03" and slot
                // 12 reads "DAILYGIFTID12". An unsaved slot gives -1, while unsaved amounts give
                // 0.
                return PlayerPrefs.GetInt("DAILYGIFTID" + string.Format("{0:00}",_slot) , -1);
        }

        public static int LoadGiftAmountData(int _slot)
        {
                return PlayerPrefs.GetInt("DAILYGIFTAMOUNT" + string.Format("{0:00}",_slot) , 0);
        }

        public static int LoadGiftCollected()
        {
                // Gives -1 until SaveGiftCollected has stored a count.
                return PlayerPrefs.GetInt("DAILYGIFTCOLLECTED" , -1);
        }

        //SET DATA
        public static void SaveGiftTypeData(int _slot , int _id)
        {
                PlayerPrefs.SetInt("DAILYGIFTID" + string.Format("{0:00}",_slot)  , _id);
        }

        public static void SaveGiftAmountData(int _slot , int _amount)
        {
                PlayerPrefs.SetInt("DAILYGIFTAMOUNT" + string.Format("{0:00}",_slot) , _amount);
        }

        public static void SaveGiftCollected(int _amount)
        {
                PlayerPrefs.SetInt("DAILYGIFTCOLLECTED" , _amount);
        }

        public static int LoadLastTimePlayed()
        {
                return -1 ;
        }

        public void SetFirstGift()
        {
                PlayerPrefs.SetInt( "FIRSTGIFT" , 0);
        }


}
