// Stand-in for the namespace CodeStage.AntiCheat.ObscuredTypes (Code Stage Anti-Cheat Toolkit): src imports it and uses none of its types.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	internal static class Placeholder
	{
	}
}
