// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through one HttpClient on a background task, file reads for
// file:// URLs and plain paths. The game's own hosts are sent to env GARDEN_SERVER; any other non-loopback host fails.
// As in Unity, a network request shows as done no sooner than the frame after it was made, however fast the answer
// comes; a local file is read at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0)
			{
				fields.Append('&');
			}
			fields.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? ""));
		}

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		/// <summary>The hosts the game names for its API and analytics; with GARDEN_SERVER set they go there.</summary>
		static readonly string[] gameHosts = { "api.example", "ext.gdatacube.net" };

		readonly string requestUrl;
		volatile bool done;
		int frame = int.MinValue;
		string requestError;
		byte[] body;
		AssetBundle bundle;
		Texture2D tex;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			requestUrl = url;
			if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
				if (File.Exists(path))
				{
					body = File.ReadAllBytes(path);
				}
				else
				{
					requestError = "Cannot open file: " + path;
				}
				done = true;
				return;
			}
			string target = Route(url);
			if (target == null)
			{
				requestError = "Cannot connect to destination host";
				done = true;
				return;
			}
			frame = Time.frameCount;
			EngineWorld.AsyncStarted();
			Task.Run(() => Send(target, postData, headers));
		}

		/// <summary>Where a http(s) URL is really sent, or null when it may not be sent at all.</summary>
		internal static string Route(string url)
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
			{
				return null;
			}
			string server = Environment.GetEnvironmentVariable("GARDEN_SERVER");
			if (!string.IsNullOrEmpty(server) && Array.IndexOf(gameHosts, uri.Host.ToLowerInvariant()) >= 0)
			{
				return server.TrimEnd('/') + uri.PathAndQuery;
			}
			if (uri.IsLoopback || (!string.IsNullOrEmpty(server) && Uri.TryCreate(server, UriKind.Absolute, out Uri s) && string.Equals(s.Host, uri.Host, StringComparison.OrdinalIgnoreCase)))
			{
				return url;
			}
			return null;
		}

		async Task Send(string target, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target))
				{
					string contentType = null;
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> h in headers)
						{
							if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
							{
								contentType = h.Value;
							}
							else
							{
								request.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
						}
					}
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
					}
					using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
					{
						body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						if ((int)response.StatusCode >= 400)
						{
							requestError = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
			}
			catch (Exception e)
			{
				requestError = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			done = true;
			EngineWorld.AsyncFinished();
		}

		bool Ready()
		{
			if (!isDone)
			{
				Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
			}
			return isDone;
		}

		public override bool keepWaiting { get { return !isDone; } }
		public bool isDone { get { return done && Time.frameCount > frame; } }
		/// <summary>
		/// Unity reports the real download fraction here; this stub gives 0 until the request is
		/// done and then jumps to 1, with nothing in between.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string url { get { return requestUrl; } }
		public string error { get { return isDone ? requestError : null; } }
		public byte[] bytes { get { return Ready() && body != null ? body : new byte[0]; } }
		public string text { get { return Ready() && body != null ? new UTF8Encoding(false).GetString(body) : ""; } }

		public AssetBundle assetBundle
		{
			get { return bundle ?? (bundle = Ready() ? AssetBundle.LoadFromMemory(body) : null); }
		}

		public Texture2D texture
		{
			get
			{
				if (tex == null)
				{
					byte[] b = bytes;
					// Unity decodes PNG and JPG data into the texture's pixels. Here only a PNG's
					// width and height are read, as big-endian values from header bytes 16 to 23,
					// so a 64x32 PNG gives a 64x32 texture. JPG or any other data gives an 8x8
					// texture.
					bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G';
					tex = png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : new Texture2D(8, 8);
				}
				return tex;
			}
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }

		/// <summary>
		/// Empty here, where Unity's Dispose stops a download still running and frees it. A request
		/// that has been sent keeps running to its end.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
