// Replacement for the SmartFoxServer 2X client's Sfs2X.Entities: the logged-in user and room handles.
namespace Sfs2X.Entities
{
	public interface User
	{
		int Id { get; }
		string Name { get; }
	}

	public class SFSUser : User
	{
		public SFSUser(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
	}

	public interface Room
	{
		int Id { get; }
		string Name { get; }
	}

	public class SFSRoom : Room
	{
		public SFSRoom(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
	}
}

namespace Sfs2X.Entities.Variables
{
	/// <summary>User variables are not used; the type keeps the imported namespace.</summary>
	public interface UserVariable
	{
		string Name { get; }
	}
}
