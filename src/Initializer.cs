/*
 * Boots the game: Awake turns off logging outside the editor and initialises DataEyeGA. InitScript
 * then sends the first HTTP requests, starts a Bundle and adds every manager and panel script to
 * this persistent object. It hands off to the WaitToInit coroutine, which polls once per frame
 * until the logo, asset bundle copy and update, and config checks are done. InitGame then runs
 * each phase (InstantiatePrefabs, RegistReference, FirstInit, SecondInit, ThirdInit) over
 * RegistList in order. InitScriptProgress and DebugText record the last step reached, so a failure
 * can be located.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class Initializer : MonoBehaviour
{
	/// <summary>
	/// When true, the warning texts and Language force Simplified Chinese, whatever the system
	/// language or saved config says.
	/// </summary>
	public bool AuditEdition = false;
	/// <summary>
	/// Chooses between instantiating DebugModeGo and a plain Bundle, is passed to UIManager.Init,
	/// and makes InitGame activate at once without the loading panel.
	/// </summary>
	public bool DebugMode = false;
	/// <summary>
	/// When true, DataEyeGA errors are swallowed, InitScript errors are shown and rethrown, and
	/// InitGame runs through DebugManager.TryCatch with EnableDebugLab as the handler.
	/// </summary>
	public bool CatchException = false;
	/// <summary>
	/// Instantiated under this transform in debug mode; the instance must carry a Bundle component,
	/// because InitScript calls Begin on it.
	/// </summary>
	public GameObject DebugModeGo;

    /// <summary>
    /// Set by InitGame only after all five RegistList phases have run over every entry.
    /// </summary>
    public static bool Inited = false;
	/// <summary>
	/// Set only by ActivateGame, once the main canvas is visible again and the loading panel fade
	/// has started.
	/// </summary>
	public static bool IsGameActivated = false;

    /// <summary>
    /// Holds the number of the last InitScript step that completed, as a string; it is shown with
    /// the exception when InitScript throws under CatchException.
    /// </summary>
    public static string InitScriptProgress = "0";

    /// <summary>
    /// The order of this list is the order in which scripts run in every phase of
    /// InstantiatePrefabs and InitGame.
    /// </summary>
    public static List<Regist> RegistList = new List<Regist>();

    /// <summary>
    /// Assigned in WaitToInit from U_DebugLab. InstantiatePrefabs and InitGame write an "Error
    /// code" marker here before each step, so it must be set before InitEntrance runs.
    /// </summary>
    public static Text DebugText;

    /// <summary>
    /// Assigned partway through InitScript; the static methods read CatchException, DebugMode and
    /// AuditEdition through it, so they need InitScript to have reached that point.
    /// </summary>
    public static Initializer Instance;

    private void Awake()
    {
        // In player builds all Debug output is switched off, including the Debug.LogError in
        // Language.GetStr.
        if(!Application.isEditor)                                   // debug off
        {
            Debug.unityLogger.logEnabled = false;
        }

        // An analytics failure under CatchException is discarded, so it cannot stop startup.
        if (CatchException)
        {
            try
            {
                InitDataEye();
            }
            catch (System.Exception)
            {
            }
        }
        else
        {
            InitDataEye();
        }

        if(CatchException)
        {
            try
            {
                InitScript();
            }
            catch (System.Exception e)
            {
                // Reveals the logo scene's debug label with the progress step and the exception
                // text, then throws a new exception so startup stops here.
                Text text = GameObject.Find(LogoSceneLabel.DebugText).GetComponent<Text>();
                text.SetAlpha(1f);
                text.text = InitScriptProgress + "\n" + e.ToString();
                throw new System.Exception();
            }
        }
        else
        {
            InitScript();
        }
    }

    private void InitDataEye()
    {
        // Only iPhone, other mobile platforms and the editor get an init call; other desktop
        // players make none. The editor uses the Android ID with the WP platform type.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DataEyeGA.Init("YOUR_DATAEYE_IOS_APP_ID", DataEyeGA.PlatformType.IOS, "Official", "IOS");
        }
        else if (Application.isMobilePlatform)
        {
            DataEyeGA.Init("YOUR_DATAEYE_ANDROID_APP_ID", DataEyeGA.PlatformType.ADR, "Official", "Android");
        }
        else if (Application.isEditor)
        {
            DataEyeGA.Init("YOUR_DATAEYE_ANDROID_APP_ID", DataEyeGA.PlatformType.WP, "Official", "Windows");
        }
    }

    private void InitScript()
    {
        // Each step stores the current value and then increments it. Trace: "1" after the Md5
        // loads, "2" after the frame rate, "3" after DontDestroyOnLoad, "4" after Login, "5" after
        // GetMailAwardData. So a shown "5" means GetRankData threw.
        int progress = 1;

        // Init static value
        HttpManager.LoadMd5();
        HttpManager.LoadMd5Dictionary();

        InitScriptProgress = (progress++).ToString();

        Application.targetFrameRate = 50;                           // high FPS

        InitScriptProgress = (progress++).ToString();

        // Keeps this object, and every script added to it below, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        InitScriptProgress = (progress++).ToString();
        // Log in
        HttpManager.Login(Manager.FirstTimeLoginCallback);
        InitScriptProgress = (progress++).ToString();

        HttpManager.GetMailAwardData();
        InitScriptProgress = (progress++).ToString();

        HttpManager.GetRankData();
        InitScriptProgress = (progress++).ToString();
        HttpManager.GetAlipayFlag();
        InitScriptProgress = (progress++).ToString();
        HttpManager.GetAnnounceData();

        // Instance is assigned only here: after the requests are sent but before the Bundle and
        // managers exist.
        Instance = this;

        InitScriptProgress = (progress++).ToString();

        if(DebugMode)
        {
            // Debug mode: the prefab instance is parented to this object and its Bundle is
            // started.
            Bundle bundle = Instantiate(DebugModeGo, transform).GetComponent<Bundle>();
            bundle.Begin();
        }
        else
        {
            gameObject.AddComponent<Bundle>().Begin();
        }

        InitScriptProgress = (progress++).ToString();

        // Script can regist by itself, DO NOT add new script

        // Manager
        gameObject.AddComponent<IAPManager>();                          InitScriptProgress = (progress++).ToString();
        // Each add is followed by a progress bump, so InitScriptProgress identifies which script's
        // add failed.
        gameObject.AddComponent<VisitManager>();                        InitScriptProgress = (progress++).ToString();
        gameObject.AddComponent<DebugManager>();                        InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<Auxiliary>();                              InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<ConfigManager>();                          InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<ResourceManager>();                        InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<TutorialManager>();                        InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<LanguageManager>();                        InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<AnimManager>();                            InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<AudioManager>();                           InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<AchieveManager>();                         InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<UIManager>();                              InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<SignManager>();                            InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<Manager>();                                InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<GardenManager>();                          InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<PlayerManager>();                          InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<HttpManager>();                            InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<MiniGameManager>();                        InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<InfoBoxManager>();                         InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<SocialManager>();                          InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<NickNameManager>();                        InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<SFSManager>();                             InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<PlazaRoomManager>();                       InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<ChestManager>();                           InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<RobotManager>();                           InitScriptProgress = (progress++).ToString();

        // Panel
        gameObject.AddScript<CDMinigamePanelManager>();                 InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<EnterMinigamePanelManager>();              InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<PlazaroomMemberPanel>();                   InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<FriendPanel>();                            InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<AddFriendPanel>();                         InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<MessagePanel>();                           InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<FashionShowEditPage>();                    InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<FashionShowCommentPanel>();                InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<CommentRewardManager>();                   InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<ChangeMousePanel>();                       InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<ChangeMouseBubble>();                      InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<FashionShowHomePage>();                    InitScriptProgress = (progress++).ToString();
        gameObject.AddScript<BackupIDPanel>();                          InitScriptProgress = (progress++).ToString();

        // The rest of setup waits on work that finishes over later frames, so it continues in a
        // coroutine run by this component.
        StartCoroutine(WaitToInit());
    }

    /// <summary>
    /// Waits one frame at a time for the logo, the bundle, the bundle copy, the bundle update and
    /// the config damage flag to clear. Only then does it initialise Language, UIManager and
    /// AudioManager, in that order, and call InitEntrance.
    /// </summary>
    public System.Collections.IEnumerator WaitToInit()
    {
        while (!Logo.Complete)
            yield return null;

        while (!Bundle.Complete)
            yield return null;

        // Must be fetched before InitEntrance, because InstantiatePrefabs writes to DebugText
        // first.
        DebugText = GameObject.Find(CanvasLabel.U_DebugLab).GetComponent<Text>();
        Bundle.CopyAssetBundles();
        while (!Bundle.CopyComplete)
            yield return null;

        // The update panel is created and initialised before the bundle update starts.
        ResourceManager.Get(CanvasLabel.AJ_UpdatePanel, true).AddComponent<UpdatePanel>().Init();
        bool haveError = Bundle.UpdateAssetBundles();
        while (haveError)
            yield return null;

        while (!Bundle.UpdateComplete)
            yield return null;

        SetWarningTitle();
        // Startup stays here as long as ConfigManager reports PlayerDocumentDamageFlag as true.
        while (ConfigManager.PlayerDocumentDamageFlag)
            yield return null;

        Language.Initialize();
        UIManager.Init(DebugMode);
        AudioManager.Init();

        InitEntrance();
    }

    private const float LoadingDelayTime = 3f;
	/// <summary>
	/// Under CatchException, hands InitGame to DebugManager.TryCatch with EnableDebugLab as the
	/// fallback; otherwise calls it directly, so any exception propagates.
	/// </summary>
	public static void InitEntrance ()
	{
        if(Instance.CatchException)
        {
            DebugManager.TryCatch(InitGame, EnableDebugLab);
        }
        else
        {
            InitGame();
        }
	}

    /// <summary>
    /// Reads the tutorial flags and indexes from config, loads the atlas sprites and creates the
    /// closet items, then calls InstantiatePrefabs on each registered script. Before each step
    /// DebugText gets an "Error code" marker, so the last marker shown points at the step that
    /// threw.
    /// </summary>
    public static void InstantiatePrefabs()
    {
        DebugText.text = "Error code : 1";

        // readonly config
        TutorialManager.NewplayerTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.NewplayerTutorial);      DebugText.text = "Error code : 1-1";
        TutorialManager.memoryMinigameTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.MemoryMinigameTutorial);  DebugText.text = "Error code : 1-2";
        TutorialManager.visitTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.VisitTutorial);                DebugText.text = "Error code : 1-3";
        TutorialManager.dressroomTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.DressroomTutorial);           DebugText.text = "Error code : 1-4";
        TutorialManager.fashionShowTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.FashionShowTutorial);           DebugText.text = "Error code : 1-4-1";
        TutorialManager.changeMouseTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.ChangeMouseTutorial);           DebugText.text = "Error code : 1-4-2";
        TutorialManager.findSoloMinigameTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.FindSoloMinigameTutorial);   DebugText.text = "Error code : 1-5";
        TutorialManager.findMissingMinigameTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.FindMissingMinigameTutorial);    DebugText.text = "Error code : 1-5-0";
        TutorialManager.plazaRoomTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.TutorialPlazaRoom);           DebugText.text = "Error code : 1-5-1";

        // editable config
        TutorialManager.NewplayerTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.NewplayerTutorialIndex);  DebugText.text = "Error code : 1-6";
        TutorialManager.MemoryMinigameTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.MemoryMinigameTutorialIndex);  DebugText.text = "Error code : 1-7";
        TutorialManager.VisitTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.VisitTutorialIndex);            DebugText.text = "Error code : 1-8";
        TutorialManager.DressroomTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.DressroomIndex);               DebugText.text = "Error code : 1-9";
        TutorialManager.FindSoloMinigameTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.FindSoloMinigameTutorialIndex);   DebugText.text = "Error code : 1-10";
        TutorialManager.FindMissingMinigameTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.FindMissingMinigameTutorialIndex);    DebugText.text = "Error code : 1-10-0";
        TutorialManager.PlazaRoomTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.TutorialIndexPlazaRoom);         DebugText.text = "Error code : 1-10-1";
        TutorialManager.FashionShowTutorialIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.FashionShowTutorialIndex);         DebugText.text = "Error code : 1-10-1";

        // assetbundles
        Bundle.LoadAtlasSprites();                                                                          DebugText.text = "Error code : 7";

        // clear prefab of close dress item
        List<System.Xml.XmlAttributeCollection> attrs = ConfigManager.GetDressRoomConfig();
        // The first entry of the dress room config list is dropped before the closet items are
        // made; an empty list makes RemoveAt throw.
        attrs.RemoveAt(0);
        PlayerManager.CreateCloseItems(attrs);                                                              DebugText.text = "Error code : 1-11";

        // init regist
        DebugText.text = "Error code : 1-11-1";
        for (int i = 0; i < RegistList.Count; i++)
        {
            // Example: if the label ends at "Error code : 1-12-3", the InstantiatePrefabs of the
            // fourth registered script threw.
            DebugText.text = "Error code : 1-12-" + i;
            RegistList[i].InstantiatePrefabs();
        }

        DebugText.text = "Error code : 2";
    }

    /// <summary>
    /// Each loop finishes for every script before the next phase starts. So any script's FirstInit
    /// can rely on every RegistReference having run, and so on through ThirdInit.
    /// </summary>
    public static void InitGame()
    {
        InstantiatePrefabs();

        for (int i = 0; i < RegistList.Count; i++)
        {
            DebugText.text = "Error code : 2-" + i;
            RegistList[i].RegistReference();
        }

        DebugText.text = "Error code : 3";
        for (int i = 0; i < RegistList.Count; i++)
        {
            DebugText.text = "Error code : 3-" + i;
            RegistList[i].FirstInit();
        }

        DebugText.text = "Error code : 4";
        for (int i = 0; i < RegistList.Count; i++)
        {
            DebugText.text = "Error code : 4-" + i;
            RegistList[i].SecondInit();
        }

        DebugText.text = "Error code : 5";
        for (int i = 0; i < RegistList.Count; i++)
        {
            DebugText.text = "Error code : 5-" + i;
            RegistList[i].ThirdInit();
            // A script is enabled only after its own ThirdInit has returned.
            RegistList[i].enabled = true;
        }

        DebugText.text = "Error code : 6";
        // after init
        Inited = true;
        // The announcement is shown only if its data already arrived from the request sent in
        // InitScript.
        if(HttpManager.IsAnnounceReady)
        {
            ResourceManager.SetActive(CanvasLabel.C_NotifyParent, true);
            ResourceManager.Get(CanvasLabel.C_Notify).TweenForCG();
        }
        LeftSidePanel.Init();                                                                           DebugText.text = "Error code : 7-1";

        PlayerManager.InitDressRoom();                                                                  DebugText.text = "Error code : 8";
        // must init at last
        Manager.FirstTimeLoginCallback(new JsonData());                                                 DebugText.text = "Error code : 10";

        // Load string filter
        StringFilter.Init();                                                                                DebugText.text = "Error code : 11";
        IAPManager.Init();                                                                                  DebugText.text = "Error code : 12";
        VisitManager.Init();                                                                                DebugText.text = "Error code : 13";

        SocialManager.InitRankPanel();

        // Debug mode skips the loading panel and its LoadingDelayTime wait.
        if (Instance.DebugMode)
            ActivateGame();
        else
            ShowLoadingPanel();
    }

    /// <summary>
    /// Hides C_Main by setting its alpha to 0, fades U_Group and sets the loading label from the
    /// system language, then calls ActivateGame after LoadingDelayTime (3). Separately, after
    /// DelayCall's delay of 1, U_Parent gets its own Canvas and GraphicRaycaster.
    /// </summary>
    private static void ShowLoadingPanel()
    {
        DelayCall.Call(1, () =>
        {
            Canvas canvas = ResourceManager.Get(CanvasLabel.U_Parent, true).AddComponent<Canvas>();
            ResourceManager.Get(CanvasLabel.U_Parent, true).AddComponent<GraphicRaycaster>();
            // overrideSorting lets this canvas sort independently of its parent, at order 5.
            canvas.overrideSorting = true;
            canvas.sortingOrder = 5;
        });
        ResourceManager.Get(CanvasLabel.U_Group, true).TweenForCG();

        ResourceManager.Get<CanvasGroup>(CanvasLabel.C_Main, true).alpha = 0f;
        ResourceManager.SetText(CanvasLabel.U_Lab, Language.GetStr(LanguageLabel.UI__U_Lab, Application.systemLanguage));

        Auxiliary.Instance.DelayCall(ActivateGame, LoadingDelayTime);
    }

    /// <summary>
    /// Runs from WaitToInit before Language.Initialize, so it follows the system language
    /// (Simplified Chinese in audit builds) rather than the player's saved choice. Any language
    /// other than the two Chinese variants maps to English.
    /// </summary>
    public static void SetWarningTitle()
    {
        SystemLanguage language = Application.systemLanguage;
        if (Instance.AuditEdition)
        {
            language = SystemLanguage.ChineseSimplified;
        }

        ResourceManager.SetText(CanvasLabel.U_WarningTitle, Language.GetStr(LanguageLabel.UI__U_WarningTitle, language));
    }

    /// <summary>
    /// For either Chinese variant it hides the title and fills in the warning text; for any other
    /// language it hides the text and leaves the title. Example: a Japanese system shows only the
    /// title.
    /// </summary>
    public static void SetWarningText()
    {
        SystemLanguage language = Application.systemLanguage;
        if (Instance.AuditEdition)
        {
            language = SystemLanguage.ChineseSimplified;
        }

        if (language == SystemLanguage.ChineseSimplified)
        {
            ResourceManager.SetActive(CanvasLabel.U_WarningTitle, false);
            ResourceManager.SetText(CanvasLabel.U_WarningText, Language.GetStr(LanguageLabel.UI__U_WarningText, language));
        }
        else if (language == SystemLanguage.ChineseTraditional)
        {
            ResourceManager.SetActive(CanvasLabel.U_WarningTitle, false);
            ResourceManager.SetText(CanvasLabel.U_WarningText, Language.GetStr(LanguageLabel.UI__U_WarningText, language));
        }
        else
        {
            ResourceManager.SetActive(CanvasLabel.U_WarningText, false);
        }

    }

    /// <summary>
    /// Makes C_Main visible again and fades out the loading panel. When that fade first finishes,
    /// it pauses the icon's rotation tween. It also starts the garden theme audio.
    /// </summary>
    private static void ActivateGame()
    {
        ResourceManager.Get<CanvasGroup>(CanvasLabel.C_Main, true).alpha = 1f;
        TweenRoot tween = ResourceManager.Get(CanvasLabel.U_LoadingPanel, true).TweenForCG();
        tween.AddEventOnetime(EventType.ForwardFinish, () =>
        {
            ResourceManager.Get(CanvasLabel.U_Icon, true).GetTweenEuler().Pause();
        });
        AudioManager.GardenThemeAudio.TweenForAudio();

        IsGameActivated = true;
    }

    /// <summary>
    /// The failure handler for InitGame: it hides U_Group and enables the debug label, so the last
    /// "Error code" can be read.
    /// </summary>
    public static void EnableDebugLab()
    {
        ResourceManager.Get<CanvasGroup>(CanvasLabel.U_Group, true).alpha = 0f;
        ResourceManager.Get<Text>(CanvasLabel.U_DebugLab, true).enabled = true;
    }
}
