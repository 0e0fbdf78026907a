// Replacement for the SmartFoxServer 2X client's Sfs2X.SmartFox: a TCP connection on a background thread, one JSON line
// per message, events queued and dispatched by ProcessEvents on the caller's thread (IsConnected turns true there, with the
// CONNECTION event). The server acknowledges each message after its answers, so the host's frame can wait for them
// (EngineWorld.AsyncStarted/AsyncFinished).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;

namespace Sfs2X
{
	public class SmartFox
	{
		readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
		readonly ConcurrentQueue<BaseEvent> events = new ConcurrentQueue<BaseEvent>();
		readonly object writeLock = new object();
		volatile TcpClient client;
		Stream stream;
		volatile bool open;
		volatile bool connected;
		int pending;

		internal string CurrentZone;

		public bool IsConnected { get { return connected; } }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			EventListenerDelegate current;
			listeners.TryGetValue(eventType, out current);
			listeners[eventType] = current + listener;
		}

		public void Connect(ConfigData cfg)
		{
			if (connected || client != null)
			{
				return;
			}
			CurrentZone = cfg.Zone;
			EngineWorld.AsyncStarted();
			client = new TcpClient();
			TcpClient c = client;
			Thread thread = new Thread(() => Run(c, cfg.Host, cfg.Port));
			thread.IsBackground = true;
			thread.Start();
		}

		void Run(TcpClient c, string host, int port)
		{
			try
			{
				c.Connect(host, port);
				stream = c.GetStream();
				if (client != c)
				{
					throw new ObjectDisposedException("SmartFox");
				}
				open = true;
			}
			catch (Exception e)
			{
				if (client == c)
				{
					client = null;
					Enqueue(SFSEvent.CONNECTION, "success", false, "errorMessage", e.Message);
				}
				EngineWorld.AsyncFinished();
				return;
			}
			Enqueue(SFSEvent.CONNECTION, "success", true);
			EngineWorld.AsyncFinished();
			try
			{
				StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					using (JsonDocument doc = JsonDocument.Parse(line))
					{
						Receive(doc.RootElement);
					}
				}
			}
			catch (Exception)
			{
			}
			if (client == c)
			{
				open = connected = false;
				client = null;
				c.Close();
				Enqueue(SFSEvent.CONNECTION_LOST, "reason", "unknown");
			}
			ReleaseAll();
		}

		void Receive(JsonElement msg)
		{
			switch (msg.GetProperty("t").GetString())
			{
				case "login":
					// The login event's data is always an empty SFSObject here, unlike the SFS2X
					// client, which passes on the data the server sent with the login.
					Enqueue(SFSEvent.LOGIN, "user", new SFSUser(msg.GetProperty("i").GetInt32(), msg.GetProperty("n").GetString()), "data", new SFSObject());
					break;
				case "loginError":
					Enqueue(SFSEvent.LOGIN_ERROR, "errorMessage", msg.GetProperty("m").GetString(), "errorCode", (short)msg.GetProperty("e").GetInt32());
					break;
				case "logout":
					Enqueue(SFSEvent.LOGOUT, "zoneName", CurrentZone);
					break;
				case "ext":
					Enqueue(SFSEvent.EXTENSION_RESPONSE, "cmd", msg.GetProperty("c").GetString(), "params", SFSWire.ReadObject(msg.GetProperty("p")));
					break;
				case "ack":
					if (Interlocked.Decrement(ref pending) >= 0)
					{
						EngineWorld.AsyncFinished();
					}
					else
					{
						Interlocked.Increment(ref pending);
					}
					break;
			}
		}

		void ReleaseAll()
		{
			for (int n = Interlocked.Exchange(ref pending, 0); n > 0; n--)
			{
				EngineWorld.AsyncFinished();
			}
		}

		void Enqueue(string type, params object[] keyValues)
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			for (int i = 0; i < keyValues.Length; i += 2)
			{
				args[(string)keyValues[i]] = keyValues[i + 1];
			}
			events.Enqueue(new SFSEvent(type, args));
		}

		public void Send(IRequest request)
		{
			if (!open)
			{
				return;
			}
			MemoryStream ms = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
			{
				w.WriteStartObject();
				request.Write(w, this);
				w.WriteEndObject();
			}
			ms.WriteByte((byte)'\n');
			Interlocked.Increment(ref pending);
			EngineWorld.AsyncStarted();
			try
			{
				lock (writeLock)
				{
					stream.Write(ms.GetBuffer(), 0, (int)ms.Length);
				}
			}
			catch (Exception)
			{
				ReleaseAll();
			}
		}

		public void ProcessEvents()
		{
			int n = events.Count;
			BaseEvent evt;
			while (n-- > 0 && events.TryDequeue(out evt))
			{
				if (evt.Type == SFSEvent.CONNECTION && open && (bool)evt.Params["success"])
				{
					connected = true;
				}
				EventListenerDelegate listener;
				if (listeners.TryGetValue(evt.Type, out listener) && listener != null)
				{
					listener(evt);
				}
			}
		}

		public void Disconnect()
		{
			TcpClient c = client;
			if (c == null)
			{
				return;
			}
			bool was = open;
			open = connected = false;
			client = null;
			c.Close();
			if (was)
			{
				Enqueue(SFSEvent.CONNECTION_LOST, "reason", "manual");
			}
			ReleaseAll();
		}
	}
}
