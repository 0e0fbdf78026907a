/*
 * Posts a comment on a show, then calls one of two static callbacks according to the reply's error
 * code; each Comment call replaces the stored callbacks.
 */
using System;
using LitJson;
using UnityEngine;

public class CommentShowHttp
{
    private static Action succeedCallback;
    private static Action failedCallback;

    public static void Test()
    {
        Comment(10000, 46, "评论0", null, null);
    }

    public static void Comment(long playerId, int showId, string comment, Action succeedCallback, Action failedCallback)
    {
        CommentShowHttp.succeedCallback = succeedCallback;
        CommentShowHttp.failedCallback = failedCallback;
        URLRequestData parms = new URLRequestData(false);
        parms.Add("u", playerId);
        parms.Add("s", showId);
        // This method always sends t as 0.
        parms.Add("t", 0);
        parms.Add("c", comment);
        URLRequest.CreateURLRequest(true, HttpManager.CommentShowURL, parms, Callback, URLRequest.Method.POST);
    }

    private static void Callback(JsonData data)
    {
        // Zero runs succeedCallback and anything else runs failedCallback; a null callback is
        // skipped, as in the sample call.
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
