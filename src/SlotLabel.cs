/// <summary>
/// Exposes the strings Slot and SlotArrow as static fields.
/// </summary>
public class SlotLabel
{
	public static string Slot = "Slot";

	public static string SlotArrow = "SlotArrow";
}
