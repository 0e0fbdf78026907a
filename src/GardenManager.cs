/*
 * Runs the garden: pages of planting slots, the flower catalogue and its counters, timed spawning
 * of elves, stars and awards, and the flower card UI. InstantiatePrefabs loads the garden object,
 * builds the first pages and fills FlowerInfoDictionary from config. FirstInit reads the slots and
 * the dictionary that InstantiatePrefabs creates, so it needs to run after it; it then unlocks
 * slots, marks owned flowers, sets their amounts and replants the saved layout. All state is
 * static and shared. The card methods bind the buy and retrieve buttons to closures over the
 * chosen flower and slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GardenManager : Regist
{
    public static int DefaultUnlockSlot = 1;

    /// <summary>
    /// Number of pages created at start. UnlockSlot also adds it as a lead when deciding whether
    /// another page is needed.
    /// </summary>
    public static int DefaultSlotPage = 2;
    /// <summary>
    /// When the unlocked-slot count modulo 9 equals this value, UnlockSlot checks whether to add a
    /// page.
    /// </summary>
    public static int CriticalSlotIndex = 7;
    public static int TotalSlotInOnePage = 9;
    public static int LeftTopSlotIndex = 0;
    public static int RightTopSlotIndex = 3;
    public static int RightDownSlotIndex = 8;
    public static int LeftDownSlotIndex = 4;
    /// <summary>
    /// Public backing field. Writing to it directly skips the counter label update done by
    /// TotalSlot.
    /// </summary>
    public static int totalSlot;
    /// <summary>
    /// Setting this rewrites G_CollectLab2 as unlocked/capacity. For example, 5 unlocked slots with
    /// 2 pages gives "5/18".
    /// </summary>
    public static int TotalSlot
    {
        get
        {
            return totalSlot;
        }
        set
        {
            totalSlot = value;
            ResourceManager.SetText(CanvasLabel.G_CollectLab2, string.Format("{0}/{1}", totalSlot, TotalSlotPage * TotalSlotInOnePage));
        }
    }

    /// <summary>
    /// Derived from SlotPageList, so only CreatePage makes it grow.
    /// </summary>
    public static int TotalSlotPage
    {
        get
        {
            return SlotPageList.Count;
        }
    }

    private static int totalUnlockFlower;
    /// <summary>
    /// Each assignment reports the achievement value, refreshes two labels and starts either
    /// find-minigame tutorial whose flower count, garden level and pending flag all pass.
    /// </summary>
    public static int TotalUnlockFlower
    {
        get
        {
            return totalUnlockFlower;
        }
        set
        {
            totalUnlockFlower = value;
            
            AchieveManager.UpdateStatus(AchieveType.UnlockFlowerAmt, totalUnlockFlower);
            ResourceManager.SetText(CanvasLabel.F_FlowerLab, string.Format("{0}", TotalUnlockFlower));
            // The denominator is TotalFlower, which InstantiatePrefabs fills while it counts the
            // catalogue.
            ResourceManager.SetText(CanvasLabel.G_CollectLab1, string.Format("{0}/{1}", TotalUnlockFlower, TotalFlower));
            
            if (totalUnlockFlower >= TutorialManager.MinFlowerForFindSoloGame &&
                Manager.GardenLevel >= TutorialManager.FindSoloMinigameTutorialLevel &&
                TutorialManager.findSoloMinigameTutorial == true)
            {
                TutorialManager.PlayFindSoloGame();
            }

            if (totalUnlockFlower >= TutorialManager.MinFlowerForFindMissingGame &&
                Manager.GardenLevel >= TutorialManager.FindMissingMinigameTutorialLevel&& 
                TutorialManager.findMissingMinigameTutorial == true)
            {
                TutorialManager.PlayFindMissingGame();
            }
        }
    }

    private static int totalUnlockSpecialFlower;
    /// <summary>
    /// Changing this recomputes the sum through TotalUnlockFlower, so every change fires that
    /// setter's side effects.
    /// </summary>
    public static int TotalUnlockSpecialFlower
    {
        get
        {
            return totalUnlockSpecialFlower;
        }
        set
        {
            totalUnlockSpecialFlower = value;
            TotalUnlockFlower = totalUnlockSpecialFlower + totalUnlockNormalFlower;
        }
    }

    private static int totalUnlockNormalFlower;
    public static int TotalUnlockNormalFlower
    {
        get
        {
            return totalUnlockNormalFlower;
        }
        set
        {
            totalUnlockNormalFlower = value;
            TotalUnlockFlower = totalUnlockSpecialFlower + totalUnlockNormalFlower;
        }
    }

    /// <summary>
    /// Plain field. The two setters below recompute it as special plus normal.
    /// </summary>
    public static int TotalFlower;

    private static int totalSpecialFlower;
    public static int TotalSpecialFlower
    {
        get
        {
            return totalSpecialFlower;
        }
        set
        {
            totalSpecialFlower = value;
            TotalFlower = totalSpecialFlower + totalNormalFlower;
        }
    }

    private static int totalNormalFlower;
    public static int TotalNormalFlower
    {
        get
        {
            return totalNormalFlower;
        }
        set
        {
            totalNormalFlower = value;
            TotalFlower = totalSpecialFlower + totalNormalFlower;
        }
    }

    /// <summary>
    /// Gates all three spawners. While it is false, their timers do not count down.
    /// </summary>
    public static bool InMinigameFlag = true;
    public static float MinCreateElfTime = 5;
    public static float MaxCreateElfTime = 30;
    public static float CreateElfTimer;
    /// <summary>
    /// No defaults are set, so both start at 0.
    /// </summary>
    public static float MinCreateStarTime;
    public static float MaxCreateStarTime;
    public static float CreateStarTimer;
    public static float MinCreateAwardTime = 5;
    public static float MaxCreateAwardTime = 15;
    public static float CreateAwardTimer;

    /// <summary>
    /// Every slot in creation order. Each slot's Index equals its position here, and
    /// PlantFlower(id, index) relies on that.
    /// </summary>
    public static List<Slot> SlotList = new List<Slot>();
    /// <summary>
    /// Slots holding a flower. The spawners read PlantFlower from every entry.
    /// </summary>
    public static List<Slot> PlantSlotList = new List<Slot>();
    public static List<Star> StarList = new List<Star>();
    public static List<ElfType> ElfList = new List<ElfType>();
    public static List<Transform> SlotPageList = new List<Transform>();
    public static Text BuyFlowerButtonText;
    public static Text RetrieveFlowerButtonText;
    public static Button BuyFlowerButton;
    public static Button RetrieveFlowerButton;
    public static FlowerInfo SelectFlowerInfo;
    public static TweenMatFloat FlowerCardMaterialTween;
    /// <summary>
    /// Local x distance between consecutive pages.
    /// </summary>
    private static float PageXOffset = 18.9f;

    /// <summary>
    /// Keyed by flower ID from config. An ID is added only once, because Dictionary.Add throws on a
    /// duplicate key.
    /// </summary>
    private static Dictionary<int, FlowerInfo> FlowerInfoDictionary = new Dictionary<int, FlowerInfo>();
    

    /// <summary>
    /// Returns the key of the first entry, in the dictionary's enumeration order, whose Unlock is
    /// false. Returns -1 when every entry has Unlock set or the dictionary is empty.
    /// </summary>
    public static int FirstUnlockFlowerID
    {
        get
        {
            foreach (var kvp in GetFlowerInfoDict())
            {
                if (kvp.Value.Unlock == false)
                {
                    return kvp.Key;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Builds a new list on each read, so a caller may change the result without touching the
    /// catalogue.
    /// </summary>
    public static List<int> UnlockedFlowerIDList
    {
        get
        {
            List<int> tempList = new List<int>();
            foreach (var kvp in GetFlowerInfoDict())
            {
                if (kvp.Value.Unlock == true)
                {
                    tempList.Add(kvp.Key);
                }
            }
            return tempList;
        }
    }

    /// <summary>
    /// An unknown id logs an error and is replaced by id 0 before the lookup.
    /// </summary>
    public static FlowerInfo GetFlowerInfo(int id)
    {
        if (!FlowerInfoDictionary.ContainsKey(id))
        {
            id = 0;
            Debug.LogError("no such flower");
        }
        return FlowerInfoDictionary[id];
    }

    public static Dictionary<int, FlowerInfo> GetFlowerInfoDict()
    {
        return FlowerInfoDictionary;
    }

    /// <summary>
    /// Nothing spawns during the new-player tutorial, in the dress room, or while a plaza room is
    /// joined.
    /// </summary>
    public void Update()
    {
        if (TutorialManager.NewplayerTutorial || Player.InDressRoom || SFSManager.GardenSmartFox.PlazaRoomController.JoinedPlazaRoom)
        {
            return;
        }
        CreateElfThread();
        CreateStarThread();
        CreateAwardThread();
    }

    /// <summary>
    /// Counts down each frame. Once below zero, the timer is reset to 5–30 seconds and one random
    /// elf type is given to one random planted flower. The reset happens even when no elf can be
    /// placed, so an empty garden waits a full interval.
    /// </summary>
    public void CreateElfThread()
    {
        if (!InMinigameFlag)
        {
            return;
        }
        CreateElfTimer -= Time.deltaTime;
        if (CreateElfTimer < 0)
        {
            CreateElfTimer = UnityEngine.Random.Range(MinCreateElfTime, MaxCreateElfTime);
            if (ElfList.Count > 0 && PlantSlotList.Count > 0)
            {
                PlantSlotList.Random(1, true)[0].PlantFlower.GetElf(ElfList.Random(1, true)[0], -0.75f, 0.75f, 0, 0.75f);
            }
        }
    }

    /// <summary>
    /// Stars are also held back during a minigame or a visit.
    /// </summary>
    public void CreateStarThread()
    {
        if (!InMinigameFlag || Manager.MinigameFlag || VisitManager.InVisit)
        {
            return;
        }
        CreateStarTimer -= Time.deltaTime;
        if (CreateStarTimer < 0)
        {
            // Lerp with a uniform random t gives a uniform time between the two limits.
            CreateStarTimer = Mathf.Lerp(MinCreateStarTime, MaxCreateStarTime, UnityEngine.Random.Range(0f, 1f));
            StarList.Add(ResourceManager.GetStar());
        }
    }

    /// <summary>
    /// Fires at zero or below, then resets to 5–15 seconds. Only planted flowers that do not yet
    /// have an award are candidates, and one of them is chosen. If every flower already has one,
    /// this interval passes with nothing added.
    /// </summary>
    public void CreateAwardThread()
    {
        if (!InMinigameFlag)
        {
            return;
        }
        CreateAwardTimer -= Time.deltaTime;
        if (CreateAwardTimer <= 0)
        {
            CreateAwardTimer = UnityEngine.Random.Range(MinCreateAwardTime, MaxCreateAwardTime);
            var candidateFlower = new List<Flower>();
            for (int i = 0; i < PlantSlotList.Count; i++)
            {
                if (!PlantSlotList[i].PlantFlower.HaveAward)
                {
                    candidateFlower.Add(PlantSlotList[i].PlantFlower);
                }
            }
            if (candidateFlower.Count > 0)
            {
                candidateFlower.Random(1, true)[0].HaveAward = true;
            }
        }
    }

    public override void InstantiatePrefabs()
    {
        // The garden scene object is loaded under this manager's transform and given a Garden
        // component.
        ResourceManager.Get(ResourceLabel.Garden, Folder.Scene, true, transform, true, ObjType.Garden).AddScript<Garden>();
        for (int i = 0; i < DefaultSlotPage; i++)
        {
            CreatePage();
        }

        // Each config entry becomes a FlowerInfo. Incrementing through the properties keeps
        // TotalFlower equal to special plus normal after every step.
        var temp = ConfigManager.GetFlowerConfig();
        for (int i = 0; i < temp.Count; i++)
        {
            var flowerInfo = new FlowerInfo(temp[i]);
            if (flowerInfo.IsSpecial)
            {
                TotalSpecialFlower++;
            }
            else
            {
                TotalNormalFlower++;
            }
            GetFlowerInfoDict().Add(flowerInfo.ID, flowerInfo);
        }
    }

    public static GardenManager Instance;
    public override void FirstInit()
    {
        Instance = this;

        // CreateStarTimer is not set here, so it starts at 0 and a star appears on the first frame
        // that star spawning is allowed.
        CreateElfTimer = UnityEngine.Random.Range(MinCreateElfTime, MaxCreateElfTime);
        CreateAwardTimer = UnityEngine.Random.Range(MinCreateAwardTime, MaxCreateAwardTime);

        // One unconditional unlock plus ExtraSlot more. For example, ExtraSlot 3 gives 4 unlocked
        // slots.
        UnlockSlot();
        for (int i = 0; i < ConfigManager.GetIntFormConfig(PlayerConfigLabel.ExtraSlot); i++)
        {
            UnlockSlot();
        }
        var flowerList = ConfigManager.GetFlowerList();
        for (int i = 0; i < flowerList.Count; i++)
        {
            GetFlowerInfo(flowerList[i]).Unlock = true;
        }
        
        // Space-separated amounts matched by position: the i-th amount belongs to the i-th saved
        // flower. The two lists must share order, and the amount list must not be longer than the
        // flower list.
        var flowerAmtList = ConfigManager.GetIntList(' ', PlayerConfigLabel.FlowerAmtList, new List<int>());
        for (int i = 0; i < flowerAmtList.Count; i++)
        {
            GetFlowerInfo(flowerList[i]).Amount = flowerAmtList[i];
        }

        // Pairs of flower ID and SlotList index. The index must already exist, which is why the
        // unlocks above, and any pages they add, come first.
        var plantList = ConfigManager.GetPlantList();
        for (int i = 0; i < plantList.Count; i++)
        {
            PlantFlower(plantList[i].Key, plantList[i].Value);
        }
    }

    /// <summary>
    /// Caches the card's two buttons and labels, which the Show*Card methods and the status updates
    /// use later.
    /// </summary>
    public override void RegistReference()
    {
        RetrieveFlowerButton = ResourceManager.Get<Button>(CanvasLabel.H_Btn);
        RetrieveFlowerButtonText = ResourceManager.Get<Text>(CanvasLabel.H_BtnLab);
        BuyFlowerButton = ResourceManager.Get<Button>(CanvasLabel.H_Btn1);
        BuyFlowerButtonText = ResourceManager.Get<Text>(CanvasLabel.H_BtnLab1);
    }

    /// <summary>
    /// Creates a page under the SlotPage object. Its local x is the existing page count times 18.9,
    /// so the third page sits at 37.8. Garden.PagePos gets the parent's position with x set to the
    /// negated offset.
    /// </summary>
    public static void CreatePage()
    {
        Transform tempPage = ResourceManager.Get(ResourceLabel.Page, Folder.Scene, false, ResourceManager.Get(GardenLabel.SlotPage), false, ObjType.SlotPage);
        float x = TotalSlotPage * PageXOffset;
        tempPage.SetLX(x);
        Vector3 _pos = ResourceManager.Get(GardenLabel.SlotPage).position;
        _pos.x = -(x);
        Garden.PagePos.Add(_pos);
        
     
        // The first nine children must be slots. A Slot component is added where missing, and
        // numbering continues across pages, so page two holds indices 9–17.
        for (int i = 0; i < TotalSlotInOnePage; i++)
        {
            
            Slot tempSlot = tempPage.GetChild(i).GetComponent<Slot>();
            if(tempSlot == null)
            {
                tempSlot = tempPage.GetChild(i).AddScript<Slot>();
            }          

            tempSlot.Index = SlotList.Count;
            SlotList.Add(tempSlot);
        }
         // The page is counted only after its slots exist, so the x computed above used the
         // earlier pages only.
         SlotPageList.Add(tempPage);
        
    }

    /// <summary>
    /// Turns the first slot in SlotList whose Lock is false into Lock true and Available true, then
    /// counts it. If no such slot exists, nothing changes.
    /// </summary>
    public static void UnlockSlot()
    {
        for (int i = 0; i < SlotList.Count; i++)
        {
            if (SlotList[i].Lock == false)
            {
                TotalSlot++;
                SlotList[i].Lock = true;
                SlotList[i].Available = true;
                // For example, TotalSlot 7: 7 % 9 = 7 and 7 / 9 + 2 = 2 ≥ 2 pages, so a third page
                // is made. At 16: 1 + 2 = 3 ≥ 3, so a fourth is made. This keeps one spare page
                // ahead.
                if (TotalSlot % TotalSlotInOnePage == CriticalSlotIndex)
                {
                    if (TotalSlot / TotalSlotInOnePage + DefaultSlotPage >= TotalSlotPage)
                    {
                        CreatePage();
                    }
                }
              
                break;
            }
        }
    }

    public static void ShowPlantCard(FlowerInfo flowerInfo, Slot seleSlot = null)
    {
        ShowFlowerCard(flowerInfo, null, seleSlot);
        RetrieveFlowerButton.SetActive( false);
        BuyFlowerButton.SetActive(true);
    }

    /// <summary>
    /// Replants a saved flower into a given slot without checking availability, passing false to
    /// Plant, where the interactive overload passes true.
    /// </summary>
    public static void PlantFlower(int id, int index)
    {
        Slot tempselectSlot = SlotList[index];
        FlowerInfo flowerInfo = GetFlowerInfo(id);
        tempselectSlot.Plant(flowerInfo, false);
    }

    /// <summary>
    /// Uses the first Available slot in SlotList order. When none exists, it shows a bubble and
    /// plants nothing.
    /// </summary>
    public static void PlantFlower(FlowerInfo flowerInfo)
    {
        Slot tempselectSlot = null;
        for (int i = 0; i < SlotList.Count; i++)
        {
            if (SlotList[i].Available)
            {
                tempselectSlot = SlotList[i];
                break;
            }
        }

        if (tempselectSlot == null)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.Common__NoValidSlot));
            return;
        }
        tempselectSlot.Plant(flowerInfo, true);
        UpdatePlantCardStatus(flowerInfo);
        UpdateRetrieveCardStatus(flowerInfo, GardenManager.RetrieveFlowerButton);
        AudioManager.PlayClip(AudioLabel.PlantFlower);
    }

    /// <summary>
    /// With nothing left to plant, the icon is disabled and the amount, rotate and arrow widgets
    /// are hidden. Otherwise they show, along with the remaining count.
    /// </summary>
    static void UpdatePlantCardStatus(FlowerInfo flowerInfo)
    {
        if (flowerInfo.RemainAmount == 0)
        {
            ResourceManager.Get<Button>(CanvasLabel.H_Icon2).interactable = false;
            ResourceManager.SetActive(CanvasLabel.H_AmtLab, false);
            ResourceManager.SetActive(CanvasLabel.H_Rotate, false);
            ResourceManager.SetActive(CanvasLabel.H_ArrowParent, false);
            ResourceManager.SetText(CanvasLabel.H_Desc, Language.GetStr( LanguageLabel.UI__H_AllPlanted));
        }
        else
        {
            ResourceManager.Get<Button>(CanvasLabel.H_Icon2).interactable = true;
            ResourceManager.SetActive(CanvasLabel.H_AmtLab, true);
            ResourceManager.SetText(CanvasLabel.H_AmtLab, FlowerInfo.AmountTextPrefix + flowerInfo.RemainAmount);

            ResourceManager.SetActive(CanvasLabel.H_Rotate, true);
            ResourceManager.SetActive(CanvasLabel.H_ArrowParent, true);
            ResourceManager.SetText(CanvasLabel.H_Desc, Language.GetStr(LanguageLabel.UI__H_PlantTip));
        }
    }

    /// <summary>
    /// RemoveAllListeners stops handlers from piling up when the card is opened repeatedly. A Free
    /// flower gets a gray button that only shows a tip. Otherwise, clicking calls Manager.Pay: on
    /// success the flower is added, the card refreshed, config saved to the document and then to
    /// disk, and effects played. The second delegate runs the fade chain that returns to F_Manage0.
    /// </summary>
    static void SetBuyFlowerButton(FlowerInfo flowerInfo, Button button, Text buttonLab)
    {
        if (flowerInfo.UnlockCur == Current.Free)
        {
            buttonLab.text = Language.GetStr( LanguageLabel.UI__H_BtnLab2);
            button.image.material = Lib.GrayMat;
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.UI__H_BtnLab3));
            });
        }
        else
        {
            buttonLab.text = Auxiliary.ImageParse(flowerInfo.UnlockCur) + flowerInfo.UnlockCost;
            button.image.material = null;
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate
            {
                Manager.Pay(string.Empty, flowerInfo.UnlockCost, flowerInfo.UnlockCur, delegate
                {
                    flowerInfo.Add();
                    UpdatePlantCardStatus(flowerInfo);
                    ConfigManager.SaveConfigDocument();
                    ConfigManager.SaveConfigDocumentToDisk();
                    PlayFlowerCardMaterialTween();
                    AudioManager.PlayClip(AudioLabel.GetCurrent);
                    ResourceManager.Get(CanvasLabel.H_Icon1).Find(CanvasLabel.H_UIFlashLight + "/" + CanvasLabel.H_UIParticleSystem).GetComponent<UIPartical>().Begin();
                }, StaticsManager.ItemID.解锁花朵, StaticsManager.ConsumeModule.Shop, true, false,
                delegate
                {
                    ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.H_FlowerCard));
                    TweenCG tempTween = ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.G_Flower));
                    tempTween.AddEventOnetime(EventType.BackwardFinish, delegate
                    {
                        ExtensionAnim.TweenForVec(ResourceManager.Get(CanvasLabel.F_Manage0));
                    });
                }
                        ,1);
            });
        }
    }

    /// <summary>
    /// Runs only while the icon shows GrayMat. A copy of the material is animated so the shared
    /// GrayMat is left unchanged, and the icon's material is set to null when the tween finishes.
    /// </summary>
    static void PlayFlowerCardMaterialTween()
    {
        if (ResourceManager.Get<Image>(CanvasLabel.H_Icon2).material != Lib.GrayMat)
        {
            return;
        }

        Material tempMat = new Material(ResourceManager.Get<Image>(CanvasLabel.H_Icon2).material);
        MaterialUnit tempUnit = new MaterialUnit(tempMat, ResourceManager.Get(CanvasLabel.H_Icon2), new List<string> { MaterialLabel.GrayMatGrayLerp });
        FlowerCardMaterialTween = ExtensionAnim.CreateTweenMatFloat(tempUnit, 1, 0, 1, true, true, Curve.EaseOutQuad);
        FlowerCardMaterialTween.OnForwardStart = delegate
        {
            tempUnit.Transform.GetComponent<UnityEngine.UI.Image>().material = tempUnit.Material;
        };
        FlowerCardMaterialTween.OnForwardFinish = delegate
        {
            ResourceManager.Get<Image>(CanvasLabel.H_Icon2).material = null;
        };
        ExtensionAnim.TweenForMatFloat(tempUnit);
    }

    public static void ShowRetrieveCard(FlowerInfo flowerInfo, Slot seleSlot = null)
    {
        ShowFlowerCard(flowerInfo, null, seleSlot);
        RetrieveFlowerButton.SetActive(true);
        BuyFlowerButton.SetActive(true);
    }

    /// <summary>
    /// A slot without a flower is ignored. The first planted slot whose flower matches
    /// SelectFlowerInfo is used instead.
    /// </summary>
    public static void RetriveFlower(Slot seleSlot = null)
    {
        if (seleSlot != null && seleSlot.PlantFlower == null)
        {
            seleSlot = null;
        }
        if (seleSlot == null)
        {
            foreach (var slot in PlantSlotList)
            {
                if (slot.PlantFlower.FlowerInfo == SelectFlowerInfo)
                {
                    seleSlot = slot;
                    break;
                }
            }
        }
        seleSlot.Retrieve();
        UpdatePlantCardStatus(seleSlot.PlantFlowerInfo);
        UpdateRetrieveCardStatus(seleSlot.PlantFlowerInfo, GardenManager.RetrieveFlowerButton);
    }

    public static void RetriveAllFlower()
    {
        for (int i = 0; i < PlantSlotList.Count; i++)
        {
            PlantSlotList[i--].Retrieve();
        }
    }

    /// <summary>
    /// The retrieve button stays visible only while at least one of this flower is planted.
    /// </summary>
    static void UpdateRetrieveCardStatus(FlowerInfo flowerInfo, Button button)
    {
        if (flowerInfo.PlantAmt == 0)
        {
            button.SetActive(false);
        }
        else
        {
            button.SetActive(true);
        }
    }

    /// <summary>
    /// Rebinds the click to a closure over this slot, so a click retrieves from the slot the card
    /// was opened for.
    /// </summary>
    static void SetRetrieveFlowerButton(Button button, Text buttonLab, Slot seleSlot = null)
    {
        RetrieveFlowerButton = button;
        buttonLab.text = Language.GetStr(LanguageLabel.UI__H_BtnLab1);
        button.image.material = null;
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            RetriveFlower(seleSlot);
        });
    }

    public static void ShowUnlockCard(FlowerInfo flowerInfo, Slot seleSlot = null)
    {
        ShowFlowerCard(flowerInfo, Lib.GrayMat, seleSlot);
        RetrieveFlowerButton.SetActive(false);
        BuyFlowerButton.SetActive(true);
    }

    /// <summary>
    /// SelectFlowerInfo is read by RetriveFlower only when the button is clicked, so setting it
    /// after binding the buttons is enough.
    /// </summary>
    static void ShowFlowerCard(FlowerInfo flowerInfo, Material material, Slot seleSlot)
    {
        SetRetrieveFlowerButton(RetrieveFlowerButton, RetrieveFlowerButtonText, seleSlot);
        SetBuyFlowerButton(flowerInfo, BuyFlowerButton, BuyFlowerButtonText);
        SelectFlowerInfo = flowerInfo;
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.H_FlowerCard));
        ResourceManager.SetText(CanvasLabel.H_Lab, flowerInfo.Name);
        UpdatePlantCardStatus(flowerInfo);
        Image tempImage = ResourceManager.Get<Image>(CanvasLabel.H_Icon2);
        tempImage.material = material;
        tempImage.sprite = flowerInfo.Icon;
        tempImage.Resize(true, flowerInfo.flowerCardSize, flowerInfo.flowerCardSize);
    }

    /// <summary>
    /// Calls RetrieveElf on the flower in every planted slot.
    /// </summary>
    public static void RetrieveAllElf()
    {
        for (int i = 0; i < PlantSlotList.Count; i++)
        {
            PlantSlotList[i].PlantFlower.RetrieveElf();
        }
    }

    /// <summary>
    /// Each star goes back to ResourceManager.Save, then the list is emptied so StarList only
    /// tracks live stars.
    /// </summary>
    public static void RetrieveAllStar()
    {
        for (int i = 0; i < StarList.Count; i++)
        {
            ResourceManager.Save(StarList[i]);
        }
        StarList.Clear();
    }
}
