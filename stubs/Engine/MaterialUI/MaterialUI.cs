// Stand-in for the namespace MaterialUI (MaterialUI uGUI kit): src imports it and uses none of its types.
namespace MaterialUI
{
	internal static class Placeholder
	{
	}
}
