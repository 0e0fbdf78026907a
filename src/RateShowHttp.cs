/*
 * Submits one player's five category ratings for a show and reports success or failure through
 * static callbacks that each Rate call overwrites.
 */
using System;
using LitJson;
using UnityEngine;

public class RateShowHttp
{
    private static Action succeedCallback;
    private static Action failedCallback;

    public static void Test()
    {
        // Sample rating of 1 in every category for show 13 by player 1.
        Rate(new ShowRateData
        {
            playerId = 1,
            showId = 13,
            cuteRate = 1,
            graceRate = 1,
            vividRate = 1,
            simpleRate = 1,
            gloryRate = 1
        }, null, null);
    }

    public static void Rate(ShowRateData data, Action succeedCallback, Action failedCallback)
    {
        RateShowHttp.succeedCallback = succeedCallback;
        RateShowHttp.failedCallback = failedCallback;
        URLRequestData parms = new URLRequestData(false);
        parms.Add("u", data.playerId);
        parms.Add("s", data.showId);
        // s1 to s5 follow the order cute, grace, vivid, simple, glory, matching score1 to score5
        // as read back in GetFashionShowData.
        parms.Add("s1", data.cuteRate);
        parms.Add("s2", data.graceRate);
        parms.Add("s3", data.vividRate);
        parms.Add("s4", data.simpleRate);
        parms.Add("s5", data.gloryRate);
        URLRequest.CreateURLRequest(true, HttpManager.RateShowURL, parms, Callback, URLRequest.Method.POST);
    }

    private static void Callback(JsonData data)
    {
        // An error of zero runs succeedCallback, and any other value runs failedCallback.
        int error = (int)data["error"];
        if (error == 0)
        {
            if (succeedCallback != null)
            {
                succeedCallback();
            }
        }
        else
        {
            if (failedCallback != null)
            {
                failedCallback();
            }
        }
    }

    private static void Callback(string str)
    {
        Debug.Log(str);
    }
}
