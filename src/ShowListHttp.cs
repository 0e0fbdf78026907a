/*
 * Requests a page of fashion-show entries over HTTP and turns the JSON reply into a list of
 * GetFashionShowData. Each Get builds its own instance, stores the callbacks, sends the request
 * with this instance's Callback as the handler, and returns the instance so the caller can set
 * disable before the reply arrives.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
public class ShowListHttp
{
    public bool disable;
    private Action<object> succeedCallback;
    private Action failedCallback;
    /// <summary>
    /// Does nothing once disable is set. A reply without "list" goes to the failure callback.
    /// Otherwise each element is parsed and the list is passed as an object to the success
    /// callback.
    /// </summary>
    public void Callback(JsonData data)
    {
        if (disable != false)
        {
            return ;
        }
        if (data.Inst_Object.ContainsKey("list") == false)
        {
            if (failedCallback != null)
            {
                failedCallback();
            }
            return ;
        }
     List<GetFashionShowData> showList = new  List<GetFashionShowData>();
        JsonData showJsonList = data["list"];
     
     for (int i = 0; i < showJsonList.Count; i ++)
        {
            GetFashionShowData temp = new GetFashionShowData(showJsonList[i]);
            showList.Add(temp);
        }
        
        if (succeedCallback != null)
        {
            succeedCallback(showList);
        }
    }
    
    public void Callback(string str)
    {
        Debug.Log(str);
    }

    public static void Test()
    {
        Get(1, 0, FashionShowType.All, (obj) =>{
            Debug.Log("Succeed");
        }, () => {
            Debug.Log("Failed");
        });
    }
    public static ShowListHttp Get(long playerId, int page, FashionShowType type, Action<object> succeedCallback, Action failedCallback)
    {
        ShowListHttp tempSelf = new ShowListHttp();
        tempSelf.succeedCallback = succeedCallback;
        tempSelf.failedCallback = failedCallback;
        URLRequestData data = new URLRequestData();
        data.Add("u", playerId);
        data.Add("p", page);
        // The show type is sent as the enum value's hash code.
        data.Add("s", type.GetHashCode());
        URLRequest.CreateURLRequest(true, HttpManager.GetShowListURL, data, tempSelf.Callback);
        return tempSelf;
    }
    
    
     /// <summary>
     /// Lists one target player's shows: "mu" carries the requesting player and "u" the target.
     /// </summary>
     public static ShowListHttp Get(long playerId, long targetPlayerId, int page, Action<object> succeedCallback, Action failedCallback)
    {
        ShowListHttp tempSelf = new ShowListHttp();
        tempSelf.succeedCallback = succeedCallback;
        tempSelf.failedCallback = failedCallback;
        URLRequestData data = new URLRequestData();
        data.Add("mu", playerId);
        data.Add("u", targetPlayerId);
        data.Add("p", page);
        URLRequest.CreateURLRequest(true, HttpManager.GetUserShowListURL, data, tempSelf.Callback);
        return tempSelf;
    }
}
