using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Sends URLRequestData to the game's server through WWW (GET with the data string, POST with the data
/// form) from its own object, and calls each callback once on the main thread. A transport error still
/// calls back: the JSON form with {"error":-1}, the string form with the error text.
/// </summary>
public class URLRequest : MonoBehaviour
{
	public enum Method
	{
		GET,
		POST,
	}

	public delegate void URLRequestCallBackDelegate(string data);
	public delegate void URLRequestJsonCallBackDelegate(JsonData data);

	private static URLRequest instance;

	private static URLRequest Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("URLRequest");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<URLRequest>();
			}
			return instance;
		}
	}

	public static void CreateURLRequest(bool flag, string url, URLRequestData data, URLRequestJsonCallBackDelegate callback, Method method = Method.GET)
	{
		Instance.StartCoroutine(Send(url, data, method, (string text, string error) =>
		{
			if (callback != null)
			{
				callback(ToJson(error == null ? text : null));
			}
		}));
	}

	public static void CreateStrURLRequest(bool flag, string url, URLRequestData data, URLRequestCallBackDelegate callback, Method method = Method.GET, bool ignoreReply = false)
	{
		Instance.StartCoroutine(Send(url, data, method, (string text, string error) =>
		{
			if (callback != null)
			{
				callback(error == null ? text : "error: " + error);
			}
		}));
	}

	private static IEnumerator Send(string url, URLRequestData data, Method method, Action<string, string> done)
	{
		WWW www;
		if (method == Method.POST)
		{
			www = new WWW(url, data != null ? data.GetDataForm() : new WWWForm());
		}
		else
		{
			if (data != null && data.HasData())
			{
				url += (url.Contains("?") ? "&" : "?") + data.GetDataString();
			}
			www = new WWW(url);
		}
		yield return www;
		done(www.text, www.error);
	}

	/// <summary>
	/// Parses a reply after its BOM and whitespace; anything that isn't a JSON object becomes
	/// {"error":-1}, so callers always get an object to look keys up in.
	/// </summary>
	private static JsonData ToJson(string text)
	{
		if (text != null)
		{
			try
			{
				JsonData json = JsonMapper.ToObject(text.Trim().TrimStart('\uFEFF').Trim());
				if (json != null && json.IsObject)
				{
					return json;
				}
			}
			catch (Exception)
			{
			}
		}
		return JsonMapper.ToObject("{\"error\":-1}");
	}
}
