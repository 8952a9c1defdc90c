/*
 * Wraps analytics event logging through FlurryBinding behind a lazily created shared instance.
 * StartFlurrySession starts a session and logs ON_PLAY. SendGameoverParam bundles one game-over's
 * statistics as string parameters of a single ON_GAMEOVER event, and SendEventLogByKey logs any
 * named event.
 */
using UnityEngine;
using System.Collections.Generic;

public class VALVIVEXFlurry
{
    private static VALVIVEXFlurry instance = null;

    #region - VALVIVEXFlurry method
    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards; the class
    /// holds no other state.
    /// </summary>
    public static VALVIVEXFlurry Instance()
    {
        if (instance == null)
        {
            instance = new VALVIVEXFlurry();
        }
        return instance;
    }
    #endregion

    #region - Flurry API Methods
    public void StartFlurrySession()
    {
        FlurryBinding.startSession("YOUR_FLURRY_API_KEY");
        // ON_PLAY is logged with the flag true, while the other events in this class pass false.
        FlurryBinding.logEvent("ON_PLAY", true);
    }

    public void SendGameoverParam(string score, string distance, string coin, string smash, string bonusStar, string troop, string humvee, string tank, string bullet, string helicopter, string jet, string f16, string b2, string missile, string sCapsule, string sStation, string satellite, string comet, string asteroid, string sShip, string ufo, string laser, string stageLV, string stageTheme)
    {
        // Each argument goes under a fixed key, some renamed: distance becomes USER_HEIGHT,
        // bonusStar USER_STAR, jet USER_JETFIGHTER and stageLV USER_LVL. Values are passed on as
        // the given strings.
        Dictionary<string, string> dataDict = new Dictionary<string, string>();
        dataDict.Add("USER_SCORE", score);
        dataDict.Add("USER_HEIGHT", distance);
        dataDict.Add("USER_COIN", coin);
        dataDict.Add("USER_SMASH", smash);
        dataDict.Add("USER_STAR", bonusStar);
        dataDict.Add("USER_TROOP", troop);
        dataDict.Add("USER_HUMVEE", humvee);
        dataDict.Add("USER_TANK", tank);
        dataDict.Add("USER_BULLET", bullet);
        dataDict.Add("USER_HELICOPTER", helicopter);
        dataDict.Add("USER_JETFIGHTER", jet);
        dataDict.Add("USER_F16", f16);
        dataDict.Add("USER_B2", b2);
        dataDict.Add("USER_MISSILE", missile);
        dataDict.Add("USER_SPACECAPSULE", sCapsule);
        dataDict.Add("USER_SPACESTATION", sStation);
        dataDict.Add("USER_SATELLITE", satellite);
        dataDict.Add("USER_COMET", comet);
        dataDict.Add("USER_ASTEROID", asteroid);
        dataDict.Add("USER_SPACESHIP", sShip);
        dataDict.Add("USER_UFO", ufo);
        dataDict.Add("USER_LASER", laser);
        dataDict.Add("USER_LVL", stageLV);
        dataDict.Add("USER_THEME", stageTheme);
        FlurryBinding.logEventWithParameters("ON_GAMEOVER", dataDict, false);
    }

    public void SendEventLogByKey(string KEY)
    {
        FlurryBinding.logEvent(KEY, false);
    }

    #endregion

}
