// Stand-in for the namespace ExtensionMethods: src imports it (textUtility/BaseSetting.cs, RichTextImage.cs) and uses nothing from it.
namespace ExtensionMethods
{
	internal static class Placeholder
	{
	}
}
