/*
 * Runs the garden's timed mini-games (Punch, Memory, FindSolo and FindMissing) as one static state
 * machine on a Unity component whose Update advances the active game each frame. Control passes
 * from SelectMinigameType to GameEnter, which builds the board through the matching Enter method
 * and decides whether a flower to unlock is placed. GamePrepare then starts a three-second
 * countdown that PrepareThread ends by calling GameBegin; the per-type thread methods run until
 * GameOver and GameEnd grant the award, set the cooldown and send flowers and drops back. All
 * state lives in static fields shared by every method, so the Score, Game, Pause, Panalty and
 * GameTimer setters also push their values to canvas labels. Every click handler ignores input
 * while Panalty is set, and round changes chain through tween events and delayed calls that
 * recheck Game before building the next round.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class MiniGameManager : Regist
{
    /// <summary>
    /// Backing field; write through Score so the label stays in step.
    /// </summary>
    private static int score = 0;
    public static string ScoreTextPrefix;
    /// <summary>
    /// Each write rewrites D_ScoreLab as ScoreTextPrefix followed by the number, so GameEnter loads
    /// the prefix before the first write; with no prefix loaded only the digits show.
    /// </summary>
    public static int Score
    {
        get { return score; }
        set
        {
            score = value;
            ResourceManager.SetText(CanvasLabel.D_ScoreLab, ScoreTextPrefix + score);
        }
    }

    private static bool game = false;
    /// <summary>
    /// Switches the status label between StatusLab1 while running and StatusLab0 when stopped; it
    /// starts or stops no timer itself, since Update reads the flag every frame.
    /// </summary>
    public static bool Game
    {
        get { return game; }
        set
        {
            game = value;
            if (game)
            {
                ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab1));
            }
            else
            {
                ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab0));
            }
        }
    }

    private static bool pause = false;
    /// <summary>
    /// Meaning depends on state: during play it only swaps the status label between StatusLab2 and
    /// StatusLab1, and during the countdown it pauses or resumes the scale stream on PrepareText.
    /// Either way Update returns early while it is true, which freezes every timer including
    /// PrepareTimer.
    /// </summary>
    public static bool Pause
    {
        get { return pause; }
        set
        {
            pause = value;
            if (Game)
            {
                if (pause)
                {
                    ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab2));
                }
                else
                {
                    ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab1));
                }
            }
            else if (IsPrepare)
            {
                if (pause)
                {
                    // Only the countdown animation is paused here; PrepareTimer stops because
                    // Update skips PrepareThread while Pause is true.
                    PrepareText.GetStreamScale().Pause();
                }
                else
                {
                    PrepareText.GetStreamScale().Resume();
                }
            }
        }
    }

    private static bool panalty = false;
    /// <summary>
    /// Set by wrong answers and changes the status label only while Game is true. Each thread
    /// counts PanaltyTimer down and clears it, and every click handler ignores input while it is
    /// set.
    /// </summary>
    public static bool Panalty
    {
        get { return panalty; }
        set
        {
            panalty = value;
            if (Game)
            {
                if (panalty)
                {
                    ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab3));
                }
                else
                {
                    ResourceManager.SetText(CanvasLabel.D_StatusLab, Language.GetStr(LanguageLabel.UI__D_StatusLab1));
                }
            }
        }
    }

    private static float gameTimer = 0;
    /// <summary>
    /// Elapsed play time. The setter shows the remaining time with one decimal, fills the timer
    /// image by the elapsed fraction and copies that fill into the material. With GameTime 45, a
    /// value of 9 shows "36.0" with fillAmount 0.2.
    /// </summary>
    public static float GameTimer
    {
        get { return gameTimer; }
        set
        {
            gameTimer = value;
            MinigameTimerText.text = (GameTime - gameTimer).ToString("0.0");
            MinigameTimerBk.fillAmount = gameTimer / GameTime;
            MinigameTimerBk.material.SetFloat(MaterialLabel.TimerMatFill, MinigameTimerBk.fillAmount);
        }
    }

    public static Text PrepareText;

    public static Text MinigameTimerText;

    public static Image MinigameTimerBk;

    public static Transform DisplayGrid;

    public static Transform MinigameTimerParent;

    public static Transform MinigameBeginButtonParent;

    public static Transform PunchGameStatusParent;

    public static Transform MemoryGameStatusParent;

    public static Transform FindSoloGameStatusParent;

    public static Transform FindMissingGameStatusParent;

    public static Transform PunchGameOperateParent;

    public static Transform MemoryGameOperateParent;

    public static Transform FindSoloGameOperateParent;

    public static Transform FindSoloGameCorrectButtonParent;

    public static Transform FindMissingGameOperateParent;

    /// <summary>
    /// Gold and diamond drops spawned during this game; GameEnd retrieves them and empties the
    /// list.
    /// </summary>
    public static List<Drop> DropAwardList = new List<Drop>();

    /// <summary>
    /// Board flowers with nothing pending. In Punch it is the pool the next operation is drawn
    /// from; in FindSolo and FindMissing it holds every flower of the round, with the FindSolo solo
    /// flower at index 0.
    /// </summary>
    public static List<Flower> MinigameIdleFlowerList = new List<Flower>();

    /// <summary>
    /// Memory lookup from slot ID to the flower standing there; its keys are MemoryGameSlotIDs.
    /// </summary>
    public static Dictionary<int, Flower> MinigameFlowerDictionary = new Dictionary<int, Flower>();

    // Punch
    public static int PunchCorrectScore = 15;

    /// <summary>
    /// Number of slots EnterPunchGame fills; it indexes MinigameSlots, which holds nine entries.
    /// </summary>
    public static int PunchGameSlotAmt = 9;

    public static List<int> PunchGameSlotIDs = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

    /// <summary>
    /// Flowers waiting for an operation, in order; OnPunchGameClick only ever checks index 0.
    /// </summary>
    public static List<Flower> PunchGameOperateList = new List<Flower>();

    // FindSolo
    public static int FindSoloCorrectScore = 40;

    public static List<int> FindSoloGameSlotIDs = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

    /// <summary>
    /// Shared order queue that the Memory game uses despite the name: MemoryGameRoundReset fills it
    /// with the six slot IDs in random order, MemoryGameFadeNext fades flowers in that order, and
    /// OnMemoryGameClick accepts clicks only in that order, removing the head each time.
    /// </summary>
    public static List<int> FindSoloGameIndexList = new List<int>();

    /// <summary>
    /// Kinds on the FindSolo board; index 0 is the kind that appears exactly once and is the right
    /// answer.
    /// </summary>
    public static List<int> FindSoloGameFlowerIDs = new List<int>();

    // FindMissing
    public static Flower FindMissingNewFlower;

    /// <summary>
    /// Flower whose kind is the right answer in the current FindMissing round; set by
    /// FindMissingGameRoundStartOperate.
    /// </summary>
    public static Flower FindMissingCorrectFlower;

    public static int FindMissingCorrectScore = 60;

    /// <summary>
    /// Counts down the display phase; FindMissingGameThread fades the board when it runs out.
    /// </summary>
    public static float FindMissingGameFadeTimer;

    /// <summary>
    /// Current display length. It starts at FindMissingGameFlowerMaxDisplayTime and drops by
    /// FindMissingGameDecreaseTime each later round, never below
    /// FindMissingGameFlowerMinDisplayTime: 3, 2.5, 2, 1.5, 1, 1.
    /// </summary>
    public static float FindMissingGameCurrentFadeTime;

    public static float FindMissingGameDecreaseTime = 0.5f;

    public static float FindMissingGameFlowerDisappearTime = 0.5f;

    public static float FindMissingGameFlowerMinDisplayTime = 1f;

    public static float FindMissingGameFlowerMaxDisplayTime = 3f;

    public static List<int> FindMissingGameSlotIDs = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

    public static List<int> FindMissingGameFlowerIDs = new List<int>();

    public static Transform FindMissingGameMask;

    // Memory
    public static float MemoryGameFlowerFadeTime = 2f;

    public static float MemoryGameFlowerFadeTimer;

    /// <summary>
    /// Interval between fades in the current round. Each MemoryGameRoundReset cuts it by
    /// MemoryGameDecreaseRate, and GameBegin resets before the first round, so rounds run at 1.4 s,
    /// then 0.98 s, and so on.
    /// </summary>
    public static float MemoryGameCurrentFlowerFadeTime;

    /// <summary>
    /// The answer phase starts once this many flowers have faded, matching the six Memory slots and
    /// buttons.
    /// </summary>
    public static int MemoryGameMaxFadeAmt = 6;

    public static int MemoryCorrectScore = 20;

    public static float MemoryGameDecreaseRate = 0.3f;

    /// <summary>
    /// Slots used by Memory; GetMemoryGameButtonIndex and the icon setup in GamePrepare assume
    /// exactly these six IDs in this order.
    /// </summary>
    public static List<int> MemoryGameSlotIDs = new List<int>() { 0, 1, 3, 4, 6, 7 };

    public static List<Flower> MemoryGameFadeList = new List<Flower>();

    // Common

    public static int MiniGameIndex;

    /// <summary>
    /// True during the countdown between GamePrepare and GameBegin.
    /// </summary>
    public static bool IsPrepare = false;

    /// <summary>
    /// Keeps the unlock effect from replaying on every correct Memory click; MemoryGameFadeNext
    /// clears it.
    /// </summary>
    public static bool PlayNewflowerEffectFlag = false;

    public static float CreateOperateTime = 1.5f;

    public static float CreateOperateTimer;

    /// <summary>
    /// Fraction taken off CurrentCreateOperateTime after each Punch operation: 1.5, 1.455, about
    /// 1.411 seconds and so on.
    /// </summary>
    public static float OperateDecreaseRate = 0.03f;

    public static float CurrentCreateOperateTime;

    /// <summary>
    /// Only the first operation of the first Punch game under the new-player tutorial takes the
    /// scripted path in CreatePunchGameOperate.
    /// </summary>
    public static bool PunchGameTutorialFlag = true;

    /// <summary>
    /// Used with integer Random.Range, whose upper bound is exclusive, so gold falls every 3, 4 or
    /// 5 seconds.
    /// </summary>
    public static int DropGoldMinIndex = 3;

    public static int DropGoldMaxIndex = 6;

    /// <summary>
    /// Pity window: integer Random.Range(5, 9) yields 5 to 8 and is compared with MiniGameIndex in
    /// GameBegin.
    /// </summary>
    public static int DropDiamondMinIndex = 5;

    public static int DropDiamondMaxIndex = 9;

    /// <summary>
    /// Chance of a diamond when the pity roll fails.
    /// </summary>
    public static float DropDiamondRate = 0.01f;

    /// <summary>
    /// The diamond falls at a random time from 0 to GameTime minus this offset, within the first 40
    /// seconds of a 45-second game.
    /// </summary>
    public static float DropDiamondOffsetTime = 5f;

    public static float DropGoldTimer;

    public static float DropDiamondTimer;

    /// <summary>
    /// Set in GameBegin when this game drops a diamond and cleared when it falls, so at most one
    /// falls per game.
    /// </summary>
    public static bool CreateDropDiamondFlag;

    public static float PanaltyTime = 1f;

    public static float PanaltyTimer = 0;

    public static float PrepareTime = 3;

    public static float PrepareTimer;

    public static float GameTime = 45;

    /// <summary>
    /// Cooldown bounds in seconds; GameEnd picks a point between them with a random factor.
    /// </summary>
    public static float MinMinigameCD = 180;

    public static float MaxMinigameCD = 300;

    /// <summary>
    /// Game currently entered; each thread returns at once unless it matches.
    /// </summary>
    public static MiniGameType miniGameType;

    // Technique

    public static List<UnityEngine.Transform> D_MemoryGameBtns = new List<Transform>();

    public static List<UnityEngine.Transform> D_MemoryGameIcons = new List<Transform>();

    public static List<UnityEngine.Transform> D_MemoryGameTicks = new List<Transform>();

    public static List<UnityEngine.Transform> D_MemoryGameArrows = new List<Transform>();

    public static List<UnityEngine.Transform> D_FindSoloGameBtns = new List<Transform>();

    public static List<UnityEngine.Transform> D_FindSoloGameIcons = new List<Transform>();

    public static List<UnityEngine.Transform> D_FindSoloGameArrows = new List<Transform>();

    public static List<UnityEngine.Transform> D_FindMissingGameBtns = new List<Transform>();

    public static List<UnityEngine.Transform> D_FindMissingGameIcons = new List<Transform>();

    public static List<UnityEngine.Transform> D_FindMissingGameArrows = new List<Transform>();

    /// <summary>
    /// The nine board slots; the integer slot IDs used throughout index this list.
    /// </summary>
    public static List<UnityEngine.Transform> MinigameSlots = new List<Transform>();

    public static MinigameAward MinigameAward;

    /// <summary>
    /// Unity per-frame hook. All four threads are called, but each returns unless miniGameType
    /// matches, so one game advances. The threads run before PrepareThread, so on the frame the
    /// countdown ends the game's first tick waits for the next frame.
    /// </summary>
    void Update()
    {
        if (Pause)
            return;

        if (Game)
        {
            PunchGameThread();

            MemoryGameThread();

            FindSoloGameThread();

            FindMissingGameThread();
        }

        if (IsPrepare)
        {
            PrepareThread();
        }
    }

    /// <summary>
    /// Punch loop: keeps time, ends the game at GameTime, clears the penalty after PanaltyTime and
    /// adds an operation when CreateOperateTimer runs out. Adding waits while the idle pool is
    /// empty, so the queue never draws from an empty list. On the frame time runs out, GameOver
    /// runs and nothing else is processed.
    /// </summary>
    void PunchGameThread()
    {
        if (miniGameType != MiniGameType.Punch)
        {
            return;
        }

        GameTimer += Time.deltaTime;

        if (GameTimer >= GameTime)
        {
            GameOver();
            return;
        }

        if (Panalty)
        {
            PanaltyTimer -= Time.deltaTime;

            if (PanaltyTimer <= 0)
            {
                Panalty = false;
            }
        }

        if (MinigameIdleFlowerList.Count > 0)
        {
            CreateOperateTimer -= Time.deltaTime;

            if (CreateOperateTimer <= 0)
            {
                // The interval shrinks before the timer is reloaded, so after the first operation
                // at 1.5 s the next comes 1.455 s later.
                CurrentCreateOperateTime -= CurrentCreateOperateTime * OperateDecreaseRate;
                CreateOperateTimer = CurrentCreateOperateTime;
                CreatePunchGameOperate();
            }
        }

        DropAwardThread();
    }
    /// <summary>
    /// Memory loop: same time and penalty handling as Punch, plus a fade every
    /// MemoryGameCurrentFlowerFadeTime until MemoryGameMaxFadeAmt flowers have faded. After that
    /// the fade timer stands still while the player answers.
    /// </summary>
    void MemoryGameThread()
    {
        if (miniGameType != MiniGameType.Memory)
        {
            return;
        }

        GameTimer += Time.deltaTime;

        if (GameTimer >= GameTime)
        {
            GameOver();
            return;
        }

        if (Panalty)
        {
            PanaltyTimer -= Time.deltaTime;

            if (PanaltyTimer <= 0)
            {
                Panalty = false;
            }
        }

        if (MemoryGameFadeList.Count < MemoryGameMaxFadeAmt)
        {
            MemoryGameFlowerFadeTimer -= Time.deltaTime;

            if (MemoryGameFlowerFadeTimer <= 0)
            {
                MemoryGameFlowerFadeTimer = MemoryGameCurrentFlowerFadeTime;
                MemoryGameFadeNext();
            }
        }

        DropAwardThread();
    }
    /// <summary>
    /// FindSolo has no timed spawning because rounds advance on clicks, so this loop only handles
    /// time, penalty and drops.
    /// </summary>
    void FindSoloGameThread()
    {
        if (miniGameType != MiniGameType.FindSolo)
        {
            return;
        }

        GameTimer += Time.deltaTime;

        if (GameTimer >= GameTime)
        {
            GameOver();
            return;
        }

        if (Panalty)
        {
            PanaltyTimer -= Time.deltaTime;

            if (PanaltyTimer <= 0)
            {
                Panalty = false;
            }
        }

        DropAwardThread();
    }
    /// <summary>
    /// FindMissing loop: besides time, penalty and drops, it counts down the display phase armed by
    /// FindMissingGameRoundBegin. Once the timer drops below zero the outer check skips it, so the
    /// board fades once per round until the next round rearms it.
    /// </summary>
    void FindMissingGameThread()
    {
        if (miniGameType != MiniGameType.FindMissing)
        {
            return;
        }

        GameTimer += Time.deltaTime;

        if (GameTimer >= GameTime)
        {
            GameOver();
            return;
        }

        if (Panalty)
        {
            PanaltyTimer -= Time.deltaTime;

            if (PanaltyTimer <= 0)
            {
                Panalty = false;
            }
        }

        if (FindMissingGameFadeTimer >= 0)
        {
            FindMissingGameFadeTimer -= Time.deltaTime;

            if (FindMissingGameFadeTimer <= 0)
            {
                FindMissingFadeFlowers();
            }
        }

        DropAwardThread();
    }
    /// <summary>
    /// Shared by all games. Each time the gold timer runs out, a gold drop is spawned and the next
    /// wait is drawn from 3 to 5 whole seconds. The diamond falls only when GameBegin set
    /// CreateDropDiamondFlag, after DropDiamondTimer seconds.
    /// </summary>
    void DropAwardThread()
    {
        DropGoldTimer -= Time.deltaTime;

        if (DropGoldTimer < 0)
        {
            DropGoldTimer = UnityEngine.Random.Range(DropGoldMinIndex, DropGoldMaxIndex);

            DropAwardList.Add(ResourceManager.GetDrop(ObjType.DropGold));
        }

        if (CreateDropDiamondFlag)
        {
            DropDiamondTimer -= Time.deltaTime;

            if (DropDiamondTimer < 0)
            {
                CreateDropDiamondFlag = false;

                DropAwardList.Add(ResourceManager.GetDrop(ObjType.DropDiamond));
            }
        }
    }

    /// <summary>
    /// Countdown started by GamePrepare. When PrepareTime (3 s) has passed it clears IsPrepare
    /// before calling GameBegin, so the countdown cannot fire twice.
    /// </summary>
    void PrepareThread()
    {
        PrepareTimer -= Time.deltaTime;

        if (PrepareTimer <= 0)
        {
            IsPrepare = false;

            GameBegin();
        }
    }

    /// <summary>
    /// Builds the award settings from config and restores MiniGameIndex from saved player config.
    /// </summary>
    public override void FirstInit()
    {
        MinigameAward = new MinigameAward(ConfigManager.GetAwardConfig());
        MiniGameIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.MiniGameIndex);
    }

    /// <summary>
    /// Looks up every UI and garden object. The lists are only appended to, so this must run once;
    /// list index 0 holds slot or button 1.
    /// </summary>
    public override void RegistReference()
    {
        DisplayGrid = ResourceManager.Get(CanvasLabel.D_Grid, true);

        MinigameBeginButtonParent = ResourceManager.Get(CanvasLabel.D_Begin, true);

        MinigameTimerParent = ResourceManager.Get(CanvasLabel.D_Timer, true);

        PunchGameStatusParent = ResourceManager.Get(CanvasLabel.D_Status1, true);

        MemoryGameStatusParent = ResourceManager.Get(CanvasLabel.D_Status2, true);

        FindSoloGameStatusParent = ResourceManager.Get(CanvasLabel.D_Status3, true);

        FindMissingGameStatusParent = ResourceManager.Get(CanvasLabel.D_FindMissingGameStatus, true);

        PunchGameOperateParent = ResourceManager.Get(CanvasLabel.D_Operate1, true);

        MemoryGameOperateParent = ResourceManager.Get(CanvasLabel.D_Operate2, true);

        FindSoloGameOperateParent = ResourceManager.Get(CanvasLabel.D_Operate3, true);

        FindMissingGameOperateParent = ResourceManager.Get(CanvasLabel.D_FindMissingGamePanel, true);

        FindMissingGameMask = ResourceManager.Get(CanvasLabel.D_FindMissingGameMask, true);

        // Mask tween created here; EnterFindMissingGame later sets it straight to its destination.
        FindMissingGameMask.CreateTweenGra(0f, 0.25f, true, false, Curve.EaseOutQuad, false);

        MinigameTimerText = ResourceManager.Get<Text>(CanvasLabel.D_TimerLab, true);

        PrepareText = ResourceManager.Get<Text>(CanvasLabel.D_PrepareLab, true);

        MinigameTimerBk = ResourceManager.Get<Image>(CanvasLabel.D_TimerIcon, true);

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot1, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot2, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot3, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot4, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot5, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot6, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot7, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot8, true));

        MinigameSlots.Add(ResourceManager.Get(GardenLabel.MinigameSlot9, true));

        D_MemoryGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn1, true));

        D_MemoryGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn2, true));

        D_MemoryGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn3, true));

        D_MemoryGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn4, true));

        D_MemoryGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn5, true));

        D_MemoryGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn6, true));

        D_MemoryGameTicks.Add(ResourceManager.Get(CanvasLabel.D_FlowerTick1, true));

        D_MemoryGameTicks.Add(ResourceManager.Get(CanvasLabel.D_FlowerTick2, true));

        D_MemoryGameTicks.Add(ResourceManager.Get(CanvasLabel.D_FlowerTick3, true));

        D_MemoryGameTicks.Add(ResourceManager.Get(CanvasLabel.D_FlowerTick4, true));

        D_MemoryGameTicks.Add(ResourceManager.Get(CanvasLabel.D_FlowerTick5, true));

        D_MemoryGameTicks.Add(ResourceManager.Get(CanvasLabel.D_FlowerTick6, true));

        D_MemoryGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon1, true));

        D_MemoryGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon2, true));

        D_MemoryGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon3, true));

        D_MemoryGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon4, true));

        D_MemoryGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon5, true));

        D_MemoryGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon6, true));

        D_MemoryGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow1, true));

        D_MemoryGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow2, true));

        D_MemoryGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow3, true));

        D_MemoryGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow4, true));

        D_MemoryGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow5, true));

        D_MemoryGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow6, true));

        D_FindSoloGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn7, true));

        D_FindSoloGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn8, true));

        D_FindSoloGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FlowerBtn9, true));

        D_FindSoloGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon7, true));

        D_FindSoloGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon8, true));

        D_FindSoloGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FlowerIcon9, true));

        D_FindSoloGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow7, true));

        D_FindSoloGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow8, true));

        D_FindSoloGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FlowerArrow9, true));

        D_FindMissingGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameButton0, true));

        D_FindMissingGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameButton1, true));

        D_FindMissingGameBtns.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameButton2, true));

        D_FindMissingGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameIcon0, true));

        D_FindMissingGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameIcon1, true));

        D_FindMissingGameIcons.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameIcon2, true));

        D_FindMissingGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameArrow0, true));

        D_FindMissingGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameArrow1, true));

        D_FindMissingGameArrows.Add(ResourceManager.Get(CanvasLabel.D_FindMissingGameArrow2, true));
    }

    /// <summary>
    /// 可能会解锁新花
    /// </summary>
    public static void TryGetNewFlower()
    {
        // Reads the flag rolled by ResetNewFlowerFlag after the previous game. When it is set, a
        // flower to unlock is picked from every flower ID and HaveNewFlowerFlag becomes false. The
        // Enter methods treat false as "place UnlockFlowerID on the board" and true as "use
        // unlocked flowers only".
        var newFlowerFlag = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.NewFlowerFlag);

        if (newFlowerFlag)
        {
            var tempList = GardenManager.GetFlowerInfoDict().Keys.ToList();

            MinigameAward.UnlockFlowerID = MinigameAward.SelectUnlockFlowerID(tempList);

            MinigameAward.HaveNewFlowerFlag = false;
        }
        else
        {
            MinigameAward.HaveNewFlowerFlag = true;
        }
    }

    /// <summary>
    /// 刷新新花标志
    /// </summary>
    public static void ResetNewFlowerFlag()
    {
        // The chance comes from the configured formula with the garden level bound to l and the
        // unlocked-flower count bound to f, and the result is used as a probability. A value of
        // 0.25 sets the flag in about a quarter of games, and since the float roll includes 1, any
        // value of 1 or more always sets it.
        var randomIndex = (float)Auxiliary.FmlParse(MinigameAward.UnlockFlowerFml, new string[] { "l", Manager.GardenLevel.ToString(), "f", GardenManager.TotalUnlockFlower.ToString() });
        if (UnityEngine.Random.Range(0, 1f) <= randomIndex)
        {
            ConfigManager.SaveBoolToConfig(PlayerConfigLabel.NewFlowerFlag, true);
        }
        else
        {
            ConfigManager.SaveBoolToConfig(PlayerConfigLabel.NewFlowerFlag, false);
        }
    }

    /// <summary>
    /// Appends the unlocked games to the caller's list, which is not cleared here, so entries
    /// already in it also take part, then picks one uniformly. Punch is always added; Memory needs
    /// a garden level, and FindSolo and FindMissing also need enough unlocked flowers.
    /// </summary>
    public static MiniGameType SelectMinigameType(List<MiniGameType> availableGameTypes)
    {
        var requireMemory = Manager.GardenLevel >= TutorialManager.MemoryMinigameTutorialLevel;
        var requireFindSolo = GardenManager.TotalUnlockFlower >= TutorialManager.MinFlowerForFindSoloGame && Manager.GardenLevel >= TutorialManager.FindSoloMinigameTutorialLevel;
        var requireFindMissing = GardenManager.TotalUnlockFlower >= TutorialManager.MinFlowerForFindMissingGame && Manager.GardenLevel >= TutorialManager.FindMissingMinigameTutorialLevel;

        // 加入可用小游戏
        {
            availableGameTypes.Add(MiniGameType.Punch);

            if (requireMemory)
            {
                availableGameTypes.Add(MiniGameType.Memory);
            }

            if (requireFindSolo)
            {
                availableGameTypes.Add(MiniGameType.FindSolo);
            }

            if (requireFindMissing)
            {
                availableGameTypes.Add(MiniGameType.FindMissing);
            }
        }

        // 小游戏随机
        {
            // Each of n types owns a slice of width 1/n with both ends included, so a roll on a
            // boundary goes to the lower index. With Punch, Memory and FindSolo, a roll of 0.5
            // lies in [0.333, 0.667] and picks Memory.
            var randomIndex = UnityEngine.Random.Range(0, 1f);

            for (int i = 0; i < availableGameTypes.Count; i++)
            {
                var min = 1f / availableGameTypes.Count * i;

                var max = 1f / availableGameTypes.Count * (i + 1);

                if (randomIndex >= min && randomIndex <= max)
                {
                    return availableGameTypes[i];
                }
            }
        }

        // Reached only when the roll lands in no slice.
        return MiniGameType.Punch;
    }

    /// <summary>
    /// Entry point before the countdown. Only the chosen game's operate panel stays active, and
    /// TryGetNewFlower runs before the Enter method because that method reads HaveNewFlowerFlag and
    /// UnlockFlowerID to build the board. The timer is drawn full directly (text "45", fill 0)
    /// rather than through GameTimer.
    /// </summary>
    public static void GameEnter(MiniGameType type)
    {
        PunchGameOperateParent.SetActive(false);

        MemoryGameOperateParent.SetActive(false);

        FindSoloGameOperateParent.SetActive(false);

        FindMissingGameOperateParent.SetActive(false);

        miniGameType = type;

        TryGetNewFlower();

        if (miniGameType == MiniGameType.Punch)
        {
            EnterPunchGame();
        }

        if (miniGameType == MiniGameType.Memory)
        {
            EnterMemoryGame();
        }

        if (miniGameType == MiniGameType.FindSolo)
        {
            EnterFindSoloGame();
        }

        if (miniGameType == MiniGameType.FindMissing)
        {
            EnterFindMissingGame();
        }

        // Loaded before any Score write so the label gets its prefix.
        ScoreTextPrefix = Language.GetStr(LanguageLabel.UI__D_ScoreLab);

        MinigameTimerBk.fillAmount = 0;

        MinigameTimerText.text = GameTime.ToString("0");

        ResourceManager.Get(CanvasLabel.C_MiniGame, true).TweenBacCG();

        ResourceManager.Get(GardenLabel.Minigame, true).TweenForVec();

        ResourceManager.Get(CanvasLabel.D_MiniGame, true).TweenForCG();

        AudioManager.PlayClip(AudioLabel.Bubble);
    }

    /// <summary>
    /// Starts play when the countdown ends: resets score, timers and intervals, starts the first
    /// round of the chosen game, then decides whether this game drops a diamond. Intervals are
    /// reset before the round calls because MemoryGameRoundReset at once reduces
    /// MemoryGameCurrentFlowerFadeTime.
    /// </summary>
    public static void GameBegin()
    {
        // Uses up the saved new-flower flag; GameEnd rolls a fresh one.
        ConfigManager.SaveBoolToConfig(PlayerConfigLabel.NewFlowerFlag, false);

        Game = true;

        // Raised before the diamond roll below, so the first game after a reset compares against
        // 1.
        MiniGameIndex++;

        Score = 0;

        CreateOperateTimer = CreateOperateTime;

        MemoryGameFlowerFadeTimer = MemoryGameFlowerFadeTime;

        // The FindMissing display phase starts at its maximum each game; the first-round reset in
        // EnterFindMissingGame does not lower it.
        FindMissingGameCurrentFadeTime = FindMissingGameFlowerMaxDisplayTime;

        DropGoldTimer = UnityEngine.Random.Range(DropGoldMinIndex, DropGoldMaxIndex);

        GameTimer = 0;

        CurrentCreateOperateTime = CreateOperateTime;

        MemoryGameCurrentFlowerFadeTime = MemoryGameFlowerFadeTime;

        // Float overload because GameTime is a float, giving a value from 0 to 40 with the
        // defaults.
        DropDiamondTimer = UnityEngine.Random.Range(0, GameTime - DropDiamondOffsetTime);

        StaticsManager.GetInstance().UseItem(StaticsManager.ItemID.开始小游戏, StaticsManager.ItemType.小游戏, "1", StaticsManager.ConsumeModule.None);

        {
            if (miniGameType == MiniGameType.Punch)
            {
                for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
                {
                    MinigameIdleFlowerList[i].GameBegin();
                }
            }

            if (miniGameType == MiniGameType.Memory)
            {
                MemoryGameRoundReset();
            }

            if (miniGameType == MiniGameType.FindSolo)
            {
                FindSoloGameRoundBegin(firstRound: true);
            }

            if (miniGameType == MiniGameType.FindMissing)
            {
                FindMissingGameRoundBegin();
            }
        }

        // 计算钻石掉落
        {
            // Pity roll: draws 5 to 8 and drops a diamond if the draw is at most the games
            // counted. With MiniGameIndex 6, a draw of 5 or 6 succeeds and resets the count, while
            // 7 or 8 falls to the 1% chance, which leaves the count as it is. From the eighth
            // counted game on, the pity roll always succeeds.
            if (UnityEngine.Random.Range(DropDiamondMinIndex, DropDiamondMaxIndex) <= MiniGameIndex)
            {
                MiniGameIndex = 0;

                CreateDropDiamondFlag = true;
            }
            else if (UnityEngine.Random.Range(0, 1f) <= DropDiamondRate)
            {
                CreateDropDiamondFlag = true;
            }
            else
            {
                CreateDropDiamondFlag = false;
            }
        }
    }

    /// <summary>
    /// Hides the begin button and every description and starts the countdown that PrepareThread
    /// finishes. Punch gets its three action buttons back. Memory lifts the mask and shows the six
    /// answer buttons with the icons of the flowers in slots 0, 1, 3, 4, 6 and 7, so
    /// EnterMemoryGame must already have put those keys in MinigameFlowerDictionary.
    /// </summary>
    public static void GamePrepare()
    {
        IsPrepare = true;

        PrepareTimer = PrepareTime;

        ResourceManager.Get(CanvasLabel.D_Begin, true).SetActive(false);

        ResourceManager.Get(CanvasLabel.D_DescA, true).SetActive(false);

        ResourceManager.Get(CanvasLabel.D_DescB, true).SetActive(false);

        ResourceManager.Get(CanvasLabel.D_DescC, true).SetActive(false);

        ResourceManager.Get(CanvasLabel.D_FindMissingGameDesc, true).SetActive(false);

        if (miniGameType == MiniGameType.Punch)
        {
            ResourceManager.Get(CanvasLabel.D_Rip1, true).SetActive(true);

            ResourceManager.Get(CanvasLabel.D_Water1, true).SetActive(true);

            ResourceManager.Get(CanvasLabel.D_Fertilize1, true).SetActive(true);
        }

        if (miniGameType == MiniGameType.Memory)
        {
            ResourceManager.Get(CanvasLabel.D_Mask, true).TweenForGra();

            ResourceManager.SetActive(CanvasLabel.D_FlowerBtn1, true);

            ResourceManager.SetActive(CanvasLabel.D_FlowerBtn2, true);

            ResourceManager.SetActive(CanvasLabel.D_FlowerBtn3, true);

            ResourceManager.SetActive(CanvasLabel.D_FlowerBtn4, true);

            ResourceManager.SetActive(CanvasLabel.D_FlowerBtn5, true);

            ResourceManager.SetActive(CanvasLabel.D_FlowerBtn6, true);

            ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon1, MinigameFlowerDictionary[0].FlowerInfo.Icon).Resize(true, MinigameFlowerDictionary[0].FlowerInfo.minigameSize, MinigameFlowerDictionary[0].FlowerInfo.minigameSize);

            ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon2, MinigameFlowerDictionary[1].FlowerInfo.Icon).Resize(true, MinigameFlowerDictionary[1].FlowerInfo.minigameSize, MinigameFlowerDictionary[1].FlowerInfo.minigameSize);

            ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon3, MinigameFlowerDictionary[3].FlowerInfo.Icon).Resize(true, MinigameFlowerDictionary[3].FlowerInfo.minigameSize, MinigameFlowerDictionary[3].FlowerInfo.minigameSize);

            ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon4, MinigameFlowerDictionary[4].FlowerInfo.Icon).Resize(true, MinigameFlowerDictionary[4].FlowerInfo.minigameSize, MinigameFlowerDictionary[4].FlowerInfo.minigameSize);

            ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon5, MinigameFlowerDictionary[6].FlowerInfo.Icon).Resize(true, MinigameFlowerDictionary[6].FlowerInfo.minigameSize, MinigameFlowerDictionary[6].FlowerInfo.minigameSize);

            ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon6, MinigameFlowerDictionary[7].FlowerInfo.Icon).Resize(true, MinigameFlowerDictionary[7].FlowerInfo.minigameSize, MinigameFlowerDictionary[7].FlowerInfo.minigameSize);
        }

        // Countdown animation on PrepareText; Pause pauses and resumes this stream while IsPrepare
        // is true.
        PrepareText.StreamForScale();
    }

    /// <summary>
    /// Shared teardown. It rolls the cooldown and the next new-flower flag, clears every state flag
    /// and tells each board flower and drop to leave the game. Pause is cleared while Game is still
    /// true, so its setter briefly writes StatusLab1 before the Game setter replaces it with
    /// StatusLab0.
    /// </summary>
    public static void GameEnd()
    {
        PrepareText.GetStreamScale().InOrigin = true;

        Manager.MinigameFlag = false;

        // A random point between the bounds; a factor of 0.5 gives 240 seconds.
        Manager.MinigameCDTimer = Mathf.Lerp(MinMinigameCD, MaxMinigameCD, UnityEngine.Random.Range(0, 1f));

        ResetNewFlowerFlag();

        ResourceManager.Get(CanvasLabel.C_MiniGame, true).TweenForCG();

        if (Manager.MinigameCDTimer > 0)
        {
            ResourceManager.Get(CanvasLabel.C_MiniGame, true).TweenForRect();
        }

        Score = 0;

        Pause = false;

        Game = false;

        Panalty = false;

        IsPrepare = false;

        // Leaves the display at "0.0" remaining with a full fill.
        GameTimer = GameTime;

        // Every flower, queued, idle or faded, gets GameOver so none keeps its game state into the
        // garden.
        for (int i = 0; i < PunchGameOperateList.Count; i++)
        {
            PunchGameOperateList[i].GameOver(); ;
        }

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].GameOver();
        }

        for (int i = 0; i < MemoryGameFadeList.Count; i++)
        {
            MemoryGameFadeList[i].GameOver();
        }

        for (int i = 0; i < DropAwardList.Count; i++)
        {
            DropAwardList[i].Retrieve();

            // Removing at i and stepping i back keeps the loop at index 0, so every drop is
            // retrieved and the list ends empty.
            DropAwardList.RemoveAt(i--);
        }

        CDMinigamePanelManager.EnableCDButton();
    }

    /// <summary>
    /// Normal finish when GameTimer reaches GameTime. It plays the end sound, grants the award for
    /// the final score, counts the play, stores None as the current type and tears down through
    /// GameEnd; the score is read before GameEnd sets it to zero.
    /// </summary>
    public static void GameOver()
    {
        AudioManager.PlayClip(AudioLabel.MinigameEnd);

        MinigameAward.GetAward(Score);

        Manager.PlayMinigameAmt += 1;

        ConfigManager.SaveIntToConfig(PlayerConfigLabel.CurrentMinigameType, MiniGameType.None.GetHashCode());

        GameEnd();
    }

    /// <summary>
    /// FindSolo answer, where id is the kind shown on the pressed button and btnIndex its position.
    /// The right kind is FindSoloGameFlowerIDs[0], and because other kinds are drawn to differ from
    /// it, the flower found here is the solo one. A right answer adds 40 and ends the round; a
    /// wrong one starts the penalty and grays and shakes that button.
    /// </summary>
    public static void OnFindSoloGameButtonClick(int id, int btnIndex)
    {
        if (!Game)
            return;

        if (Panalty)
            return;

        if (FindSoloGameFlowerIDs[0] == id)
        {
            Flower flower = MinigameIdleFlowerList.Find((Flower tempFlower) =>
            {
                return tempFlower.ID == id;
            });

            ResourceManager.GetHudText(string.Format("+{0}", FindSoloCorrectScore), Color.white, 90, flower.ChildDic[FlowerLabel.ScorePos], ResourceManager.Get(CanvasLabel.D_HudParent, true), true, 7.5f, 0.5f, 0.5f);

            Score += FindSoloCorrectScore;

            flower.PlayFlashLight();

            AudioManager.PlayClip(AudioLabel.ClickButton);

            FindSoloGameRoundEnd();
        }
        else
        {
            Panalty = true;

            PanaltyTimer = PanaltyTime;

            D_FindSoloGameIcons[btnIndex].TweenForGra();

            D_FindSoloGameBtns[btnIndex].Shake(0.5f, 3, new Vector3(20, 0, 0), Curve.EaseOutQuad);

            AudioManager.PlayClip(AudioLabel.Error);
        }
    }

    /// <summary>
    /// Memory answer, where index is the button (0 to 5) and slotIndex the slot it stands for. The
    /// click is right only when slotIndex is the head of the fade order in FindSoloGameIndexList. A
    /// right click grays and locks the button, shows its tick, adds 20 and tweens the flower's icon
    /// back; a wrong one starts the penalty.
    /// </summary>
    public static void OnMemoryGameClick(int index, int slotIndex)
    {
        if (Panalty || !MemoryGameFadeList.Valid())
            return;

        if (FindSoloGameIndexList.Count == 0)
            return;

        if (slotIndex == FindSoloGameIndexList[0])
        {
            D_MemoryGameBtns[index].GetComponent<Image>().material = Lib.GrayMat;

            D_MemoryGameBtns[index].GetComponent<Button>().interactable = false;

            D_MemoryGameIcons[index].GetComponent<Image>().material = Lib.GrayMat;

            D_MemoryGameTicks[index].SetActive(true);

            FindSoloGameIndexList.RemoveAt(0);

            var tempObj = MinigameFlowerDictionary[slotIndex];

            ResourceManager.GetHudText(string.Format("+{0}", MemoryCorrectScore), Color.white, 90, tempObj.ChildDic[FlowerLabel.ScorePos], ResourceManager.Get(CanvasLabel.D_HudParent, true), true, 7.5f, 0.5f, 0.5f);

            Score += MemoryCorrectScore;

            tempObj.PlayFlashLight();

            // The unlock effect plays on the first right click of that flower and waits until
            // MemoryGameFadeNext clears PlayNewflowerEffectFlag before it can play again.
            if (!MinigameAward.HaveNewFlowerFlag && MinigameAward.UnlockFlowerID == tempObj.ID && !PlayNewflowerEffectFlag)
            {
                tempObj.PlayNewFlowerEffec();

                PlayNewflowerEffectFlag = true;
            }

            AudioManager.PlayClip(AudioLabel.ClickButton);

            var backwardScale = tempObj.FlowerIcon.TweenBacSr();

            // After the sixth right click, the next round is built only when the icon tween back
            // finishes, so the last flower shows before the mask returns.
            if (FindSoloGameIndexList.Count == 0)
            {
                backwardScale.AddEventOnetime(EventType.BackwardFinish, delegate
                {
                    MemoryGameRoundEnd();

                    MemoryGameRoundReset();

                    MemoryGameRoundBegin();
                });
            }
        }
        else
        {
            Panalty = true;

            PanaltyTimer = PanaltyTime;

            D_MemoryGameIcons[index].TweenForGra();

            D_MemoryGameBtns[index].Shake(0.5f, 3, new Vector3(20, 0, 0), Curve.EaseOutQuad);

            AudioManager.PlayClip(AudioLabel.Error);
        }
    }

    /// <summary>
    /// Moves one idle flower into the operation queue, giving it its queue position. Callers call
    /// this only while MinigameIdleFlowerList is not empty. Under the new-player tutorial the first
    /// call instead takes the flower at idle index 4 with a Water operation, pauses the game,
    /// highlights the water button and unpauses when D_Water2 is first pressed.
    /// </summary>
    public static void CreatePunchGameOperate()
    {
        AudioManager.PlayClip(AudioLabel.Bubble);

        if (TutorialManager.NewplayerTutorial && PunchGameTutorialFlag)
        {
            // Set from inside Update, so the pause takes hold from the next frame.
            Pause = true;

            PunchGameTutorialFlag = false;

            var newFlower = MinigameIdleFlowerList[4];

            newFlower.CreateOp(PunchGameOperateList.Count, OpType.Water);

            PunchGameOperateList.Add(newFlower);

            MinigameIdleFlowerList.Remove(newFlower);

            Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.D_WaterArrow0, true), ResourceManager.Get(CanvasLabel.D_WaterArrow1, true), ResourceManager.Get(CanvasLabel.D_Water1, true));

            Tutorial.SetArea(PunchGameOperateList[0].OperateIcon.transform, 0.1f, 0.125f);

            ResourceManager.AddButtonEventOnetime(CanvasLabel.D_Water2, delegate
            {
                Pause = false;

                Tutorial.HightDisable();
            });
        }

        else
        {
            var newFlower = MinigameIdleFlowerList[UnityEngine.Random.Range(0, MinigameIdleFlowerList.Count)];

            newFlower.CreateOp(PunchGameOperateList.Count);

            PunchGameOperateList.Add(newFlower);

            MinigameIdleFlowerList.Remove(newFlower);
        }
    }

    /// <summary>
    /// Checks an operation against the queue head. If that flower accepts it, the flower returns to
    /// the idle pool and the next two queued flowers are marked first and second; if it refuses,
    /// the penalty starts and the queue stays as it is.
    /// </summary>
    public static void OnPunchGameClick(OpType opType)
    {
        if (Panalty || !PunchGameOperateList.Valid())
            return;

        if (PunchGameOperateList[0].Operate(opType))
        {
            MinigameIdleFlowerList.Add(PunchGameOperateList[0]);

            PunchGameOperateList.Remove(PunchGameOperateList[0]);

            if (PunchGameOperateList.Count >= 2)
            {
                PunchGameOperateList[0].SetFirstOp();

                PunchGameOperateList[1].SetSecondOp();
            }
            else if (PunchGameOperateList.Count >= 1)
            {
                PunchGameOperateList[0].SetFirstOp();
            }
        }
        else
        {
            Panalty = true;

            PanaltyTimer = PanaltyTime;
        }
    }

    /// <summary>
    /// Builds the Punch board. The shared timer, grid, begin button and countdown text move under
    /// this game's panels, and the action buttons stay hidden until GamePrepare. Each slot gets a
    /// random flower, drawn again until it is unlocked, so at least one unlocked flower must exist.
    /// With a flower to unlock, one random slot from tempList gets it with its effect playing, and
    /// the loop fills the slots still listed in tempList.
    /// </summary>
    public static void EnterPunchGame()
    {
        PunchGameOperateParent.SetActive(true);

        MinigameTimerParent.SetParent(PunchGameStatusParent);

        DisplayGrid.SetParent(PunchGameStatusParent);

        MinigameBeginButtonParent.SetParent(PunchGameOperateParent);

        PrepareText.SetParent(ResourceManager.Get(CanvasLabel.D_PrepareLayout1, true));

        ResourceManager.SetActive(CanvasLabel.D_Rip1, false);

        ResourceManager.SetActive(CanvasLabel.D_Water1, false);

        ResourceManager.SetActive(CanvasLabel.D_Fertilize1, false);

        ResourceManager.SetActive(CanvasLabel.D_Begin, true);

        ResourceManager.SetActive(CanvasLabel.D_DescA, true);

        if (MinigameAward.HaveNewFlowerFlag)
        {
            for (int i = 0; i < PunchGameSlotAmt; i++)
            {
                while (true)
                {
                    var tempInfo = GardenManager.GetFlowerInfoDict().Random(false, null);

                    if (tempInfo.Unlock)
                    {
                        MinigameIdleFlowerList.Add(ResourceManager.GetFlower(tempInfo, MinigameSlots[i]));

                        break;
                    }
                }
            }
        }
        else
        {
            var tempList = new List<int>(PunchGameSlotIDs);

            var tempIndex1 = tempList.Random(1, true, true, null)[0];

            var tempObj = ResourceManager.GetFlower(GardenManager.GetFlowerInfo(MinigameAward.UnlockFlowerID), MinigameSlots[tempIndex1]);

            tempObj.PlayNewFlowerEffec();

            MinigameIdleFlowerList.Add(tempObj);

            for (int i = 0; i < tempList.Count; i++)
            {
                while (true)
                {
                    var tempInfo = GardenManager.GetFlowerInfoDict().Random(false, null);

                    if (tempInfo.Unlock)
                    {
                        tempObj = ResourceManager.GetFlower(tempInfo, MinigameSlots[tempList[i]]);

                        MinigameIdleFlowerList.Add(tempObj);
                    }
                    else
                    {
                        continue;
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the Memory board on the six Memory slots and records each flower by slot in a fresh
    /// MinigameFlowerDictionary; Dictionary.Add throws on a repeated key, so each slot must be
    /// filled once. Answer buttons are reset and hidden until GamePrepare, and each icon gets the
    /// tween that MemoryGameFadeNext plays forward and OnMemoryGameClick plays back.
    /// </summary>
    public static void EnterMemoryGame()
    {
        MemoryGameOperateParent.SetActive(true);

        MinigameTimerParent.SetParent(MemoryGameStatusParent);

        DisplayGrid.SetParent(MemoryGameStatusParent);

        MinigameBeginButtonParent.SetParent(MemoryGameOperateParent);

        PrepareText.SetParent(ResourceManager.Get(CanvasLabel.D_PrepareLayout2, true));

        ResetMemoryGameButtons();

        ResourceManager.Get(CanvasLabel.D_Mask, true).TweenBacGra();

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn1, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn2, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn3, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn4, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn5, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn6, false);

        ResourceManager.SetActive(CanvasLabel.D_Begin, true);

        ResourceManager.SetActive(CanvasLabel.D_DescB, true);

        var tempList = new List<int>(MemoryGameSlotIDs);

        MinigameFlowerDictionary = new Dictionary<int, Flower>();

        if (MinigameAward.HaveNewFlowerFlag)
        {
            for (int i = 0; i < tempList.Count; i++)
            {
                while (true)
                {
                    var tempInfo = GardenManager.GetFlowerInfoDict().Random(false, null);

                    if (tempInfo.Unlock)
                    {
                        var tempObj = ResourceManager.GetFlower(tempInfo, MinigameSlots[tempList[i]]);

                        MinigameIdleFlowerList.Add(tempObj);

                        MinigameFlowerDictionary.Add(tempList[i], tempObj);
                    }
                    else
                    {
                        continue;
                    }

                    break;
                }
            }
        }
        else
        {
            var tempIndex1 = tempList.Random(1, true, true, null)[0];

            var tempObj = ResourceManager.GetFlower(GardenManager.GetFlowerInfo(MinigameAward.UnlockFlowerID), MinigameSlots[tempIndex1]);

            tempObj.PlayNewFlowerEffec();

            MinigameIdleFlowerList.Add(tempObj);

            MinigameFlowerDictionary.Add(tempIndex1, tempObj);


            for (int i = 0; i < tempList.Count; i++)
            {
                while (true)
                {
                    var tempInfo = GardenManager.GetFlowerInfoDict().Random(false, null);

                    if (tempInfo.Unlock)
                    {
                        tempObj = ResourceManager.GetFlower(tempInfo, MinigameSlots[tempList[i]]);

                        MinigameIdleFlowerList.Add(tempObj);

                        MinigameFlowerDictionary.Add(tempList[i], tempObj);
                    }
                    else
                    {
                        continue;
                    }

                    break;
                }
            }
        }

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].FlowerIcon.CreateTweenSr(1f, 0f, 0.25f, true, false, Curve.EaseOutQuad, false, true);
        }
    }

    /// <summary>
    /// Hides the three FindSolo answer buttons, moves the shared UI under this game's panels and
    /// builds the first round, using the flower to unlock as the solo flower when there is one.
    /// </summary>
    public static void EnterFindSoloGame()
    {
        FindSoloGameOperateParent.SetActive(true);

        ResourceManager.SetActive(CanvasLabel.D_Begin, true);

        ResourceManager.SetActive(CanvasLabel.D_DescC, true);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn7, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn8, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerBtn9, false);

        MinigameBeginButtonParent.SetParent(FindSoloGameOperateParent);

        MinigameTimerParent.SetParent(FindSoloGameStatusParent);

        DisplayGrid.SetParent(FindSoloGameStatusParent);

        PrepareText.SetParent(ResourceManager.Get(CanvasLabel.D_PrepareLayout3, true));

        FindSoloGameRoundReset(firstRound: true);
    }

    /// <summary>
    /// Sets the mask tween to its destination, returns the three answer buttons' fades to their
    /// origin and hides them, then builds the first board without shortening the display time.
    /// </summary>
    public static void EnterFindMissingGame()
    {
        FindMissingGameOperateParent.SetActive(true);

        MinigameTimerParent.SetParent(FindMissingGameStatusParent);

        DisplayGrid.SetParent(FindMissingGameStatusParent);

        MinigameBeginButtonParent.SetParent(FindMissingGameOperateParent);

        PrepareText.SetParent(ResourceManager.Get(CanvasLabel.D_FindMissingGamePrepareLayout, true));

        ResourceManager.Get(CanvasLabel.D_FindMissingGameMask, true).GetTweenGra().InDestination = true;

        for (int i = 0; i < D_FindMissingGameBtns.Count; i++)
        {
            D_FindMissingGameBtns[i].GetTweenCG().InOrigin = true;

            D_FindMissingGameBtns[i].SetActive(false);
        }

        ResourceManager.SetActive(CanvasLabel.D_Begin, true);

        ResourceManager.SetActive(CanvasLabel.D_FindMissingGameDesc, true);

        FindMissingGameRoundReset(true);
    }

    public static void MemoryGameRoundEnd()
    {
        ResourceManager.Get(CanvasLabel.D_Mask, true).TweenForGra();
    }

    /// <summary>
    /// Prepares a Memory round. Faded flowers go back to the idle pool, the fade interval shrinks
    /// by 30%, and a new fade order of all six slot IDs is drawn.
    /// </summary>
    public static void MemoryGameRoundReset()
    {
        for (int i = 0; i < MemoryGameFadeList.Count; i++)
        {
            MinigameIdleFlowerList.Add(MemoryGameFadeList[i]);
        }

        MemoryGameCurrentFlowerFadeTime -= MemoryGameCurrentFlowerFadeTime * MemoryGameDecreaseRate;

        MemoryGameFlowerFadeTimer = MemoryGameCurrentFlowerFadeTime;

        MemoryGameFadeList = new List<Flower>();

        FindSoloGameIndexList = new List<int>();

        var tempIndexList = new List<int>(MemoryGameSlotIDs);

        // The counter steps back and forward in one go, so it stays at 0 and the loop ends only
        // when tempIndexList is empty.
        for (int i = 0; i < tempIndexList.Count; i--, i++)
        {
            FindSoloGameIndexList.Add(tempIndexList.Random(1, true, true, null)[0]);
        }

        ResetMemoryGameButtons();
    }

    /// <summary>
    /// Lifts the mask once all six have faded and starts the Memory tutorial step while that
    /// tutorial is active.
    /// </summary>
    public static void MemoryGameRoundBegin()
    {
        ResourceManager.Get(CanvasLabel.D_Mask, true).TweenBacGra();

        if (TutorialManager.MemoryMinigameTutorial)
            TutorialManager.PlayMemoryGame();
    }

    /// <summary>
    /// Undoes what right clicks did to all six Memory buttons: default material on buttons and
    /// icons, clickable again, ticks hidden.
    /// </summary>
    public static void ResetMemoryGameButtons()
    {
        ResourceManager.Get<Image>(CanvasLabel.D_FlowerBtn1, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerBtn2, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerBtn3, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerBtn4, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerBtn5, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerBtn6, true).material = null;

        ResourceManager.Get<Button>(CanvasLabel.D_FlowerBtn1, true).interactable = true;

        ResourceManager.Get<Button>(CanvasLabel.D_FlowerBtn2, true).interactable = true;

        ResourceManager.Get<Button>(CanvasLabel.D_FlowerBtn3, true).interactable = true;

        ResourceManager.Get<Button>(CanvasLabel.D_FlowerBtn4, true).interactable = true;

        ResourceManager.Get<Button>(CanvasLabel.D_FlowerBtn5, true).interactable = true;

        ResourceManager.Get<Button>(CanvasLabel.D_FlowerBtn6, true).interactable = true;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerIcon1, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerIcon2, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerIcon3, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerIcon4, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerIcon5, true).material = null;

        ResourceManager.Get<Image>(CanvasLabel.D_FlowerIcon6, true).material = null;

        ResourceManager.SetActive(CanvasLabel.D_FlowerTick1, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerTick2, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerTick3, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerTick4, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerTick5, false);

        ResourceManager.SetActive(CanvasLabel.D_FlowerTick6, false);
    }

    /// <summary>
    /// Fades at most one flower per call: the first entry in the fade order not yet faded. A true
    /// result from UniqueAdd marks a newly added flower, which then leaves the idle pool, flashes
    /// and fades. Reaching MemoryGameMaxFadeAmt starts the answer phase.
    /// </summary>
    public static void MemoryGameFadeNext()
    {
        for (int j = 0; j < FindSoloGameIndexList.Count; j++)
        {
            var TweenObj = MinigameFlowerDictionary[FindSoloGameIndexList[j]];

            if (MemoryGameFadeList.UniqueAdd(TweenObj))
            {
                MinigameIdleFlowerList.Remove(TweenObj);

                TweenObj.PlayFlashLight();

                TweenObj.StopNewFlowerEffec();

                PlayNewflowerEffectFlag = false;

                TweenObj.FlowerIcon.TweenForSr();

                if (MemoryGameFadeList.Count == MemoryGameMaxFadeAmt)
                {
                    MemoryGameRoundBegin();
                }

                break;
            }
        }
    }

    /// <summary>
    /// Maps a Memory slot to its button position: 0, 1, 3, 4, 6 and 7 become 0 to 5, and any other
    /// slot throws.
    /// </summary>
    public static int GetMemoryGameButtonIndex(int slotIndex)
    {
        if (slotIndex == 0)
            return 0;

        if (slotIndex == 1)
            return 1;

        if (slotIndex == 3)
            return 2;

        if (slotIndex == 4)
            return 3;

        if (slotIndex == 6)
            return 4;

        if (slotIndex == 7)
            return 5;

        throw new Exception();
    }

    /// <summary>
    /// FindSolo round end after a right answer. MinigameIdleFlowerList[0] is the solo flower
    /// because FindSoloGameRoundReset adds it first. Icons fade and the answer buttons hide, then
    /// after 1.5 s a new round is built only if the game is still running.
    /// </summary>
    public static void FindSoloGameRoundEnd()
    {
        if (MinigameIdleFlowerList[0].ID == MinigameAward.UnlockFlowerID)
        {
            MinigameIdleFlowerList[0].StopNewFlowerEffec();
        }

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].FlowerIcon.TweenForSr();
        }

        ResourceManager.Get(CanvasLabel.D_FlowerBtn7, true).TweenBacCG();

        ResourceManager.Get(CanvasLabel.D_FlowerBtn8, true).TweenBacCG();

        ResourceManager.Get(CanvasLabel.D_FlowerBtn9, true).TweenBacCG();

        Auxiliary.Instance.DelayCall(() =>
        {
            if (Game)
            {
                FindSoloGameRoundReset();

                FindSoloGameRoundBegin();
            }
        }, 1.5f);
    }

    /// <summary>
    /// Builds a FindSolo board of nine flowers on which exactly one kind appears once. Old flowers
    /// have their icons restored and are retrieved. The solo kind takes one random slot; each other
    /// kind drawn, never the solo kind, then takes 2 to 8 slots, capped by the slots left, until
    /// none remain.
    /// </summary>
    public static void FindSoloGameRoundReset(bool firstRound = false)
    {
        MinigameIdleFlowerList.ForEach((Flower flower) =>
        {
            flower.FlowerIcon.SetAlpha(1);

            flower.FlowerIcon.SetActive(true);

            flower.RetrieveFlower();
        }, false);

        MinigameIdleFlowerList = new List<Flower>();

        FindSoloGameFlowerIDs = new List<int>();

        var tempIndexList = new List<int>(FindSoloGameSlotIDs);

        FlowerInfo tempInfo;

        if (firstRound && !MinigameAward.HaveNewFlowerFlag)
        {
            tempInfo = GardenManager.GetFlowerInfo(MinigameAward.UnlockFlowerID);
        }
        else
        {
            tempInfo = GardenManager.GetFlowerInfoDict().Random(false, flowerIndo => flowerIndo.Unlock);
        }

        FindSoloGameFlowerIDs.Add(tempInfo.ID);

        MinigameIdleFlowerList.Add(ResourceManager.GetFlower(tempInfo, MinigameSlots[tempIndexList.Random(1, true, true, null)[0]]));

        while (tempIndexList.Count > 0)
        {
            tempInfo = GardenManager.GetFlowerInfoDict().Random(false, info => info.Unlock && info.ID != FindSoloGameFlowerIDs[0]);

            // With one slot left, a new kind would also appear only once, so the draw repeats
            // until it is a kind already placed, which keeps the solo kind unique.
            if (tempIndexList.Count == 1)
            {
                if (!FindSoloGameFlowerIDs.Contains(tempInfo.ID))
                    continue;
            }
            else
            {
                FindSoloGameFlowerIDs.UniqueAdd(tempInfo.ID);
            }

            // Integer Range(2, 9) gives 2 to 8. With 8 slots left, a draw of 7 leaves one, which
            // the branch above handles.
            var tempNum = Mathf.Min(UnityEngine.Random.Range(2, 9), tempIndexList.Count);

            for (int i = 0; i < tempNum; i++)
            {
                MinigameIdleFlowerList.Add(ResourceManager.GetFlower(tempInfo, MinigameSlots[tempIndexList.Random(1, true, true, null)[0]]));
            }
        }

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            // Icons start at the tween's destination, the state TweenForSr reaches, so
            // FindSoloGameRoundBegin reveals them with TweenBacSr.
            MinigameIdleFlowerList[i].FlowerIcon.CreateTweenSr(1f, 0f, 0.25f, true, false, Curve.EaseOutQuad, false, true).AlphaOnly = true;

            MinigameIdleFlowerList[i].FlowerIcon.GetTweenSr().InDestination = true;
        }

        // 随机正确答案和错误答案索引
        var idList = new List<int>() { FindSoloGameFlowerIDs[0] };

        // The three choices always include the solo kind. With only one other kind, the list
        // becomes that kind twice with the solo kind inserted at position 0, 1 or 2: solo 3, other
        // 7 and an insert at 1 give [7, 3, 7]. With more kinds, two more drawn from
        // FindSoloGameFlowerIDs join it and Disturb reorders the list.
        if (FindSoloGameFlowerIDs.Count == 2)
        {
            idList.Add(FindSoloGameFlowerIDs[1]);

            idList.Add(FindSoloGameFlowerIDs[1]);

            idList.RemoveAt(0);

            idList.Insert(UnityEngine.Random.Range(0, 3), FindSoloGameFlowerIDs[0]);
        }
        else if (FindSoloGameFlowerIDs.Count > 2)
        {
            idList.AddRange(FindSoloGameFlowerIDs.Random(2, true, false, id => id != idList[0]));

            idList = idList.Disturb();
        }
        else
        {
            // Fewer than two kinds leaves no wrong answer to show.
            throw new Exception();
        }

        ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon7, GardenManager.GetFlowerInfo(idList[0]).Icon).Resize(true, GardenManager.GetFlowerInfo(idList[0]).minigameSize, GardenManager.GetFlowerInfo(idList[0]).minigameSize);

        ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon8, GardenManager.GetFlowerInfo(idList[1]).Icon).Resize(true, GardenManager.GetFlowerInfo(idList[1]).minigameSize, GardenManager.GetFlowerInfo(idList[1]).minigameSize);

        ResourceManager.SetSprite(CanvasLabel.D_FlowerIcon9, GardenManager.GetFlowerInfo(idList[2]).Icon).Resize(true, GardenManager.GetFlowerInfo(idList[2]).minigameSize, GardenManager.GetFlowerInfo(idList[2]).minigameSize);

        // Rebinds each answer button to its kind and position. tempID and tempIndex are copied per
        // pass so each listener keeps its own values. In the tutorial's first round the right
        // button also reports to the tutorial and is kept for FindSoloGameRoundBegin.
        for (int i = 0; i < idList.Count; i++)
        {
            var tempID = idList[i];

            var tempIndex = i;

            if (firstRound && TutorialManager.FindSoloMinigameTutorial && tempID == FindSoloGameFlowerIDs[0])
            {
                FindSoloGameCorrectButtonParent = D_FindSoloGameBtns[i];

                var tempComp = FindSoloGameCorrectButtonParent.GetComponent<Button>();

                tempComp.onClick.RemoveAllListeners();

                tempComp.onClick.AddListener(delegate
                {
                    OnFindSoloGameButtonClick(tempID, tempIndex);

                    TutorialManager.EndClickFindSoloCorrectButton();
                });
            }
            else
            {
                var tempComp = D_FindSoloGameBtns[i].GetComponent<Button>();

                tempComp.onClick.RemoveAllListeners();

                tempComp.onClick.AddListener(delegate
                {
                    OnFindSoloGameButtonClick(tempID, tempIndex);
                });
            }
        }
    }

    /// <summary>
    /// Reveals the answer buttons and flower icons, starts the unlock effect on the solo flower in
    /// the first round, and in the tutorial points at the right button's child at index 1.
    /// </summary>
    public static void FindSoloGameRoundBegin(bool firstRound = false)
    {
        if (firstRound && !MinigameAward.HaveNewFlowerFlag)
        {
            MinigameIdleFlowerList[0].PlayNewFlowerEffec();
        }

        ResourceManager.Get(CanvasLabel.D_FlowerBtn7, true).TweenReForCG();

        ResourceManager.Get(CanvasLabel.D_FlowerBtn8, true).TweenReForCG();

        ResourceManager.Get(CanvasLabel.D_FlowerBtn9, true).TweenReForCG();

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].FlowerIcon.TweenBacSr();
        }

        if (firstRound && TutorialManager.FindSoloMinigameTutorial)
        {
            TutorialManager.ShowFindSoloCorrectButton(FindSoloGameCorrectButtonParent.GetChild(1), FindSoloGameCorrectButtonParent);
        }
    }

    /// <summary>
    /// Answer phase of FindMissing, run after the board has faded. The idle flowers are shuffled
    /// and all but the first tween back in, so the first stays hidden and its kind is the answer.
    /// Distinct kinds are then gathered with the hidden one first, and the first three become the
    /// right choice and two wrong ones, which needs at least three kinds on the board.
    /// </summary>
    public static void FindMissingGameRoundStartOperate()
    {
        var tempList = new List<Flower>(MinigameIdleFlowerList);

        tempList = tempList.Disturb();

        for (int i = 1; i < tempList.Count; i++)
        {
            tempList[i].FlowerIcon.TweenBacSr();
        }

        if (FindMissingNewFlower != null)
        {
            FindMissingNewFlower.PlayNewFlowerEffec();
        }

        var tempList2 = new List<Flower>();
        tempList2.Add(tempList[0]);

        for (int i = 1; i < tempList.Count; i++)
        {
            var tempIndex = i;
            if (!tempList2.MyContains((Flower flower) => flower.ID == tempList[tempIndex].ID))
            {
                tempList2.Add(tempList[tempIndex]);
            }
        }

        var tempIconList = new List<Image>();
        for (int i = 0; i < D_FindMissingGameIcons.Count; i++)
        {
            tempIconList.Add(D_FindMissingGameIcons[i].GetComponent<Image>());
        }
        var tempBtnList = new List<Button>();
        for (int i = 0; i < D_FindMissingGameBtns.Count; i++)
        {
            tempBtnList.Add(D_FindMissingGameBtns[i].GetComponent<Button>());
        }

        FindMissingCorrectFlower = tempList2[0];

        // The right choice goes to a random one of the three positions; removing that position
        // from both lists leaves the other two aligned for the wrong choices.
        var tempImage = tempIconList.Random(1, true, false, null)[0];

        var tempIconIndex = tempIconList.IndexOf(tempImage);

        var tempBtn = tempBtnList[tempIconIndex];

        tempIconList.RemoveAt(tempIconIndex);

        tempBtnList.RemoveAt(tempIconIndex);

        tempImage.sprite = tempList2[0].FlowerInfo.Icon;

        tempIconList[0].sprite = tempList2[1].FlowerInfo.Icon;

        tempIconList[1].sprite = tempList2[2].FlowerInfo.Icon;

        tempImage.Resize(true, tempList2[0].FlowerInfo.minigameSize, tempList2[0].FlowerInfo.minigameSize);

        tempIconList[0].Resize(true, tempList2[1].FlowerInfo.minigameSize, tempList2[1].FlowerInfo.minigameSize);

        tempIconList[1].Resize(true, tempList2[2].FlowerInfo.minigameSize, tempList2[2].FlowerInfo.minigameSize);

        tempBtn.TweenForCG();

        tempBtnList[0].TweenForCG();

        tempBtnList[1].TweenForCG();

        // Listeners are replaced every round so handlers from earlier rounds cannot fire.
        tempBtn.onClick.RemoveAllListeners();

        tempBtnList[0].onClick.RemoveAllListeners();

        tempBtnList[1].onClick.RemoveAllListeners();

        tempBtn.onClick.AddListener(delegate
        {
            OnFindMissingGameRightButtonClick(tempBtn, tempImage);
        });

        tempBtnList[0].onClick.AddListener(delegate
        {
            OnFindMissingGameWrongButtonClick(tempBtnList[0], tempIconList[0]);
        });

        tempBtnList[1].onClick.AddListener(delegate
        {
            OnFindMissingGameWrongButtonClick(tempBtnList[1], tempIconList[1]);
        });

        // tempIconIndex is also the arrow and button index, so the tutorial points at the right
        // choice.
        if (TutorialManager.FindMissingMinigameTutorial)
        {
            TutorialManager.ShowFindMissingCorrectButton(D_FindMissingGameArrows[tempIconIndex], D_FindMissingGameBtns[tempIconIndex]);

            tempBtn.AddButtonEventOnetime(TutorialManager.EndClickFindMissingCorrectButton);
        }
    }

    /// <summary>
    /// After a right answer: stops the unlock effect, fades the board and after 0.5 s builds and
    /// shows the next board if the game is still running.
    /// </summary>
    public static void FindMissingGameRoundEnd()
    {
        if (FindMissingNewFlower != null)
        {
            FindMissingNewFlower.StopNewFlowerEffec();
        }

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].FlowerIcon.TweenForSr();
        }

        DelayCall.Call(0.5f, () =>
        {
            if (Game)
            {
                FindMissingGameRoundReset(false);

                FindMissingGameRoundBegin();
            }
        });
    }

    /// <summary>
    /// Builds a FindMissing board of nine flowers. Later rounds shorten the display time down to
    /// its minimum and retrieve the old flowers. Without a flower to unlock, three different
    /// unlocked kinds take slots 0 to 2 and six random unlocked kinds take slots 3 to 8. With one,
    /// it takes a random slot, and two other different kinds plus six random ones use positions 0
    /// to 7 of tempSlotIDList. Either way the board holds three kinds for the choices and needs
    /// that many unlocked.
    /// </summary>
    public static void FindMissingGameRoundReset(bool firstRound)
    {
        if (!firstRound)
        {
            FindMissingGameCurrentFadeTime -= FindMissingGameDecreaseTime;

            FindMissingGameCurrentFadeTime = Mathf.Max(FindMissingGameCurrentFadeTime, FindMissingGameFlowerMinDisplayTime);

            for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
            {
                MinigameIdleFlowerList[i].RetrieveFlower();
            }

            MinigameIdleFlowerList = new List<Flower>();
        }

        var tempSlotIDList = new List<int>(FindMissingGameSlotIDs);

        Flower tempFlower;

        if (MinigameAward.HaveNewFlowerFlag)
        {
            FindMissingNewFlower = null;

            var tempInfoList = GardenManager.GetFlowerInfoDict().Values.ToList();

            for (int i = 0; i < tempInfoList.Count; i++)
            {
                // Stepping i back after RemoveAt rechecks the entry that slid into this index.
                if (!tempInfoList[i].Unlock)
                {
                    tempInfoList.RemoveAt(i);
                    i--;
                }
            }

            tempInfoList = tempInfoList.Disturb();

            for (int i = 0; i < 3; i++)
            {
                tempFlower = ResourceManager.GetFlower(tempInfoList[i], MinigameSlots[tempSlotIDList[i]]);

                MinigameIdleFlowerList.Add(tempFlower);
            }

            for (int i = 3; i < 9; i++)
            {
                tempFlower = ResourceManager.GetFlower(tempInfoList.Random(1, true, false, null)[0], MinigameSlots[tempSlotIDList[i]]);

                MinigameIdleFlowerList.Add(tempFlower);
            }
        }
        else
        {
            var tempSlotIndex = tempSlotIDList.Random(1, true, true, null)[0];

            FindMissingNewFlower = ResourceManager.GetFlower(GardenManager.GetFlowerInfo(MinigameAward.UnlockFlowerID), MinigameSlots[tempSlotIndex]);

            MinigameIdleFlowerList.Add(FindMissingNewFlower);

            var tempInfoList = GardenManager.GetFlowerInfoDict().Values.ToList();

            for (int i = 0; i < tempInfoList.Count; i++)
            {
                if (!tempInfoList[i].Unlock || tempInfoList[i].ID == MinigameAward.UnlockFlowerID)
                {
                    tempInfoList.RemoveAt(i);
                    i--;
                }
            }

            tempInfoList = tempInfoList.Disturb();

            for (int i = 0; i < 2; i++)
            {
                tempFlower = ResourceManager.GetFlower(tempInfoList[i], MinigameSlots[tempSlotIDList[i]]);

                MinigameIdleFlowerList.Add(tempFlower);
            }

            for (int i = 2; i < 8; i++)
            {
                tempFlower = ResourceManager.GetFlower(tempInfoList.Random(1, true, false, null)[0], MinigameSlots[tempSlotIDList[i]]);

                MinigameIdleFlowerList.Add(tempFlower);
            }
        }

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].FlowerIcon.CreateTweenSr(1f, 0f, 0.25f, true, false, Curve.EaseOutQuad, false, true);

            MinigameIdleFlowerList[i].FlowerIcon.GetTweenSr().InDestination = true;
        }
    }

    /// <summary>
    /// Shows the board and arms the display countdown with the current display time.
    /// </summary>
    public static void FindMissingGameRoundBegin()
    {
        if (FindMissingNewFlower != null)
        {
            FindMissingNewFlower.PlayNewFlowerEffec();
        }

        FindMissingGameFadeTimer = FindMissingGameCurrentFadeTime;

        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].FlowerIcon.TweenBacSr();
        }
    }

    /// <summary>
    /// Display phase over: fades every icon and, after FindMissingGameFlowerDisappearTime (0.5 s),
    /// starts the answer phase.
    /// </summary>
    public static void FindMissingFadeFlowers()
    {
        for (int i = 0; i < MinigameIdleFlowerList.Count; i++)
        {
            MinigameIdleFlowerList[i].FlowerIcon.TweenForSr();
        }

        if (FindMissingNewFlower != null)
        {
            FindMissingNewFlower.StopNewFlowerEffec();
        }

        DelayCall.Call(FindMissingGameFlowerDisappearTime, FindMissingGameRoundStartOperate);
    }

    /// <summary>
    /// Right FindMissing choice: adds 60 at the hidden flower, tweens it back in, hides all three
    /// choices and ends the round 0.5 s later.
    /// </summary>
    public static void OnFindMissingGameRightButtonClick(Button button, Image icon)
    {
        if (!Game)
            return;

        if (Panalty)
            return;

        ResourceManager.GetHudText(string.Format("+{0}", FindMissingCorrectScore), Color.white, 90, FindMissingCorrectFlower.ChildDic[FlowerLabel.ScorePos], ResourceManager.Get(CanvasLabel.D_HudParent, true), true, 7.5f, 0.5f, 0.5f);

        Score += FindMissingCorrectScore;

        FindMissingCorrectFlower.PlayFlashLight();

        FindMissingCorrectFlower.FlowerIcon.TweenBacSr();

        AudioManager.PlayClip(AudioLabel.ClickButton);

        for (int i = 0; i < D_FindMissingGameBtns.Count; i++)
        {
            D_FindMissingGameBtns[i].TweenBacCG();
        }

        DelayCall.Call(0.5f, FindMissingGameRoundEnd);
    }

    /// <summary>
    /// Wrong choice: starts the penalty for PanaltyTime, grays the chosen icon and shakes its
    /// button.
    /// </summary>
    public static void OnFindMissingGameWrongButtonClick(Button button, Image icon)
    {
        if (!Game)
            return;

        if (Panalty)
            return;

        Panalty = true;

        PanaltyTimer = PanaltyTime;

        icon.TweenForGra();

        button.Shake(0.5f, 3, new Vector3(20, 0, 0), Curve.EaseOutQuad);

        AudioManager.PlayClip(AudioLabel.Error);
    }

    /// <summary>
    /// Unity calls this when the app is paused or resumed. The parameter hides the static pause
    /// field, so this checks the app's state, not the game's Pause. On resume, outside the
    /// new-player tutorial, a running or counting-down game is quit by invoking the D_Quit button's
    /// click.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause == false && !TutorialManager.NewplayerTutorial)
        {
            if (Game || IsPrepare)
            {
                ResourceManager.Get<Button>(CanvasLabel.D_Quit, true).onClick.Invoke();
            }
        }
    }

}
