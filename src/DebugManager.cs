/*
 * Debugging helpers: an on-screen Text that is found on first use and that log lines are appended
 * to, a per-second frame counter, and static resets that put skills in Manager.SkillDictionary and
 * tutorial flags in TutorialManager back to their starting values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugManager : MonoBehaviour
{
    public static Text DebugBugText
    {
        get
        {
            // The lookup runs again on each access until it yields a non-null Text.
            if (debugBugText == null)
            {
                DebugBugText = ResourceManager.Get<Text>(CanvasLabel.E_ScrrLab, false);
            }
            return debugBugText;
        }
        set
        {
            debugBugText = value;
        }
    }

    private static Text debugBugText;

    public int TextCounter;
    public float FrameRateTimer;

    /// <summary>
    /// TextCounter counts frames and FrameRateTimer counts seconds, and both return to 0 once a
    /// second has passed. At 60 fps TextCounter climbs to about 60, and any time past one second is
    /// dropped.
    /// </summary>
    public void Update()
    {
        FrameRateTimer += Time.deltaTime;
        TextCounter++;
        if (FrameRateTimer >= 1)
        {
            FrameRateTimer = 0;
            TextCounter = 0;
        }
    }

    public static void Log(string message)
    {
        if (DebugBugText == null) return;
        // Each message is added on a new line after the existing text.
        DebugBugText.text += '\n' + message;
    }

    public static void ResetAbilityAnim()
    {
        SkillRoot skillRoot = Manager.SkillDictionary["Ability2"];
        skillRoot.Level = 0;
        skillRoot.ItemStatus = SkillStatus.Lock;

        skillRoot = Manager.SkillDictionary["Ability3"];
        skillRoot.Level = 0;
        skillRoot.ItemStatus = SkillStatus.Lock;

        skillRoot = Manager.SkillDictionary["Ability4"];
        skillRoot.Level = 0;
        skillRoot.ItemStatus = SkillStatus.Lock;
    }

    public static void ResetElf()
    {
        // Covers Ability5 through Ability24 inclusive, which is 20 entries.
        for (int i = 5; i <= 24; i++)
        {
            SkillRoot skillRoot = Manager.SkillDictionary["Ability" + i];
            skillRoot.Level = 0;
            skillRoot.ItemStatus = SkillStatus.Lock;
        }
    }

    public static void ResetGardenLevel(int level)
    {
        SkillRoot skillRoot = Manager.SkillDictionary["Ability1"];
        skillRoot.Level = level;
        // Level 0 leaves the skill UnLock, and any other level marks it Upgrade.
        if (level == 0)
        {
            skillRoot.itemStatus = SkillStatus.UnLock;
        }
        else
        {
            skillRoot.itemStatus = SkillStatus.Upgrade;
        }
    }

    public static void ResetVisitTutorial()
    {
        // Sets both the field and the property to true.
        TutorialManager.visitTutorial = true;
        TutorialManager.VisitTutorial = true;
    }

    public static void ResetMemoryGameTutorial()
    {
        TutorialManager.memoryMinigameTutorial = true;
        TutorialManager.MemoryMinigameTutorial = true;
    }

    public static void TryCatch(Action tryAction, Action catchAction)
    {
        // Any exception from tryAction is swallowed and catchAction runs instead; an exception
        // thrown by catchAction itself is not caught.
        try
        {
            tryAction();
        }
        catch (Exception)
        {
            catchAction();
        }
    }

    public static void PrintKeysAndValuesOfBaseEvent(string seperator, Sfs2X.Core.BaseEvent baseEvent)
    {
        Debug.LogWarning(seperator);

        // Keys and values are logged in two separate passes between the separator lines, so they
        // pair up only by position.
        foreach (var key in baseEvent.Params.Keys)
        {
            Debug.Log("Key " + key);
        }
        foreach (var value in baseEvent.Params.Values)
        {
            Debug.Log("value " + value);
        }
        Debug.LogWarning(seperator);
    }
}
