// Stand-in for the game's HTTP API (https://api.example/index.php/newhome/...): every endpoint the client calls, answered from the in-memory State.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Xml;

namespace GameServer
{
	/// <summary>The operator's files the address book points at (mail XML, announcement XML), served as they are set.</summary>
	public static class Files
	{
		/// <summary>What a fresh server starts with.</summary>
		public const string DefaultMailXml = "<mail><OneTimeReward><id>1</id><start>2000-01-01</start><end>2099-12-31</end><targets><id>AllPlayersR</id></targets><reward><coin>100</coin></reward><text>Welcome to the garden</text></OneTimeReward></mail>";
		public const string DefaultAnnounceXml = "<announce><version>1</version><item><title L=\"null\">Welcome</title><date>2018-01-01</date><content><text L=\"null\">The garden server stand-in is running.</text></content></item></announce>";
		public static string MailXml = DefaultMailXml;
		public static string AnnounceXml = DefaultAnnounceXml;
		/// <summary>The pack-limit flag the address book hands out (off on a fresh server).</summary>
		public static bool PackLimit;
		/// <summary>The recharge gift rows /index/gift hands out, a JSON array (none on a fresh server).</summary>
		public static string GiftsJson = "[]";
		/// <summary>The analytics requests that reached the server (path and query), which it otherwise drops.</summary>
		public static readonly List<string> Analytics = new List<string>();
	}

	class HttpApi
	{
		const string Bom = "\uFEFF";
		const int MaxFriend = 50;
		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly State state;
		readonly HttpListener listener = new HttpListener();
		readonly int sfsPort;
		readonly Random random = new Random();
		public readonly int Port;

		public HttpApi(State state, int port, int sfsPort)
		{
			this.state = state;
			this.sfsPort = sfsPort;
			Files.MailXml = Files.DefaultMailXml;
			Files.AnnounceXml = Files.DefaultAnnounceXml;
			Files.PackLimit = false;
			Files.GiftsJson = "[]";
			lock (Files.Analytics)
			{
				Files.Analytics.Clear();
			}
			Port = port;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread thread = new Thread(Loop);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			try
			{
				Dictionary<string, string> f = Fields(ctx.Request);
				string path = ctx.Request.Url.AbsolutePath;
				const string prefix = "/index.php/newhome";
				string reply;
				string type = "text/html; charset=utf-8";
				byte[] raw = null;
				if (path.StartsWith(prefix + "/"))
				{
					lock (state)
					{
						reply = Api(path.Substring(prefix.Length), f);
					}
				}
				else if (path == "/mail.xml" || path == "/announce.xml")
				{
					reply = path == "/mail.xml" ? Files.MailXml : Files.AnnounceXml;
					type = "text/xml; charset=utf-8";
				}
				else if (path.StartsWith("/dc/rest/"))
				{
					lock (Files.Analytics)
					{
						Files.Analytics.Add(Uri.UnescapeDataString(ctx.Request.Url.PathAndQuery.Substring(9)));
					}
					reply = "ok";
				}
				else
				{
					reply = null;
					string file = path.StartsWith("/bundle/") ? BundleFile(Uri.UnescapeDataString(path.Substring(8))) : null;
					if (file != null)
					{
						raw = File.ReadAllBytes(file);
						type = "application/octet-stream";
					}
				}
				if (raw == null && reply == null)
				{
					ctx.Response.StatusCode = 404;
					reply = "Not Found";
				}
				raw = raw ?? new UTF8Encoding(false).GetBytes(reply);
				ctx.Response.ContentType = type;
				ctx.Response.ContentLength64 = raw.Length;
				ctx.Response.OutputStream.Write(raw, 0, raw.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine("HTTP stand-in: " + e);
				ctx.Response.StatusCode = 500;
			}
			ctx.Response.Close();
		}

		/// <summary>A file the server hands out (asset bundles under /bundle/, the MD5 lists of /index/loadfile): from env GARDEN_BUNDLE_DIR, if set.</summary>
		static string BundleFile(string name)
		{
			string dir = Environment.GetEnvironmentVariable("GARDEN_BUNDLE_DIR");
			if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(name) || name.Contains(".."))
			{
				return null;
			}
			string file = Path.Combine(dir, name);
			return File.Exists(file) ? file : null;
		}

		static Dictionary<string, string> Fields(HttpListenerRequest request)
		{
			Dictionary<string, string> f = new Dictionary<string, string>();
			string query = request.Url.Query.TrimStart('?');
			string body = "";
			if (request.HasEntityBody)
			{
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
			}
			foreach (string pair in (query + "&" + body).Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0)
				{
					f[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
				}
			}
			return f;
		}

		static string Json(JsonNode node)
		{
			return node.ToJsonString(jsonOptions);
		}

		static string Error(int code)
		{
			return "{\"error\":" + code + "}";
		}

		static int Int(Dictionary<string, string> f, string key)
		{
			int v;
			string s;
			return f.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : 0;
		}

		static string Date(DateTime t)
		{
			return t.ToString("yyyy-MM-dd HH:mm:ss");
		}

		static long Number(string serial)
		{
			long v;
			return long.TryParse(serial, out v) ? v : 0;
		}

		string Nick(string serial)
		{
			Account a = state.Find(serial);
			return a == null ? null : a.Nickname;
		}

		string Api(string path, Dictionary<string, string> f)
		{
			string u, b, n, t;
			f.TryGetValue("u", out u);
			f.TryGetValue("b", out b);
			f.TryGetValue("n", out n);
			f.TryGetValue("t", out t);
			Account me = state.Find(u);
			switch (path)
			{
				case "/user/login":
					{
						if (string.IsNullOrEmpty(u))
						{
							return Error(1);
						}
						Account a = state.BySerial.Values.FirstOrDefault(x => x.Device == u);
						bool created = a == null;
						if (created)
						{
							a = state.Create(null);
							a.Device = u;
						}
						a.LastLogin = DateTime.Now;
						return Json(new JsonObject { ["c"] = created ? 1 : 0, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["p"] = a.Praise, ["b"] = MaxFriend, ["o"] = a.Id, ["i"] = Number(a.Serial) });
					}
				case "/user/nickname":
					if (me == null || string.IsNullOrEmpty(n))
					{
						return Bom + Error(1);
					}
					if (state.BySerial.Values.Any(x => x != me && x.Nickname == n))
					{
						return Bom + Error(2020);
					}
					me.Nickname = n;
					return Bom + Error(0);
				case "/user/look":
					{
						JsonArray rows = new JsonArray();
						foreach (Account a in state.BySerial.Values.OrderByDescending(x => x.Praise).ThenBy(x => x.Serial).Take(50))
						{
							rows.Add(new JsonArray(a.Serial, a.Praise));
						}
						return Bom + Json(rows);
					}
				case "/user/save":
					{
						string l;
						if (!f.TryGetValue("l", out l) || string.IsNullOrEmpty(u) || (me == null && Number(u) == 0))
						{
							return Error(1);
						}
						XmlDocument doc = new XmlDocument();
						try
						{
							doc.LoadXml(l);
						}
						catch (XmlException)
						{
							return Error(1);
						}
						me = me ?? state.Create(u);
						me.Save = l;
						XmlNode nick = doc.SelectSingleNode("PlayerConfig/NickName");
						if (me.Nickname == null && nick != null && nick.Attributes.Count > 0 && nick.Attributes[0].Value.Length > 0)
						{
							me.Nickname = nick.Attributes[0].Value;
						}
						XmlNode dress = doc.SelectSingleNode("PlayerConfig/DressData");
						if (dress != null && dress.Attributes.Count >= 8)
						{
							me.DressData = dress.Attributes.Cast<XmlAttribute>().Take(8).Select(x => x.Value).ToList();
						}
						return Error(0);
					}
				case "/user/load":
					return me == null || me.Save == null ? Error(1) : Json(new JsonObject { ["l"] = me.Save });
				case "/user/other":
					return me == null || me.Save == null ? Error(1) : Json(new JsonObject { ["l"] = me.Save, ["p"] = me.Praise, ["i"] = me.Serial });
				case "/user/rand":
					{
						List<Account> saved = state.BySerial.Values.Where(x => x.Save != null).ToList();
						if (saved.Count == 0)
						{
							return Error(1);
						}
						Account a = saved[random.Next(saved.Count)];
						return Json(new JsonObject { ["l"] = a.Save, ["p"] = a.Praise, ["i"] = a.Serial });
					}
				case "/praise/click":
					{
						Account target = state.Find(t);
						DateTime last;
						if (target != null && u != t && !(state.Praises.TryGetValue(u + "|" + t, out last) && last.Date == DateTime.Today))
						{
							state.Praises[u + "|" + t] = DateTime.Now;
							target.Praise++;
						}
						return Bom + Error(target == null ? 1 : 0);
					}
				case "/praise/target":
					{
						DateTime last;
						bool praised = state.Praises.TryGetValue(u + "|" + t, out last) && last.Date == DateTime.Today;
						return Json(new JsonObject { ["i"] = praised ? "1" : "0" });
					}
				case "/comment/comment":
					{
						string c, text;
						f.TryGetValue("c", out c);
						f.TryGetValue("i", out text);
						string bom = t == "1" ? "" : Bom;
						if (me == null || string.IsNullOrEmpty(c) || string.IsNullOrEmpty(text))
						{
							return bom + Error(1);
						}
						state.Messages.Add(new Message { Id = state.NextMessage++, From = c, To = u, Text = text, Type = t == "1" ? 1 : 0 });
						return bom + Error(0);
					}
				case "/comment/index":
					{
						JsonArray rows = new JsonArray();
						foreach (Message m in state.Messages.Where(x => x.Type == 0 && x.To == u).Reverse().Skip((Int(f, "p") - 1) * 10).Take(10))
						{
							rows.Add(new JsonObject { ["s"] = m.From, ["c"] = m.Text, ["n"] = Nick(m.From) ?? "" });
						}
						return Json(new JsonObject { ["l"] = rows });
					}
				case "/comment/find":
					{
						string c;
						f.TryGetValue("c", out c);
						JsonArray rows = new JsonArray();
						foreach (Message m in state.Messages.Where(x => x.Type == 1 && (x.From == u && x.To == c || x.From == c && x.To == u)).Reverse().Skip(Int(f, "p") * 20).Take(20))
						{
							rows.Add(new JsonObject { ["s"] = m.From, ["c"] = m.Text, ["n"] = Nick(m.From), ["t"] = Date(m.Time) });
						}
						return Json(new JsonObject { ["l"] = rows });
					}
				case "/buddy/blist":
					return me == null ? Error(1) : Accounts(me.Applicants.OrderByDescending(x => x.Value).Select(x => new KeyValuePair<string, DateTime>(x.Key, x.Value)), false);
				case "/buddy/index":
					return me == null ? Error(1) : Accounts(me.Friends.Select(x => new KeyValuePair<string, DateTime>(x, state.Find(x).LastLogin)), false);
				case "/buddy/recommend":
					if (me == null)
					{
						return Error(1);
					}
					return Accounts(state.BySerial.Values.Where(x => x != me && !me.Friends.Contains(x.Serial) && !x.Applicants.ContainsKey(me.Serial) && !me.Applicants.ContainsKey(x.Serial)).OrderByDescending(x => x.LastLogin).Take(10).Select(x => new KeyValuePair<string, DateTime>(x.Serial, x.LastLogin)), false);
				case "/buddy/like":
					if (me == null || string.IsNullOrEmpty(n))
					{
						return Error(1);
					}
					return Accounts(state.BySerial.Values.Where(x => x != me && x.Nickname != null && x.Nickname.IndexOf(n, StringComparison.OrdinalIgnoreCase) >= 0).Take(20).Select(x => new KeyValuePair<string, DateTime>(x.Serial, x.LastLogin)), true);
				case "/buddy/apply":
					{
						Account other = state.Find(b);
						if (me == null || other == null || other == me || me.Friends.Contains(other.Serial))
						{
							return Error(1);
						}
						if (me.Friends.Count >= MaxFriend)
						{
							return Error(1011);
						}
						if (other.Friends.Count >= MaxFriend)
						{
							return Error(1012);
						}
						other.Applicants[me.Serial] = DateTime.Now;
						return Error(0);
					}
				case "/buddy/agree":
					{
						Account other = state.Find(b);
						if (me == null || other == null || !me.Applicants.ContainsKey(other.Serial))
						{
							return Error(1);
						}
						if (me.Friends.Count >= MaxFriend)
						{
							return Error(1011);
						}
						if (other.Friends.Count >= MaxFriend)
						{
							return Error(1012);
						}
						me.Applicants.Remove(other.Serial);
						other.Applicants.Remove(me.Serial);
						me.Friends.Add(other.Serial);
						other.Friends.Add(me.Serial);
						return Error(0);
					}
				case "/buddy/remove":
					{
						Account other = state.Find(b);
						if (me == null || other == null)
						{
							return Error(1);
						}
						me.Applicants.Remove(other.Serial);
						me.Friends.Remove(other.Serial);
						other.Friends.Remove(me.Serial);
						return Error(0);
					}
				case "/index/index":
					{
						string host = "http://127.0.0.1:" + Port;
						JsonArray l = new JsonArray();
						foreach (string val in new[] { Files.PackLimit ? "1" : "0", host + "/mail.xml", "", host + "/announce.xml", host + "/bundle/", "127.0.0.1", sfsPort.ToString() })
						{
							l.Add(new JsonObject { ["val"] = val });
						}
						return Json(new JsonObject { ["l"] = l });
					}
				case "/index/loadfile":
					{
						string file = BundleFile(f.TryGetValue("f", out string name) ? name : null);
						return file == null ? Error(1) : Json(new JsonObject { ["l"] = File.ReadAllText(file) });
					}
				case "/index/gift":
					return Json(new JsonObject { ["l"] = JsonNode.Parse(Files.GiftsJson) });
				case "/pay/pay":
				case "/pay/wxpay":
					{
						string i;
						f.TryGetValue("i", out i);
						return "order=" + state.NextMessage++ + "&product=" + i + "&user=" + u;
					}
				case "/show/add":
					{
						string title, content;
						f.TryGetValue("tl", out title);
						f.TryGetValue("ct", out content);
						if (string.IsNullOrEmpty(u) || title == null)
						{
							return Error(1);
						}
						Show show = new Show { Id = state.NextShow++, Owner = u, Title = title, Content = content ?? "" };
						show.Dress = new[] { "hd", "hw", "ey", "mo", "cl", "sk", "sh", "wi" }.Select(k => Int(f, k)).ToArray();
						state.Shows.Add(show);
						return Json(new JsonObject { ["error"] = 0, ["info"] = new JsonObject { ["title"] = show.Title, ["content"] = show.Content, ["id"] = show.Id.ToString() } });
					}
			}
			if (path.StartsWith("/show/"))
			{
				return ShowApi(path, f, u);
			}
			return null;
		}

		string Accounts(IEnumerable<KeyValuePair<string, DateTime>> rows, bool serialAsString)
		{
			JsonArray l = new JsonArray();
			foreach (KeyValuePair<string, DateTime> row in rows)
			{
				l.Add(new JsonObject { ["i"] = serialAsString ? JsonValue.Create(row.Key) : JsonValue.Create(Number(row.Key)), ["t"] = Date(row.Value), ["n"] = Nick(row.Key) });
			}
			return Json(new JsonObject { ["l"] = l });
		}

		string ShowApi(string path, Dictionary<string, string> f, string u)
		{
			Show show = state.Shows.FirstOrDefault(x => x.Id == Int(f, "s"));
			switch (path)
			{
				case "/show/modify":
					{
						string title, content;
						f.TryGetValue("tl", out title);
						f.TryGetValue("ct", out content);
						if (show == null || show.Owner != u || title == null)
						{
							return Error(1);
						}
						show.Title = title;
						show.Content = content ?? "";
						return Json(new JsonObject { ["error"] = 0, ["info"] = new JsonObject { ["title"] = show.Title, ["content"] = show.Content } });
					}
				case "/show/score":
					if (show == null || !show.Scorers.Add(u))
					{
						return Error(1);
					}
					for (int i = 0; i < 5; i++)
					{
						show.Scores[i] += Int(f, "s" + (i + 1));
					}
					return Error(0);
				case "/show/like":
					if (show == null)
					{
						return Error(1);
					}
					if (!show.Likers.Remove(u))
					{
						show.Likers.Add(u);
					}
					return Error(0);
				case "/show/delete":
					if (show == null || show.Owner != u)
					{
						return Error(1);
					}
					state.Shows.Remove(show);
					return Error(0);
				case "/show/comment":
					{
						string c;
						f.TryGetValue("c", out c);
						if (show == null || string.IsNullOrEmpty(c))
						{
							return Error(1);
						}
						show.Comments.Add(new Message { Id = state.NextMessage++, From = u, Text = c });
						return Error(0);
					}
				case "/show/comment_list":
					{
						if (show == null)
						{
							return Error(1);
						}
						JsonArray list = new JsonArray();
						foreach (Message m in Enumerable.Reverse(show.Comments).Skip(Int(f, "p") * 10).Take(10))
						{
							list.Add(new JsonObject { ["id"] = m.Id, ["content"] = m.Text, ["user_id"] = Number(m.From), ["nickname"] = Nick(m.From) ?? "" });
						}
						return Json(new JsonObject { ["error"] = 0, ["list"] = list });
					}
				case "/show/show_list":
				case "/show/show_list_user":
					{
						bool byUser = path == "/show/show_list_user";
						int type = byUser ? 6 : Int(f, "s");
						string viewer = u;
						if (byUser)
						{
							f.TryGetValue("mu", out viewer);
						}
						IEnumerable<Show> shows = Enumerable.Reverse(state.Shows);
						if (type == 6)
						{
							shows = shows.Where(x => x.Owner == u);
						}
						else if (type >= 1 && type <= 5)
						{
							shows = shows.OrderByDescending(x => x.Scorers.Count == 0 ? 0 : (double)x.Scores[type - 1] / x.Scorers.Count);
						}
						JsonArray list = new JsonArray();
						foreach (Show s in shows.Skip(Int(f, "p") * 10).Take(10))
						{
							list.Add(Row(s, viewer));
						}
						return Json(new JsonObject { ["error"] = 0, ["list"] = list });
					}
			}
			return null;
		}

		JsonObject Row(Show s, string viewer)
		{
			JsonObject row = new JsonObject { ["id"] = s.Id, ["user_id"] = Number(s.Owner), ["title"] = s.Title, ["content"] = s.Content, ["nickname"] = Nick(s.Owner) ?? "" };
			string[] dress = { "head", "headwear", "eyes", "mouth", "clothes", "skirt", "shoes", "wing" };
			for (int i = 0; i < dress.Length; i++)
			{
				row[dress[i]] = s.Dress[i];
			}
			for (int i = 0; i < 5; i++)
			{
				row["score" + (i + 1)] = s.Scores[i];
			}
			row["num_scored"] = s.Scorers.Count;
			row["likes"] = s.Likers.Count;
			row["liked"] = s.Likers.Contains(viewer) ? 1 : 0;
			row["scored"] = s.Scorers.Contains(viewer) ? 1 : 0;
			return row;
		}
	}
}
