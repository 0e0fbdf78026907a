// Replacement for the SmartFoxServer 2X client's Sfs2X.Core: events and their parameter dictionaries.
using System.Collections.Generic;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public BaseEvent(string type, IDictionary<string, object> args)
		{
			Type = type;
			Params = args ?? new Dictionary<string, object>();
		}

		public string Type { get; set; }

		public IDictionary<string, object> Params { get; set; }
	}

	/// <summary>
	/// Holds only six event names; the real SFSEvent defines many more, such as room-join events.
	/// </summary>
	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string LOGOUT = "logout";
		public const string EXTENSION_RESPONSE = "extensionResponse";

		public SFSEvent(string type, IDictionary<string, object> args) : base(type, args)
		{
		}
	}
}
