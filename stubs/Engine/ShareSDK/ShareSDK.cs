// Stand-in for Mob ShareSDK for Unity (cn.sharesdk.unity3d): no sharing service here; a share calls shareHandler back with ResponseState.Fail unless a test sets ShareSDK.TestState.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum ResponseState
	{
		Success,
		Fail,
		Cancel
	}

	public enum PlatformType
	{
		Unknown,
		QQ
	}

	public enum ContentType
	{
		Text = 1,
		Image = 2,
		Webpage = 4
	}

	public class ShareContent
	{
		readonly Hashtable shareParams = new Hashtable();

		public void SetText(string text) { shareParams["text"] = text; }

		public void SetTitle(string title) { shareParams["title"] = title; }

		public void SetTitleUrl(string titleUrl) { shareParams["titleUrl"] = titleUrl; }

		public void SetSite(string site) { shareParams["site"] = site; }

		public void SetSiteUrl(string siteUrl) { shareParams["siteUrl"] = siteUrl; }

		public void SetUrl(string url) { shareParams["url"] = url; }

		public void SetShareType(int shareType) { shareParams["shareType"] = shareType; }

		public void SetImageUrl(string imageUrl) { shareParams["imageUrl"] = imageUrl; }

		public void SetImagePath(string imagePath) { shareParams["imagePath"] = imagePath; }
	}

	public class ShareSDK : MonoBehaviour
	{
		public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

		public static ResponseState TestState = ResponseState.Fail;

		public EventHandler shareHandler;

		int reqID;

		public void Initialize()
		{
		}

		public void Authorize(PlatformType platform)
		{
			// The real SDK answers an authorization through authHandler, which src never sets: nothing to call back.
		}

		public void ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
		{
			reqID++;
			if (shareHandler != null)
			{
				shareHandler(reqID, TestState, PlatformType.Unknown, new Hashtable());
			}
		}
	}
}
