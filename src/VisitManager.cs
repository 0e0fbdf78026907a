/*
 * Lets the player pay coins to visit another player's garden and builds that garden in place of
 * their own, then rebuilds their own garden on exit. While active, Update keeps a cache of random
 * garden configs filled from the server, and LateUpdate makes the visiting player wander. Visit
 * charges the cost, starts a black-mask tween and a config pull at the same time, and the
 * parameterless EnterVisiteeGarden only builds the scene once both IsPullConfigComplete and
 * IsBlackMaskTweenComplete are set. On the first entry of a visit chain, the player's own plants,
 * elves and scenery flags are stored in static fields so that StartExitVisiteeGarden can restore
 * them. Init must run before any visit, because the cost formula, rates and countdown tween come
 * from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Xml;
using LitJson;

public class VisitManager : Regist{
    /// <summary>
    /// The initial value is replaced in Init by the count of tip entries found plus one, because it
    /// is used as the exclusive upper bound of Random.Range in ShowTip.
    /// </summary>
    public static int MaxTipAmt = 10;
    /// <summary>
    /// Update stops requesting random configs once UnusedDataList holds more than this many
    /// entries. With 8, fetching stops at 9 cached entries.
    /// </summary>
    public static int MaxStachConfigAmt = 8;
    public static int visitCost;
    /// <summary>
    /// Setting the cost also rewrites the cost label, so the UI label named by C_CostLab must be
    /// available before the first assignment in Init.
    /// </summary>
    public static int VisitCost
    {
        get
        {
            return visitCost;
        }
        set
        {
            visitCost = value;
            // The label shows the coin sprite tag followed by the integer cost.
            ResourceManager.Get<Text>(CanvasLabel.C_CostLab, true).text = TransferLabel.CoinSprite + VisitCost;
        }
    }
    /// <summary>
    /// Number of countdown steps shown on the visit button. A value of 0 disables both the
    /// countdown tween and the button lock in Visit.
    /// </summary>
    public static int VisitCDTime;
    /// <summary>
    /// Chance, from 0 to 1, that CreateFakeConfig plants every candidate flower instead of planting
    /// each one with a 0.65 chance.
    /// </summary>
    public static float FancyGardenRate;
    /// <summary>
    /// Chance, from 0 to 1, that entering a garden marks one random planted flower as holding an
    /// award.
    /// </summary>
    public static float CreateAwardRate;
    public static float FakeGardenRate;
    public static string VisitCostFml;
    public static string AwardMinFml;
    public static string AwardMaxFml;
    /// <summary>
    /// Init subscribes to both events, so the side panels change whenever a visited garden is
    /// entered or left.
    /// </summary>
    public static System.Action OnExitVisteeGarden;
    public static System.Action OnEnterVisteeGarden;

    /// <summary>
    /// Seconds accumulated since the last random-config request. It is compared against
    /// PullArchiveTime.
    /// </summary>
    public static float PullConfigTimer;
    public static float PullArchiveTime = 0.5f;
    public static bool Inited;
    /// <summary>
    /// True from the end of the first successful EnterVisiteeGarden until StartExitVisiteeGarden.
    /// While it is true, further visits skip saving the player's own state, so the saved state
    /// stays the one taken before the first hop.
    /// </summary>
    public static bool InVisit;
    /// <summary>
    /// These two flags form a join: the config arrival and the end of the mask tween each set their
    /// flag and call EnterVisiteeGarden(), and only the second call gets past the guard.
    /// </summary>
    public static bool IsPullConfigComplete;
    public static bool IsBlackMaskTweenComplete;

    /// <summary>
    /// Cached configs: Unused entries have not been visited yet, and Used entries are kept so they
    /// can be revisited at random when the unused cache is empty.
    /// </summary>
    public static List<VisitData> UsedDataList = new List<VisitData>();
    public static List<VisitData> UnusedDataList = new List<VisitData>();

    /// <summary>
    /// Details of the garden being visited, filled from its JSON reply and XML document while
    /// entering it.
    /// </summary>
    public static int VisiteeLevel;
    public static int VisiteeTotalSlot;
    public static int VisiteePraiseAmt;
    public static string VisiteeSerialNumber;
    public static Player VisiteePlayer;
    public static XmlNode VisiteeRootNode;
    public static XmlDocument VisiteeDocument;
    public static List<Slot> VisiteePlantList;

    /// <summary>
    /// The player's own bird, tree and rainbow visibility and their plant and elf lists, captured
    /// on the first entry and restored by StartExitVisiteeGarden.
    /// </summary>
    public static bool PlayerBirdFlag;
    public static bool PlayerTreeFlag;
    public static bool PlayerRainbowFlag;
    public static List<Slot> PlayerPlantList;
    public static List<ElfType> PlayerElfList;

    /// <summary>
    /// Polls the server for a random garden every PullArchiveTime seconds, 0.5 by default.
    /// Successful replies go to SavePulledConfig, and replies without an "l" key are ignored
    /// because no failure callback is passed.
    /// </summary>
    public void Update()
    {
        // The timer does not advance while the cache is over its cap, so fetching resumes at most
        // one interval after entries are consumed.
        if (UnusedDataList.Count > MaxStachConfigAmt)
        {
            return;
        }
        PullConfigTimer += Time.deltaTime;

        if (PullConfigTimer >= PullArchiveTime)
        {
            PullConfigTimer = 0;
            // Several requests may be in flight at once, so the cache can grow slightly past the
            // cap before the check stops further requests.
            HttpManager.GetRandomConfig((data) => PullConfigCallback(data, null, SavePulledConfig));
        }
    }
    public static float moveTimer;
    public static Player selfPlayer;
    /// <summary>
    /// While a visit is active, the visiting player takes a random walk step every 3 seconds and
    /// its depth is refreshed every frame.
    /// </summary>
    public void LateUpdate()
    {
        if (selfPlayer != null)
        {
            moveTimer += Time.deltaTime;
            if (moveTimer > 3)
            {
                moveTimer = 0;
                PlayerDirection direction = PlayerDirection.Right;
                // Left and right are equally likely.
                if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                {
                    direction = PlayerDirection.Left;
                }
                Vector2 position = new Vector2(UnityEngine.Random.Range(0f, 2.5f), 0);
                if (direction == PlayerDirection.Right)
                {
                    // The offset is 0 to 2.5 units along x, and it is negated when the player
                    // faces Right.
                    position.x *= -1;
                }
                selfPlayer.Flip(direction);

                TweenVec tween = selfPlayer.CreateTweenVecOffset2D(position, 1, true, true, true, Curve.EaseOutQuad, false);
                selfPlayer.TweenForVec();
                selfPlayer.PlayAnim(Player.WalkAnimationName);
                tween.OnForwardFinish += () => selfPlayer.PlayAnim(Player.IdleAnimationName);
            }
            // Runs every frame, not only on walk steps, so the depth follows the tweened position.
            selfPlayer.ResetDepth();
        }
    }

    /// <summary>
    /// Reads tip count, visit formulas and rates from config, builds the visit countdown tween, and
    /// subscribes the panel handlers. Each call adds the handlers again, so it is meant to run
    /// once.
    /// </summary>
    public static void Init()
    {
        MaxTipAmt = 0;
        for (int i = 1; i < 100; i++)
        {
            if (Language.ContainNode(LanguageLabel.Tip, LanguageLabel.Tip + i))
            {
                MaxTipAmt++;
            }
        }
        // Example: if Tip1 to Tip5 exist, MaxTipAmt becomes 6 and ShowTip draws 1 to 5. Only the
        // number of matches is counted, so tip labels are assumed to be numbered from 1 without
        // gaps.
        MaxTipAmt++;

        // The attributes are read by position, so their order in the visit config fixes their
        // meaning: 1 is the award rate, 2 and 3 are the award formulas, 4 is the countdown steps,
        // 5 is the cost formula, 6 is the fake rate and 7 is the fancy rate. The cost formula is
        // evaluated with "l" bound to the garden level and floored.
        XmlAttributeCollection attr = ConfigManager.GetVisitConfig();
        VisitCostFml = attr[5].Value;
        VisitCost = Mathf.FloorToInt((float)Auxiliary.FmlParse(VisitCostFml, "l", Manager.GardenLevel.ToString()));
        AwardMinFml = attr[2].Value;
        AwardMaxFml = attr[3].Value;
        VisitCDTime = int.Parse(attr[4].Value);
        FancyGardenRate = float.Parse(attr[7].Value);
        CreateAwardRate = float.Parse(attr[1].Value);
        FakeGardenRate = float.Parse(attr[6].Value);

        // Builds a scale stream on the visit label with two steps per countdown number: shrink
        // from 0.75 to 0.4, then from 0.4 to 0, each lasting 0.25 s.
        if (VisitCDTime != 0)
        {
            Text text = ResourceManager.Get<Text>(CanvasLabel.C_VisitLab, true);
            List<float> timerOffsetList = new List<float>();
            List<float> durationList = new List<float>();
            List<VecPair> vecPairList = new List<VecPair>();
            List<UnityAction> onForwardFinishList = new List<UnityAction>();
            Vector3 vecFrom = new Vector3(0.75f, 0.75f, 0.75f);
            Vector3 vecTo = new Vector3(0.4f, 0.4f, 0.4f);
            Vector3 vecLast = new Vector3(0, 0, 0);
            // A 0.5 s offset precedes the first step of each pair, and the second step follows
            // with no offset.
            for (int i = 0; i < VisitCDTime - 1; i++)
            {
                timerOffsetList.Add(0.5f);
                timerOffsetList.Add(0f);
            }
            timerOffsetList.Add(0.5f);
            for (int i = 0; i < VisitCDTime; i++)
            {
                durationList.Add(0.25f);
                durationList.Add(0.25f);
                vecPairList.Add(new VecPair(vecFrom, vecTo));
                vecPairList.Add(new VecPair(vecTo, vecLast));
                // The copy gives each lambda its own index. With VisitCDTime 3, the first steps
                // set the text to 3, 2 and then 1, each with a click sound.
                int tempInt = i;
                onForwardFinishList.Add(() => {
                    text.text = (VisitCDTime - tempInt).ToString();
                    AudioManager.PlayClip(AudioLabel.ClickButton);
                });
                onForwardFinishList.Add(null);
            }
            TweenRoot root = ResourceManager.Get(CanvasLabel.C_VisitLab, true).CreateStreamScale(timerOffsetList,
                             durationList,
                             vecPairList, true, false, Curve.EaseOutQuad, false, onForwardFinishList);
            root.OnForwardFinish += () => {
                AudioManager.PlayClip(AudioLabel.Bubble);
            };
        }
        

        // On entering a visited garden, both panel toggle groups are hidden, the right panel's
        // open button is clicked, and the left panel is opened if it is closed.
        OnEnterVisteeGarden += () => {
            ResourceManager.SetActive(CanvasLabel.C_OpenCloseRightSidePanelButtons, false);
            //right panel
            ResourceManager.Get<Button>(CanvasLabel.C_OpenSidePanelButton, true).onClick.Invoke();
            //left panel
            if (!LeftSidePanel.isOpen)
            {
                ResourceManager.Get<Button>(CanvasLabel.C_OpenLeftSidePanelButton, true).onClick.Invoke();
            }
            ResourceManager.SetActive(CanvasLabel.C_OpenCloseLeftSidePanelButtons, false);
        };
        // Leaving restores both toggle groups and refreshes the left panel.
        OnExitVisteeGarden += () => {
            ResourceManager.SetActive(CanvasLabel.C_OpenCloseRightSidePanelButtons, true);
            ResourceManager.SetActive(CanvasLabel.C_OpenCloseLeftSidePanelButtons, true);
            LeftSidePanel.Refresh();
        };
        // UpdateVisitCost checks this flag, because VisitCostFml is only set above.
        Inited = true;
    }

    public static void OnStartEnterVisiteeGarden()
    {
        ResourceManager.SetActive(CanvasLabel.C_FashionShowButton, false);
        ResourceManager.SetActive(CanvasLabel.C_EnterPlazaRoom0, false);
    }
    /// <summary>
    /// Entry point once a config has arrived. It stores praise count, serial number and document,
    /// marks the pull complete, and then tries the join.
    /// </summary>
    public static void EnterVisiteeGarden(VisitData visitData)
    {
        // Setting this first lets the following EnterVisiteeGarden() call proceed if the mask
        // tween has already finished.
        IsPullConfigComplete = true;

        VisiteePraiseAmt = int.Parse(visitData.JsonData["p"].ToString());
        // The "i" key is optional. Without it, the serial number keeps whatever PullConfig set, or
        // the value from a previous visit.
        if (visitData.JsonData.Inst_Object.ContainsKey("i"))
        {
            VisiteeSerialNumber = visitData.JsonData["i"].ToString();
        }
        VisiteeDocument = visitData.Document;
        SetVisiteeCommentPanel();

        // Returns early if the black mask is still tweening. The mask's finish callback in Visit
        // makes the second call.
        EnterVisiteeGarden();
        
        // Raised right after the join attempt, whether or not the garden was built on this call.
        ExAction.SafeInvoke(OnEnterVisteeGarden);
		if (Application.isEditor) {
			Debug.Log (VisiteeSerialNumber);
        }
    }
    /// <summary>
    /// Returns to the player's own garden. It restores the HUD, rebuilds pages and slots for the
    /// player's TotalSlot, replants from the saved plant list, restores scenery and elves, and
    /// recreates the player's own character.
    /// </summary>
    public static void StartExitVisiteeGarden()
    {
        ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenForCG();
        HideTip();

        ResourceManager.SetActive(CanvasLabel.C_Visit, true);
        ResourceManager.SetActive(CanvasLabel.C_Coin, true);
        ResourceManager.SetActive(CanvasLabel.C_Group1, true);
        ResourceManager.SetActive(CanvasLabel.C_Group2, true);
        ResourceManager.Get<Button>(CanvasLabel.C_NickNameBK, true).interactable = true;

        ResourceManager.SetActive(CanvasLabel.C_Return, false);
        ResourceManager.SetActive(CanvasLabel.C_Garden, false);
        GardenManager.InMinigameFlag = true;
        // Clears the visited garden's flowers before the slot pages are recycled and recreated.
        GardenManager.RetriveAllFlower();

        //ui
        for (int i = 0; i < GardenManager.SlotPageList.Count; i++)
        {
            // Each existing page is handed back to ResourceManager before the lists are replaced
            // with empty ones, which CreatePage then fills.
            ResourceManager.Save(GardenManager.SlotPageList[i], false);
        }
        GardenManager.SlotPageList = new List<Transform>();
        GardenManager.SlotList = new List<Slot>();
        GardenManager.SlotPageList = new List<Transform>();
        Garden.ResetPage();
        Garden.PagePos = new List<Vector3>();

        int page = GardenManager.DefaultSlotPage;
        if (GardenManager.TotalSlot >= GardenManager.CriticalSlotIndex)
        {
            // Above the critical slot index, pages grow by one per TotalSlotInOnePage slots,
            // starting from 3. For example, if CriticalSlotIndex were 12 and TotalSlotInOnePage 6,
            // 20 slots would give 8/6+3 = 4 pages.
            page = (GardenManager.TotalSlot - GardenManager.CriticalSlotIndex) / GardenManager.TotalSlotInOnePage + 3;
        }
        for (int i = 0; i < page; i++)
        {
            GardenManager.CreatePage();
        }
        
        // Slots below the owned count get Lock and Available set to true, and all later slots get
        // both set to false.
        for (int i = 0; i < GardenManager.SlotList.Count; i++)
        {
            if (i < GardenManager.TotalSlot)
            {
                GardenManager.SlotList[i].Lock = true;
                GardenManager.SlotList[i].Available = true;
            }
            else
            {
                GardenManager.SlotList[i].Lock = false;
                GardenManager.SlotList[i].Available = false;
            }
        }
        // The parameterless GetPlantList reads the list saved by SavePlantList on the first entry,
        // so the player's own plants come back.
        List<KV<int,int>> kvList = ConfigManager.GetPlantList();
        for (int i = 0; i < kvList.Count; i++)
        {
            GardenManager.PlantFlower(kvList[i].Key, kvList[i].Value);
        }
        //rest config
        if (PlayerBirdFlag)
        {
            // Each scenery piece is snapped to its tween destination if it was active before the
            // visit, and to its origin otherwise.
            ResourceManager.Get(GardenLabel.BirdPivot,true).GetTweenSr().InDestination = true;
        }
        else
        {
            ResourceManager.Get(GardenLabel.BirdPivot, true).GetTweenSr().InOrigin = true;
        }
        if (PlayerTreeFlag)
        {
            ResourceManager.Get(GardenLabel.GardenLeftTree,true).GetTweenSr().InDestination = true;
            ResourceManager.Get(GardenLabel.GardenRightTree,true).GetTweenSr().InDestination = true;
        }
        else
        {
            ResourceManager.Get(GardenLabel.GardenLeftTree, true).GetTweenSr().InOrigin = true;
            ResourceManager.Get(GardenLabel.GardenRightTree, true).GetTweenSr().InOrigin = true;
        }
        if (PlayerRainbowFlag)
        {
            ResourceManager.Get(GardenLabel.GardenRainbow,true).GetTweenSr().InDestination = true;
        }
        else
        {
            ResourceManager.Get(GardenLabel.GardenRainbow, true).GetTweenSr().InOrigin = true;
        }

        // selfPlayer, parented to the visitee, and the visitee character are both destroyed.
        // Unity's overloaded null check then treats selfPlayer as null, so LateUpdate stops and
        // the next visit captures a fresh player.
        MonoBehaviour.DestroyImmediate(selfPlayer.gameObject);
        MonoBehaviour.DestroyImmediate(PlayerManager.Player.gameObject);
        // The label is removed so that GetPlayer registers a newly built player under it.
        ResourceManager.TransformDictionary.Remove(PlayerLabel.Player);
        PlayerManager.Instance.GetPlayer();
        UIManager.SetEnterMinigameGameLabel();

        Garden.PlayerPos = new List<Vector3>();
        Garden.Player = ResourceManager.Get(PlayerLabel.Player, true);
        Garden.PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.RightPos].position);
        Garden.PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.LeftPos].position);

        // A copy is used so later changes to GardenManager.ElfList do not alter the saved list.
        GardenManager.ElfList = new List<ElfType>(PlayerElfList);

        // Resetting InVisit makes the next visit capture the player's state again.
        InVisit = false;
        IsPullConfigComplete = false;
        IsBlackMaskTweenComplete = false;
        
        SetPlayerPraise();
        SetPlayerCommentPanel();
        SetPlayerRankPanel();
        SetPlayerNickName();

        // Raised last, after the HUD and player are restored, so LeftSidePanel.Refresh sees the
        // player's own data.
        ExAction.SafeInvoke(OnExitVisteeGarden);
    }
    /// <summary>
    /// The fashion show and plaza buttons come back only once the player's garden level reaches the
    /// plaza tutorial level.
    /// </summary>
    public static void OnStartExitVisiteeGarden()
    {
        if (Manager.GardenLevel >= TutorialManager.PlazaRoomTutorialLevel)
        {
            ResourceManager.SetActive(CanvasLabel.C_FashionShowButton, true);
            ResourceManager.SetActive(CanvasLabel.C_EnterPlazaRoom0, true);
        }
    }
    /// <summary>
    /// Builds the visited garden from VisiteeDocument. It does nothing until both the config and
    /// the mask tween are done, which makes it safe to call from either completion.
    /// </summary>
    public static void EnterVisiteeGarden()
    {
        if (!IsPullConfigComplete || !IsBlackMaskTweenComplete)
        {
            return;
        }
        // Plays the mask's forward tween now that the scene is about to be swapped.
        ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenForCG();
        SetVisiteePraise(VisiteeDocument);
        VisiteeRootNode = VisiteeDocument.SelectSingleNode(PlayerConfigLabel.RootNode);

        ResourceManager.SetActive(CanvasLabel.C_Coin, false);
        ResourceManager.SetActive(CanvasLabel.C_Group1, false);
        ResourceManager.SetActive(CanvasLabel.C_Group2, false);

        ResourceManager.Get<Button>(CanvasLabel.C_NickNameBK, true).interactable = false;

        ResourceManager.SetActive(CanvasLabel.C_Garden, true);

        // Stars, elves and the ad chest are removed only when coming from the player's own garden.
        // On a hop between visited gardens they were already removed.
        if (!InVisit)
        {
            GardenManager.RetrieveAllStar();
            GardenManager.RetrieveAllElf();
            IAPManager.RetrieveADChest();
            GardenManager.StarList = new List<Star>();
        }
        
        // The add-friend button is hidden when the visited serial number is already in the friend
        // list.
        if (FriendPanel.FriendAccountDatas.MyContains(data => data.SerialNumber == VisiteeSerialNumber))
        {
            ResourceManager.SetActive(CanvasLabel.C_AddFriendButton, false);
        }
        else
        {
            ResourceManager.SetActive(CanvasLabel.C_AddFriendButton, true);
        }

        ResourceManager.SetActive(CanvasLabel.C_Return, true);
        GardenManager.InMinigameFlag = false;

        // Only the left tree is checked, because both trees are switched together. Captured before
        // the next block hides all scenery.
        if (!InVisit)
        {
            if (ResourceManager.Get(GardenLabel.BirdPivot, true).gameObject.activeSelf)
            {
                PlayerBirdFlag = true;
            }
            if (ResourceManager.Get(GardenLabel.GardenLeftTree, true).gameObject.activeSelf)
            {
                PlayerTreeFlag = true;
            }
            if (ResourceManager.Get(GardenLabel.GardenRainbow, true).gameObject.activeSelf)
            {
                PlayerRainbowFlag = true;
            }
        }

        // All scenery is hidden first, and the visitee's abilities below snap the pieces they own
        // to their destinations.
        ResourceManager.SetActive(GardenLabel.BirdPivot, false);
        ResourceManager.SetActive(GardenLabel.GardenLeftTree, false);
        ResourceManager.SetActive(GardenLabel.GardenRightTree, false);
        ResourceManager.SetActive(GardenLabel.GardenRainbow, false);
        
        // The visitee's slot count is the default, plus the first attribute of the ExtraSlot node,
        // plus one for every Ability6 to Ability24 at a nonzero level.
        VisiteeTotalSlot = GardenManager.DefaultUnlockSlot;
        VisiteeTotalSlot += int.Parse(VisiteeRootNode.SelectSingleNode(PlayerConfigLabel.ExtraSlot).Attributes[0].Value);

        // Saved only on the first hop, so the list restored on exit is the player's own.
        if (!InVisit)
        {
            PlayerElfList = new List<ElfType>(GardenManager.ElfList);
        }
        GardenManager.ElfList = new List<ElfType>();
        // Skill attribute 0 holds the skill name and attribute 3 its level.
        List<XmlAttributeCollection> skill = ConfigManager.GetSkillList(VisiteeRootNode);
        for (int i = 0; i < skill.Count; i++)
        {
            // Entries whose name lacks "Ability" are skipped.
            if (!skill[i][0].Value.Contains("Ability"))
            {
                continue;
            }

            // Ability1 carries the garden level and is read even when its level is 0.
            if (skill[i][0].Value == "Ability1")
            {
                VisiteeLevel = int.Parse(skill[i][3].Value);
                ResourceManager.SetText(CanvasLabel.C_GardenLab, Language.GetStr(LanguageLabel.UI__C_GardenLab) + VisiteeLevel);
                continue;
            }

            // Any other ability at level 0 is treated as not owned.
            if (int.Parse(skill[i][3].Value) == 0)
            {
                continue;
            }
            if (skill[i][0].Value == "Ability2")
            {
                ResourceManager.Get(GardenLabel.GardenRainbow, true).GetTweenSr().InDestination = true;
            }
            if (skill[i][0].Value == "Ability3")
            {
                ResourceManager.Get(GardenLabel.GardenLeftTree, true).GetTweenSr().InDestination = true;
                ResourceManager.Get(GardenLabel.GardenRightTree, true).GetTweenSr().InDestination = true;
            }
            if (skill[i][0].Value == "Ability4")
            {
                ResourceManager.Get(GardenLabel.BirdPivot, true).GetTweenSr().InDestination = true;
            }

            // Ability5 adds a yellow bee without an extra slot.
            if (skill[i][0].Value == "Ability5")
            {
                GardenManager.ElfList.Add(ElfType.Bee_Yellow);
            }
            // From Ability6 to Ability24, each owned ability adds one slot and one specific elf.
            if (skill[i][0].Value == "Ability6")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Bee_Purple);
            }
            if (skill[i][0].Value == "Ability7")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Bee_Blue);
            }
            if (skill[i][0].Value == "Ability8")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Bee_Red);
            }
            if (skill[i][0].Value == "Ability9")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Bee_White);
            }
            if (skill[i][0].Value == "Ability10")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Butterfly_Yellow);
            }
            if (skill[i][0].Value == "Ability11")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Butterfly_Purple);
            }
            if (skill[i][0].Value == "Ability12")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Butterfly_Blue);
            }
            if (skill[i][0].Value == "Ability13")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Butterfly_Red);
            }
            if (skill[i][0].Value == "Ability14")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Butterfly_White);
            }
            if (skill[i][0].Value == "Ability15")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Dragonfly_Yellow);
            }
            if (skill[i][0].Value == "Ability16")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Dragonfly_Purple);
            }
            if (skill[i][0].Value == "Ability17")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Dragonfly_Blue);
            }
            if (skill[i][0].Value == "Ability18")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Dragonfly_Red);
            }
            if (skill[i][0].Value == "Ability19")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Dragonfly_White);
            }
            if (skill[i][0].Value == "Ability20")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Beetle_Yellow);
            }
            if (skill[i][0].Value == "Ability21")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Beetle_Purple);
            }
            if (skill[i][0].Value == "Ability22")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Beetle_Blue);
            }
            if (skill[i][0].Value == "Ability23")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Beetle_Red);
            }
            if (skill[i][0].Value == "Ability24")
            {
                VisiteeTotalSlot++;
                GardenManager.ElfList.Add(ElfType.Beetle_White);
            }
        }

        // The player's plants are copied and the dress and plant list are saved before
        // RetriveAllFlower clears the garden. StartExitVisiteeGarden reads this saved list back.
        if (!InVisit)
        {
            PlayerPlantList = new List<Slot>(GardenManager.PlantSlotList);
            ConfigManager.SaveDress();
            ConfigManager.SavePlantList();
        }
        // The flowers currently planted are cleared, whether they are the player's own or the
        // previous visitee's.
        GardenManager.RetriveAllFlower();

        //ui
        for (int i = 0; i < GardenManager.SlotPageList.Count; i++)
        {
            ResourceManager.Save(GardenManager.SlotPageList[i], false);
        }
        GardenManager.SlotPageList = new List<Transform>();
        GardenManager.SlotList = new List<Slot>();
        GardenManager.SlotPageList = new List<Transform>();
        Garden.ResetPage();
        Garden.PagePos = new List<Vector3>();

        // Same page rule as on exit, applied to the visitee's slot count.
        int page = GardenManager.DefaultSlotPage;
        if(VisiteeTotalSlot >= GardenManager.CriticalSlotIndex)
        {
            page = (VisiteeTotalSlot - GardenManager.CriticalSlotIndex) / GardenManager.TotalSlotInOnePage + 3;
        }
        for (int i = 0; i < page; i++)
        {
            GardenManager.CreatePage();
        }

        // As on exit, slots below VisiteeTotalSlot get Lock and Available set to true, and the
        // rest get both set to false.
        for (int i = 0; i < GardenManager.SlotList.Count; i++) 
        {
            if(i < VisiteeTotalSlot)
            {
                GardenManager.SlotList[i].Lock = true;
                GardenManager.SlotList[i].Available = true;
            }
            else
            {
                GardenManager.SlotList[i].Lock = false;
                GardenManager.SlotList[i].Available = false;
            }
        }

        // Plants come from the visitee's XML, given as flower id and slot index pairs.
        List<KV<int 	, int>> kvList = ConfigManager.GetPlantList(VisiteeRootNode);
        for (int i = 0; i < kvList.Count; i++)
        {
            GardenManager.PlantFlower(kvList[i].Key, kvList[i].Value);
        }

        //player-------------------------------
        if(selfPlayer == null)
        {
            // On the first hop, the player's own character becomes selfPlayer. It is shifted by an
            // integer x from -2 to 1 and by 0.01 in z, and its colliders are disabled.
            selfPlayer = PlayerManager.Player;
            selfPlayer.transform.position += new Vector3(UnityEngine.Random.Range(-2, 2), 0);
            selfPlayer.transform.position += new Vector3(0, 0, 0.01f);
            selfPlayer.SetAllCollider(false);
        }
        else
        {
            // On later hops, selfPlayer already exists, so the previous visitee's character is
            // destroyed instead.
            MonoBehaviour.Destroy(PlayerManager.Player.gameObject);
        }
        // The label is removed so that GetPlayer registers the visitee under it.
        ResourceManager.TransformDictionary.Remove(PlayerLabel.Player);
        VisiteePlayer = PlayerManager.Instance.GetPlayer(VisiteeRootNode);
        VisiteePlayer.SetAllCollider(false);
        // Parenting selfPlayer to the visitee makes LateUpdate's walk offsets relative to the
        // visitee.
        selfPlayer.SetParent(VisiteePlayer.transform);
        
        Garden.PlayerPos = new List<Vector3>();
        Garden.Player = ResourceManager.Get(PlayerLabel.Player, true);
        Garden.PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.RightPos].position);
        Garden.PlayerPos.Add(PlayerManager.Player.ChildDic[PlayerLabel.LeftPos].position);       
        

        // When the roll passes and at least one slot is planted, exactly one random planted flower
        // gets the award flag.
        if(UnityEngine.Random.Range(0f,1f) <= CreateAwardRate)
        {
            if (GardenManager.PlantSlotList.Count > 0)
            {
                List<Slot> list = GardenManager.PlantSlotList.Random(1);
                list[0].PlantFlower.HaveAward = true;
            }
        }

        ShowTip();
        XmlNode node = VisiteeDocument.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.NickName);
        // A missing NickName node or an empty first attribute falls back to the localized unnamed
        // label.
        if (node == null || string.IsNullOrEmpty(node.Attributes[0].Value))
        {
            SetVisiteeNickName(Language.GetStr(LanguageLabel.UI__Unnamed));
        }
        else
        {
            SetVisiteeNickName(node.Attributes[0].Value);
        }
        // Set last, so the state captures above ran only while the player was still in their own
        // garden.
        InVisit = true;
    }

    /// <summary>
    /// Shows the visit-failed bubble and refunds VisitCost. The refund is granted when the bubble
    /// is shown, not when it is closed.
    /// </summary>
    public static void ShowVisitFailPanelFromSelfGarden()
    {
        Bubble.Show(null, Language.GetStr(LanguageLabel.UI__C_VisitFail), null, null, () => {
            ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenForCG();
            if(InVisit)
            {
                ResourceManager.SetActive(CanvasLabel.C_Return, true);
            }
            else
            {
                OnStartExitVisiteeGarden();
            }
        }, null, false);
        // Refunds the current VisitCost, which is the same amount Visit charged as long as the
        // garden level has not changed since then.
        Manager.AddCoin(VisitCost, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.VisitRefund);
    }

    public static void SetPlayerRankPanel()
    {
        SocialManager.RecoverRankPanel();
    }
    
    /// <summary>
    /// Shows the player's own praise count on a non-interactive button.
    /// </summary>
    public static void SetPlayerPraise()
    {
        SocialManager.PraiseText.text = HttpManager.PraiseAmt.ToString();
        SocialManager.PraiseButton.interactable = false;
        SocialManager.PraiseButton.image.color = Color.white;
        SocialManager.PraiseText.color = Lib.PraiseTextBlue;
    }
    /// <summary>
    /// Shows the visitee's praise count, then asks the server whether the player has already
    /// praised them. A reply of "0" enables praising, "1" disables it, and any other value leaves
    /// the button as it is.
    /// </summary>
    public static void SetVisiteePraise(XmlDocument document)
    {
        SocialManager.PraiseText.text = VisiteePraiseAmt.ToString();
        HttpManager.CheckIsPraised(HttpManager.SerialNumber, VisiteeSerialNumber, (jsonData) => {
            if(jsonData["i"].ToString() == "0"){
                SocialManager.EnablePraise();
            }
            else if (jsonData["i"].ToString() == "1"){
                SocialManager.DisablePraise();
            }
        });
    }

    public static void SetPlayerCommentPanel()
    {
        if (SocialManager.OpenCommentFlag)
        {
            SocialManager.RecoverCommentPanel();
        }
    }
    public static void SetVisiteeCommentPanel()
    {
        SocialManager.ClearCommentPanel();
    }


    public static void SetPlayerNickName()
    {
        ResourceManager.SetText(CanvasLabel.C_NickNameLab, NickNameManager.NickName);
    }
    public static void SetVisiteeNickName(string nickname)
    {
        ResourceManager.SetText(CanvasLabel.C_NickNameLab, nickname);
    }

    

    /// <summary>
    /// Recomputes the cost from the formula with the current garden level. Before Init it does
    /// nothing, because the formula is not loaded yet.
    /// </summary>
    public static void UpdateVisitCost()
    {
        if (Inited)
        {
            VisitCost = Mathf.FloorToInt((float)Auxiliary.FmlParse(VisitCostFml, "l", Manager.GardenLevel.ToString()));
        }
    }

    /// <summary>
    /// While visiting, this swaps GardenManager.PlantSlotList to the player's own list and keeps
    /// the visitee's list for RecoverConfigData. Calls should be paired, Reverse first. Outside a
    /// visit, both methods do nothing.
    /// </summary>
    public static void ReverseConfigData()
    {
        if (InVisit)
        {
            VisiteePlantList = new List<Slot>(GardenManager.PlantSlotList);
            GardenManager.PlantSlotList = PlayerPlantList;
        }
    }
    /// <summary>
    /// Puts back the list saved by the last ReverseConfigData.
    /// </summary>
    public static void RecoverConfigData()
    {
        if (InVisit)
        {
            GardenManager.PlantSlotList = VisiteePlantList;
        }
    }

    /// <summary>
    /// Shows a random tip anchored to the visitee's EnterGameTra child, so VisiteePlayer must
    /// already exist.
    /// </summary>
    public static void ShowTip()
    {
        ResourceManager.SetActive(CanvasLabel.C_Tip, true);
        HudTarget hudTarget = ResourceManager.Get(CanvasLabel.C_Tip, true).GetComponent<HudTarget>();
        hudTarget.PosTra = VisiteePlayer.ChildDic[PlayerLabel.EnterGameTra];

        // Draws a number from 1 to MaxTipAmt-1. With no tips found, MaxTipAmt is 1 and
        // Random.Range(1, 1) returns 1.
        string label = LanguageLabel.Tip + UnityEngine.Random.Range(1, MaxTipAmt);
        ResourceManager.Get<Text>(CanvasLabel.C_TipLab, true).text = Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.Tip, label));
    }
    public static void HideTip()
    {
        ResourceManager.SetActive(CanvasLabel.C_Tip, false);
    }
    
    /// <summary>
    /// Starts a visit unless a scene switch is in progress. The callback passed to Manager.Pay
    /// charges VisitCost coins and then runs the pull and the mask tween side by side.
    /// </summary>
    public static void Visit(ConfigSource configSource, string info = null)
    {
        if (Manager.SceneSwitchFlag)
        {
            return;
        }
        // Both join flags are cleared before PullConfig, because with the Random source PullConfig
        // can complete at once and set IsPullConfigComplete.
        Manager.Pay(string.Empty, VisitCost, Current.Coin, () => {
            OnStartEnterVisiteeGarden();
            ResourceManager.Get(CanvasLabel.I_BlackMask, true).GetTweenCG().Duration = 0.5f;

            IsPullConfigComplete = false;
            IsBlackMaskTweenComplete = false;
            PullConfig(configSource, info);
            AudioManager.PlayClip(AudioLabel.Bubble);
            ResourceManager.SetActive(CanvasLabel.C_Return, false);
            TweenRoot tween;
            // With a countdown configured, the visit button stays disabled until the label's scale
            // stream from Init finishes playing.
            if (VisitCDTime != 0)
            {
                ResourceManager.Get<Button>(CanvasLabel.C_Visit, true).interactable = false;
                tween = ResourceManager.Get(CanvasLabel.C_VisitLab,true).StreamReForScale();
                tween.AddEventOnetime(EventType.ForwardFinish, () => {
                    ResourceManager.Get<Button>(CanvasLabel.C_Visit, true).interactable = true;
                });
            }
            // When the backward fade of the 0.5 s mask tween finishes, it sets its join flag and
            // retries entry.
            tween = ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenBacCG();
            tween.AddEventOnetime(EventType.BackwardFinish, () => {
                IsBlackMaskTweenComplete =  true;
                EnterVisiteeGarden();
            });
        }, StaticsManager.ItemID.参观花费, StaticsManager.ConsumeModule.Shop);
    }

    /// <summary>
    /// Gets a config either from the server for a given serial number or from the local cache.
    /// Every path ends in EnterVisiteeGarden(VisitData) or the fail panel with refund.
    /// </summary>
    public static void PullConfig(ConfigSource configSource, string info = null)
    {
        if (configSource == ConfigSource.SerialNumber)
        {
            HttpManager.GetTargetConfig(info, (data) => {
                // The serial number is stored before the reply is checked, so it is set even if
                // the visit fails.
                VisiteeSerialNumber = info;
                PullConfigCallback(data, ShowVisitFailPanelFromSelfGarden, (jData) =>
                {
                    XmlDocument doc = new XmlDocument();
                    // With no XmlResolver, external references in the downloaded XML are not
                    // resolved.
                    doc.XmlResolver = null;
                    doc.LoadXml(data["l"].ToString());
                    EnterVisiteeGarden(new VisitData(jData, doc));
                });
            });
        }

        else if (configSource == ConfigSource.Random)
        {
            // The oldest unused config is visited and moved to the used list.
            if (UnusedDataList.Count > 0)
            {
                EnterVisiteeGarden(UnusedDataList[0]);
                UsedDataList.Add(UnusedDataList[0]);
                UnusedDataList.RemoveAt(0);
            }
            else if (UsedDataList.Count > 0)
            {
                // When nothing new is cached, a previously visited config is picked at random and
                // kept in the used list.
                EnterVisiteeGarden(UsedDataList.Random(1)[0]);
            }
            else
            {
                ShowVisitFailPanelFromSelfGarden();
            }
        }
    }
    /// <summary>
    /// A reply counts as successful only when it has an "l" key, which holds the garden XML. Either
    /// callback may be null.
    /// </summary>
    public static void PullConfigCallback(JsonData jsonData, System.Action failed, System.Action<JsonData> succeed)
    {
        if (jsonData.Inst_Object.ContainsKey("l"))
        {
            if (succeed != null)
            {
                succeed(jsonData);
            }
        }
        else
        {
            if (failed != null)
            {
                failed();
            }
        }
    }
    /// <summary>
    /// Parses a random reply and adds it to UnusedDataList. Configs whose garden level reads as 0
    /// are dropped, as are configs with no SerialNumber node or with the player's own serial
    /// number.
    /// </summary>
    public static void SavePulledConfig(JsonData jsonData)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(jsonData["l"].ToString());

        //1.是被新手遮挡的花园
        if (ConfigManager.GetGardenLevel(doc) == 0)
        {
            return;
        }

        //2.是自己的花园
        XmlNode serialNumberNode = doc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.SerialNumber);
        if (serialNumberNode != null && serialNumberNode.Attributes[0].Value != HttpManager.SerialNumber)
        {
            UnusedDataList.Add(new VisitData(jsonData, doc));
        }
    }

    /// <summary>
    /// Builds a random garden XML from a copy of the player's own config: a level from 1 to 449,
    /// the Ability skills unlocked at that level, some flowers, and dress items chosen in ranges
    /// that widen with the level.
    /// </summary>
    public static string CreateFakeConfig()
    {
        XmlDocument copyDoc = new XmlDocument();
        copyDoc.LoadXml(ConfigManager.ConfigDocument.OuterXml);

        //skill
        int level = UnityEngine.Random.Range(1, 450);
        // perCount starts at 1 and gains one for every unlocked ability with ID 6 or higher, and
        // it sets how many flowers are attempted below.
        int perCount = 1;
        XmlNodeList xmlNodeList = copyDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.SkillList).ChildNodes;
        for (int i = 0; i < xmlNodeList.Count; i++) 
        {
            SkillType type = xmlNodeList[i].Attributes[1].Value.ToEnum<SkillType>();
            if(type == SkillType.Ability)
            {
                Ability ability = (Ability)Manager.SkillDictionary[xmlNodeList[i].Attributes[0].Value];
                int levelCost = ability.UnlockLv;
                if (level >= levelCost)
                {
                    // Unlocked abilities get state "Upgrade" at the rolled level, and locked ones
                    // get "Lock" at level 0. Attribute 1 is the skill type, 2 the state and 3 the
                    // level.
                    if(ability.ID >= 6)
                    {
                        perCount++;
                    }
                    xmlNodeList[i].Attributes[2].Value = "Upgrade";
                    xmlNodeList[i].Attributes[3].Value = level.ToString();
                }
                else
                {
                    xmlNodeList[i].Attributes[2].Value = "Lock";
                    xmlNodeList[i].Attributes[3].Value = "0";
                }
            }
        }

        //flower
        bool haveGarden = (UnityEngine.Random.Range(0f,1f) < FancyGardenRate);
        List<int> allList = new List<int>();
        for (int i = 1; i < 36; i++)
        {
            allList.Add(i);
        }
        int allCount = 0;
        string targetString = string.Empty;
        for (int i = 0; i < perCount; i++)
        {
            // A fancy garden plants every attempt. Otherwise, each attempt succeeds when the roll
            // is 0.35 or more, a 65% chance.
            if(haveGarden || UnityEngine.Random.Range(0f, 1f) >= 0.35f)
            {
                // Successful flowers get consecutive ids and slots. For example, three successes
                // produce "1,0 2,1 3,2" after the trailing space is trimmed.
                int flowerId = allCount + 1;
                targetString += flowerId + "," + allCount + " ";
                allCount++;
            }
        }
        targetString = targetString.TrimEnd(' ');
        copyDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.PlantList).Attributes[0].Value = targetString;

        //dress
        XmlNode dressNode = copyDoc.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.DressData);
        dressNode.Attributes[0].Value = string.Empty;

        // Each slot's upper bound is lerped by level/449 and used as an exclusive bound after +1.
        // At level 449, Lerp(2,30) is 30 and Range(2,31) gives 2 to 30. At level 1, it truncates
        // to 2, so only item 2 can be picked.
        dressNode.Attributes[0].Value = PlayerManager.CloseItemDictionary[UnityEngine.Random.Range(2, (int)Mathf.Lerp(2, 30, level / 449f) + 1)].ArmatureName;
        dressNode.Attributes[1].Value = PlayerManager.CloseItemDictionary[UnityEngine.Random.Range(201, (int)Mathf.Lerp(201, 217, level / 449f) + 1)].ArmatureName;
        dressNode.Attributes[2].Value = PlayerManager.CloseItemDictionary[UnityEngine.Random.Range(401, (int)Mathf.Lerp(401, 415, level / 449f) + 1)].ArmatureName;
        dressNode.Attributes[3].Value = PlayerManager.CloseItemDictionary[UnityEngine.Random.Range(601, (int)Mathf.Lerp(601, 612, level / 449f) + 1)].ArmatureName;
        dressNode.Attributes[4].Value = PlayerManager.CloseItemDictionary[UnityEngine.Random.Range(801, (int)Mathf.Lerp(801, 817, level / 449f) + 1)].ArmatureName;
        dressNode.Attributes[7].Value = PlayerManager.CloseItemDictionary[UnityEngine.Random.Range(1001, (int)Mathf.Lerp(1001, 1003, level / 449f) + 1)].ArmatureName;

        // Attributes 5 and 6 get one of three fixed pairs, each with roughly a one-third chance.
        float param = UnityEngine.Random.Range(0f, 1f);
        //default
        if (param <= 0.33f)
        {
            dressNode.Attributes[5].Value = "眼睛1";
            dressNode.Attributes[6].Value = "嘴巴1";
        }
        else if (param <= 0.66f)
        {
            dressNode.Attributes[5].Value = "眼睛2";
            dressNode.Attributes[6].Value = "嘴巴2";
        }
        else
        {
            dressNode.Attributes[5].Value = "眼睛3";
            dressNode.Attributes[6].Value = "嘴巴3";
        }
        
        return copyDoc.OuterXml;
    }
}
