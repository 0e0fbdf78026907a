/// <summary>
/// Names of sound clips that AudioManager.PlayClip loads from the audio folder, such as the bubble
/// sound played when the announcement panel opens.
/// </summary>
public class AudioLabel
{
    public static string ClickButton = "BtnClip";
    public static string UseSkill = "SkillClip";
    public static string Error = "ErrorClip";
    public static string Minigame_DropAward = "DropClip";
    public static string Close = "CloseClip";
    public static string PlantFlower = "FlowerClip";
    public static string Bubble = "BubbleClip";
    public static string GetCurrent = "CurrentClip";
    public static string MinigameEnd = "MiniEndClip";
}
