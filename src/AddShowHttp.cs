/*
 * Posts a new fashion show to the server and reports the outcome through callbacks held in static
 * fields. The show carries the player id, title, text and the eight worn item ids. Add stores the
 * callbacks and sends the request, and Callback later reads the reply. Because the callbacks are
 * static, each Add replaces the stored pair.
 */
using System;
using LitJson;
using UnityEngine;

public class AddShowHttp
{
    private static Action<object> succeedCallback;
    private static Action failedCallback;

    /// <summary>
    /// Sends a sample show from player id 1 with every item id 0 and logs the result.
    /// </summary>
    public static void Test()
    {
        FashionShowData fashionShowData = new FashionShowData
        {
            playerId = 1,
            title = "标题",
            content = "内容",
            head = 0,
            headwear = 0,
            eye = 0,
            mouth = 0,
            top = 0,
            skirt = 0,
            shoe = 0,
            wing = 0
        };
        Add(fashionShowData, (obj) =>
        {
            Debug.Log("Succeed");
        }, () =>
        {
            Debug.Log("Failed");
        });
    }

    public static void Add(FashionShowData data, Action<object> succeedCallback, Action failedCallback)
    {
        AddShowHttp.succeedCallback = succeedCallback;
        AddShowHttp.failedCallback = failedCallback;
        URLRequestData parms = new URLRequestData(false);
        parms.Add("u", data.playerId);
        parms.Add("tl", data.title);
        parms.Add("ct", data.content);
        // Each field goes out under a short key, for example head as hd, top as cl and wing as wi.
        parms.Add("hd", data.head);
        parms.Add("hw", data.headwear);
        parms.Add("ey", data.eye);
        parms.Add("mo", data.mouth);
        parms.Add("cl", data.top);
        parms.Add("sk", data.skirt);
        parms.Add("sh", data.shoe);
        parms.Add("wi", data.wing);
        URLRequest.CreateURLRequest(true, HttpManager.AddShowURL, parms, Callback, URLRequest.Method.POST);
    }

    private static void Callback(JsonData data)
    {
        // The cast needs error to hold an int; zero means success, and any other value goes to
        // failedCallback.
        int error = (int)data["error"];
        if (error == 0)
        {
            JsonData info = data["info"];
            GetFashionShowData GetFashionShowData = new GetFashionShowData();
            GetFashionShowData.title = (string)info["title"];
            GetFashionShowData.content = (string)info["content"];
            // Here the id comes as a JSON string and is parsed, unlike
            // GetFashionShowData(JsonData), which casts id to int. Only title, content and showId
            // are filled on the returned object.
            GetFashionShowData.showId = int.Parse((string)info["id"]);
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
