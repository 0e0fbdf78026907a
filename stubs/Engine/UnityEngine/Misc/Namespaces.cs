// Stand-in for UnityEngine.Serialization, UnityEngine.Scripting and UnityEngine.Assertions: the game only imports them.
namespace UnityEngine.Serialization
{
	[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : System.Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}

namespace UnityEngine.Scripting
{
	public class PreserveAttribute : System.Attribute
	{
	}
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
