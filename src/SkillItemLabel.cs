/// <summary>
/// Holds child-object names; RegistReference looks up the title, button, description, label, icon
/// and button-title entries to find a skill item's UI parts.
/// </summary>
public class SkillItemLabel
{
	public static string Button = "Button";

	public static string ArrowPosition = "ArrowPosition";

	public static string ArrowDestination = "ArrowDestination";

	public static string Title = "Title";

	public static string Description = "Description";

	public static string LabelText = "LabelText";

	public static string SkillIcon = "SkillIcon";

	public static string LabelIcon = "LabelIcon";

	public static string ButtonTitle = "ButtonTitle";
}
