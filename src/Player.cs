/*
 * Builds and drives a DragonBones player character: it assembles the armature, swaps clothing by
 * building child armatures into named slots, and lays out slot depth so the parts stack correctly.
 * Each outfit name field (Eye, Top, Wing and so on) is written only through ChangeClose, and the
 * save, compare and listing methods read those fields back. An animation "start" listener,
 * PlayAnimFlag1 and TempClose work together to force a closed-eye look during the jump and restore
 * the eye afterwards. Entering and leaving the dress room moves the character between scene
 * parents behind black-mask tweens. Build reads Shadow and ChildDic, so InitAtOnce must run before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ChangeClose maps each value to the slot or slots it rebuilds; LeftLeg rebuilds both leg slots,
/// and the long sleeves are toggled on their own armature components instead of being rebuilt.
/// </summary>
public enum BodyPart
{
    Head,
    Dress,
    Shoe,
    Headwear,
    Top,
    Eye,
    Mouse,
    Wing,
    LeftLongSleeve,
    LeftShortSleeve,
    RightLongSleeve,
    RightShortSleeve,
    LeftLeg,
    RightLeg,
    LeftHand,
    RightHand,
    Neck,
}

/// <summary>
/// 玩家对象
/// 和屏幕交互播放动画
/// 和精灵交互
/// </summary>
public class Player : Regist, IPointerClickHandler
{
    /// <summary>
    /// These names are compared with animationState.name in OnAnimStart and with lastAnimationName
    /// in PlayAnim, so they must match the animation names in the armature data exactly.
    /// </summary>
    public static string IdleAnimationName = "newAnimation";
    public static string JumpAnimationName = "newAnimation1";
    public static string WalkAnimationName = "newAnimation2";
    public static string RunAnimationName = "newAnimation3";

    /// <summary>
    /// Static, so every Player shares it; Update only runs the jump cycle while it is true, and
    /// EnterDressRoom and ExitDressRoom set and clear it.
    /// </summary>
    public static bool InDressRoom;
    /// <summary>
    /// Length in seconds of one jump cycle in Update; the timer resets once it passes this value.
    /// </summary>
    public static float InDressRoomJumpFrequency;

    /// <summary>
    /// Filled by Auxiliary.CompileDic in InitAtOnce and looked up with PlayerLabel keys (Shadow,
    /// ShadowParent, ExpressionMeshFilter).
    /// </summary>
    public Dictionary<string, Transform> ChildDic = new Dictionary<string, Transform>();

    /// <summary>
    /// Point in the current cycle, in seconds, after which Update triggers the jump; it is
    /// re-rolled at the start of each cycle.
    /// </summary>
    public float JumpTime;

    /// <summary>
    /// 播放跳跃动画的计时器
    /// </summary>
    public float JumpTimer;

    /// <summary>
    /// Backing field; Flip and FlipExpression write it directly because assigning the property
    /// would call Flip again and recurse.
    /// </summary>
    public PlayerDirection playerDirection;

    /// <summary>
    /// Assigning this property also mirrors the armature, the expression overlay and the shadow
    /// through Flip.
    /// </summary>
    public PlayerDirection PlayerDirection
    {
        get { return playerDirection; }
        set
        {
            playerDirection = value;
            Flip(playerDirection);
        }
    }

    /// <summary>
    /// World position saved by EnterDressRoom just before the character moves, and restored by
    /// ExitDressRoom.
    /// </summary>
    public Vector3 PosInGarden;

    /// <summary>
    /// True while DisplayInUI has mirrored the meshes into UGUI; ResetDepth, OnAnimStart and the
    /// ChangeClose overloads check it to refresh that mirror.
    /// </summary>
    public bool IsDisplayInUGUI;
    /// <summary>
    /// PlayAnimFlag1 is true from the start of the jump until idle starts again, and PlayAnim
    /// refuses any change while it is set; PlayAnimFlag2 records that the jump has already fired in
    /// the current dress-room cycle.
    /// </summary>
    public bool PlayAnimFlag1;
    public bool PlayAnimFlag2;
    /// <summary>
    /// Only recorded while the plaza room is joined; otherwise it keeps its previous value.
    /// </summary>
    public string CurrentAnimationName;

    /// <summary>
    /// Sprite names of the current shoe; ChangeClose's Shoe branch rewrites both, and the right one
    /// reuses the left sprite when the shoe has a single sprite.
    /// </summary>
    public string leftShoeDisplayName = "鞋子1";
    public string rightShoeDisplayName = "鞋子1";
    /// <summary>
    /// Last scale given to DisplayInUI, reused when the UGUI mirror is rebuilt after an animation
    /// start or a clothing change.
    /// </summary>
    public float UGUIScale;
    /// <summary>
    /// Shared material of the first armature renderer, which Build also assigns to the shadow and
    /// the expression overlay.
    /// </summary>
    public Material Material;
    /// <summary>
    /// Separate quad that shows a whole-face expression in place of the eye and mouth art.
    /// </summary>
    public MeshFilter ExpressionMeshFilter;
    /// <summary>
    /// Last expression set by ChangeExpression; while null or empty, FlipExpression does nothing.
    /// </summary>
    string ExpressionName;
    /// <summary>
    /// Held so that a new ChangeExpression cancels the pending reset of the previous one.
    /// </summary>
    Coroutine ResetExpressionCoroutine = null;
    /// <summary>
    /// Local position of the expression quad inside the eye slot when facing left, keyed by
    /// expression name; any name passed to ChangeExpression must be a key here and in the
    /// right-hand table, or FlipExpression throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, Vector3> LeftExpressionPositionDictionary = new Dictionary<string, Vector3>
    {
        {"郁闷", new Vector3(0, -0.22f, -0.00001f)},
        {"汗颜", new Vector3(0.35f, 0.91f, -0.00001f)},
        {"惊讶", new Vector3(0.09f, -0.07f, -0.00001f)},
        {"开心", new Vector3(0.1f, -0.22f, -0.00001f)},
        {"哭", new Vector3(0.07f, -0.64f, -0.00001f)},
        {"期待", new Vector3(0.04f, -0.2f, -0.00001f)},
        {"色咪咪", new Vector3(0.03f, -0.09f, -0.00001f)},
        {"委屈", new Vector3(0, -0.27f, -0.00001f)},
    };

    /// <summary>
    /// Facing-right counterpart with the same y and z; x is negated for most entries, while 汗颜 uses
    /// its own offset.
    /// </summary>
    public static Dictionary<string, Vector3> RightExpressionPositionDictionary = new Dictionary<string, Vector3>
    {
        {"郁闷", new Vector3(0, -0.22f, -0.00001f)},
        {"汗颜", new Vector3(-0.22f, 0.91f, -0.00001f)},
        {"惊讶", new Vector3(-0.09f, -0.07f, -0.00001f)},
        {"开心", new Vector3(-0.1f, -0.22f, -0.00001f)},
        {"哭", new Vector3(-0.07f, -0.64f, -0.00001f)},
        {"期待", new Vector3(-0.04f, -0.2f, -0.00001f)},
        {"色咪咪", new Vector3(-0.03f, -0.09f, -0.00001f)},
        {"委屈", new Vector3(0, -0.27f, -0.00001f)},
    };

  
    /// <summary>
    /// Child whose scale pulses, set up in InitAtOnce; Flip moves its x onto the pivot.
    /// </summary>
    public Transform Shadow;
    Transform pivot;

    /// <summary>
    /// Looked up lazily under UAC and cached once found, so it can only be read after Build has
    /// created UAC.
    /// </summary>
    Transform Pivot
    {
        get
        {
            if (pivot == null)
            {
                pivot = UAC.transform.Find(PlayerLabel.Pivot);
            }
            return pivot;
        }
    }

    /// <summary>
    /// AKA类似状态（Situational）
    /// 形象状态（Appearance）
    /// 外观状态(Featured）
    /// </summary>
    public string Eye;
    /// <summary>
    /// Each field holds the armature name currently shown for that part; Wing holds "Empty" when no
    /// wing is worn.
    /// </summary>
    public string Top;
    public string Shoe;
    public string Head;
    public string Wing;
    public string Dress;
    public string Mouse;
    public string HeadWear;

    /// <summary>
    /// Eye armature saved when the jump starts, because the jump overwrites Eye with the closed-eye
    /// look; idle start restores it.
    /// </summary>
    string TempClose;

    /// <summary>
    /// Tweens built by PlayFadeOutAnim and replayed forward by PlayFadeInAnim.
    /// </summary>
    List<TweenRenderer> fadeAnims = new List<TweenRenderer>();

    /// <summary>
    /// 左侧角色装扮对应的部件层级
    /// </summary>
    public DragonBones.Slot NeckSlot;

    /// <summary>
    /// Slots are fetched by their names in Build; ChangeClose replaces their child armatures and
    /// ResetDepth sets their z.
    /// </summary>
    public DragonBones.Slot LeftHandSlot;
    public DragonBones.Slot RightHandSlot;
    public DragonBones.Slot LeftLegSlot;
    public DragonBones.Slot RightLegSlot;
    public DragonBones.Slot LeftShortSleeveSlot;
    public DragonBones.Slot RightShortSleeveSlot;
    public DragonBones.Slot EyeSlot;
    public DragonBones.Slot TopSlot;
    public DragonBones.Slot HeadSlot;
    public DragonBones.Slot DressSlot;
    public DragonBones.Slot WingSlot;
    public DragonBones.Slot MouseSlot;
    public DragonBones.Slot LeftShoeSlot;
    public DragonBones.Slot RightShoeSlot;
    public DragonBones.Slot HeadWearSlot;

    /// <summary>
    /// 角色装扮骨骼动画组件
    /// </summary>
    public UnityArmatureComponent UAC;
    /// <summary>
    /// The long sleeves are separate armature components found by child name in Build and are only
    /// shown or hidden, never rebuilt.
    /// </summary>
    public UnityArmatureComponent LeftLongSleeveUAC;
    public UnityArmatureComponent RightLongSleeveUAC;
    public String LeftLongSleeve;
    public String LeftShortSleeve;
    public String RightLongSleeve;
    public String RightShortSleeve;

    /// <summary>
    /// Called on every click, after the tutorial-gated panel check.
    /// </summary>
    public System.Action onClick;

    /// <summary>
    /// Rebuilt by each DisplayInUI call and reordered by z in ResetDepth.
    /// </summary>
    public List<UnityUGUIDisplay> uguiDisplays = new List<UnityUGUIDisplay>();

    /// <summary>
    /// When the base call returns true, the setup is skipped and true is passed on; otherwise
    /// enabling, child lookup and the shadow setup run and false is returned.
    /// </summary>
    public override bool InitAtOnce()
    {
        if (base.InitAtOnce())
        {
            return true;
        }

        enabled = true;

        Auxiliary.CompileDic(transform, ChildDic);

        // Both ends of the shadow pulse; the big scale is stretched more in y than in x and z.
        var bigScale = new Vector3(1.820952f, 2.418199f, 1.820952f);
        var smallScale = new Vector3(1.081191f, 1.435807f, 1.081191f);

        // The shadow pulses between the big and the small scale, in four steps of 0.33 seconds.
        Shadow = ChildDic[PlayerLabel.Shadow];
        var delays = new List<float> { 0, 0.00f, 0.00f };
        var durations = new List<float> { 0.33f, 0.33f, 0.33f, 0.33f };
        var scales = new List<VecPair> { new VecPair(bigScale, smallScale), new VecPair(smallScale, bigScale), new VecPair(bigScale, smallScale), new VecPair(smallScale, bigScale) };
        ExtensionAnim.CreateStreamScale(Shadow, delays, durations, scales);

        // The shadow mesh comes from the flower-shadow sprite, and its second UV channel gets (0,
        // 1) on every vertex, the same fill ChangeExpression gives its mesh for the unlit shader.
        var mf = Shadow.GetComponent<MeshFilter>();
        mf.mesh = SpriteUtility.CreateMesh(ResourceManager.LoadSprite(ResourceLabel.FlowerShadow, Folder.Scene));
        mf.mesh.SetUVs(1, Enumerable.Repeat(new Vector2(0, 1), mf.mesh.vertices.Length).ToList());

        return false;
    }

    /// <summary>
    /// Dress-room jump cycle. With InDressRoomJumpFrequency 4 and JumpTime 2.5, the jump fires once
    /// the timer passes 2.5, and PlayAnimFlag2 stops it from firing again every frame; after 4 s
    /// the flag clears, JumpTime becomes 4 × r for a random r in [0, 1], and the timer restarts.
    /// </summary>
    public void Update()
    {
        if(InDressRoom)
        {
            JumpTimer += Time.deltaTime;

            if (JumpTimer > JumpTime)
            {
                if (!PlayAnimFlag1 && !PlayAnimFlag2)
                {
                    PlayAnim(JumpAnimationName);
                }

                PlayAnimFlag2 = true;
            }
            if(JumpTimer > InDressRoomJumpFrequency)
            {
                PlayAnimFlag2 = false;
                JumpTime = Mathf.Lerp(0, InDressRoomJumpFrequency, UnityEngine.Random.Range(0f, 1f));
                JumpTimer = 0;
            }
        }

    	// While in the plaza room the depth layout is reapplied every frame.
    	if(SFSManager.GardenSmartFox.PlazaRoomController.InPlazaRoom)
    	{
    		ResetDepth ();
    	}
    }

    /// <summary>
    /// Registered for "start" events in Build. A jump start restarts the shadow pulse, blocks
    /// PlayAnim, saves the real eye in TempClose and swaps in the closed-eye armature; an idle
    /// start lifts the block and puts the saved eye back. Either start refreshes the UGUI mirror
    /// when it is active.
    /// </summary>
    public void OnAnimStart(string str, EventObject eventObject)
    {
        if (eventObject.animationState.name == JumpAnimationName)
        {
            ExtensionAnim.StreamReForScale(Shadow);
            PlayAnimFlag1 = true;
            TempClose = Eye;
            ChangeClose(BodyPart.Eye, "眼睛表情1", true);
        }
        else if (eventObject.animationState.name == IdleAnimationName)
        {
            PlayAnimFlag1 = false;
            
            // TempClose stays null until the first jump, so an idle start before any jump leaves
            // the eye alone.
            if (TempClose != null)
            {
                ChangeClose(BodyPart.Eye, TempClose, true);
            }
        }

        if (IsDisplayInUGUI)
        {
            DisplayInUI(UGUIScale, false);
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animName"></param>
    public void PlayAnim(string animName)
    {
        // Ignored during a jump, and when the requested animation is already the last one, so
        // repeated calls do not restart the fade.
        if (PlayAnimFlag1)
            return;

        if (UAC.anim.lastAnimationName == animName)
        {
            return;
        }

        if(SFSManager.GardenSmartFox.PlazaRoomController.JoinedPlazaRoom)
            CurrentAnimationName = animName;

        UAC.anim.FadeIn(animName, GetFadeInTime(UAC.anim.lastAnimationName, animName));
    }

    /// <summary>
    /// Jump to idle gets -1 as the FadeIn time; every other pair gets a fixed 0.1.
    /// </summary>
    public float GetFadeInTime(string lastAnimation, string targetAnimation)
    {
        if (lastAnimation == JumpAnimationName && targetAnimation == IdleAnimationName)
        {
            return -1;
        }

        return 0.1f;
    }

    /// <summary>
    /// GetComponentsInChildren is called without includeInactive, so colliders on inactive children
    /// are not changed.
    /// </summary>
    public void SetAllCollider(bool enable)
    {
        var colliders = this.GetComponentsInChildren<BoxCollider2D>();

        for (var i=0; i<colliders.Length;i++)
        {
            colliders[i].enabled = enable;
        }
    }


    /// <summary>
    /// The panel only opens once the garden level reaches the tutorial threshold; onClick fires
    /// either way.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(Manager.GardenLevel >= TutorialManager.ChangeMouseTutorialLevel)
        {
            ChangeMousePanel.Open();
        }
        
        onClick.SafeInvoke();
    }

    /// <summary>
    /// Undoes ChangeExpression: hides the overlay and shows the first child of the eye and mouth
    /// slots again.
    /// </summary>
    public void ResetExpression()
    {
        ExpressionMeshFilter.gameObject.SetActive(false);
        EyeSlot.UnityTransform.GetChild(0).gameObject.SetActive(true);
        MouseSlot.UnityTransform.GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// Loads the expression sprite, puts its texture on the overlay renderer's material and builds
    /// a mesh from it. The overlay is then parented under the eye slot, the eye and mouth art is
    /// hidden, and the overlay is placed for the current facing. A reset is scheduled after
    /// duration; any earlier reset is cancelled first, so ChangeExpression(a, 3) followed one
    /// second later by ChangeExpression(b, 3) resets at second 4, not at second 3.
    /// </summary>
    public void ChangeExpression(string expressionName,float duration)
    {
        ExpressionName = expressionName;
        var sprite = ResourceManager.LoadSprite(expressionName, Folder.Scene);
        var texture = sprite.texture;
        ExpressionMeshFilter.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", texture);
        ExpressionMeshFilter.sharedMesh = SpriteUtility.CreateMesh(sprite);
        //这一句是因为unlit.shader里因为做了可以旋转的处理要给一个uv.
        ExpressionMeshFilter.mesh.SetUVs(1, Enumerable.Repeat(new Vector2(0, 1), ExpressionMeshFilter.mesh.vertices.Length).ToList());
        ExpressionMeshFilter.transform.parent = EyeSlot.UnityTransform;
        ExpressionMeshFilter.gameObject.SetActive(true);
        EyeSlot.UnityTransform.GetChild(0).gameObject.SetActive(false);
        MouseSlot.UnityTransform.GetChild(0).gameObject.SetActive(false);
        FlipExpression(expressionName, PlayerDirection);

        if(ResetExpressionCoroutine != null)
        {
            Auxiliary.Instance.StopCoroutine(ResetExpressionCoroutine);
        }
        ResetExpressionCoroutine = Auxiliary.Instance.DelayCall(() =>
        {
            ResetExpression();
        }, duration);
    }

    /// <summary>
    /// Left clears flipX and right sets it; any other value throws. The depth layout is reapplied,
    /// and the shadow x is aligned with the pivot through DelayCall.Call(1, …) instead of at once.
    /// </summary>
    public void Flip(PlayerDirection direction)
    {
        FlipExpression(ExpressionName, direction);

        if (direction == PlayerDirection.Left)
        {
            UAC.armature.flipX = false;
            playerDirection = PlayerDirection.Left;
        }
        else if (direction == PlayerDirection.Right)
        {
            UAC.armature.flipX = true;
            playerDirection = PlayerDirection.Right;
        }
        else
        {
        	throw new Exception ();
        }

        ResetDepth();
        DelayCall.Call(1, () =>
        {
            Shadow.SetX(Pivot.position.x);
        });
    }

    /// <summary>
    /// Positions are looked up with the stored ExpressionName field. Facing right also turns the
    /// quad 180° about y, which mirrors it, and uses the right-hand offset table.
    /// </summary>
    public void FlipExpression(string expressionName, PlayerDirection direction)
    {
        if (String.IsNullOrEmpty(ExpressionName))
        {
            return;
        }

        if (direction == PlayerDirection.Left)
        {
            ExpressionMeshFilter.transform.eulerAngles = new Vector3();
            ExpressionMeshFilter.transform.localPosition = LeftExpressionPositionDictionary[ExpressionName];
        }
        else if (direction == PlayerDirection.Right)
        {
            UAC.armature.flipX = true;
            ExpressionMeshFilter.transform.eulerAngles = new Vector3(0, 180, 0);
            ExpressionMeshFilter.transform.localPosition = RightExpressionPositionDictionary[ExpressionName];
            playerDirection = PlayerDirection.Right;
        }
        else
        {
        	throw new Exception ();
        }
    }

    /// <summary>
    /// Every part in the list must be bought before anything is saved. Wing is checked only when it
    /// is not "Empty", so five or six items are checked, and each name must be a key of
    /// CloseIDDictionary. When any item is unbought the method returns without saving, optionally
    /// starting the purchase flow first. Otherwise the names go into DressDatas slots 0–4 and 7–11;
    /// slots 5 and 6 are not written here.
    /// </summary>
    public void SaveDressDatas(bool showNavigate)
    {
        AudioManager.PlayClip(AudioLabel.ClickButton);
        //判断当前选中的装扮是否都是买了的, 检查装扮是否已经购买,如果没有购买强制购买

        List<CloseItem> checkList = new List<CloseItem>();

        checkList.Add(PlayerManager.CloseItemDictionary[PlayerManager.CloseIDDictionary[Head]]);
        checkList.Add(PlayerManager.CloseItemDictionary[PlayerManager.CloseIDDictionary[Dress]]);
        checkList.Add(PlayerManager.CloseItemDictionary[PlayerManager.CloseIDDictionary[Shoe]]);
        checkList.Add(PlayerManager.CloseItemDictionary[PlayerManager.CloseIDDictionary[HeadWear]]);
        checkList.Add(PlayerManager.CloseItemDictionary[PlayerManager.CloseIDDictionary[Top]]);

        if(Wing != "Empty")
        {
            checkList.Add(PlayerManager.CloseItemDictionary[PlayerManager.CloseIDDictionary[Wing]]);
        }

        for (int i = 0; i < checkList.Count; i++)
        {
            if (!checkList[i].IsBought)
            {
                if (showNavigate)
                {
                    // BuyDressNavigate removes entries from checkList as it goes and calls back
                    // into SaveDressDatas(false) once the list is empty.
                    BuyDressNavigate(checkList);
                }
                return;
            }
        }

        //#save close ids
        PlayerManager.DressDatas[0] = Head;
        PlayerManager.DressDatas[1] = Dress;
        PlayerManager.DressDatas[2] = Shoe;
        PlayerManager.DressDatas[3] = HeadWear;
        PlayerManager.DressDatas[4] = Top;
        PlayerManager.DressDatas[7] = Wing;
        PlayerManager.DressDatas[8] = LeftLongSleeve;
        PlayerManager.DressDatas[9] = LeftShortSleeve;
        PlayerManager.DressDatas[10] = RightLongSleeve;
        PlayerManager.DressDatas[11] = RightShortSleeve;



        Toast.Show(1.5f, Language.GetStr(LanguageLabel.UI__P_SaveSucceed));
    }

    /// <summary>
    /// Rebuilds the player from a copy of the saved DressDatas with index 5 replaced by the current
    /// Eye, so the saved outfit comes back while the eye choice is kept; DressDatas itself is not
    /// modified.
    /// </summary>
    public void ResetDressDatas()
    {
        //#resave 
        AudioManager.PlayClip(AudioLabel.ClickButton);
        PlayerManager.BuildPlayer(new List<string>(PlayerManager.DressDatas) { [5] = Eye }, null, true);
    }

    /// <summary>
    /// Order is Head, Dress, Shoe, HeadWear, Top, Eye, Mouse, Wing. During a jump TempClose is
    /// reported instead of the forced closed eye. Wing is looked up even when it is "Empty", so
    /// that name must also be a key of CloseIDDictionary.
    /// </summary>
    public List<int> GetCurrentChangableDressIDs()
    {
        List<int> ids = new List<int>();
        ids.Add(PlayerManager.CloseIDDictionary[Head]);
        ids.Add(PlayerManager.CloseIDDictionary[Dress]);
        ids.Add(PlayerManager.CloseIDDictionary[Shoe]);
        ids.Add(PlayerManager.CloseIDDictionary[HeadWear]);
        ids.Add(PlayerManager.CloseIDDictionary[Top]);
        ids.Add(PlayAnimFlag1 ? PlayerManager.CloseIDDictionary[TempClose] : PlayerManager.CloseIDDictionary[Eye]);
        ids.Add(PlayerManager.CloseIDDictionary[Mouse]);
        ids.Add(PlayerManager.CloseIDDictionary[Wing]);

        return ids;
    }

    /// <summary>
    /// Turns ids into armature names in the same order; each id must be a key of
    /// CloseItemDictionary.
    /// </summary>
    public static List<string> DressIDToDressName(List<int> ids)
    {
        List<string> names = new List<string>();

        foreach (int id in ids)
        {
            names.Add(PlayerManager.CloseItemDictionary[id].ArmatureName);
        }
        return names;
    }

    public List<string> GetCurrentDressNames()
    {
        List<string> dressNames = new List<string>();
        return dressNames;
    }

    /// <summary>
    /// Same order as GetCurrentChangableDressIDs, with TempClose standing in for Eye during a jump.
    /// </summary>
    public List<string> GetCurrentChangableDressNames()
    {
        List<string> dressNames = new List<string>();
        dressNames.Add(Head);
        dressNames.Add(Dress);
        dressNames.Add(Shoe);
        dressNames.Add(HeadWear);
        dressNames.Add(Top);
        dressNames.Add(PlayAnimFlag1 ? TempClose : Eye);
        dressNames.Add(Mouse);
        dressNames.Add(Wing);

        return dressNames;
    }

    /// <summary>
    /// The eight changeable names followed by the four sleeve names, twelve entries in all.
    /// </summary>
    public List<string> GetAllDressNames()
    {
        List<string> dressNames = new List<string>();
        dressNames.Add(Head);
        dressNames.Add(Dress);
        dressNames.Add(Shoe);
        dressNames.Add(HeadWear);
        dressNames.Add(Top);
        dressNames.Add(PlayAnimFlag1 ? TempClose : Eye);
        dressNames.Add(Mouse);
        dressNames.Add(Wing);

        dressNames.Add(LeftLongSleeve);
        dressNames.Add(LeftShortSleeve);
        dressNames.Add(RightLongSleeve);
        dressNames.Add(RightShortSleeve);

        return dressNames;
    }

    //没买装扮时的流程
    public void BuyDressNavigate(List<CloseItem> closeUnitList)
    {
        for (int i = 0; i < closeUnitList.Count; i++)
        {
            if (closeUnitList[i].IsBought)
            {
                // i-- cancels the coming increment, so after RemoveAt the element that shifted
                // into this index is examined next.
                closeUnitList.RemoveAt(i--);
            }
            else
            {
                closeUnitList[i].BuyBtn.onClick.Invoke();
                closeUnitList.RemoveAt(i--);
                ResourceManager.Get(CanvasLabel.Pa_Info, true).GetTweenCG().AddEventOnetime(EventType.BackwardFinish, () =>
                {
                    if (closeUnitList.Count == 0)
                    {
                        SaveDressDatas(false);
                    }
                    else
                    {
                        BuyDressNavigate(closeUnitList);
                    }
                });

                break;
            }
        }
    }

    /// <summary>
    /// Compares the six worn names with DressDatas slots 0–4 and 7, and checks that each name found
    /// in CloseIDDictionary is bought. If everything is bought and unchanged, the method just
    /// exits. If everything is bought but something changed, the saved outfit is restored first, so
    /// unsaved changes are dropped. If anything is unbought, the callback given to Bubble.Show
    /// restores the saved outfit and exits once the bubble has closed.
    /// </summary>
    public void LeaveDressroom()
    {
        bool closeIsRepeat = true;
        bool closeIsAllBought = true;

        //# current ids
        List<string> order = new List<string>();
        order.Add(Head);
        order.Add(Dress);
        order.Add(Shoe);
        order.Add(HeadWear);
        order.Add(Top);
        order.Add(Wing);

        if(order[0] != PlayerManager.DressDatas[0])
        {
            closeIsRepeat = false;
        }
        if(order[1] != PlayerManager.DressDatas[1])
        {
            closeIsRepeat = false;
        }
        if(order[2] != PlayerManager.DressDatas[2])
        {
            closeIsRepeat = false;
        }
        if(order[3] != PlayerManager.DressDatas[3])
        {
            closeIsRepeat = false;
        }
        if(order[4] != PlayerManager.DressDatas[4])
        {
            closeIsRepeat = false;
        }
        if(order[5] != PlayerManager.DressDatas[7])
        {
            closeIsRepeat = false;
        }

        //# check closeUnit is bought
        for (int i = 0; i < order.Count; i++)
        {
            // Names missing from CloseIDDictionary are skipped and so count as bought.
            if (!PlayerManager.CloseIDDictionary.ContainsKey(order[i])) continue;
            int id = PlayerManager.CloseIDDictionary[order[i]];
            closeIsAllBought = closeIsAllBought && PlayerManager.CloseItemDictionary[id].IsBought;
        }

        if (closeIsAllBought)
        {
            if (closeIsRepeat) ExitDressRoom();
            else
            {
                ResetDressDatas();
                ExitDressRoom();
            }
        }
        else
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__P_Return), null, null, () =>
            {
                ResetDressDatas();
                ResourceManager.Get(CanvasLabel.K_Bubble, true).GetTweenGra().AddEventOnetime(EventType.BackwardFinish, () => {
                    ExitDressRoom();
                });
            });
        }
    }

    /// <summary>
    /// Clears the scene-switch lock and registers two one-time handlers. When the mask finishes
    /// going backward, the character returns to the garden pivot at its saved position and scale,
    /// and the garden and dress-room visuals and panels swap. When the dress-room panel finishes
    /// hiding, colliders come back, the jump cycle stops, idle plays, the shadow hides and the
    /// sign-in panel and mask fade forward. The returned tween comes from a further TweenBacCG call
    /// on the mask.
    /// </summary>
    public TweenRoot ExitDressRoom()
    {
        Manager.SceneSwitchFlag = false;

        TweenRoot tr = ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenBacCG();
        tr.AddEventOnetime(EventType.BackwardFinish, () =>
        {
            transform.SetParent(ResourceManager.Get(GardenLabel.GardenPivot, true));
            transform.position = PosInGarden;
            transform.localScale = ResourceManager.Get(GardenLabel.GardenPlayerPos, true).lossyScale;

            ResourceManager.Get(ResourceLabel.Garden, true).TweenForSr();
            ResourceManager.Get(DressroomLabel.DressRoom, true).TweenBacSr();
            ResourceManager.Get(CanvasLabel.C_Main, true).TweenForCG();
            ResourceManager.Get(CanvasLabel.P_DressRoom, true).TweenBacCG();
        });

        tr = ResourceManager.Get(CanvasLabel.P_DressRoom, true).GetTweenCG();
        tr.AddEventOnetime(EventType.BackwardFinish, () =>
        {
            SetAllCollider(true);
            InDressRoom = false;
            JumpTimer = 0;
            PlayAnim(IdleAnimationName);
            DeactiveShadow();

            ResourceManager.Get(CanvasLabel.B_SignIn0, true).TweenForCG();
            ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenForCG();
        });

        return ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenBacCG();
    }

    /// <summary>
    /// SceneSwitchFlag locks out repeated entry until ExitDressRoom clears it. The first JumpTime
    /// is 10 × r with r in [0.5, 1], so 5 to 10 seconds.
    /// </summary>
    public void EnterDressRoom()
    {
        if (Manager.SceneSwitchFlag) return;

        ResourceManager.Get(CanvasLabel.B_SignIn0, true).TweenBacCG();
        InDressRoom = true;
        JumpTime = Mathf.Lerp(0, 10, UnityEngine.Random.Range(0.5f, 1f));
        Manager.SceneSwitchFlag = true;

        ResourceManager.Get(CanvasLabel.C_Main, true).TweenBacCG();

        SetAllCollider(false);

        TweenRoot tr = ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenBacCG();
        // While the mask is hidden, elves and the ad chest are retrieved, the shadow is shown and
        // the character is moved under the dress room. PosInGarden must be read before the
        // position is overwritten.
        tr.AddEventOnetime(EventType.BackwardFinish, () =>
        {
            GardenManager.RetrieveAllElf();
            IAPManager.RetrieveADChest();

            ActiveShadow();

            transform.SetParent(ResourceManager.Get(DressroomLabel.DressRoom, true));
            PosInGarden = transform.position;
            transform.position = ResourceManager.Get(DressroomLabel.DressRoomPos, true).position;
            transform.localScale = ResourceManager.Get(DressroomLabel.DressRoomPos, true).lossyScale;
            ResourceManager.Get(ResourceLabel.Garden, true).TweenBacSr();
            ResourceManager.Get(DressroomLabel.DressRoom, true).TweenForSr();

            ResourceManager.Get(CanvasLabel.P_DressRoom, true).TweenForCG();
        });

        // The mask only fades back once the dress-room panel has finished appearing.
        tr = ResourceManager.Get(CanvasLabel.P_DressRoom, true).GetTweenCG();
        tr.AddEventOnetime(EventType.ForwardFinish, () =>
        {
            ResourceManager.Get(CanvasLabel.I_BlackMask, true).TweenForCG();
        });
    }

    /// <summary>
    /// Shows the shadow's parent and passes 3 to its SetLZ.
    /// </summary>
    public void ActiveShadow()
    {
        ChildDic[PlayerLabel.ShadowParent].SetActive(true);
        ChildDic[PlayerLabel.ShadowParent].SetLZ(3f);
    }

    /// <summary>
    /// The pulse is paused and marked as being at its origin before the parent is hidden.
    /// </summary>
    public void DeactiveShadow()
    {
        Shadow.GetStreamScale().Pause();
        Shadow.GetStreamScale().InOrigin = true;
        ChildDic[PlayerLabel.ShadowParent].SetActive(false);
    }

    /// <summary>
    /// The list is replaced on every call, so renderers (inactive ones included) under
    /// PlayerManager.Player's armature are collected again each time. Renderers without a shared
    /// material are skipped. Each gets a 0.25 s EaseOutQuad tween between 0 and 1 that is then run
    /// backward.
    /// </summary>
    public void PlayFadeOutAnim()
    {
        fadeAnims = new List<TweenRenderer>();
        if (fadeAnims.Count == 0)
        {
            var renderers = PlayerManager.Player.UAC.transform.GetComponentsInChildren<Renderer>(true);
            foreach (var renderer in renderers)
            {
                if (renderer.sharedMaterial == null) continue;
                var fade = AnimManager.CreateTweenRenderer(renderer, 0f, 1f, 0.25f, false, true, Curve.EaseOutQuad);
                fade.UseSharedMaterial = true;
                fadeAnims.Add(fade);
            }
        }
        foreach (var fadeAnim in fadeAnims)
        {
            fadeAnim.StartBackward();
        }
    }

    /// <summary>
    /// Runs the tweens from the last fade-out forward, skipping those whose target has been
    /// destroyed.
    /// </summary>
    public void PlayFadeInAnim()
    {
        foreach (var fadeAnim in fadeAnims)
        {
            if (fadeAnim.Target == null) continue;
            fadeAnim.StartForward();
        }
    }

    /// <summary>
    /// With adjustScale the scale is multiplied by the canvas scaleFactor, so 0.5 on a canvas with
    /// factor 2 becomes 1. meshFilters[i] is paired with meshRenderers[i], so the two child lists
    /// must line up one to one. Each renderer gets a UnityUGUIDisplay, created if missing, and is
    /// then hidden so only the UGUI copy draws. ResetDepth at the end sorts the new displays.
    /// </summary>
    public void DisplayInUI(float scale, bool adjustScale)
    {
        uguiDisplays = new List<UnityUGUIDisplay>();

        if (adjustScale)
        {
            scale *= ResourceManager.Get<Canvas>(CanvasLabel.Canvas, true).scaleFactor;
        }

        UGUIScale = scale;

        var meshFilters = UAC.GetComponentsInChildren<MeshFilter>(true);
        var meshRenderers = UAC.GetComponentsInChildren<MeshRenderer>(true);

        for (int i = 0; i < meshRenderers.Length; i++)
        {
            var meshFilter = meshFilters[i];
            var meshRenderer = meshRenderers[i];

            var display = meshRenderer.GetComponent<UnityUGUIDisplay>();
            if (display == null)
            {
                display = meshRenderer.AddComponent<UnityUGUIDisplay>();
            }

            display.Enable(UAC.transform, meshRenderer.transform, meshFilter, meshRenderer);
            display.raycastTarget = false;
            uguiDisplays.Add(display);
            meshRenderer.enabled = false;
            UAC.transform.localScale = new Vector3(scale, scale, 1);
            SetAllCollider(false);
            DeactiveShadow();
        }

        IsDisplayInUGUI = true;
        ResetDepth();
    }

    /// <summary>
    /// Reverses DisplayInUI for every renderer that has a display: the display is disabled, the
    /// renderer shown, the scale reset to one, and colliders and shadow restored.
    /// </summary>
    public void DisplayInScene()
    {
        var meshRenderers = UAC.GetComponentsInChildren<MeshRenderer>(true);

        foreach (var meshRenderer in meshRenderers)
        {
            var display = meshRenderer.GetComponent<UnityUGUIDisplay>();
            if (display == null) continue;
            display.Disable();
            meshRenderer.enabled = true;
            UAC.transform.localScale = Vector3.one;
            SetAllCollider(true);
            ActiveShadow();
        }

        IsDisplayInUGUI = false;
        ResetDepth();
    }
    
    /// <summary>
    /// Moves this transform onto the armature pivot without moving the art. All children are
    /// detached (keeping their world positions), the root and the first two children are shifted by
    /// the offset, and root collider offsets are shifted back by the same amount. The children are
    /// then reattached. For a pivot at (2, 0) and a root at (0, 0), the root moves to (2, 0),
    /// children 0 and 1 move 2 to the right, and colliders keep their world place. Needs at least
    /// two children.
    /// </summary>
    public void CorrectPivot()
    {
        var children = new List<Transform>();
        while (transform.childCount > 0)
        {
            children.Add(transform.GetChild(0));
            children.Back().parent = null;
        }

        var offset = Pivot.position - transform.position;
        children[0].position += offset;
        children[1].position += offset;
        transform.position += offset;

        var colliderList = GetComponents<BoxCollider2D>();
        foreach (var collider in colliderList)
        {
            collider.offset -= new Vector2(offset.x, offset.y);
        }

        for (int i = 0; i < children.Count; i++)
        {
            children[i].parent = this.transform;
        }
    }

    /// <summary>
    /// Builds the "Armature" armature under this transform at unit scale and zero position, starts
    /// idle and hooks OnAnimStart. It then sets the default outfit names, fetches every slot and
    /// the sleeve components, and dresses the defaults with setDepth false. CorrectPivot follows.
    /// Finally the armature's material is shared with the shadow and expression quads, which
    /// requires InitAtOnce to have filled Shadow and ChildDic.
    /// </summary>
    public UnityArmatureComponent Build()
    {
        if (!PlayerManager.Inited)
        {
            PlayerManager.Inited = true;
        }

        UAC = UnityFactory.factory.BuildArmatureComponent("Armature");
        UAC.transform.parent = transform;
        UAC.transform.localScale = new Vector3(1, 1, 1);
        UAC.transform.localPosition = new Vector3();
        UAC.anim.Play(IdleAnimationName);
        UAC.AddEventListener("start", OnAnimStart);

        Eye = "眼睛1";
        Top = "上衣1";
        Shoe = "鞋子1";
        Head = "脑壳1";
        Wing = "Empty";
        Dress = "裙子1";
        Mouse = "嘴巴1";
        HeadWear = "头饰品1";

        NeckSlot = UAC.armature.GetSlot("脖子");
        LeftHandSlot = UAC.armature.GetSlot("左手");
        RightHandSlot = UAC.armature.GetSlot("右手");
        LeftLegSlot = UAC.armature.GetSlot("左腿");
        RightLegSlot = UAC.armature.GetSlot("右腿");
        LeftLongSleeveUAC = UAC.transform.Find("长袖9左 (长袖9左)").GetComponent<UnityArmatureComponent>();
        RightLongSleeveUAC = UAC.transform.Find("长袖9右 (长袖9右)").GetComponent<UnityArmatureComponent>();
        LeftShortSleeveSlot = UAC.armature.GetSlot("上衣1袖子左");
        RightShortSleeveSlot = UAC.armature.GetSlot("上衣1袖子右");
        EyeSlot = UAC.armature.GetSlot("眼睛");
        TopSlot = UAC.armature.GetSlot("上衣");
        HeadSlot = UAC.armature.GetSlot("脑壳");
        WingSlot = UAC.armature.GetSlot("翅膀");
        DressSlot = UAC.armature.GetSlot("裙子");
        MouseSlot = UAC.armature.GetSlot("嘴巴");
        LeftShoeSlot = UAC.armature.GetSlot("鞋子左");
        RightShoeSlot = UAC.armature.GetSlot("鞋子右");
        HeadWearSlot = UAC.armature.GetSlot("头饰品");

        ChangeClose(BodyPart.Eye, "眼睛1", false);
        ChangeClose(BodyPart.Top, "上衣1", false);
        ChangeClose(BodyPart.Shoe, "鞋子1", false);
        ChangeClose(BodyPart.Head, "脑壳1", false);
        ChangeClose(BodyPart.Dress, "裙子1", false);
        ChangeClose(BodyPart.Mouse, "嘴巴1", false);
        ChangeClose(BodyPart.Headwear, "头饰品1", false);
        ChangeClose(BodyPart.LeftLongSleeve, "Empty", false);
        ChangeClose(BodyPart.RightLongSleeve, "Empty", false);
        ChangeClose(BodyPart.LeftShortSleeve, "短袖2左", false);
        ChangeClose(BodyPart.RightShortSleeve, "短袖2右", false);
        CorrectPivot();

        Material = UAC.GetComponentInChildren<MeshRenderer>().sharedMaterial;
        Shadow.GetComponent<MeshRenderer>().sharedMaterial = Material;

        ExpressionMeshFilter = ChildDic[PlayerLabel.ExpressionMeshFilter].GetComponent<MeshFilter>();
        ExpressionMeshFilter.GetComponent<MeshRenderer>().sharedMaterial = Material;

        return UAC;
    }

    /// <summary>
    /// Builds the default character, then swaps in the set numbered 3; ResetDepth runs once at the
    /// end because every swap passes false.
    /// </summary>
    public UnityArmatureComponent BuildPink()
    {
        Build();
        ChangeClose(BodyPart.Eye, "眼睛3", false);
        ChangeClose(BodyPart.Top, "上衣3", false);
        ChangeClose(BodyPart.Shoe, "鞋子3", false);
        ChangeClose(BodyPart.Head, "脑壳3", false);
        ChangeClose(BodyPart.Wing, "Empty", false);
        ChangeClose(BodyPart.Dress, "裙子3", false);
        ChangeClose(BodyPart.Mouse, "嘴巴3", false);
        ChangeClose(BodyPart.Headwear, "头饰品3", false);
        ResetDepth();
        return UAC;
    }

    /// <summary>
    /// Keeps Build's default outfit and only applies the depth layout.
    /// </summary>
    public UnityArmatureComponent BuildBlond()
    {
        Build();
        ChangeClose(BodyPart.Wing, "Empty", false);
        ResetDepth();
        return UAC;
    }

    /// <summary>
    /// Same as BuildPink with the set numbered 2.
    /// </summary>
    public UnityArmatureComponent BuildBrown()
    {
        Build();
        ChangeClose(BodyPart.Eye, "眼睛2", false);
        ChangeClose(BodyPart.Top, "上衣2", false);
        ChangeClose(BodyPart.Shoe, "鞋子2", false);
        ChangeClose(BodyPart.Head, "脑壳2", false);
        ChangeClose(BodyPart.Wing, "Empty", false);
        ChangeClose(BodyPart.Dress, "裙子2", false);
        ChangeClose(BodyPart.Mouse, "嘴巴2", false);
        ChangeClose(BodyPart.Headwear, "头饰品2", false);
        ResetDepth();
        return UAC;
    }

    /// <summary>
    /// Sets the armature's local z to 0.7, then gives each slot a tiny local z so the parts stack.
    /// HeadWear at -0.00008 is the most negative, and Wing at +0.00003 the most positive. Head and
    /// Dress with two or more children also split their first two children. In UGUI mode the
    /// displays are sorted by z and their graphics are reparented out and back with
    /// SetAsLastSibling, because UGUI draws in sibling order, not by z.
    /// </summary>
    public void ResetDepth()
    {
        UAC.transform.SetLZ(0.7f);
        SetSlotLocalZ(WingSlot, 0.00003f);
        SetSlotLocalZ(EyeSlot, -0.00007f);
        SetSlotLocalZ(TopSlot, -0.00003f);
        SetSlotLocalZ(MouseSlot, -0.00007f);
        SetSlotLocalZ(HeadWearSlot, -0.00008f);
        SetSlotLocalZ(LeftShoeSlot, -0.00001f);
        SetSlotLocalZ(RightShoeSlot, -0.00001f);
        SetSlotLocalZ(LeftLegSlot, 0.00000f);
        SetSlotLocalZ(RightLegSlot, 0f);
        SetSlotLocalZ(NeckSlot, 0.00001f);
        SetSlotLocalZ(LeftHandSlot, -0.00001f);
        SetSlotLocalZ(RightHandSlot, -0.00001f);
        SetSlotLocalZ(LeftShortSleeveSlot, -0.000015f);
        SetSlotLocalZ(RightShortSleeveSlot, -0.000015f);
        SetSlotLocalZ(HeadSlot, 0.00000f);
        if (HeadSlot.UnityTransform != null)
        {
            if (HeadSlot.UnityTransform.childCount > 1)
            {
                HeadSlot.UnityTransform.GetChild(0).SetLZ(0.00002f);
                HeadSlot.UnityTransform.GetChild(1).SetLZ(-0.00006f);
            }
        }

        SetSlotLocalZ(DressSlot, -0.00002f);
        if (DressSlot.UnityTransform != null)
        {
            if (DressSlot.UnityTransform.childCount > 1)
            {
                DressSlot.UnityTransform.GetChild(0).SetLZ(0.00002f);
                DressSlot.UnityTransform.GetChild(1).SetLZ(0.00000f);
            }
        }

        LeftLongSleeveUAC.transform.SetLZ(-0.000015f);
        RightLongSleeveUAC.transform.SetLZ(-0.000015f);
        if (IsDisplayInUGUI)
        {
            uguiDisplays.MySort((display1, display0) =>
            {
                return display1.transform.position.z < display0.transform.position.z;
            });

            foreach (var display in uguiDisplays)
            {
                if (display.dbGraphic == null) continue;
                display.dbGraphic.transform.SetParent(transform.parent);
            }


            foreach (var display in uguiDisplays)
            {
                if (display.dbGraphic == null) continue;
                display.dbGraphic.transform.SetParent(UAC.transform);
                display.dbGraphic.transform.SetAsLastSibling();
            }
        }
    }

    /// <summary>
    /// Slots whose UnityTransform is null are found by slot name under the armature instead.
    /// </summary>
    private void SetSlotLocalZ(DragonBones.Slot slot, float z)
    {
        if (slot.UnityTransform == null)
        {
            UAC.transform.Find(slot.name).SetLZ(z);
        }
        else slot.UnityTransform.SetLZ(z);
    }

    private void SetSlotAsFirstChild(DragonBones.Slot slot)
    {
        if (slot.UnityTransform == null)
        {
            UAC.transform.Find(slot.name).SetAsFirstSibling();
        }
        else slot.UnityTransform.SetAsFirstSibling();
    }

    /// <summary>
    /// Records the name in the matching field and rebuilds the part's slots through the list
    /// overload. Shoe has no slot list: left and right shoe textures come from the item's first
    /// sprite and, if there is one, its second sprite. A Wing that is already worn returns at once;
    /// a new Wing gets a ping-pong x-scale tween from 1 to 0.6 over 0.75 s. A value without a
    /// branch throws.
    /// </summary>
    public void ChangeClose(BodyPart bodyPart, string armatureName, bool setDepth = true)
    {
        var slotList = new List<DragonBones.Slot>();

         if (bodyPart == BodyPart.Eye)
        {
            Eye = armatureName;
            slotList.Add(EyeSlot);
        }
        else if (bodyPart == BodyPart.Top)
        {
            Top = armatureName;
            slotList.Add(TopSlot);
        }
        else if (bodyPart == BodyPart.Shoe)
        {

            Shoe = armatureName;

            // armatureName must be a key of CloseIDDictionary, and the item must have at least one
            // sprite.
            int shoeId = PlayerManager.CloseIDDictionary[armatureName];
            CloseItem shoeItem = PlayerManager.CloseItemDictionary[shoeId];

            Texture2D texture = PlayerManager.GetCloseTexture(shoeItem.Sprites[0].name);
            leftShoeDisplayName = shoeItem.Sprites[0].name;
            Texture2D texture1;
            if (shoeItem.Sprites.Length == 1)
            {
                texture1 = texture;
            }else
            {
                texture1 = PlayerManager.GetCloseTexture(shoeItem.Sprites[1].name);
            }

            UnityFactory.factory.ReplaceSlotDisplay("stand_ske", "Armature", "鞋子左", "鞋子15-2_1", LeftShoeSlot, texture, new Material(Shader.Find("Sprites/Default")), -1);
            UnityFactory.factory.ReplaceSlotDisplay("stand_ske", "Armature", "鞋子右", "鞋子15-1_2", RightShoeSlot, texture1, new Material(Shader.Find("Sprites/Default")), -1);
            leftShoeDisplayName = shoeItem.Sprites[0].name;
            if (shoeItem.Sprites.Length == 1)
            {
                rightShoeDisplayName = shoeItem.Sprites[0].name;
            }else
            {
                rightShoeDisplayName = shoeItem.Sprites[1].name;
            }

        }
        else if (bodyPart == BodyPart.Head)
        {
            Head = armatureName;
            slotList.Add(HeadSlot);
        }
        else if (bodyPart == BodyPart.Wing)
        {
            if (Wing == armatureName)
            {
                return;
            }

            Wing = armatureName;
            slotList.Add(WingSlot);
        }
        else if (bodyPart == BodyPart.Dress)
        {
            Dress = armatureName;
            slotList.Add(DressSlot);
        }
        else if (bodyPart == BodyPart.Mouse)
        {
            Mouse = armatureName;
            slotList.Add(MouseSlot);
        }
        else if (bodyPart == BodyPart.Headwear)
        {
            HeadWear = armatureName;
            slotList.Add(HeadWearSlot);
        }
        else if (bodyPart == BodyPart.LeftLeg)
        {
            slotList.Add(LeftLegSlot);
            slotList.Add(RightLegSlot);
        }
        else if (bodyPart == BodyPart.LeftHand)
        {
            slotList.Add(LeftHandSlot);
        }
        else if (bodyPart == BodyPart.RightHand)
        {
            slotList.Add(RightHandSlot);
        }
        else if (bodyPart == BodyPart.Neck)
        {
            slotList.Add(NeckSlot);
        }
        else if (bodyPart == BodyPart.LeftLongSleeve)
        {
            LeftLongSleeve = armatureName;
            // setDepth is not passed on here, so the sleeve overload uses its default of true and
            // schedules a depth pass even when the caller passed false.
            ChangeClose(LeftLongSleeveUAC, armatureName);
            return;
        }
        else if (bodyPart == BodyPart.LeftShortSleeve)
        {
            LeftShortSleeve = armatureName;
            slotList.Add(LeftShortSleeveSlot);
        }
        else if (bodyPart == BodyPart.RightLongSleeve)
        {
            RightLongSleeve = armatureName;
            ChangeClose(RightLongSleeveUAC, armatureName);
            return;
        }
        else if (bodyPart == BodyPart.RightShortSleeve)
        {
            RightShortSleeve = armatureName;
            slotList.Add(RightShortSleeveSlot);
        }
        else
        {
            throw new Exception();
        }

        // For Shoe the list is empty, so this call only schedules the depth pass.
        ChangeClose(slotList, armatureName, setDepth);

        if (bodyPart == BodyPart.Wing)
        {
            TweenRoot tr = ExtensionAnim.CreateTweenScale(transform.Find("Armature/" + Wing).GetChild(0), new Vector3(1, 1, 1), new Vector3(0.6f, 1, 1), 0.75f, true, true, Curve.Linear, false);
            tr.PingPong = true;
            tr.StartForward();
        }

    }

    /// <summary>
    /// Builds a separate child armature named armatureName into each slot and points the slot's
    /// UnityTransform at that armature's parent. With setDepth, a delayed pass reapplies depth and
    /// rebuilds the UGUI mirror, since the new renderers have no displays yet.
    /// </summary>
    public void ChangeClose(List<DragonBones.Slot> slotList, string armatureName, bool setDepth= true)
    {
        for (int i = 0; i < slotList.Count; i++)
        {
            slotList[i].childArmature = UnityFactory.factory.BuildArmature(armatureName, null, null, null, true);
            slotList[i].UnityTransform = slotList[i].childArmature.UnityTransform.parent;
        }

        if (setDepth)
        {
            DelayCall.Call(1, () =>
            {
                ResetDepth();
                if (IsDisplayInUGUI)
                {
                    DisplayInUI(UGUIScale, false);
                }
            });
        }
    }

    /// <summary>
    /// "Empty" hides the sleeve component and any other name shows it; the name is not used
    /// otherwise.
    /// </summary>
    public void ChangeClose(UnityArmatureComponent uac, string armatureName, bool setDepth= true)
    {
        if (armatureName == "Empty")
        {
            uac.SetActive(false);
        }
        else
        {
            uac.SetActive(true);
        }

        if (setDepth)
        {
            DelayCall.Call(1, () =>
            {
                ResetDepth();
                if (IsDisplayInUGUI)
                {
                    DisplayInUI(UGUIScale, false);
                }
            });
        }
    }
}
