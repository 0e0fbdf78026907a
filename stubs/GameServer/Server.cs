// Stand-in for the game's servers: starts and stops the HTTP API and the SmartFox zone "Garden" on loopback, sharing one in-memory state.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace GameServer
{
	public class ServerPorts
	{
		public int HttpPort;
		public int SfsPort;

		/// <summary>The value for GARDEN_SERVER: the game's https://api.example goes here.</summary>
		public string BaseUrl { get { return "http://127.0.0.1:" + HttpPort; } }
	}

	public static class Server
	{
		static HttpApi http;
		static SfsServer sfs;
		static State state;

		/// <summary>Starts both stand-ins with fresh state; a port of 0 picks a free one.</summary>
		public static ServerPorts Start(int httpPort, int sfsPort)
		{
			Stop();
			state = new State();
			sfs = new SfsServer(state, sfsPort);
			http = new HttpApi(state, httpPort == 0 ? FreePort() : httpPort, sfs.Port);
			return new ServerPorts { HttpPort = http.Port, SfsPort = sfs.Port };
		}

		/// <summary>Moves the SmartFox stand-in's clock forward, so rooms expire and the system chest cools down without waiting.</summary>
		public static void AdvanceClock(TimeSpan span)
		{
			lock (state)
			{
				sfs.ClockOffset += (long)span.TotalMilliseconds;
			}
		}

		public static void Stop()
		{
			if (http != null)
			{
				http.Stop();
				http = null;
			}
			if (sfs != null)
			{
				sfs.Stop();
				sfs = null;
			}
		}

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}
	}

	class Account
	{
		public string Device;
		public string Serial;
		public string Id;
		public string Nickname;
		public int Praise;
		public DateTime LastLogin = DateTime.Now;
		public string Save;
		public List<string> DressData;
		public List<string> Friends = new List<string>();
		public Dictionary<string, DateTime> Applicants = new Dictionary<string, DateTime>();
	}

	class Message
	{
		public int Id;
		public string From;
		public string To;
		public string Text;
		public int Type;
		public DateTime Time = DateTime.Now;
	}

	class Show
	{
		public int Id;
		public string Owner;
		public string Title;
		public string Content;
		public int[] Dress;
		public int[] Scores = new int[5];
		public HashSet<string> Scorers = new HashSet<string>();
		public HashSet<string> Likers = new HashSet<string>();
		public List<Message> Comments = new List<Message>();
	}

	/// <summary>Everything both stand-ins keep; callers lock it while they read or change it.</summary>
	class State
	{
		public readonly Dictionary<string, Account> BySerial = new Dictionary<string, Account>();
		public readonly List<Message> Messages = new List<Message>();
		public readonly List<Show> Shows = new List<Show>();
		public readonly Dictionary<string, DateTime> Praises = new Dictionary<string, DateTime>();
		public long NextSerial = 100001;
		public int NextShow = 1;
		public int NextMessage = 1;

		public Account Find(string serialOrId)
		{
			if (serialOrId == null)
			{
				return null;
			}
			Account a;
			if (BySerial.TryGetValue(serialOrId, out a))
			{
				return a;
			}
			foreach (Account b in BySerial.Values)
			{
				if (b.Id == serialOrId)
				{
					return b;
				}
			}
			return null;
		}

		public Account Create(string serial)
		{
			Account a = new Account { Serial = serial ?? (NextSerial++).ToString() };
			a.Id = "GD" + a.Serial;
			BySerial[a.Serial] = a;
			return a;
		}
	}
}
