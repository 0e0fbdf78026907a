/*
 * Posts a like for a show by player id and show id, then calls the success or failure callback
 * according to the reply's error value. Each Praise call replaces both static callbacks.
 */
using System;
using LitJson;

public class PraiseShowHttp
{
    private static Action succeedCallback;
    private static Action failedCallback;

    public static void Test()
    {
        Praise(1, 1,
        null,
        null);
    }

    public static void Praise(long playerId, int showId, Action succeedCallback, Action failedCallback)
    {
        PraiseShowHttp.succeedCallback = succeedCallback;
        PraiseShowHttp.failedCallback = failedCallback;
        URLRequestData parms = new URLRequestData(false);
        parms.Add("u", playerId);
        parms.Add("s", showId);
        URLRequest.CreateURLRequest(true, HttpManager.PraiseShowURL, parms, Callback, URLRequest.Method.POST);
    }

    private static void Callback(JsonData data)
    {
        // Zero means success, and a null callback, as in the sample call, is skipped.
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
        UnityEngine.Debug.Log(str);
    }
}
