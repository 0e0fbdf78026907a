// Replacement for the SmartFoxServer 2X client's Sfs2X.Requests: each request becomes one JSON line to the server.
using System.Text.Json;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest
	{
		/// <summary>Writes the request's fields, its type "t" first, into the message object.</summary>
		void Write(Utf8JsonWriter w, SmartFox sfs);
	}

	public class LoginRequest : IRequest
	{
		readonly string userName;
		readonly string password;
		readonly string zoneName;

		public LoginRequest(string userName, string password = "", string zoneName = null)
		{
			this.userName = userName;
			this.password = password;
			this.zoneName = zoneName;
		}

		public void Write(Utf8JsonWriter w, SmartFox sfs)
		{
			w.WriteString("t", "login");
			w.WriteString("n", userName);
			w.WriteString("p", password);
			w.WriteString("z", zoneName ?? sfs.CurrentZone);
		}
	}

	public class LogoutRequest : IRequest
	{
		public void Write(Utf8JsonWriter w, SmartFox sfs)
		{
			w.WriteString("t", "logout");
		}
	}

	public class LeaveRoomRequest : IRequest
	{
		readonly Room room;

		public LeaveRoomRequest(Room room = null)
		{
			this.room = room;
		}

		public void Write(Utf8JsonWriter w, SmartFox sfs)
		{
			w.WriteString("t", "leave");
			w.WriteNumber("r", room == null ? -1 : room.Id);
		}
	}

	public class ExtensionRequest : IRequest
	{
		readonly string extCmd;
		readonly ISFSObject parameters;
		readonly Room room;

		public ExtensionRequest(string extCmd, ISFSObject parameters = null, Room room = null)
		{
			this.extCmd = extCmd;
			this.parameters = parameters ?? new SFSObject();
			this.room = room;
		}

		public void Write(Utf8JsonWriter w, SmartFox sfs)
		{
			w.WriteString("t", "ext");
			w.WriteString("c", extCmd);
			w.WriteNumber("r", room == null ? -1 : room.Id);
			w.WritePropertyName("p");
			SFSWire.WriteObject(w, parameters);
		}
	}
}

namespace Sfs2X.Requests.Game
{
	/// <summary>Game rooms are not used; the type keeps the imported namespace.</summary>
	public class SFSGameSettings
	{
	}
}
