/*
 * Connects the game to Unity Ads, in-app purchasing and ShareSDK sharing through static state and
 * one scene instance. Awake stores the instance and starts ads and sharing. Init later starts the
 * purchase channel and restores the last ad time, which Update needs before it can queue a reward
 * chest. Purchases flow through TryPurchase, SelectPayChannel and Purchase, keyed by a pack name
 * that dictionaries built from config map to a store product id and back. ProcessPurchase and the
 * ad and share callbacks report results with bubbles and counters.
 */
using LitJson;
using cn.sharesdk.unity3d;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Takes the oldest queued ad chest, hands its parent transform to ResourceManager.Save and
    /// drops it from the queue; it does nothing when the queue is empty.
    /// </summary>
    public static void RetrieveADChest()
    {
        if (ADChests.Count > 0)
        {
            ResourceManager.Save(ADChests[0].transform.parent);
            ADChests.RemoveAt(0);
        }
    }

    /// <summary>
    /// Seconds of accumulated frame time between checks in Update.
    /// </summary>
    public static float ReloadADTime = 10;

    public static float CreateADChestTimer;

    /// <summary>
    /// Seconds of server time that must pass after the last finished ad before a new chest is
    /// offered.
    /// </summary>
    public static float CreateADChestTime = 1200;


    /// <summary>
    /// Null until Init parses the saved value; while it is null, Update never creates a chest.
    /// </summary>
    public static DateTime? LastPlayADsTime;

    public static UnityAction OnPlayAD;

    public static List<Chest> ADChests = new List<Chest>();

    public static List<string> ProductList = new List<string>();

    public static Dictionary<string, string> PackNameDictionary = new Dictionary<string, string>();

    public static Dictionary<string, string> ProductIdDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Keyed by pack name. ProcessPurchase invokes the entry for the bought product, so the entry
    /// must be registered before a purchase completes.
    /// </summary>
    public static Dictionary<string, UnityAction> BuyProductCallbackDictionary = new Dictionary<string, UnityAction>();

    /// <summary>
    /// Set only by OnInitialized and cleared by OnInitializeFailed.
    /// </summary>
    public static bool Inited;

    public static IAPManager Instance;

    public static PayChannel PayChannel;


    public static IStoreController IStoreController;

    public static IExtensionProvider IExtensionProvider;


    public static string ImagePath;

    public static string ImageUrl = "http://cdn.example/game_icon.png";


    public static ShareSDK ShareSdk;


    public void Awake()
    {
        Instance = this;

        InitAD();

        InitShareSDK();
    }

    /// <summary>
    /// Runs only while no chest is queued, so this method adds at most one chest at a time.
    /// Example: with ReloadADTime 10 the check runs about every 10 seconds. If an ad is ready, the
    /// network is up and the last finished ad was 1,201 seconds ago (over 1200), a chest is added.
    /// This needs InMinigameFlag set and the player not visiting, not in the new-player tutorial,
    /// not in the plaza room and not in the dress room.
    /// </summary>
    public void Update()
    {
        if (ADChests.Count > 0)
            return;

        CreateADChestTimer += Time.deltaTime;

        if (CreateADChestTimer >= ReloadADTime)
        {
            CreateADChestTimer = 0;
            if (!Advertisement.IsReady())
            {
                // No ad is loaded yet, so initialization is retried on the next interval.
                InitAD();
            }
            else
            {
                if (LastPlayADsTime == null)
                    return;

                if (HttpManager.IsConnect)
                {
                    if (HttpManager.CurrentDateTime.Subtract((DateTime)LastPlayADsTime).TotalSeconds > CreateADChestTime)
                    {
                        if (!GardenManager.InMinigameFlag || VisitManager.InVisit || TutorialManager.NewplayerTutorial || SFSManager.PlazaRoomController.InPlazaRoom || Player.InDressRoom)
                            return;

                        ADChests.Add(ResourceManager.GetADChest());
                    }
                }
            }
        }
    }

    /// <summary>
    /// The debug label shows I1, I2 or I3 before each step, so a throw leaves the last step reached
    /// visible. The saved ad time must parse with DateTime.Parse, which matches the string
    /// PlayADCallback writes.
    /// </summary>
    public static void Init()
    {
        GameObject.Find(CanvasLabel.U_DebugLab).GetComponent<Text>().text = "Error Code : I1";
        InitIAP();

        GameObject.Find(CanvasLabel.U_DebugLab).GetComponent<Text>().text = "Error Code : I2";
        LastPlayADsTime = DateTime.Parse(ConfigManager.GetStringFormConfig(PlayerConfigLabel.ADPlayTime));

        GameObject.Find(CanvasLabel.U_DebugLab).GetComponent<Text>().text = "Error Code : I3";
    }

    /// <summary>
    /// Uses the Android game id on Android, and the other id on remaining mobile platforms and in
    /// the editor; test mode is off in every case.
    /// </summary>
    public static void InitAD()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_ANDROID_GAME_ID", false);
        }
        else if (Application.isMobilePlatform)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_IOS_GAME_ID", false);
        }
        else if (Application.isEditor)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_IOS_GAME_ID", false);
        }
    }

    /// <summary>
    /// Instance must already be set, since the component is added to its game object; Awake calls
    /// the steps in that order.
    /// </summary>
    public static void InitShareSDK()
    {
        if (Application.isMobilePlatform || Application.platform == RuntimePlatform.Android)
        {
            ShareSdk = Instance.gameObject.AddComponent<ShareSDK>();
            ShareSdk.Initialize();
            ShareSdk.shareHandler = ShareCallback;
        }
    }

    /// <summary>
    /// In the editor no store starts, so Inited stays false there. Android always uses Unity IAP.
    /// Elsewhere the channel read from the Setting asset decides, and WXPay starts nothing here.
    /// </summary>
    public static void InitIAP()
    {
        if (Application.isEditor)
            return;

        PayChannel = ResourceManager.Load<TextAsset>(ResourceLabel.Setting, Folder.Config).text.ToEnum<PayChannel>();
        if (Application.platform == RuntimePlatform.Android)
        {
            InitUnityIAP();
        }
        else if (PayChannel == PayChannel.AliPay)
        {
            InitAlipay();
        }
        else if (PayChannel == PayChannel.UnityIAP)
        {
            InitUnityIAP();
        }
    }

    /// <summary>
    /// Each config row maps attribute 5 (pack name) to attribute 1 (product id) and back;
    /// Dictionary.Add requires both values to be unique across rows.
    /// </summary>
    public static void InitAlipay()
    {
        foreach (XmlAttributeCollection variable in ConfigManager.GetIAPConfig())
        {
            ProductList.Add(variable[1].Value);
            ProductIdDictionary.Add(variable[5].Value, variable[1].Value);
            PackNameDictionary.Add(variable[1].Value, variable[5].Value);
        }

        UnitySingleton<AliplayManager>.Instance.Init();
    }

    /// <summary>
    /// Registers every product as consumable; the store answers through OnInitialized or
    /// OnInitializeFailed on Instance.
    /// </summary>
    public static void InitUnityIAP()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (XmlAttributeCollection variable in ConfigManager.GetIAPConfig())
        {
            builder.AddProduct(variable[1].Value, ProductType.Consumable);
            ProductList.Add(variable[1].Value);
            ProductIdDictionary.Add(variable[5].Value, variable[1].Value);
            PackNameDictionary.Add(variable[1].Value, variable[5].Value);
        }

        UnityPurchasing.Initialize(Instance, builder);
    }

    /// <summary>
    /// Replaces any earlier pending reward; the action runs only if the ad ends with Finished.
    /// </summary>
    public static void PlayAD(UnityAction action)
    {
        OnPlayAD = () =>
        {
            action();
            StaticsManager.GetInstance().AdFinished();
        };

        if (Advertisement.IsReady())
        {
            Manager.ReactiveFlag = true;
            Advertisement.Show(new ShowOptions
            {
                resultCallback = PlayADCallback
            });
            StaticsManager.GetInstance().AdChannel(0);
        }
        else
            Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__LoadAd));
    }

    /// <summary>
    /// A finished view runs the reward and counts it. It also stores server time as both the
    /// in-memory and the saved last ad time, which restarts the chest wait.
    /// </summary>
    public static void PlayADCallback(ShowResult showResult)
    {

        if (showResult == ShowResult.Finished)
        {
            OnPlayAD();
            Manager.PlayADsAmt++;
            LastPlayADsTime = HttpManager.CurrentDateTime;
            ConfigManager.SaveStringToConfig(PlayerConfigLabel.ADPlayTime, LastPlayADsTime.ToString());
        }
        else if(showResult == ShowResult.Skipped)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__IncompleteAd));
        }
        else if (showResult == ShowResult.Failed)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__FailAd));
        }
    }

    /// <summary>
    /// str is a pack name and must be a key of ProductIdDictionary. Before the first purchase, the
    /// thanks-gift info is fetched so RechargeGiftManager is ready; if that fetch fails, the
    /// purchase stops with a bubble.
    /// </summary>
    public static void TryPurchase(string str)
    {
        if (!Inited)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__PurchaseFail));
            InitIAP();
        }
        else if (!ProductList.Contains(ProductIdDictionary[str]))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__PurchaseUnvalid));
        }
        else
        {
            if (!RechargeGiftManager.Inited)
            {
                HttpManager.GetThanksGiftInfo(
                    jData =>
                    {
                        RechargeGiftManager.Init(jData);

                        SelectPayChannel(str);
                    },
                    () =>
                    {
                        Bubble.Show(null, Language.GetStr(LanguageLabel.UI__GetThanksGiftInfoFailed));
                    });
            }
            else
            {
                SelectPayChannel(str);
            }
        }
    }

    /// <summary>
    /// Channels other than UnityIAP first show the pay card and buy only from its callback.
    /// </summary>
    static void SelectPayChannel(string str)
    {
        if (PayChannel != PayChannel.UnityIAP)
        {
            PayCard.Init();
            PayCard.Show(() =>
            {
                Purchase(str);
            });
        }
        else
        {
            Purchase(str);
        }
    }

    /// <summary>
    /// AliPay and WXPay ask the server for order data for the product id, then pay with that data
    /// and the pack name; UnityIAP sends the product id straight to the store.
    /// </summary>
    static void Purchase(string str)
    {
        if (PayChannel == PayChannel.AliPay)
        {
            HttpManager.GetAlipayProductID(ProductIdDictionary[str],
                data =>
                {
                    UnitySingleton<AliplayManager>.Instance.Pay(data, str);
                });
        }
        else if (PayChannel == PayChannel.WXPay)
        {
            HttpManager.GetWXPayProductID(ProductIdDictionary[str],
                data =>
                {
                    WXPayManager.Pay(data, str);
                });
        }
        else if (PayChannel == PayChannel.UnityIAP)
        {
            IStoreController.InitiatePurchase(ProductIdDictionary[str]);
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Inited = true;
        IStoreController = controller;
        IExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Inited = false;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__PurchaseFail));
    }

    /// <summary>
    /// Maps the store product id back to its pack name and runs the registered callback; returning
    /// Complete tells the store the purchase is finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Bubble.Show(null, Language.GetStr(LanguageLabel.IAP__PurchaseSuccess));

        string packageName = PackNameDictionary[e.purchasedProduct.definition.id];

        BuyProductCallbackDictionary[packageName]();

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Uses default text when content is null, and every link field gets the share URL. A local
    /// image path is kept in ImagePath so ShareCallback can restore panels; otherwise the remote
    /// default image is used. Any exception is logged and the share is dropped.
    /// </summary>
    public static void Share(string imagePath = null, string content = null)
    {
        try
        {
            ShareContent sc = new ShareContent();

            if (content == null)
            {
                sc.SetText(Language.GetStr(LanguageLabel.Common__ShareContent));
            }
            else
            {
                sc.SetText(content);
            }

            sc.SetTitle(Language.GetStr(LanguageLabel.Common__ShareTit));
            sc.SetTitleUrl(Language.GetShareUrl());
            sc.SetSite(Language.GetShareUrl());
            sc.SetSiteUrl(Language.GetShareUrl());
            sc.SetUrl(Language.GetShareUrl());
            sc.SetShareType((int)(ContentType.Image | ContentType.Text | ContentType.Webpage));

            if (string.IsNullOrEmpty(imagePath))
            {
                sc.SetImageUrl(ImageUrl);
            }
            else
            {
                ImagePath = imagePath;

                sc.SetImagePath(imagePath);
            }

            ShareSdk.ShowPlatformList(null, sc, 100, 100);
        }
        catch (Exception e)
        {
            DebugManager.Log(e.ToString());
        }
    }

    public static void Authorize()
    {
        ShareSdk.Authorize(PlatformType.QQ);
    }

    /// <summary>
    /// After an image share, the P_Open and P_Share panels are reactivated and ImagePath is
    /// cleared. Only success counts toward ShareAmt; cancel shows the same message as failure.
    /// </summary>
    public static void ShareCallback(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (!string.IsNullOrEmpty(ImagePath))
        {
            ResourceManager.SetActive(CanvasLabel.P_Open, true);
            ResourceManager.SetActive(CanvasLabel.P_Share, true);
            ImagePath = null;
        }

        if (state == ResponseState.Success)
        {
            Manager.ShareAmt++;
            Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ShareSuccess));
        }
        else if (state == ResponseState.Fail)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ShareFail));
        }
        else if (state == ResponseState.Cancel)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ShareFail));
        }
    }

    public static void AuthorizeCallback(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
            print("Success");
        else if (state == ResponseState.Fail)
            print("Fail");
        else if (state == ResponseState.Cancel)
            print("Cancel");
    }
}
