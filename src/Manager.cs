/*
 * Holds the game's shared static state (coin, diamond, visitor rates, skill lists, achievement
 * counters, garden level and status flags) and advances it once per frame from Update. Most
 * property setters push each change on to UI labels, AchieveManager and change events, so
 * assigning a property to itself is how the display gets refreshed. Skills are built from XML
 * config in InstantiatePrefabs, initialised in FirstInit and InitAllSkill, then ticked each frame
 * through UsingSkillList and CoolSkillList. After login, offline earnings are worked out by
 * splitting the absence into income cycles and replaying skill expiry cycle by cycle. Pause and
 * quit save the config document, and resuming starts a fresh login that reactivates every
 * registered component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;

using LitJson;

using Object = UnityEngine.Object;

/// <summary>
/// Overrides the Regist hooks. InstantiatePrefabs must run before FirstInit and InitAllSkill,
/// because both look skills up in SkillDictionary, which it fills. SecondInit must run before
/// InitAllSkill, because it loads IncomeCircleTimer, which InitAllSkill uses to count offline
/// cycles.
/// </summary>
public class Manager : Regist
{
    public static List<string> ExtraPersonSourceSpritesName = new List<string>();
    public static List<string> ExtraCoinPersonSourceSpritesName = new List<string>();

    /// <summary>
    /// Cleared by the first OnApplicationPause(false), so that resume event skips the re-login
    /// path.
    /// </summary>
    public static bool IsFirstFrame = true;

    #region 时间参数
    // 显示时间
    public static float IncomeDisplayTime = 60.0f;
    // 循环时间
    public static float IncomeCircleTime = 10.0f;
    // 离线最小时间
    public static double OfflineMinTime = 120;
    // 界面最大运行时间
    public static float InputDetectTime = 45.0f;
    // 最大登陆时间
    public static float LoginTime = 10.0f;
    // 上传时间
    public static float UploadConfigTime = 60.0f;
    #endregion

    #region 计时器及运用技能
    /// <summary>
    /// Skills whose effect is running. ProcessSkillThread calls DoUpdate on each one every frame
    /// and drops it once that returns true.
    /// </summary>
    public static List<Skill> UsingSkillList = new List<Skill>();
    /// <summary>
    /// Skills counting down their cooldown. ProcessSkillThread calls DoCD on each one every frame
    /// and drops it once that returns true.
    /// </summary>
    public static List<Skill> CoolSkillList = new List<Skill>();

    /// <summary>
    /// Skills whose offline effect ended during replayed cycles. GetOfflineIncome keeps shortening
    /// their CoolTimer by one cycle per later cycle.
    /// </summary>
    public static List<Skill> OfflineCoolSkillList = new List<Skill>();
    /// <summary>
    /// One inner list per offline income cycle. InitAllSkill builds it empty and hands it to each
    /// skill's Init, and GetOfflineIncome reads index i as the skills that expire in cycle i.
    /// </summary>
    public static List<List<Skill>> OfflineUsingSkillList = new List<List<Skill>>();
    #endregion

    #region 字典
    // 技能数据
    public static List<SkillRoot> SkillList = new List<SkillRoot>();
    /// <summary>
    /// Keyed by SkillRoot.FullID. Saved skill entries are resolved through it by the first
    /// attribute of each entry, so a saved id with no match throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, SkillRoot> SkillDictionary = new Dictionary<string, SkillRoot>();
    #endregion

    #region 成就
    private static double playADsAmt = 0;
	/// <summary>
	/// Each achievement property below works the same way: the setter stores the value and passes
	/// it to AchieveManager.UpdateStatus. A += on the property therefore reports the new total, and
	/// SecondInit's assignments report the loaded values.
	/// </summary>
	public static double PlayADsAmt
    {
        get
        {
            return playADsAmt;
        }
        set
        {
            playADsAmt = value;
            AchieveManager.UpdateStatus(AchieveType.PlayADsAmt, playADsAmt);
        }
    }
    private static double useSkillAmt = 0;
	public static double UseSkillAmt
    {
        get
        {
            return useSkillAmt;
        }
        set
        {
            useSkillAmt = value;
            AchieveManager.UpdateStatus(AchieveType.UseSkillAmt, useSkillAmt);
        }
    }
    private static double signAmt = 0;
	public static double SignAmt
    {
        get
        {
            return signAmt;
        }
        set
        {
            signAmt = value;
            AchieveManager.UpdateStatus(AchieveType.SignAmt, signAmt);
        }
    }
    private static double closeAmt = 0;
	public static double CloseAmt
    {
        get
        {
            return closeAmt;
        }
        set
        {
            closeAmt = value;
            AchieveManager.UpdateStatus(AchieveType.CloseAmt, closeAmt);
        }
    }
    private static double shareAmt = 0;
	public static double ShareAmt
    {
        get
        {
            return shareAmt;
        }
        set
        {
            shareAmt = value;
            AchieveManager.UpdateStatus(AchieveType.ShareAmt, shareAmt);
        }
    }
    private static double playMinigameAmt = 0;
	public static double PlayMinigameAmt
    {
        get
        {
            return playMinigameAmt;
        }
        set
        {
            playMinigameAmt = value;
            AchieveManager.UpdateStatus(AchieveType.PlayMinigameAmt, playMinigameAmt);
        }
    }
    private static double allElfLevel = 0;
	public static double AllElfLevel
    {
        get
        {
            return allElfLevel;
        }
        set
        {
            allElfLevel = value;
            AchieveManager.UpdateStatus(AchieveType.AllElfLevel, allElfLevel);
        }
    }
    private static double totalCoin = 0;
	public static double TotalCoin
    {
        get
        {
            return totalCoin;
        }
        set
        {
            totalCoin = value;
            AchieveManager.UpdateStatus(AchieveType.TotalCoin, totalCoin);
        }
    }
    private static double totalFlowerAwardCoin = 0;
    public static double TotalFlowerAwardCoin
    {
        get
        {
            return totalFlowerAwardCoin;
        }
        set
        {
            totalFlowerAwardCoin = value;
            AchieveManager.UpdateStatus(AchieveType.TotalFlowerAwardCoin, totalFlowerAwardCoin);
        }
    }
    private static double totalVisitPerson = 0;
	public static double TotalVisitPerson
    {
        get
        {
            return totalVisitPerson;
        }
        set
        {
            totalVisitPerson = value;
            AchieveManager.UpdateStatus(AchieveType.TotalVisitPerson, totalVisitPerson);
        }
    }
    private static double totalSpendDiamond = 0;
	public static double TotalSpendDiamond
    {
        get
        {
            return totalSpendDiamond;
        }
        set
        {
            totalSpendDiamond = value;
            AchieveManager.UpdateStatus(AchieveType.TotalSpendDiamond, totalSpendDiamond);
        }
    }
    private static double createRoomAmt = 0;
	public static double CreateRoomAmt
    {
        get
        {
            return createRoomAmt;
        }
        set
        {
            createRoomAmt = value;
            AchieveManager.UpdateStatus(AchieveType.CreateRoomAmt, createRoomAmt);
        }
    }
    private static double createChestAmt = 0;
	public static double CreateChestAmt
    {
        get
        {
            return createChestAmt;
        }
        set
        {
            createChestAmt = value;
            AchieveManager.UpdateStatus(AchieveType.CreateChestAmt, createChestAmt);
        }
    }
    private static double createLuckyChestAmt = 0;
    public static double CreateLuckyChestAmt
    {
        get
        {
            return createLuckyChestAmt;
        }
        set
        {
            createLuckyChestAmt = value;
            AchieveManager.UpdateStatus(AchieveType.CreateLuckyChestAmt, createLuckyChestAmt);
        }
    }
    private static double createGuessColorChestAmt = 0;
    public static double CreateGuessColorChestAmt
    {
        get
        {
            return createGuessColorChestAmt;
        }
        set
        {
            createGuessColorChestAmt = value;
            AchieveManager.UpdateStatus(AchieveType.CreateGuessColorChestAmt, createGuessColorChestAmt);
        }
    }
    private static double createGuessNumberChestAmt = 0;
    public static double CreateGuessNumberChestAmt
    {
        get
        {
            return createGuessNumberChestAmt;
        }
        set
        {
            createGuessNumberChestAmt = value;
            AchieveManager.UpdateStatus(AchieveType.CreateGuessNumberChestAmt, createGuessNumberChestAmt);
        }
    }
    private static double getChestAwardAmt = 0;
    public static double GetChestAwardAmt
    {
        get
        {
            return getChestAwardAmt;
        }
        set
        {
            getChestAwardAmt = value;
            AchieveManager.UpdateStatus(AchieveType.GetChestAwardAmt, getChestAwardAmt);
        }
    }
    #endregion

    #region 绑定事件
    /// <summary>
    /// Raised from the GardenLevel setter after initialisation, with the new level.
    /// </summary>
    public static Action<int> OnLevelChange;
    /// <summary>
    /// Raised by every Coin assignment, including the self-assignment in SwitchLanguage.
    /// </summary>
    public static Action<double> OnCoinChange;
    public static Action<double> OnDiamondChange;
    #endregion

    #region 花园等级，NPC，技能
        #region 花园等级
    private static int gardenLevel;
    /// <summary>
    /// Before Inited is true only the field is stored. FirstTimeLoginCallback later assigns the
    /// property to itself so all the side effects below run once with the loaded level.
    /// </summary>
    public static int GardenLevel
    {
        get
        {
            return gardenLevel;
        }
        set
        {
            gardenLevel = value;
            if (!Inited)
            {
                return;
            }
            // Rebuilds the level label through LanguageManager, so it follows language switches.
            LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.C_LevelText), new object[] { new MulLanStr(LanguageLabel.UI__C_Level), gardenLevel.ToString() });

            VisitManager.UpdateVisitCost();

            AchieveManager.UpdateStatus(AchieveType.GardenLevel, gardenLevel);
            // Each skill's status may depend on the level, so every SkillRoot re-evaluates itself
            // on each change.
            for (int i = 0; i < SkillList.Count; i++)
            {
                SkillList[i].UpdateStatus();
            }

            foreach (KeyValuePair<int, CloseItem> pair in PlayerManager.CloseItemDictionary)
            {
                pair.Value.OnLevelChange();
            }

            if (OnLevelChange != null)
            {
                OnLevelChange(gardenLevel);
            }

            // The checks up to the comment parent have no return, so they can all fire on one
            // change. From the visit check on, the first tutorial that starts returns, and the
            // later checks wait for the next level assignment.
            if (gardenLevel >= TutorialManager.MemoryMinigameTutorialLevel && TutorialManager.memoryMinigameTutorial)
            {
                TutorialManager.MemoryMinigameTutorial = true;
            }

            if (GardenLevel < TutorialManager.DressroomTutorialLevel)
            {
                ResourceManager.Get<Image>(CanvasLabel.C_DressRoom).material = Lib.GrayMat;
            }
            else
            {
                ResourceManager.Get<Image>(CanvasLabel.C_DressRoom).material = null;
            }

            // Both minigame tutorials also need enough unlocked flowers. Example: at the right
            // level but with fewer than MinFlowerForFindSoloGame flowers, nothing starts until a
            // later level assignment sees enough flowers.
            if ( GardenManager.TotalUnlockFlower >= TutorialManager.MinFlowerForFindSoloGame && gardenLevel >= TutorialManager.FindSoloMinigameTutorialLevel && TutorialManager.findSoloMinigameTutorial)
            {
                TutorialManager.PlayFindSoloGame();
            }
            if (GardenManager .TotalUnlockFlower >= TutorialManager.MinFlowerForFindMissingGame  && gardenLevel >= TutorialManager.FindMissingMinigameTutorialLevel && TutorialManager.findMissingMinigameTutorial)
            {
                TutorialManager.PlayFindMissingGame();
            }

            if (gardenLevel >= TutorialManager.CommentTutorialLevel)
            {
                ResourceManager.Get(CanvasLabel.C_CommentParent).TweenForCG();
            }
            // The visit button is only shown here once its tutorial is no longer pending. While it
            // is pending, the tutorial click path runs and the rest of the setter is skipped.
            if (gardenLevel >= TutorialManager.VisitTutorialLevel)
            {
                if (TutorialManager.visitTutorial)
                {
                    TutorialManager.ClickVisitBtn();
                    return;
                }
                else
                {
                    ResourceManager.SetActive(CanvasLabel.C_Visit, true);
                }
            }
            if (gardenLevel >= TutorialManager.DressroomTutorialLevel)
            {
                if (TutorialManager.dressroomTutorial)
                {
                    TutorialManager.ClickDressroomButton();
                    return;
                }
            }
            // Both plaza entry objects are shown only after the plaza tutorial is done. While it
            // is pending, the tutorial runs instead and returns.
            if (gardenLevel >= TutorialManager.PlazaRoomTutorialLevel)
            {
                if (TutorialManager.plazaRoomTutorial)
                {
                    TutorialManager.ClickPlazaRoomBtn();
                    return;
                }
                else
                {
                    ResourceManager.SetActive(CanvasLabel.C_EnterPlazaRoom, true);
                    ResourceManager.SetActive(CanvasLabel.C_EnterPlazaRoom0, true);
                }
            }
            if (gardenLevel >= TutorialManager.FashionShowTutorialLevel && TutorialManager.fashionShowTutorial)
            {
                TutorialManager.BeginFashionShowTutorial();
                return;
            }
            if(gardenLevel >= TutorialManager.ChangeMouseTutorialLevel && TutorialManager.changeMouseTutorial)
            {
                TutorialManager.BeginChangeMouseTutorial();
                return;
            }
        }
    }
        #endregion

        #region NPC
    private static float person;
    /// <summary>
    /// Base visitor rate. The label shows the boosted rate times IncomeDisplayTime, e.g.
    /// CurrentPerson 5 with display time 60 shows 300.
    /// </summary>
    public static float Person
    {
        get
        {
            return person;
        }
        set
        {
            person = value;
            // Reads CurrentPerson, so the skill setters below refresh this label by assigning
            // Person to itself after changing a bonus.
            ResourceManager.SetText(CanvasLabel.F_PersonLab, Auxiliary.ShrinkBigNumberStr(CurrentPerson * IncomeDisplayTime, 1));
		}
    }

    private static float coinPerson;
    /// <summary>
    /// Base coin-per-visitor rate. Its label shows CurrentCoinPerson, the boosted value, not the
    /// raw field.
    /// </summary>
    public static float CoinPerson
    {
        get
        {
            return coinPerson;
        }
        set
        {
            coinPerson = value;
            ResourceManager.SetText(CanvasLabel.F_CoinPersonLab, Auxiliary.ShrinkBigNumberStr(CurrentCoinPerson, 1));
		}
    }
    #endregion

        #region 技能
    // 技能NPC
    public static float skillPerson;
    /// <summary>
    /// Flat skill bonus added to CurrentPerson after the multiplier. Assigning Person to itself
    /// rewrites the label with the new total.
    /// </summary>
    public static float SkillPerson
    {
        get
        {
            return skillPerson;
        }
        set
        {
            skillPerson = value;
            Person = Person;
        }
    }
    public static float tempSkillPerson;
    /// <summary>
    /// Temporary flat bonus. The label's outline tween stays active while either this or
    /// tempSkillPersonBuff differs from zero by more than 0.0005.
    /// </summary>
    public static float TempSkillPerson
    {
        get
        {
            return tempSkillPerson;
        }
        set
        {
            tempSkillPerson = value;
            TweenOutline tween = ResourceManager.Get(CanvasLabel.F_PersonLab).GetTweenOutline();
            // The tween is paused and its target disabled only when both temporary values are
            // effectively zero. Otherwise a paused tween resumes and re-enables its target, and a
            // tween that is not paused is started forward.
            if (ExtensionEqua.Equal(tempSkillPerson, 0.0f, 0.0005f) && ExtensionEqua.Equal(tempSkillPersonBuff, 0.0f, 0.0005f))
            {
                tween.Pause();
                tween.Target.enabled = false;
            }
            else
            {
                if (tween.InPause)
                {
                    tween.Resume();
                    tween.Target.enabled = true;
                }
                else
                {
                    tween.StartForward();
                }
            }
            Person = Person;
        }
    }
    public static float skillPersonBuff;
    /// <summary>
    /// Multiplier bonus: CurrentPerson multiplies Person by one plus this and the temporary buff.
    /// </summary>
    public static float SkillPersonBuff
    {
        get
        {
            return skillPersonBuff;
        }
        set
        {
            skillPersonBuff = value;
            Person = Person;
        }
    }
    /// <summary>
    /// Shares the outline logic of TempSkillPerson, so a change to either temporary value rechecks
    /// both before toggling the tween.
    /// </summary>
    public static float tempSkillPersonBuff;
    public static float TempSkillPersonBuff
    {
        get
        {
            return tempSkillPersonBuff;
        }
        set
        {
            tempSkillPersonBuff = value;

            TweenOutline tween = ResourceManager.Get(CanvasLabel.F_PersonLab).GetTweenOutline();
            if (ExtensionEqua.Equal(tempSkillPerson, 0.0f, 0.0005f) && ExtensionEqua.Equal(tempSkillPersonBuff, 0.0f, 0.0005f))
            {
                tween.Pause();
                tween.Target.enabled = false;
            }
            else
            {
                if (tween.InPause)
                {
                    tween.Resume();
                    tween.Target.enabled = true;
                }
                else
                {
                    tween.StartForward();
                }
            }

            Person = Person;
        }
    }

    // 技能CoinNPC
    public static float skillCoinPerson;
    /// <summary>
    /// Flat bonus added to CurrentCoinPerson. The self-assignment of CoinPerson refreshes its
    /// label.
    /// </summary>
    public static float SkillCoinPerson
    {
        get
        {
            return skillCoinPerson;
        }
        set
        {
            skillCoinPerson = value;
            CoinPerson = CoinPerson;
        }
    }
    public static float tempSkillCoinPerson;
    /// <summary>
    /// Drives the coin label's outline tween the same way the person label's is driven, checking
    /// both temporary coin values.
    /// </summary>
    public static float TempSkillCoinPerson
    {
        get
        {
            return tempSkillCoinPerson;
        }
        set
        {
            tempSkillCoinPerson = value;
            TweenOutline tween = ResourceManager.Get(CanvasLabel.F_CoinPersonLab).GetTweenOutline();
            if (ExtensionEqua.Equal(tempSkillCoinPerson, 0.0f, 0.0005f) && ExtensionEqua.Equal(tempSkillCoinPersonBuff, 0.0f, 0.0005f))
            {
                tween.Pause();
                tween.Target.enabled = false;
            }
            else
            {
                if (tween.InPause)
                {
                    tween.Resume();
                    tween.Target.enabled = true;
                }
                else
                {
                    tween.StartForward();
                }
            }
            CoinPerson = CoinPerson;
        }
    }
    public static float skillCoinPersonBuff;
    /// <summary>
    /// Multiplier bonus for CurrentCoinPerson. IncomeBuff also adds it to FlowerPlus.
    /// </summary>
    public static float SkillCoinPersonBuff
    {
        get
        {
            return skillCoinPersonBuff;
        }
        set
        {
            skillCoinPersonBuff = value;
            CoinPerson = CoinPerson;
        }
    }
    public static float tempSkillCoinPersonBuff;
    /// <summary>
    /// The zero check tests both temporary coin values, so the tween stops only when neither is
    /// active.
    /// </summary>
    public static float TempSkillCoinPersonBuff
    {
        get
        {
            return tempSkillCoinPersonBuff;
        }
        set
        {
            tempSkillCoinPersonBuff = value;
            TweenOutline tween = ResourceManager.Get(CanvasLabel.F_CoinPersonLab).GetTweenOutline();
            if (ExtensionEqua.Equal(tempSkillCoinPersonBuff, 0.0f, 0.0005f) && ExtensionEqua.Equal(tempSkillCoinPerson, 0.0f, 0.0005f))
            {
                tween.Pause();
                tween.Target.enabled = false;
            }
            else
            {
                if (tween.InPause)
                {
                    tween.Resume();
                    tween.Target.enabled = true;
                }
                else
                {
                    tween.StartForward();
                }
            }
            CoinPerson = CoinPerson;
        }
    }
        #endregion

        #region 花Buff
    /// <summary>
    /// Sums SkillCoinPersonBuff and FlowerPlus. Neither the temporary coin buff nor the flat
    /// bonuses are included.
    /// </summary>
    public static float IncomeBuff
    {
        get
        {
            return SkillCoinPersonBuff + FlowerPlus;
        }
    }

    public static float flowerPlus;
    /// <summary>
    /// The setter updates no label. CircleIncome reads this directly as an extra multiplier.
    /// </summary>
    public static float FlowerPlus
    {
        get
        {
            return flowerPlus;
        }
        set
        {
            flowerPlus = value;
        }
    }
        #endregion

        #region 最终值
    /// <summary>
    /// Example: Person 2, SkillPersonBuff 0.5, tempSkillPersonBuff 0.5, SkillPerson 1 and
    /// tempSkillPerson 0 give 2 × 2 + 1 = 5.
    /// </summary>
    public static float CurrentPerson
    {
        get
        {
            return (Person * (1+ SkillPersonBuff+tempSkillPersonBuff) + SkillPerson+tempSkillPerson);
        }
    }
    /// <summary>
    /// Same shape as CurrentPerson: the base is scaled by one plus both multiplier buffs, then both
    /// flat bonuses are added.
    /// </summary>
    public static float CurrentCoinPerson
    {
        get
        {
            return (CoinPerson* (1 + SkillCoinPersonBuff + tempSkillCoinPersonBuff) + SkillCoinPerson + tempSkillCoinPerson);
        }
    }
    #endregion


    #endregion

    #region 金币，钻石
        #region 属性
    // 金币
    public static double coin;
    /// <summary>
    /// Each assignment rewrites three coin labels, reports CurrentCoin to AchieveManager and raises
    /// OnCoinChange. Spending through Pay passes through here too.
    /// </summary>
    public static double Coin
    {
        get
        {
            return coin;
        }
        set
        {
            coin = value;
            ResourceManager.SetText(CanvasLabel.F_CoinLab, Auxiliary.ShrinkBigNumberStr(coin, 1));
            ResourceManager.SetText(CanvasLabel.C_CoinLab, Auxiliary.ShrinkBigNumberStr(coin, 1));
            ResourceManager.SetText(CanvasLabel.P_CoinLab, Auxiliary.ShrinkBigNumberStr(coin, 1));
            AchieveManager.UpdateStatus(AchieveType.CurrentCoin, coin);
            if (OnCoinChange != null)
            {
                OnCoinChange(coin);
            }
        }
    }

    // 钻石
    public static double diamond;
    /// <summary>
    /// Updates both diamond labels and raises OnDiamondChange. Unlike Coin, it reports no
    /// achievement status.
    /// </summary>
    public static double Diamond
    {
        get
        {
            return diamond;
        }
        set
        {
            diamond = value;
            ResourceManager.SetText(CanvasLabel.F_DiamondLab, Auxiliary.ShrinkBigNumberStr(diamond, 1));
            ResourceManager.SetText(CanvasLabel.P_DiamondLab, Auxiliary.ShrinkBigNumberStr(diamond, 1));
            if (OnDiamondChange != null)
            {
                OnDiamondChange(diamond);
            }
        }
    }
        #endregion

        #region 当前收益属性
    /// <summary>
    /// Coins earned per income cycle. Example: CurrentPerson 5, cycle 10, CurrentCoinPerson 3,
    /// FlowerPlus 0.2 give 5 × 10 × 3 × 1.2 = 180.
    /// </summary>
    public static float CircleIncome
    {
        get
        {
            return CurrentPerson * IncomeCircleTime * CurrentCoinPerson * (1 + FlowerPlus);
        }
    }
        #endregion
    #endregion

    #region 状态
    // 小游戏开关
    public static bool MinigameFlag = false;
    // 上传配置文档开关
    public static bool UploadConfigFlag = false;
    // 登录开关
    public static bool LoginFlag = false;
    // 重登录开关
    public static bool ReactiveFlag = false;
    // 下载配置文档开关
    public static bool DownloadConfigFlag = false;
    // 场景切换开关
    public static bool SceneSwitchFlag = false;
    // 初始化结束标记
    public static bool Inited = false;
    // 后置开关
    public static bool InBackground = false;
    #endregion

    #region 计时器
        #region 常规计时器
    // 收益计时器
    public static float IncomeCircleTimer = 0.0f;
    // 游戏开始时间
    public static float GameBeginTime;
    #endregion
        #region 离线时间计时器
    // 已领离线收益
    public static bool AlreadyGetOfflineIncome = false;
    // 离线开关
    public static bool OfflineFlag = false;
    // 离线时间
    public static float OfflineTime = 0.0f;
    // 离线收益公式
    public static string OfflineIncomeFml;
    // 离线收益上限
    public static double OfflineMaxCoin;
    // 离线时间上限
    public static double OfflineMaxTime;
    #endregion

    // 界面挂机计时器
    public static float InputDetectTimer = 0.0f;
    // 登录计时器
    public static float LoginTimer;
    // 小游戏作弊时间
    public static float MinigameCDTimer;
    // 上传配置时间
    public static float UploadConfigTimer;
    #endregion

    public static Manager Instance;

    public static DateTime LastQuitTime;

    /// <summary>
    /// Login polling runs even during the new-player tutorial. Every other loop waits until that
    /// tutorial is over.
    /// </summary>
    void Update()
    {
        LoginThread();

        if (TutorialManager.NewplayerTutorial)
        {
            return;
        }
        InputDetectThread();
        ProcessSkillThread();

        MinigameCDThread();
        UploadConfigThread();

        IncomeCircleThread();
    }

    /// <summary>
    /// Any key release resets the idle timer and plays TweenForCG on the main group. After
    /// InputDetectTime seconds with no release, TweenBacCG plays and the timer restarts.
    /// </summary>
    void InputDetectThread()
    {
        if (Auxiliary.AnyKeyUp)
        {
            InputDetectTimer = 0f;
            ResourceManager.Get(CanvasLabel.C_Group).TweenForCG();
        }
        else
        {
            InputDetectTimer += Time.deltaTime;
            if (InputDetectTimer >= InputDetectTime)
            {
                InputDetectTimer = 0f;
                ResourceManager.Get(CanvasLabel.C_Group).TweenBacCG();
            }
        }
    }

    void ProcessSkillThread()
    {
        // RemoveAt(i--) steps the index back, so the element that shifts into slot i is still
        // checked this frame.
        for (int i = 0; i < UsingSkillList.Count; i++)
        {
            if (UsingSkillList[i].DoUpdate())
            {
                UsingSkillList.RemoveAt(i--);
            }
        }
        for (int i = 0; i < CoolSkillList.Count; i++)
        {
            if (CoolSkillList[i].DoCD())
            {
                CoolSkillList.RemoveAt(i--);
            }
        }
    }

    /// <summary>
    /// Counts down only while MinigameFlag is false. Once the timer goes below zero, the flag stops
    /// further counting until something clears it.
    /// </summary>
    void MinigameCDThread()
    {
        if (!MinigameFlag)
        {
            MinigameCDTimer -= Time.deltaTime;
            // Shows whole seconds rounded up, e.g. 2.3 seconds left displays 3.
            ResourceManager.SetText(CanvasLabel.C_MiniGameLab, Mathf.CeilToInt(MinigameCDTimer).ToString());
            if (MinigameCDTimer < 0)
            {
                MinigameFlag = true;
                ResourceManager.Get(CanvasLabel.C_MiniGame).TweenBacRect();
                CDMinigamePanelManager.EnableCDButton();
                ResourceManager.SetText(CanvasLabel.C_MiniGameLab, string.Empty);

                StaticsManager.GetInstance().RewardItem(StaticsManager.ItemID.获得小游戏, StaticsManager.ItemType.小游戏, "1", StaticsManager.ConsumeModule.None);
            }
        }
    }

    /// <summary>
    /// Stopped after a config download, so the downloaded document is not overwritten before the
    /// app quits. The Interact_Config preference chooses between fetching the own config and
    /// uploading it.
    /// </summary>
    void UploadConfigThread()
    {
        if (DownloadConfigFlag)
        {
            return;
        }
        UploadConfigTimer += Time.deltaTime;
        if (UploadConfigTimer >= UploadConfigTime)
        {
            UploadConfigTimer = 0f;
            if (!PlayerPrefManager.GetBool("Interact_Config", false))
            {
                HttpManager.GetSelfConfig();
            }
            else
            {
                HttpManager.UploadConfig();
            }
        }
    }

    /// <summary>
    /// Logs in again and reports online status every LoginTime seconds, whatever the tutorial or
    /// init state.
    /// </summary>
    void LoginThread()
    {
        LoginTimer += Time.deltaTime;
        if (LoginTimer >= LoginTime)
        {
            LoginTimer = 0f;
            HttpManager.Login();
            StaticsManager.GetInstance().Online();
        }
    }

    /// <summary>
    /// When the countdown drops below zero it restarts at a full cycle, adds one cycle of visitors
    /// to TotalVisitPerson and pays CircleIncome through AddCoin.
    /// </summary>
    void IncomeCircleThread()
    {
        IncomeCircleTimer -= Time.deltaTime;
        if (IncomeCircleTimer < 0)
        {
            IncomeCircleTimer = IncomeCircleTime;

            // Uses the same per-cycle visitor count as the offline replay in GetOfflineIncome.
            TotalVisitPerson += CurrentPerson * IncomeCircleTime;
            float income = CircleIncome;
            AddCoin(income, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.Income);

            ResourceManager.Get(CanvasLabel.C_IncomeLab).TweenReForGra();
            ResourceManager.Get(CanvasLabel.C_IncomeLab).TweenReForVec();
            ResourceManager.SetText(CanvasLabel.C_IncomeLab, "+" + Auxiliary.ShrinkBigNumberStr(income, 0));
        }
    }

    /// <summary>
    /// A negative amount lowers Coin but adds nothing to TotalCoin and logs no reward. Positive
    /// amounts are logged rounded to an integer string, e.g. 180.6 becomes "181".
    /// </summary>
    public static void AddCoin(double amt, StaticsManager.ItemID itemId, StaticsManager.ConsumeModule consumeModule)
    {
        Manager.Coin += amt;
        if (amt > 0)
        {
            TotalCoin += amt;
            StaticsManager.GetInstance().RewardItem(itemId, StaticsManager.ItemType.金币, amt.ToString("0"), consumeModule);
        }
    }
    /// <summary>
    /// Like AddCoin but with no running total. SwitchLanguage calls it with 0 only to run the
    /// Diamond setter, and nothing is logged.
    /// </summary>
    public static void AddDiamond(double amt, StaticsManager.ItemID itemId, StaticsManager.ConsumeModule consumeModule)
    {
        Manager.Diamond += amt;
        if (amt > 0)
        {
            StaticsManager.GetInstance().RewardItem(itemId, StaticsManager.ItemType.钻石, amt.ToString("0"), consumeModule);
        }
    }

    /// <summary>
    /// Runs on re-login. Every skill reactivates first, then offline time and income are worked out
    /// again with firstRegist false before the sign panels show.
    /// </summary>
    public override void Reactive()
    {
        foreach (KeyValuePair<string, SkillRoot> pair in SkillDictionary)
        {
            pair.Value.Reactive();
        }

        InitAllSkill(false);
        GetOfflineIncome();

        SignManager.ShowPanels();
    }

    /// <summary>
    /// The number of XML attributes picks the skill class: 18 makes a Pack, 24 an Ability, and 34 a
    /// Skill or BigSkill, depending on whether attribute 4 is empty. Any other count throws with
    /// the count as the message.
    /// </summary>
    public override void InstantiatePrefabs()
    {
        List<XmlAttributeCollection> skillConfig = ConfigManager.GetSkillConfig();
        for (int i = 0; i < skillConfig.Count; i++)
        {
            SkillRoot skill;
            if (skillConfig[i].Count == 18)
            {
                skill = new Pack(skillConfig[i]);
            }
            else if (skillConfig[i].Count == 24)
            {
                skill = new Ability(skillConfig[i]);
            }
            else if (skillConfig[i].Count == 34)
            {
                if (string.IsNullOrEmpty(skillConfig[i][4].Value))
                {
                    skill = new Skill(skillConfig[i]);
                }
                else
                {
                    skill = new BigSkill(skillConfig[i]);
                }
            }
            else
            {
                throw new Exception(skillConfig[i].Count.ToString());
            }
            // Dictionary.Add throws ArgumentException on a repeated FullID, so each config entry
            // needs a distinct id.
            SkillDictionary.Add(skill.FullID, skill);
            SkillList.Add(skill);
        }

        // UI items are created after sorting, so their order follows SkillRoot.Sort. Entries whose
        // tab is SkillTab.Null get no item.
        SkillList.Sort(SkillRoot.Sort);
        for (int i = 0; i < SkillList.Count; i++)
        {
            if (SkillList[i].SkillTab != SkillTab.Null)
            {
                ResourceManager.GetSkillItem(SkillList[i]);
            }
        }
    }

    /// <summary>
    /// Starts the elf, store and magic buttons grey and disabled. It then initialises every saved
    /// entry that is not a Skill, with firstRegist true. Skill entries are left to InitAllSkill
    /// after login, since they depend on offline time.
    /// </summary>
    public override void FirstInit()
    {
        ResourceManager.Get<Graphic>(CanvasLabel.F_Elf).material = Lib.GrayMat;
        ResourceManager.Get<Graphic>(CanvasLabel.F_Store).material = Lib.GrayMat;
        ResourceManager.Get<Graphic>(CanvasLabel.F_Magic).material = Lib.GrayMat;

        ResourceManager.Get<Graphic>(CanvasLabel.F_ElfLab).material = Lib.GrayMat;
        ResourceManager.Get<Graphic>(CanvasLabel.F_StoreLab).material = Lib.GrayMat;
        ResourceManager.Get<Graphic>(CanvasLabel.F_MagicLab).material = Lib.GrayMat;

        ResourceManager.Get<Button>(CanvasLabel.F_Elf).interactable = false;
        ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable = false;
        ResourceManager.Get<Button>(CanvasLabel.F_Magic).interactable = false;

        List<XmlAttributeCollection> skillList = ConfigManager.GetSkillList();
        for (int i = 0; i < skillList.Count; i++)
        {
            SkillRoot skillRoot = SkillDictionary[skillList[i][0].Value];
            if (skillRoot is Skill)
            {
                continue;
            }
            skillRoot.RegistReference();
            skillRoot.Init(true, OfflineTime, OfflineUsingSkillList, skillList[i]);
        }
    }

    /// <summary>
    /// Loads the saved currencies and timers. A positive minigame cooldown plays TweenForRect on
    /// the minigame button and may disable the CD button. A cooldown of zero or less marks the
    /// minigame ready at once.
    /// </summary>
    public override void SecondInit()
    {
        Instance = this;

        Coin = ConfigManager.GetDoubleFormConfig(PlayerConfigLabel.Coin);
        Diamond = ConfigManager.GetDoubleFormConfig(PlayerConfigLabel.Diamond);
        MinigameCDTimer = ConfigManager.GetFloatFormConfig(PlayerConfigLabel.MiniTimer);
        IncomeCircleTimer = ConfigManager.GetFloatFormConfig(PlayerConfigLabel.CircleTimer);
        if (MinigameCDTimer > 0)
        {
            ResourceManager.Get(CanvasLabel.C_MiniGame).TweenForRect();
            if (ConfigManager.GetBoolFormConfig(PlayerConfigLabel.MinigameCoolFlag))
            {
                CDMinigamePanelManager.DisableCDButton();
            }
        }
        else
        {
            MinigameFlag = true;
        }

        HttpManager.ID = ConfigManager.GetStringFormConfig(PlayerConfigLabel.ID);
        HttpManager.SerialNumber = ConfigManager.GetStringFormConfig(PlayerConfigLabel.SerialNumber);


        // By position, entry 0 is the offline income formula, entry 1 the coin cap and entry 2 the
        // time cap, in seconds as compared against OfflineTime.
        List<string> offlineConfig = ConfigManager.GetOfflineConfig();
        OfflineMaxCoin = Auxiliary.StringToLong(offlineConfig[1]);
        OfflineMaxTime = Auxiliary.StringToLong(offlineConfig[2]);
        OfflineIncomeFml = offlineConfig[0];


        // The indices follow the stored order of achievement values, not the order of the
        // assignments. Each setter also reports its value to AchieveManager.
        List<double> achieveValues = ConfigManager.GetAchieveValues();
        PlayADsAmt = achieveValues[0];
        AllElfLevel = achieveValues[4];
        UseSkillAmt = achieveValues[1];
        SignAmt = achieveValues[2];
        ShareAmt = achieveValues[3];
        TotalFlowerAwardCoin = achieveValues[6];
        TotalVisitPerson = achieveValues[7];
        TotalSpendDiamond = achieveValues[8];
        PlayMinigameAmt = achieveValues[5];
        CreateRoomAmt = achieveValues[9];
        CreateChestAmt = achieveValues[10];
        CreateLuckyChestAmt = achieveValues[11];
        CreateGuessColorChestAmt = achieveValues[12];
        CreateGuessNumberChestAmt = achieveValues[13];
        GetChestAwardAmt = achieveValues[14];
    }

    /// <summary>
    /// Resets offline state, measures the time since the last quit and sizes OfflineUsingSkillList
    /// to one list per missed income cycle. It then initialises every Skill entry with that offline
    /// time.
    /// </summary>
    static public void InitAllSkill(bool firstRegist)
    {
        OfflineFlag = false;
        OfflineTime = 0;
        float cost = 0f;
        ResourceManager.SetActive(CanvasLabel.Ba_Lab2, false);
        // The elapsed offline time is worked out only with a server connection, because it uses
        // server time. Without a connection the last quit time is still recorded, and OfflineTime
        // stays zero.
        if (HttpManager.IsConnect && ConfigManager.GetBoolFormConfig(PlayerConfigLabel.QuitFlag))
        {
            AlreadyGetOfflineIncome = true;

            LastQuitTime = DateTime.Parse(ConfigManager.GetStringFormConfig(PlayerConfigLabel.QuitTime));
            OfflineTime = (float)(HttpManager.CurrentDateTime - LastQuitTime).TotalSeconds;
            // The minigame cooldown is cut by the full absence before the OfflineMinTime check, so
            // short absences count too.
            Manager.MinigameCDTimer -= OfflineTime;
            // Example: 90 seconds away with OfflineMinTime 120 leaves OfflineTime 0 and stores 90
            // in cost, which later comes off the cooldown timers instead.
            if (OfflineTime <= OfflineMinTime)
            {
                cost = OfflineTime;
                OfflineTime = 0;
            }
            else
            {
                OfflineFlag = true;
            }
            // The cap applies after the minimum check. A capped absence also shows the Ba_Lab2
            // notice.
            if (OfflineTime > OfflineMaxTime)
            {
                OfflineTime = (long)OfflineMaxTime;
                ResourceManager.SetText(CanvasLabel.Ba_Lab2, Language.GetStr(LanguageLabel.UI__Ba_Lab2));
                ResourceManager.SetActive(CanvasLabel.Ba_Lab2, true);
            }
        }
        else if (ConfigManager.GetBoolFormConfig(PlayerConfigLabel.QuitFlag))
        {
            AlreadyGetOfflineIncome = false;

            DateTime quitTime = DateTime.Parse(ConfigManager.GetStringFormConfig(PlayerConfigLabel.QuitTime));
            LastQuitTime = quitTime;

            GameBeginTime = Time.time;
        }

        OfflineUsingSkillList = new List<List<Skill>>();
        OfflineCoolSkillList = new List<Skill>();
        // Example: OfflineTime 125, IncomeCircleTimer 5 and cycle 10 give 1 + floor(120 / 10) = 13
        // cycle lists. If OfflineTime does not exceed the timer, no list is added and no cycle is
        // replayed.
        if (OfflineTime > IncomeCircleTimer)
        {
            int count = 1 + Mathf.FloorToInt((OfflineTime - IncomeCircleTimer) / IncomeCircleTime);
            for (int i = 0; i < count; i++)
            {
                OfflineUsingSkillList.Add(new List<Skill>());
            }
        }

        List<XmlAttributeCollection> skillList = ConfigManager.GetSkillList();
        for (int i = 0; i < skillList.Count; i++)
        {
            SkillRoot skillRoot = SkillDictionary[skillList[i][0].Value];
            if (!(skillRoot is Skill))
            {
                continue;
            }
            skillRoot.RegistReference();
            skillRoot.Init(firstRegist, OfflineTime, OfflineUsingSkillList, skillList[i]);
        }

        // Only short absences take the cost off the skills in CoolSkillList at this point. Longer
        // ones are handled by the cycle replay in GetOfflineIncome.
        if (!OfflineFlag)
        {
            foreach (Skill skill in CoolSkillList)
            {
                skill.CoolTimer -= cost;
            }
        }
    }

    /// <summary>
    /// Replays each missed cycle in order. Skills already cooling lose one cycle, skills expiring
    /// in this cycle lose their effect and start cooling, and then one cycle of visitors and income
    /// is added at the current rates.
    /// </summary>
    public static void GetOfflineIncome()
    {
        double offlineIncome = 0;
        for (int i = 0; i < OfflineUsingSkillList.Count; i++)
        {
            for (int j = 0; j < Manager.OfflineCoolSkillList.Count; j++)
            {
                Manager.OfflineCoolSkillList[j].CoolTimer -= Manager.IncomeCircleTime;
            }
            for (int j = 0; j < OfflineUsingSkillList[i].Count; j++)
            {
                // The effect is removed before this cycle's income is counted, so a skill that
                // expires in cycle i adds nothing from cycle i on.
                OfflineUsingSkillList[i][j].AnnulEffect();
                Manager.OfflineCoolSkillList.Add(OfflineUsingSkillList[i][j]);
            }

            TotalVisitPerson += CurrentPerson* IncomeCircleTime;
            offlineIncome += CircleIncome;
        }

        // After the cycles are replayed, the live timer is set to the time left from the leftover
        // offline time. Example: OfflineTime 125, old timer 5, cycle 10 gives 10 - (125 - 5) % 10 = 10.
        // This must run after the loop, because the loop reads nothing from the timer but the next line does.
        IncomeCircleTimer = OfflineTime > IncomeCircleTimer ? IncomeCircleTime - (OfflineTime - Manager.IncomeCircleTimer) % IncomeCircleTime : IncomeCircleTimer - OfflineTime;
        // Each cooling skill also loses the part of the current cycle already past. Example: timer
        // 4 of a 10-second cycle takes a further 6 off.
        for (int i = 0; i < OfflineCoolSkillList.Count; i++)
        {
            OfflineCoolSkillList[i].CoolTimer -= (IncomeCircleTime - IncomeCircleTimer);
        }

        // The sum is truncated to a whole number, passed through the formula and cap, then
        // credited and shown in Ba_IconLab.
        offlineIncome = (long)AdjustOfflineIncome(offlineIncome);
        AddCoin(offlineIncome, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.Income);
        ResourceManager.SetText(CanvasLabel.Ba_IconLab, Auxiliary.ShrinkBigNumberStr(offlineIncome, 1));
    }

    /// <summary>
    /// The income is put into the formula as variable c, the result is truncated to a long and
    /// capped at OfflineMaxCoin. Example: a result of 5000 with a cap of 3000 returns 3000 and
    /// shows the cap notice.
    /// </summary>
    public static double AdjustOfflineIncome(double offlineIncome)
    {
        offlineIncome = (long)Auxiliary.FmlParse(OfflineIncomeFml, "c", offlineIncome.ToString());
        if (offlineIncome > Manager.OfflineMaxCoin)
        {
            offlineIncome = Manager.OfflineMaxCoin;
            ResourceManager.SetText(CanvasLabel.Ba_Lab2, Language.GetStr(LanguageLabel.UI__Ba_Lab2));
            ResourceManager.SetActive(CanvasLabel.Ba_Lab2, true);
        }
        return offlineIncome;
    }

    /// <summary>
    /// Self-assigning Coin and adding zero diamonds rerun both setters, so the number labels are
    /// rewritten after a language change.
    /// </summary>
    static public void SwitchLanguage()
    {
        Coin = coin;
        AddDiamond(0, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None);
    }

    /// <summary>
    /// The amount is shrunk with ShrinkNumber before comparing. Free calls the callback directly
    /// and AD hands it to the ad player. Cash only starts the purchase by id and never calls
    /// succeedCallback here. An unknown currency throws.
    /// </summary>
    static public void Pay(string id, double amt, Current current, UnityAction succeedCallback, StaticsManager.ItemID itemId, StaticsManager.ConsumeModule consumeModule, bool navigate = true, bool useBubbleTweenNavigate = true, UnityAction navigateCall = null, int buyAmount = 1)
    {
        if (TutorialManager.PayExempt)
        {
            succeedCallback.SafeInvoke();
            return;
        }
        amt = Auxiliary.ShrinkNumber(amt);
        if (current == Current.Free)
        {
            succeedCallback();
        }
        else if (current == Current.AD)
        {
            IAPManager.PlayAD(succeedCallback);
        }
        else if (current == Current.Cash)
        {
            IAPManager.TryPurchase(id);
        }
        else if (current == Current.Coin)
        {
            // The callback runs only after the coin has been taken. Coin spending is logged with
            // buyAmount as the quantity, not the coin amount.
            if (Coin >= amt)
            {
                Coin -= amt;
                succeedCallback.SafeInvoke();
                StaticsManager.GetInstance().UseItem(itemId, StaticsManager.ItemType.金币, buyAmount.ToString(), consumeModule);
            }
            else
            {
                // On a shortfall a bubble is shown. With navigate, its confirm runs navigateCall,
                // then opens the coin shop when the chosen tween finishes: the bubble scale tween
                // going backward or the manage panel tween going forward. Without navigate it only
                // shows the shortage text.
                ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
                if (navigate)
                {
                    Bubble.Show(Language.GetStr(LanguageLabel.Common__ShortCoin), string.Empty, null, Lib.GoldSprite, () =>
                    {
                        navigateCall.SafeInvoke();
                        if (useBubbleTweenNavigate)
                        {
                            TweenRoot root = ResourceManager.Get(CanvasLabel.K_Bubble0).GetTweenScale();
                            root.AddEventOnetime(EventType.BackwardFinish, () => { UIManager.NavigateToBuyCoin(); });
                        }
                        else
                        {
                            TweenRoot root = ResourceManager.Get(CanvasLabel.F_Manage0).GetTweenVec();
                            root.AddEventOnetime(EventType.ForwardFinish, () => { UIManager.NavigateToBuyCoin(); });
                        }
                    }, null, true);
                    Bubble.Lab3.text = Language.GetStr(LanguageLabel.Common__NavigateCoin); Bubble.Lab3.SetActive(true); Bubble.Lab.SetActive(false);
                }
                else
                {
                    Bubble.Show(null, null, null, Lib.GoldSprite, null, null, true);
                    Bubble.Lab3.text = Language.GetStr(LanguageLabel.Common__ShortCoin); Bubble.Lab3.SetActive(true);
                }
            }
        }
        else if (current == Current.Diamond)
        {
            if (Diamond >= amt)
            {
                Diamond -= amt;
                // Diamond spending also raises TotalSpendDiamond and is logged as a purchase with
                // both count and amount.
                TotalSpendDiamond += amt;
                succeedCallback.SafeInvoke();
                StaticsManager.GetInstance().PurchaseItem(itemId, StaticsManager.ItemType.钻石, buyAmount.ToString(), amt.ToString("0"), consumeModule);
            }
            else
            {
                ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
                if (navigate)
                {
                    Bubble.Show(Language.GetStr(LanguageLabel.Common__ShortDiamond), string.Empty, null, Lib.DiamondSprite, () =>
                    {
                        navigateCall.SafeInvoke();
                        if (useBubbleTweenNavigate)
                        {
                            TweenRoot root = ResourceManager.Get(CanvasLabel.K_Bubble0).GetTweenScale();
                            root.AddEventOnetime(EventType.BackwardFinish, () => { UIManager.NavigateToBuyDiamond(); });
                        }
                        else
                        {
                            TweenRoot root = ResourceManager.Get(CanvasLabel.F_Manage0).GetTweenVec();
                            root.AddEventOnetime(EventType.ForwardFinish, () => { UIManager.NavigateToBuyDiamond(); });
                        }
                    }, null, true);
                    Bubble.Lab3.text = Language.GetStr(LanguageLabel.Common__NavigateDiamond); Bubble.Lab3.SetActive(true); Bubble.Lab.SetActive(false);
                }
                else
                {
                    Bubble.Show(null, null, null, Lib.DiamondSprite, null, null, true);
                    Bubble.Lab3.text = Language.GetStr(LanguageLabel.Common__ShortDiamond); Bubble.Lab3.SetActive(true);
                }
            }
        }
        else
        {
            throw new Exception(current.ToString());
        }
    }

    /// <summary>
    /// Runs its body at most once: it needs both initializers done and returns once Inited is set.
    /// Default ID and serial number are replaced with the login response's o and i fields.
    /// </summary>
    public static void FirstTimeLoginCallback(JsonData jsonData)
    {
        if (!(Initializer.Inited && HttpManager.Inited) || Inited)
        {
            return;
        }

        HttpManager.GetBuyPackLimitFlag();

        if (HttpManager.IsConnect)
        {
            if (ConfigManager.GetStringFormConfig(PlayerConfigLabel.ID) == PlayerConfigLabel.DefaultID)
            {
                HttpManager.ID = HttpManager.LoginCallbackData["o"].ToString();
                ResourceManager.SetText(CanvasLabel.L_UserLab, HttpManager.ID);
            }
            if (ConfigManager.GetStringFormConfig(PlayerConfigLabel.SerialNumber) == PlayerConfigLabel.DefaultSerialNumber)
            {
                HttpManager.SerialNumber = HttpManager.LoginCallbackData["i"].ToString();
            }
        }
        // Offline skills and income are worked out before Inited is set, so the GardenLevel setter
        // has not yet run its UI and tutorial side effects.
        InitAllSkill(true);
        GetOfflineIncome();
        SignManager.ShowPanels();


        Analytics.SetUserId(HttpManager.ID);

        // Inited must be true before the self-assignment of GardenLevel, or the setter returns
        // before any UI, achievement or tutorial update.
        Inited = true;
        GardenLevel = GardenLevel;
        if (!PlayerPrefManager.GetBool("Interact_Config", false))
        {
            HttpManager.GetSelfConfig();
        }
        else
        {
            HttpManager.UploadConfig();
        }
        // Saves the document after offline income and ID changes, both through SaveConfigDocument
        // and to disk.
        ConfigManager.SaveConfigDocument();
        ConfigManager.SaveConfigDocumentToDisk();
    }

    /// <summary>
    /// Clears LoginFlag so a later resume can log in again, then calls Reactive on every registered
    /// component, including this Manager.
    /// </summary>
    public static void ReactiveLoginCallback(JsonData jsonData)
    {
        LoginFlag = false;
        for (int i = 0; i < Initializer.RegistList.Count; i++)
        {
            Initializer.RegistList[i].Reactive();
        }
    }

    /// <summary>
    /// Shows a downloading label and a blocking mask, then asks for the config of another id. The
    /// result arrives in SwitchConfigCallback.
    /// </summary>
    public static void SwitchConfig(string id)
    {
        ResourceManager.SetText(CanvasLabel.La_Lab, Language.GetStr(LanguageLabel.UI__L_Downloading));
        ResourceManager.SetActive(CanvasLabel.La_Lab, true);
        ResourceManager.SetActive(CanvasLabel.La_Mask, true);
        HttpManager.GetConfigByID(id, SwitchConfigCallback);
    }

    /// <summary>
    /// A response with an l field holds the new config XML. It replaces the in-memory document,
    /// resets the root node and takes ID and serial from it. With no l field, a failure text shows
    /// and the mask is removed.
    /// </summary>
    public static void SwitchConfigCallback(JsonData jsonData)
    {
        if (jsonData.Inst_Object.Keys.Contains("l"))
        {
            ResourceManager.Get(CanvasLabel.La_Info).TweenBacCG();
            ResourceManager.SetText(CanvasLabel.La_Lab, Language.GetStr(LanguageLabel.UI__La_Lab0));
            ConfigManager.ConfigDocument.LoadXml(jsonData["l"].ToString());
            ConfigManager.ConfigRootNode = ConfigManager.ConfigDocument.SelectSingleNode(PlayerConfigLabel.RootNode);
            ResourceManager.SetText(CanvasLabel.L_UserLab, ConfigManager.GetStringFormConfig(PlayerConfigLabel.ID));

            HttpManager.ID = ConfigManager.GetStringFormConfig(PlayerConfigLabel.ID);
            HttpManager.SerialNumber = ConfigManager.GetStringFormConfig(PlayerConfigLabel.SerialNumber);
            Debug.Log(HttpManager.ID);
            Debug.Log(HttpManager.SerialNumber);


            // The bubble's action quits the app. Both flags then stop the upload loop and the
            // pause and quit saves, so the document written to disk just below is the one kept.
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__La_Lab0), null, null, () => { Application.Quit(); }, null, false);
            UploadConfigFlag = true;
            DownloadConfigFlag = true;
            ConfigManager.SaveConfigDocumentToDisk();
            PlayerPrefs.SetString(Lib.ConfigPrefs, string.Empty);
        }
        else
        {
            ResourceManager.SetText(CanvasLabel.La_Lab, Language.GetStr(LanguageLabel.UI__La_Lab1));
            ResourceManager.SetActive(CanvasLabel.La_Mask, false);
        }
    }

    /// <summary>
    /// UploadConfigFlag skips the save after a config switch, so the downloaded document on disk
    /// stays in place.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (!UploadConfigFlag)
        {
            // ReverseConfigData runs before saving, mirroring the RecoverConfigData call on
            // resume.
            VisitManager.ReverseConfigData();
            ConfigManager.SaveConfigDocument();
            ConfigManager.SaveConfigDocumentToDisk();
        }
    }

    /// <summary>
    /// Pausing marks the app as in background and saves unless a download is pending. Resuming
    /// passes a chain of guards before recovering visit data and starting a re-login.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            InBackground = true;
            // Set on every pause, whether or not a save follows.
            AlreadyGetOfflineIncome = true;

            if (DownloadConfigFlag)
            {
                return;
            }
            VisitManager.ReverseConfigData();
            ConfigManager.SaveConfigDocument();
            ConfigManager.SaveConfigDocumentToDisk();
        }
        else
        {
            StaticsManager.GetInstance().StartSession();

            InBackground = false;
            // The first resume after launch is skipped. Only session start and the background flag
            // run for it.
            if (IsFirstFrame)
            {
                IsFirstFrame = false;
                return;
            }

            if (TutorialManager.NewplayerTutorial)
            {
                return;
            }

            if (!Initializer.Inited)
            {
                return;
            }
            if (!Initializer.IsGameActivated)
            {
                return;
            }
            if (DownloadConfigFlag)
            {
                return;
            }

            VisitManager.RecoverConfigData();

            // LoginFlag stays set until ReactiveLoginCallback, so a second resume during a pending
            // login sends no duplicate. ReactiveFlag skips exactly one resume and is then cleared.
            if (LoginFlag)
            {
                return;
            }
            if (ReactiveFlag)
            {
                ReactiveFlag = false;
                return;
            }
            LoginFlag = true;
            HttpManager.Login(Manager.ReactiveLoginCallback);

            HttpManager.GetMailAwardData();
        }
    }
}
