// Stand-in for SmartFoxServer 2X with the game's zone "Garden" and its extension command "0": plaza rooms, relayed info,
// chests and robots, over loopback TCP, one JSON line per message (the framing of stubs/Engine/Sfs2X); each message from a
// client is acknowledged with {"t":"ack"} after its answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	/// <summary>A typed SFSObject: values are int, long, bool, string, their arrays, SfsObj or List&lt;object&gt; (an SFSArray).</summary>
	class SfsObj
	{
		public readonly Dictionary<string, object> D = new Dictionary<string, object>();

		public SfsObj Put(string key, object value)
		{
			D[key] = value;
			return this;
		}

		object Get(string key)
		{
			object v;
			D.TryGetValue(key, out v);
			return v;
		}

		/// <summary>
		/// A missing key reads as 0 and any numeric value is converted, whereas the getInt of
		/// SmartFoxServer's SFSObject gives null for a missing key.
		/// </summary>
		public int Int(string key) { object v = Get(key); return v == null ? 0 : Convert.ToInt32(v); }
		public long Long(string key) { object v = Get(key); return v == null ? 0 : Convert.ToInt64(v); }
		public string Str(string key) { return Get(key) as string; }
		/// <summary>
		/// A missing key gives an empty array here, where SmartFoxServer's SFSObject gives null.
		/// </summary>
		public int[] Ints(string key) { return Get(key) as int[] ?? new int[0]; }
		public long[] Longs(string key) { return Get(key) as long[] ?? new long[0]; }
		public List<object> Arr(string key) { return Get(key) as List<object> ?? new List<object>(); }

		public void Write(Utf8JsonWriter w)
		{
			w.WriteStartObject();
			foreach (KeyValuePair<string, object> kv in D)
			{
				w.WritePropertyName(kv.Key);
				WriteValue(w, kv.Value);
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v)
		{
			w.WriteStartArray();
			switch (v)
			{
				case bool b: w.WriteStringValue("b"); w.WriteBooleanValue(b); break;
				case int i: w.WriteStringValue("i"); w.WriteNumberValue(i); break;
				case long l: w.WriteStringValue("l"); w.WriteNumberValue(l); break;
				case string s: w.WriteStringValue("s"); w.WriteStringValue(s); break;
				case bool[] ba: w.WriteStringValue("ba"); w.WriteStartArray(); foreach (bool x in ba) w.WriteBooleanValue(x); w.WriteEndArray(); break;
				case int[] ia: w.WriteStringValue("ia"); w.WriteStartArray(); foreach (int x in ia) w.WriteNumberValue(x); w.WriteEndArray(); break;
				case long[] la: w.WriteStringValue("la"); w.WriteStartArray(); foreach (long x in la) w.WriteNumberValue(x); w.WriteEndArray(); break;
				case string[] sa: w.WriteStringValue("sa"); w.WriteStartArray(); foreach (string x in sa) w.WriteStringValue(x); w.WriteEndArray(); break;
				case SfsObj o: w.WriteStringValue("o"); o.Write(w); break;
				case List<object> a: w.WriteStringValue("a"); w.WriteStartArray(); foreach (object x in a) WriteValue(w, x); w.WriteEndArray(); break;
				// Types that SmartFoxServer's SFSObject also carries, such as short, float, double
				// or byte arrays, throw here, while the real object serializes them.
				default: throw new ArgumentException("No SFS type for " + v);
			}
			w.WriteEndArray();
		}

		public static SfsObj Read(JsonElement e)
		{
			SfsObj o = new SfsObj();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				o.D[p.Name] = ReadValue(p.Value);
			}
			return o;
		}

		static object ReadValue(JsonElement pair)
		{
			JsonElement v = pair[1];
			switch (pair[0].GetString())
			{
				case "b": return v.GetBoolean();
				case "i": return v.GetInt32();
				case "l": return v.GetInt64();
				case "s": return v.ValueKind == JsonValueKind.Null ? null : v.GetString();
				case "ba": return v.EnumerateArray().Select(x => x.GetBoolean()).ToArray();
				case "ia": return v.EnumerateArray().Select(x => x.GetInt32()).ToArray();
				case "la": return v.EnumerateArray().Select(x => x.GetInt64()).ToArray();
				case "sa": return v.EnumerateArray().Select(x => x.GetString()).ToArray();
				case "o": return Read(v);
				case "a": return v.EnumerateArray().Select(ReadValue).ToList();
				default: throw new FormatException("Unknown SFS type tag " + pair[0]);
			}
		}
	}

	class Session
	{
		public int Id;
		public string Name;
		public bool Robot;
		public PlazaRoom Room;
		public TcpClient Client;
		public readonly Dictionary<long, long> SystemClaims = new Dictionary<long, long>();

		public void Send(Action<Utf8JsonWriter> write)
		{
			MemoryStream ms = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
			{
				w.WriteStartObject();
				write(w);
				w.WriteEndObject();
			}
			ms.WriteByte((byte)'\n');
			try
			{
				lock (this)
				{
					Client.GetStream().Write(ms.GetBuffer(), 0, (int)ms.Length);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>An extension response: cmd is the PlazaRoomRep number as text.</summary>
		public void Ext(int cmd, SfsObj p)
		{
			Send(w =>
			{
				w.WriteString("t", "ext");
				w.WriteString("c", cmd.ToString());
				w.WritePropertyName("p");
				p.Write(w);
			});
		}
	}

	class PlazaRoom
	{
		public int Id;
		public long Owner;
		public string Name;
		public int Duration;
		public int MaxPlayer;
		public long Start;
		public long End;
		public readonly List<Session> Members = new List<Session>();

		public bool Open(long now) { return now < End; }

		public SfsObj ToObj()
		{
			return new SfsObj().Put("i", Id).Put("o", Owner).Put("d", Duration).Put("m", MaxPlayer).Put("n", Name).Put("s", Start).Put("e", End);
		}
	}

	class Chest
	{
		public long Id;
		public int Value;
		public int Round;
		public int RemainValue;
		public int RemainRound;
		public int Room;
		public long Owner;
		public long Activated;
		public int Type;
		public string Position;
		public readonly HashSet<int> Claimers = new HashSet<int>();

		public SfsObj ToObj()
		{
			return new SfsObj().Put("i", Id).Put("v", Value).Put("r", Round).Put("rv", RemainValue).Put("rr", RemainRound).Put("di", Room).Put("o", Owner).Put("a", Activated).Put("t", Type).Put("p", Position);
		}
	}

	class SfsServer
	{
		/// <summary>PlazaRoomRep numbers (src/Enums.cs).</summary>
		const int JoinRoomError = 0, JoinRoomSucceed = 1, CreateRoomError = 2, CreateRoomSucceed = 3, ReceiveInfo = 4, ActivateDefaultChest = 5, CreateChestError = 6, CreateChestSucceed = 7, ReceiveNewChest = 8, ReceiveChestRefund = 9, ReceiveChestAward = 10, ReceiveAllChestData = 11, ReceiveRoomData = 12, ReceiveCustomRoomData = 13, ReceiveRoomFullStatus = 14, OtherEnterRoom = 15, OtherExitRoom = 16, ReceiveChestExpireStatus = 17, ReactivateDefaultChest = 18, DeactivateDefaultChest = 19, MarkRobotError = 20, LeaveRoomSucceed = 21, CreateRobot = 22;
		const long SystemChestCooldown = 600000;
		const int PageSize = 10;
		static readonly string[] defaultDress = { "脑壳-缺失", "裙子-缺失", "鞋子-缺失", "头饰-缺失", "上衣-缺失", "眼睛1", "嘴巴1", "翅膀-缺失" };

		readonly State state;
		readonly TcpListener listener;
		readonly List<Session> sessions = new List<Session>();
		readonly List<PlazaRoom> rooms = new List<PlazaRoom>();
		readonly List<Chest> chests = new List<Chest>();
		readonly Random random = new Random();
		int nextSession = 1;
		int nextRoom = 1;
		long nextChest = 1;
		public readonly int Port;

		/// <summary>How far this server's clock runs ahead of the real one (Server.AdvanceClock).</summary>
		public long ClockOffset;

		long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ClockOffset; } }

		public SfsServer(State state, int port)
		{
			this.state = state;
			long now = Now;
			PlazaRoom plaza = new PlazaRoom { Id = nextRoom++, Owner = -1, Name = "Plaza", MaxPlayer = 30, Start = now, End = now + 100L * 365 * 24 * 3600 * 1000 };
			rooms.Add(plaza);
			AddSystemChest(plaza, 1000);
			// Listens on loopback only, so only local clients can connect, unlike a SmartFoxServer
			// bound to the addresses in its configuration.
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Thread thread = new Thread(Accept);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Stop();
			lock (state)
			{
				foreach (Session s in sessions)
				{
					s.Client.Close();
				}
			}
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Session s = new Session { Client = client };
				lock (state)
				{
					s.Id = nextSession++;
					sessions.Add(s);
				}
				Thread thread = new Thread(() => Run(s));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		void Run(Session s)
		{
			try
			{
				StreamReader reader = new StreamReader(s.Client.GetStream(), new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					try
					{
						using (JsonDocument doc = JsonDocument.Parse(line))
						{
							lock (state)
							{
								Receive(s, doc.RootElement);
							}
						}
					}
					catch (Exception e) when (!(e is IOException))
					{
						Console.WriteLine("SmartFox stand-in: bad message " + line + ": " + e.Message);
					}
					// The ack is sent even when the line failed to parse or was rejected, so a
					// client waiting on it never stalls. SmartFoxServer itself sends no such
					// acknowledgement.
					s.Send(w => w.WriteString("t", "ack"));
				}
			}
			catch (Exception)
			{
			}
			lock (state)
			{
				Leave(s);
				sessions.Remove(s);
			}
			s.Client.Close();
		}

		void Receive(Session s, JsonElement msg)
		{
			switch (msg.GetProperty("t").GetString())
			{
				case "login":
					{
						string name = msg.GetProperty("n").GetString();
						string zone = msg.GetProperty("z").GetString();
						string error = zone != "Garden" ? "Zone " + zone + " does not exist" : s.Name != null ? "Already logged in" : sessions.Any(x => x.Name == name) ? "User name " + name + " is already logged in" : null;
						if (error != null)
						{
							// Every login failure here carries the same error code 6, where
							// SmartFoxServer reports a different code for each reason.
							s.Send(w => { w.WriteString("t", "loginError"); w.WriteString("m", error); w.WriteNumber("e", 6); });
							return;
						}
						s.Name = name;
						s.Send(w => { w.WriteString("t", "login"); w.WriteNumber("i", s.Id); w.WriteString("n", name); });
					}
					break;
				case "logout":
					if (s.Name != null)
					{
						Leave(s);
						s.Name = null;
						s.Send(w => w.WriteString("t", "logout"));
					}
					break;
				case "leave":
					{
						int r = msg.GetProperty("r").GetInt32();
						if (s.Room != null && (r == -1 || r == s.Room.Id))
						{
							Leave(s);
						}
					}
					break;
				case "ext":
					if (s.Name != null && msg.GetProperty("c").GetString() == "0")
					{
						foreach (SfsObj request in SfsObj.Read(msg.GetProperty("p")).Arr("da"))
						{
							Handle(s, request);
						}
					}
					break;
			}
		}

		void Leave(Session s)
		{
			PlazaRoom room = s.Room;
			if (room == null)
			{
				return;
			}
			room.Members.Remove(s);
			s.Room = null;
			foreach (Session m in room.Members)
			{
				m.Ext(OtherExitRoom, new SfsObj().Put("ui", s.Id));
			}
		}

		PlazaRoom Room(int id)
		{
			return rooms.FirstOrDefault(x => x.Id == id);
		}

		Chest AddSystemChest(PlazaRoom room, int value)
		{
			Chest chest = new Chest { Id = nextChest++, Value = value, Round = Math.Max(1, room.MaxPlayer), Room = room.Id, Owner = -1, Activated = room.Start, Type = 0, Position = "null" };
			chest.RemainValue = chest.Value;
			chest.RemainRound = chest.Round;
			chests.Add(chest);
			return chest;
		}

		/// <summary>One command object of the "da" array; "c" is the PlazaRoomReq number.</summary>
		void Handle(Session s, SfsObj q)
		{
			long now = Now;
			switch (q.Int("c"))
			{
				case 1:
					{
						PlazaRoom room = Room(q.Int("di"));
						int error = room == null ? 2 : !room.Open(now) ? 1 : room.Members.Count >= room.MaxPlayer && !room.Members.Contains(s) ? 0 : -1;
						if (error >= 0)
						{
							s.Ext(JoinRoomError, new SfsObj().Put("e", error));
							return;
						}
						Join(s, room, now);
						s.Ext(CreateRobot, RobotConfig(room));
					}
					break;
				case 2:
					{
						string name = q.Str("rn");
						int hours = q.Int("d"), max = q.Int("m"), value = q.Int("cv");
						if (string.IsNullOrEmpty(name) || hours <= 0 || max <= 0 || value < 0)
						{
							s.Ext(CreateRoomError, new SfsObj());
							return;
						}
						PlazaRoom room = new PlazaRoom { Id = nextRoom++, Owner = q.Long("ui"), Name = name, Duration = hours, MaxPlayer = max, Start = now, End = now + hours * 3600000L };
						rooms.Add(room);
						AddSystemChest(room, value);
						s.Ext(CreateRoomSucceed, room.ToObj());
					}
					break;
				case 3:
					{
						PlazaRoom room = Room(q.Int("ri"));
						if (room == null)
						{
							return;
						}
						int target = q.Int("tu");
						SfsObj info = new SfsObj().Put("d", q.D.TryGetValue("d", out object d) ? d : new SfsObj());
						foreach (Session m in room.Members.Where(x => target == -1 || x.Id == target).ToList())
						{
							m.Ext(ReceiveInfo, info);
						}
					}
					break;
				case 4:
					{
						PlazaRoom room = Room(q.Int("di"));
						int type = q.Int("t"), round = q.Int("r"), value = q.Int("v");
						if (room == null || !room.Open(now) || !room.Members.Contains(s) || type < 1 || type > 3 || round <= 0 || value <= 0)
						{
							s.Ext(CreateChestError, new SfsObj());
							return;
						}
						Chest chest = new Chest { Id = nextChest++, Value = value, Round = round, RemainValue = value, RemainRound = round, Room = room.Id, Owner = q.Long("ui"), Activated = now, Type = type, Position = q.Str("p") ?? "null" };
						chests.Add(chest);
						s.Ext(CreateChestSucceed, new SfsObj());
						foreach (Session m in room.Members)
						{
							m.Ext(ReceiveNewChest, new SfsObj().Put("d", chest.ToObj()));
						}
					}
					break;
				case 5:
					{
						Chest chest = chests.FirstOrDefault(x => x.Room == q.Int("di") && x.Type == 0);
						if (chest == null)
						{
							return;
						}
						long claimed;
						if (!s.SystemClaims.TryGetValue(chest.Id, out claimed))
						{
							s.Ext(ActivateDefaultChest, new SfsObj().Put("d", now));
						}
						else if (now - claimed >= SystemChestCooldown)
						{
							s.Ext(ReactivateDefaultChest, new SfsObj().Put("d", now));
						}
						else
						{
							s.Ext(DeactivateDefaultChest, new SfsObj().Put("d", (now - claimed) / 1000));
						}
					}
					break;
				case 6:
					{
						long owner = q.Long("ui");
						List<int> answered = q.Ints("da").Where(id => Room(id) == null || !Room(id).Open(now)).ToList();
						int refund = 0;
						foreach (Chest chest in chests.Where(x => x.Type != 0 && x.Owner == owner && answered.Contains(x.Room)))
						{
							refund += chest.RemainValue;
							chest.RemainValue = 0;
						}
						s.Ext(ReceiveChestRefund, new SfsObj().Put("d", refund).Put("da", answered.ToArray()));
					}
					break;
				case 7:
					{
						long id = q.Long("i");
						Chest chest = chests.FirstOrDefault(x => x.Id == id);
						int award = 0;
						long claimed;
						if (chest == null || !Room(chest.Room).Open(now))
						{
						}
						else if (chest.Type == 0)
						{
							if (!s.SystemClaims.TryGetValue(chest.Id, out claimed) || now - claimed >= SystemChestCooldown)
							{
								s.SystemClaims[chest.Id] = now;
								award = Math.Max(1, chest.Value / chest.Round);
							}
						}
						else if (chest.RemainRound > 0 && chest.RemainValue > 0 && chest.Claimers.Add(s.Id))
						{
							award = chest.RemainRound == 1 ? chest.RemainValue : Math.Max(1, chest.RemainValue / chest.RemainRound);
							chest.RemainValue -= award;
							chest.RemainRound--;
						}
						s.Ext(ReceiveChestAward, new SfsObj().Put("d", award).Put("ci", id));
					}
					break;
				case 8:
					{
						List<object> list = chests.Where(x => x.Room == q.Int("di") && (x.Type == 0 || x.RemainRound > 0 && x.RemainValue > 0)).Select(x => (object)x.ToObj()).ToList();
						s.Ext(ReceiveAllChestData, new SfsObj().Put("da", list));
					}
					break;
				case 9:
				case 10:
					{
						bool custom = q.Int("c") == 10;
						long owner = q.Long("ui");
						List<object> list = rooms.Where(x => x.Open(now) && (!custom || x.Owner == owner)).Skip(q.Int("d")).Take(PageSize).Select(x => (object)x.ToObj()).ToList();
						s.Ext(custom ? ReceiveCustomRoomData : ReceiveRoomData, new SfsObj().Put("da", list));
					}
					break;
				case 11:
					{
						int[] ids = q.Ints("da");
						bool[] space = ids.Select(id => Room(id) != null && Room(id).Open(now) && Room(id).Members.Count < Room(id).MaxPlayer).ToArray();
						s.Ext(ReceiveRoomFullStatus, new SfsObj().Put("d", ids).Put("da", space));
					}
					break;
				case 12:
					{
						long[] expired = q.Longs("da").Where(id => !chests.Any(x => x.Id == id && Room(x.Room).Open(now) && (x.Type == 0 || x.RemainRound > 0 && x.RemainValue > 0))).ToArray();
						s.Ext(ReceiveChestExpireStatus, new SfsObj().Put("da", expired));
					}
					break;
				case 13:
					{
						PlazaRoom room = Room(q.Int("ri"));
						s.Robot = true;
						if (room == null || !room.Open(now) || room.Members.Count >= room.MaxPlayer || room.Members.Count(x => x.Robot) >= q.Int("d"))
						{
							s.Ext(MarkRobotError, new SfsObj());
							return;
						}
						Join(s, room, now);
					}
					break;
				case 14:
					Leave(s);
					s.Ext(LeaveRoomSucceed, new SfsObj());
					break;
			}
		}

		void Join(Session s, PlazaRoom room, long now)
		{
			if (s.Room != room)
			{
				Leave(s);
				s.Room = room;
				room.Members.Add(s);
				foreach (Session m in room.Members.Where(x => x != s))
				{
					m.Ext(OtherEnterRoom, new SfsObj().Put("ui", s.Id));
				}
			}
			s.Ext(JoinRoomSucceed, new SfsObj().Put("ri", room.Id).Put("dt", now));
		}

		/// <summary>A robot dressed and named as a saved garden's owner (its serial is the config id), or a default one.</summary>
		SfsObj RobotConfig(PlazaRoom room)
		{
			List<Account> saved = state.BySerial.Values.Where(x => x.DressData != null).ToList();
			Account a = saved.Count == 0 ? null : saved[random.Next(saved.Count)];
			SfsObj o = new SfsObj().Put("d", room.Members.Count(x => x.Robot)).Put("r", true);
			o.Put("ui", a == null ? 0L : long.Parse(a.Serial));
			o.Put("n", a == null || a.Nickname == null ? "Robot" : a.Nickname);
			o.Put("da", a == null ? defaultDress : a.DressData.ToArray());
			return o;
		}
	}
}
