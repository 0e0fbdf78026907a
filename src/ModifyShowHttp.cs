/*
 * Sends a new title and text for an existing show, then returns the title and text from the reply
 * through a static callback pair that each Modify call replaces.
 */
using System;
using LitJson;
using UnityEngine;

public class ModifyShowHttp
{
    private static Action<object> succeedCallback;
    private static Action failedCallback;

    public static void Modify(GetFashionShowData data, Action<object> succeedCallback, Action failedCallback)
    {
        ModifyShowHttp.succeedCallback = succeedCallback;
        ModifyShowHttp.failedCallback = failedCallback;
        URLRequestData parms = new URLRequestData(false);
        parms.Add("u", data.playerId);
        parms.Add("s", data.showId);
        parms.Add("tl", data.title);
        parms.Add("ct", data.content);
        URLRequest.CreateURLRequest(true, HttpManager.ModifyShowURL, parms, Callback, URLRequest.Method.POST);
    }

    private static void Callback(JsonData data)
    {
        // Success here means the reply has an info key, rather than an error code as in the other
        // show requests.
        bool success = data.Inst_Object.ContainsKey("info");
        if (success)
        {
            JsonData info = data["info"];
            // Only title and content are set; showId and every other field keep their default
            // values.
            GetFashionShowData GetFashionShowData = new GetFashionShowData();
            GetFashionShowData.title = (string)info["title"];
            GetFashionShowData.content = (string)info["content"];
            if (succeedCallback != null)
            {
                succeedCallback(GetFashionShowData);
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
