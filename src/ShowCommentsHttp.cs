/*
 * Fetches one page of comments for a show. Unlike the other show requests, each call keeps its
 * callbacks in its own instance, and Get returns that instance so the caller can set disable to
 * ignore a reply that arrives later.
 */
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine;

public class ShowCommentsHttp
{
    public bool disable;

    private Action<object> succeedCallback;
    private Action failedCallback;

    public void Callback(JsonData data)
    {
        if (disable)
        {
            return;
        }
        // Success means the reply has a list key; an empty list still counts as success and passes
        // an empty List.
        bool succeed = data.Inst_Object.ContainsKey("list");
        if (!succeed)
        {
            if (failedCallback != null)
            {
                failedCallback();
            }
            return;
        }
        List<ShowCommentData> GetAllCommentData = new List<ShowCommentData>();
        JsonData info = data["list"];
        for (int i = 0; i < info.Count; i++)
        {
            ShowCommentData showCommentData = new ShowCommentData(info[i]);
            GetAllCommentData.Add(showCommentData);
        }
        if (succeedCallback != null)
        {
            // The list is passed as object, so the receiver has to cast it back to
            // List<ShowCommentData>.
            succeedCallback(GetAllCommentData);
        }
    }

    public void Callback(string str)
    {
        Debug.Log(str);
    }


    public static void Test()
    {
        Get(0, 46, null, null);
    }

    public static ShowCommentsHttp Get(int page, int showId, Action<object> succeedCallback, Action failedCallback)
    {
        ShowCommentsHttp showCommentsHttp = new ShowCommentsHttp();
        showCommentsHttp.succeedCallback = succeedCallback;
        showCommentsHttp.failedCallback = failedCallback;
        URLRequestData urlData = new URLRequestData(false);
        urlData.Add("p", page);
        urlData.Add("s", showId);
        URLRequest.CreateURLRequest(true, HttpManager.GetShowCommentListURL, urlData, showCommentsHttp.Callback, URLRequest.Method.POST);
        return showCommentsHttp;
    }
}
