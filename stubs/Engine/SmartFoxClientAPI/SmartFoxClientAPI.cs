// Stand-in for the namespaces SmartFoxClientAPI and SmartFoxClientAPI.Data (SmartFoxServer 1.x client API): src imports them and uses none of their types.
namespace SmartFoxClientAPI
{
	internal static class Placeholder
	{
	}
}

namespace SmartFoxClientAPI.Data
{
	internal static class Placeholder
	{
	}
}
