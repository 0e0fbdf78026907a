/*
 * String constants used as lookup keys for garden scene objects; each value equals its field name.
 * GardenManager passes SlotPage to ResourceManager.Get to find the parent of every new slot page
 * and to read that parent's position. The other keys name background pieces, position markers,
 * drop-award borders and the minigame slots.
 */
using UnityEngine;

public class GardenLabel
{
    public static string GardenBK2 = "GardenBK2";
    public static string GardenBK3 = "GardenBK3";
    public static string GardenBK4 = "GardenBK4";

    public static string BK2RightPos = "BK2RightPos";
    public static string BK2LeftPos = "BK2LeftPos";
    public static string BK3RightPos = "BK3RightPos";
    public static string BK3LeftPos = "BK3LeftPos";
    public static string BK4RightPos = "BK4RightPos";
    public static string BK4LeftPos = "BK4LeftPos";
    public static string MinigameLeftPos = "MinigameLeftPos";

    public static string GardenCloud1 = "GardenCloud1";
    public static string GardenCloud2 = "GardenCloud2";
    public static string GardenCloud3 = "GardenCloud3";
    public static string BirdPivot = "BirdPivot";
    public static string GardenLeftTree = "GardenLeftTree";
    public static string GardenRightTree = "GardenRightTree";
    public static string GardenRainbow = "GardenRainbow";
    public static string Minigame = "Minigame";

    public static string SlotPage = "SlotPage";
    public static string GardenPivot = "GardenPivot";
    public static string GardenPlayerPos = "GardenPlayerPos";
    public static string Minigame_DropAward_LeftBorder = "Minigame_DropAward_LeftBorder";
    public static string FindMinigame_DropAward_RightBorder = "FindMinigame_DropAward_RightBorder";
    public static string MemoryMinigame_DropAward_RightBorder = "MemoryMinigame_DropAward_RightBorder";

    /// <summary>
    /// Nine slot keys, one for each of the TotalSlotInOnePage (9) slots that GardenManager expects
    /// on a page.
    /// </summary>
    public static string MinigameSlot1 = "MinigameSlot1";
    public static string MinigameSlot2 = "MinigameSlot2";
    public static string MinigameSlot3 = "MinigameSlot3";
    public static string MinigameSlot4 = "MinigameSlot4";
    public static string MinigameSlot5 = "MinigameSlot5";
    public static string MinigameSlot6 = "MinigameSlot6";
    public static string MinigameSlot7 = "MinigameSlot7";
    public static string MinigameSlot8 = "MinigameSlot8";
    public static string MinigameSlot9 = "MinigameSlot9";
}
