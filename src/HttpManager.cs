/*
 * Talks to the game's web backend and keeps the results in static fields that the rest of the game
 * reads. At startup, Update retries a login with the device identifier until a reply arrives or
 * the retry budget runs out, and the login reply fills in connection state, server time, ID and
 * SerialNumber. Most feature calls build a URLRequestData form, send it through URLRequest, and
 * pass the parsed reply to a caller callback or into shared state such as RankDatas,
 * MailRewardList, Md5 or LoginCallbackData. Several features first call GetUrlAddress, which
 * fetches an index list whose positional entries hold further URLs, the socket host and port, and
 * the pack-limit flag. Connection changes go out through OnConnect and OnConnectionLost, which
 * drive the Wifi icon and the offline income payout. It also turns server mail XML into granted
 * rewards, loads announcements and their images, handles friends and private messages, and uploads
 * or recovers the player config.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A component driven by the Regist lifecycle (InitAtOnce, FirstInit, RegistReference). Nearly all
/// of its state is static, so every caller shares a single connection state and a single set of
/// player identifiers, whichever instance performed the registration.
/// </summary>
public class HttpManager : Regist
{
    /// <summary>
    /// 添加连接成功回调
    /// </summary>
    public static Action OnConnect;
    /// <summary>
    /// 添加连接失败回调
    /// </summary>
    public static Action OnConnectionLost;

    /// <summary>
    /// Update stops retrying once ReconnectCounter exceeds this value. With 4, the login is
    /// attempted on ticks 1 to 4, and tick 5 falls back to an offline start.
    /// </summary>
    public static int MaxReconnectAmt = 4;
    /// <summary>
    /// Seconds between login attempts, measured by ReconnectTimeTimer summing Time.deltaTime. With
    /// the defaults, attempts come at about 2, 4, 6 and 8 seconds, and Update gives up at about 10
    /// seconds.
    /// </summary>
    public static float ReconnectTime = 2.0f;

    /// <summary>
    /// 获取广告当前版本号
    /// </summary>
    public static int AnnounceIndex = -1;
    /// <summary>
    /// 获取广告精灵字典
    /// </summary>
    public static Dictionary<string, Sprite> AnnounceSpiteDict = new Dictionary<string, Sprite>();

    /// <summary>
    /// Cleared by the first successful LoginCallback. Later successful logins therefore skip
    /// setting the standard time and registering the statistics account.
    /// </summary>
    public static bool FirstTimeConnectFlag = true;

    /// <summary>
    /// Backing field for IsConnect. GetSelfConfig reads this raw field, so the tutorial exemption
    /// in IsConnect does not lead it to upload.
    /// </summary>
    public static bool isConnect;
    /// <summary>
    /// Backing field for BuyPackLimitFlag. Write through the property so that every Pack refreshes
    /// its visibility.
    /// </summary>
    public static bool buyPackLimitFlag;

    /// <summary>
    /// Incremented once each time ReconnectTimeTimer reaches ReconnectTime, whether or not the
    /// request sent on that tick succeeds.
    /// </summary>
    public static int ReconnectCounter;
    /// <summary>
    /// Time collected since the last login attempt. Update resets it to zero each time it reaches
    /// ReconnectTime.
    /// </summary>
    public static float ReconnectTimeTimer;

    /// <summary>
    /// 玩家获得赞数量
    /// </summary>
    public static int PraiseAmt;
    /// <summary>
    /// 最大好友容量
    /// </summary>
    public static int MaxFriend;

    /// <summary>
    /// Starts as PlayerConfigLabel.DefaultID and is replaced by the login reply's "o" field.
    /// AddComment and GetComment refuse to run while either side equals this default, compared
    /// case-insensitively. DecodeMailXmlStr matches mail targets against it, and it forms the issue
    /// report subject.
    /// </summary>
    public static string ID = PlayerConfigLabel.DefaultID;
    /// <summary>
    /// Filled from the login reply's "i" field. Most friend, nickname and upload requests send it
    /// as "u", and GetPlayerId parses it as a long.
    /// </summary>
    public static string SerialNumber = PlayerConfigLabel.DefaultSerialNumber;

    /// <summary>
    /// Device time until LoginCallback replaces it with the server's "time" value. Mail date
    /// windows, relative-time strings and offline income are all measured against it.
    /// </summary>
    public static DateTime CurrentDateTime = DateTime.Now;

    /// <summary>
    /// 是否获取了排行榜数据
    /// </summary>
    public static bool IsRankDataReady;
    /// <summary>
    /// 排行榜数据
    /// </summary>
    public static List<JsonData> RankDatas;

    /// <summary>
    /// 获取广告来自网络资源是否准备好了
    /// </summary>
    public static bool IsAnnounceReady;

    /// <summary>
    /// 获取广告评论框内容
    /// </summary>
    public static string AnnounceContent;

    /// <summary>
    /// Wifi按钮
    /// </summary>
    public static Button WifiButton;

    /// <summary>
    /// 玩家配置文档回档判断，默认是1，服务器返回版本号与之相等则报废玩家配置回炉
    /// </summary>
    public static int ReplayVersion;

    /// <summary>
    /// 是否连接网络后台
    /// </summary>
    public static bool Inited;

    /// <summary>
    /// 邮箱发送
    /// </summary>
    public static string ReportIssueContent;
    /// <summary>
    /// Recipient address for ReportIssue. SendEmail takes its recipient as a parameter instead.
    /// </summary>
    public static string ReportMailAddress = "bug@support.example";
    /// <summary>
    /// SmtpHost and SmtpPort are shared by ReportIssue and SendEmail. Each call builds a new
    /// SmtpClient from them.
    /// </summary>
    public static string SmtpHost = "smtp.163.com";
    public static int SmtpPort = 25;
    /// <summary>
    /// Used as both the From address and the credential user name for both mail methods.
    /// </summary>
    private static string ReporterMailAccount = "reporter@mail.example";
    private static string ReporterMailPassword = "YOUR_SMTP_PASSWORD";

    /// <summary>
    /// 登陆数据
    /// </summary>
    public static JsonData LoginCallbackData;

    /// <summary>
    /// 邮件Xml文本
    /// </summary>
    public static string MailXmlStr;
    /// <summary>
    /// 邮件奖励列表
    /// </summary>
    public static List<MailReward> MailRewardList = new List<MailReward>();
    /// <summary>
    /// 广播邮件奖励列表
    /// </summary>
    public static List<MailReward> BroadcastMailRewardList = new List<MailReward>();

    /// <summary>
    /// Filled asynchronously by LoadMd5. It keeps its previous value, null at first, until the
    /// server answers with an "l" field.
    /// </summary>
    public static string Md5;
    /// <summary>
    /// Filled asynchronously by LoadMd5Dictionary under the same rule as Md5.
    /// </summary>
    public static string Md5Dictionnary;

    /// <summary>
    /// Set by GetUrlAddress from index entry 4. It stays null until an index request succeeds.
    /// </summary>
    public static string AssetbundleUrl;

    /// <summary>
    /// Root of a separate endpoint family. Every endpoint field below is built from NewBaseURL
    /// instead.
    /// </summary>
    public static string BaseURL = "https://api.example/index.php/home";
    /// <summary>
    /// Static initializers run in declaration order, so this field must stay above the URL fields
    /// that concatenate it. Moved below them, it would still be null when they are built, and they
    /// would hold only their path suffix.
    /// </summary>
    public static string NewBaseURL = "https://api.example/index.php/newhome";
    public static string NicknameURL = NewBaseURL + "/user/nickname";
    public static string RankURL = NewBaseURL + "/user/look";
    public static string PraiseURL = NewBaseURL + "/praise/click";
    public static string TargetURL = NewBaseURL + "/praise/target";
    /// <summary>
    /// Shared by AddComment and SendPrivateMessage. The "t" type field tells the two kinds of post
    /// apart.
    /// </summary>
    public static string AddCommentURL = NewBaseURL + "/comment/comment";
    public static string GetCommentURL = NewBaseURL + "/comment/index";
    /// <summary>
    /// Returns the positional list that GetUrlAddress reads by index, so the order of entries on
    /// the server is part of the contract.
    /// </summary>
    public static string IndexURL = NewBaseURL + "/index/index";
    public static string LoginURL = NewBaseURL + "/user/login";
    public static string SaveURL = NewBaseURL + "/user/save";
    public static string OtherURL = NewBaseURL + "/user/other";
    /// <summary>
    /// Shared by GetConfigByID and GetConfigBySerialNumber. Both send the key as "u", so only the
    /// value differs between them.
    /// </summary>
    public static string DownloadURL = NewBaseURL + "/user/load";
    public static string RandomURL = NewBaseURL + "/user/rand";
    public static string ThanksGiftInfoURL = NewBaseURL + "/index/gift";
    public static string GetApplicantListURL = NewBaseURL + "/buddy/blist";
    public static string GetBuddyListURL = NewBaseURL + "/buddy/index";
    public static string ApplyBuddyURL = NewBaseURL + "/buddy/apply";
    public static string DeleteBuddyURL = NewBaseURL + "/buddy/remove";
    public static string AcceptApplicantURL = NewBaseURL + "/buddy/agree";
    public static string GetRecommendBuddyListURL = NewBaseURL + "/buddy/recommend";
    public static string SearchBuddyURL = NewBaseURL + "/buddy/like";
    public static string GetPrivateMessageURL = NewBaseURL + "/comment/find";
    public static string LoadFileURL = NewBaseURL + "/index/loadfile";
    public static string AddShowURL = NewBaseURL + "/show/add";
    public static string ModifyShowURL = NewBaseURL + "/show/modify";
    public static string RateShowURL = NewBaseURL + "/show/score";
    public static string PraiseShowURL = NewBaseURL + "/show/like";
    public static string CommentShowURL = NewBaseURL + "/show/comment";
    public static string GetShowListURL = NewBaseURL + "/show/show_list";
    public static string GetUserShowListURL = NewBaseURL + "/show/show_list_user";
    public static string GetShowCommentListURL = NewBaseURL + "/show/comment_list";
    public static string DeleteShowURL = NewBaseURL + "/show/delete";
    public static string AlipayIdURL = NewBaseURL + "/pay/pay";
    public static string WXPayIdURL = NewBaseURL + "/pay/wxpay";

    /// <summary>
    /// sfsIp and sfsPort come from index entries 5 and 6 in GetUrlAddress. They keep their defaults
    /// until an index request succeeds.
    /// </summary>
    public static string sfsIp;
    public static int sfsPort;

    /// <summary>
    /// True after a successful login, or while TutorialManager.ConnectExempt holds. The setter only
    /// stores the value; LoginCallback raises the events itself after setting it.
    /// </summary>
    public static bool IsConnect
    {
        get
        {
            if (isConnect)
            {
                return true;
            }
            return TutorialManager.ConnectExempt;
        }
        set
        {
            isConnect = value;
        }
    }
    /// <summary>
    /// Every assignment, even one that does not change the value, walks Manager.SkillDictionary and
    /// calls SetActive on each Pack. Pack visibility therefore follows the flag, and
    /// GetBuyPackLimitFlag refreshes twice on Android because it assigns twice.
    /// </summary>
    public static bool BuyPackLimitFlag
    {
        get
        {
            return buyPackLimitFlag;
        }
        set
        {
            buyPackLimitFlag = value;
            foreach (var element in Manager.SkillDictionary)
            {
                if (element.Value is Pack)
                {
                    (element.Value as Pack).SetActive();
                }
            }
        }
    }

	public void Awake()
	{
	}

    /// <summary>
    /// Login retry loop. It runs only while the component is enabled, which InitAtOnce arranges.
    /// </summary>
    public void Update()
    {
        // LoginCallback sets Inited on any reply, including a failed one, so the first answered
        // request ends the loop. Manager.Inited also ends it.
        if (!Manager.Inited && !Inited)
        {
            ReconnectTimeTimer += Time.deltaTime;
            // A login reply that takes longer than ReconnectTime does not hold back the next
            // attempt, because only the reply sets Inited.
            if (ReconnectTimeTimer >= ReconnectTime)
            {
                ReconnectTimeTimer = 0;
                ReconnectCounter++;
                // Trace with the defaults: the counter reaches 5 at about 10 seconds, 5 is greater
                // than 4, and the game starts offline.
                if (ReconnectCounter > MaxReconnectAmt)
                {
                    // Inited is set before the callback, so later frames stop retrying.
                    // FirstTimeLoginCallback then receives an empty JsonData, which has no login
                    // fields.
                    Inited = true;
                    Manager.FirstTimeLoginCallback(new JsonData());
                }
                else
                {
                    // Login chains LoginCallback ahead of FirstTimeLoginCallback, so the
                    // connection state and IDs are already updated when Manager's callback runs.
                    Login(Manager.FirstTimeLoginCallback);
                    GetAlipayFlag();
                }
            }
        }
    }

    /// <summary>
    /// 确保在初始化前函数赋值完毕
    /// </summary>
    public override bool InitAtOnce()
    {
        // When the base reports true, that answer passes through unchanged. Otherwise the
        // component is enabled so that Update can run the reconnect loop, and false is returned.
        if (base.InitAtOnce())
        {
            return true;
        }
        enabled = true;
        return false;
    }

    /// <summary>
    /// 初始化函数赋值
    /// </summary>
    public override void FirstInit()
    {
        // Read once from the player config. UploadConfig sends it as "v" with every save.
        ReplayVersion = ConfigManager.GetIntFormConfig(PlayerConfigLabel.ReplayVersion);
    }

    /// <summary>
    /// 注册引用
    /// </summary>
    public override void RegistReference()
    {
        // The click handler and the two event handlers are added every time this runs, so calling
        // it twice would attach each of them twice.
        WifiButton = ResourceManager.Get<Button>(CanvasLabel.C_WifiButton);
        WifiButton.onClick.AddListener(OnWifiButtonClick);

        OnConnect += onConnect;
        OnConnectionLost += onConnectionLost;

        // Fires the event that matches the current state right away, so the Wifi icon is correct
        // even when the login finished before registration.
        if (IsConnect)
        {
            ExAction.SafeInvoke(OnConnect);
        }
        else
        {
            ExAction.SafeInvoke(OnConnectionLost);
        }
    }

    #region 基础方法
    /// <summary>
    /// Wifi按键点击响应方法
    /// </summary>
    static void OnWifiButtonClick()
    {
        // Fills the TransferLabel.Value placeholder in the Wifi text with the localized on or off
        // word, chosen by IsConnect, so the tutorial exemption counts as on.
        string textStr = Language.GetStr(LanguageLabel.UI__C_Wifi);
        if (IsConnect)
        {
            textStr = textStr.Replace(TransferLabel.Value, Language.GetStr(LanguageLabel.UI__C_WifiOn));
        }
        else
        {
            textStr = textStr.Replace(TransferLabel.Value, Language.GetStr(LanguageLabel.UI__C_WifiOff));
        }

        Bubble.Show(null, textStr);
    }

    #region 获取昵称及等级排名
    /// <summary>
    /// 设置昵称
    /// </summary>
    public static void SetNickName(string nickname, Action succeedCallback, Action<string> failCallback)
    {
        // Sends the serial number and the new nickname. The raw reply is matched exactly,
        // including its leading byte-order mark: error 0 succeeds, 2020 reports a repeated name,
        // and any other text, even with extra whitespace, gives the generic failure.
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", SerialNumber);
        urlRequestData.Add("n", nickname);

        URLRequest.CreateStrURLRequest(true, NicknameURL, urlRequestData, (string data) =>
        {
            if (data == "\uFEFF{\"error\":0}")
            {
                succeedCallback();
            }
            else if (data == "\uFEFF{\"error\":2020}")
            {
                failCallback(Language.GetStr(LanguageLabel.UI__T_RepeatName));
            }
            else
            {
                failCallback(Language.GetStr(LanguageLabel.UI__Fg_Lab3));
            }
        });
    }

    /// <summary>
    /// 获取排名
    /// </summary>
    public static void GetRankData()
    {
        // The reply is expected to be a JSON array preceded by a single byte-order mark.
        // Substring(1) drops that first character and the array is wrapped, so a body of BOM
        // followed by [a,b] becomes {"l":[a,b]}.
        URLRequestData urlRequestData = new URLRequestData();
        URLRequest.CreateStrURLRequest(false, RankURL, urlRequestData, (string data) =>
        {
            string rankStr = "{\"l\":" + data.Substring(1) + "}";

            JsonData rankData;
            try
            {
                rankData = JsonMapper.ToObject(rankStr);
            }
            catch (Exception)
            {
                rankData = new JsonData();
                rankData["error"] = 0;
            }

            GetRankDataCallback(rankData);
        });
    }

    /// <summary>
    /// Copies each array element into a new RankDatas list, then sets IsRankDataReady and builds
    /// the rank panel. A reply without "l" keeps the previous list and flag.
    /// </summary>
    public static void GetRankDataCallback(JsonData jsonData)
    {
        if (jsonData.Inst_Object.ContainsKey("l"))
        {
            RankDatas = new List<JsonData>();
            for (int i = 0; i < jsonData["l"].Count; i++)
            {
                RankDatas.Add(jsonData["l"][i]);
            }
            IsRankDataReady = true;

            SocialManager.InitRankPanel();
        }
    }
    #endregion

    #region 广告
    /// <summary>
    /// 获取广告数据
    /// </summary>
    public static void GetAnnounceData()
    {
        // Works in two steps: index entry 3 supplies the URL of the announcement XML, and that XML
        // is then fetched as a string and parsed.
        GetUrlAddress((JsonData data) =>
        {
            URLRequestData urlRequestData = new URLRequestData();
            URLRequest.CreateStrURLRequest(true, data["l"][3]["val"].ToString(), urlRequestData, (string notificationXml) =>
            {
                GetAnnounceDataCallback(notificationXml);
            });
        });
    }
    /// <summary>
    /// 获取广告数据回调
    /// </summary>
    /// <param name="xml"></param>
    public static void GetAnnounceDataCallback(string xml)
    {
        // Expects a root "announce" element with an integer "version" and item nodes named
        // ConfigLabel.ChildNode. Any failure, such as malformed XML, a missing node or a bad
        // integer, is logged as a warning. Items already passed to AnnounceManager before the
        // failure stay there.
        XmlDocument xmlDocument = new XmlDocument();
        try
        {
            xmlDocument.LoadXml(xml);
            XmlNode rootNode = xmlDocument.SelectSingleNode("announce");
            AnnounceIndex = int.Parse(rootNode.SelectSingleNode("version").InnerText);
            XmlNodeList nodeList = rootNode.SelectNodes(ConfigLabel.ChildNode);
            // AnnounceIndex is already recorded at this point. With no items, no downloads start
            // and IsAnnounceReady stays false.
            if (nodeList.Count == 0)
            {
                return;
            }
            List<string> imageUrls = new List<string>();
            for (int i = 0; i < nodeList.Count; i++)
            {
                DecodeAnnounceData(i, nodeList[i], imageUrls);
            }
            // A static method cannot start a coroutine, so Auxiliary.Instance hosts it. The URL
            // list has no duplicates, because DecodeAnnounceData adds each URL at most once.
            Auxiliary.Instance.StartCoroutine(PullAnnounceSprite(imageUrls, PullAnnounceSpriteCallback));
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }
    /// <summary>
    /// 解析广告数据
    /// </summary>
    /// <param name="index"></param>
    /// <param name="node"></param>
    /// <param name="urlList"></param>
    public static void DecodeAnnounceData(int index, XmlNode node, List<string> urlList)
    {
        // Entries go to AnnounceManager in document order. Every item after the first begins with
        // a separator, then its titles, its date, and its text and image content. Title, text and
        // image entries are keyed by their language attribute; separators and dates use "null".
        if (index > 0)
        {
            AnnounceManager.AddItem("null", new NotifySplit());
        }
        XmlNodeList nodeList = node.SelectNodes("title");
        for (int i = 0; i < nodeList.Count; i++)
        {
            // The first attribute is taken as the language key, whatever its name, so attribute
            // order in the XML matters.
            string language = nodeList[i].Attributes[0].Value;
            NotifyTitle notifyTitle = new NotifyTitle(nodeList[i].InnerText);
            AnnounceManager.AddItem(language, notifyTitle);
        }
        NotifyDate notifyDate = new NotifyDate(node.SelectSingleNode("date").InnerText);
        AnnounceManager.AddItem("null", notifyDate);
        nodeList = node.SelectSingleNode("content").ChildNodes;
        for (int i = 0; i < nodeList.Count; i++)
        {
            if (nodeList[i].Name == "text")
            {
                string language = nodeList[i].Attributes[0].Value;
                NotifyContent notifyContent = new NotifyContent(nodeList[i].InnerText);
                AnnounceManager.AddItem(language, notifyContent);
            }
            else if (nodeList[i].Name == "image")
            {
                // The image entry is keyed by the file name without extension, so a URL ending in
                // banner.png gives the key banner. PullAnnounceSpriteCallback uses the same rule
                // for AnnounceSpiteDict, and the two must stay consistent or images will not be
                // found.
                urlList.UniqueAdd(nodeList[i].InnerText);
                NotifyImage notifyImage = new NotifyImage(Path.GetFileNameWithoutExtension(nodeList[i].InnerText));
                AnnounceManager.AddItem(nodeList[i].Attributes[0].Value, notifyImage);
            }
        }
    }
    /// <summary>
    /// 拉取广告精灵
    /// </summary>
    /// <param name="urlList"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator PullAnnounceSprite(List<string> urlList, Action<List<WWW>> callback)
    {
        // All downloads start before the first yield, so they run concurrently. The total wait is
        // roughly that of the slowest one. The callback receives every WWW, including any that
        // failed.
        List<WWW> wwwList = new List<WWW>();
        for (int i = 0; i < urlList.Count; i++)
        {
            wwwList.Add(new WWW(urlList[i]));
        }
        for (int i = 0; i < wwwList.Count; i++)
        {
            yield return wwwList[i];
        }
        callback(wwwList);
    }
    /// <summary>
    /// 拉取广告精灵回调
    /// </summary>
    /// <param name="wwwList"></param>
    public static void PullAnnounceSpriteCallback(List<WWW> wwwList)
    {
        // Each sprite uses the whole texture with a centred pivot. Dictionary.Add throws on a
        // repeated key, so two URLs with the same file name in different folders would stop the
        // loop before IsAnnounceReady is set.
        for (int i = 0; i < wwwList.Count; i++)
        {
            Texture2D tempTex = wwwList[i].texture;
            Sprite tempSprite = Sprite.Create(wwwList[i].texture, new Rect(0, 0, tempTex.width, tempTex.height), new Vector2(0.5f, 0.5f));
            tempSprite.name = Path.GetFileNameWithoutExtension(wwwList[i].url);
            AnnounceSpiteDict.Add(tempSprite.name, tempSprite);
        }
        IsAnnounceReady = true;

        // When initialisation has already finished, the notice panel is shown and tweened in right
        // away. Otherwise only IsAnnounceReady records that the images are ready.
        if (Initializer.Inited)
        {
            ResourceManager.SetActive(CanvasLabel.C_NotifyParent, true);
            ResourceManager.Get(CanvasLabel.C_Notify).TweenForCG();
        }
    }
    #endregion

    #region 赞
    /// <summary>
    /// 点赞
    /// </summary>
    /// <param name="sendID"></param>
    /// <param name="receiveID"></param>
    public static void Praise(string sendID, string receiveID)
    {
        // A null receiver is ignored. The request is sent without acting on the reply, so the
        // caller gets no confirmation.
        if (receiveID == null)
        {
            return;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", sendID);
        urlRequestData.Add("t", receiveID);
        URLRequest.CreateStrURLRequest(true, PraiseURL, urlRequestData, (string data) =>
        {
        });
    }
    /// <summary>
    /// 征询服务器是否点赞
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="targetID"></param>
    /// <param name="callback"></param>
    public static void CheckIsPraised(string userID, string targetID, Action<JsonData> callback)
    {
        // Passes the parsed reply straight to the caller and does not interpret it.
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", userID);
        urlRequestData.Add("t", targetID);
        URLRequest.CreateURLRequest(true, TargetURL, urlRequestData, (JsonData data) =>
        {
            callback(data);
        });
    }
    #endregion

    #region 评论
    /// <summary>
    /// 添加评论
    /// </summary>
    public static void AddComment(string sendID, string receiveID, string content, CommentType type)
    {
        // Comments are refused when either ID is empty or equals the default placeholder ID,
        // compared case-insensitively. In that case no request is made and no message is shown.
        if (string.IsNullOrEmpty(sendID) || string.IsNullOrEmpty(receiveID))
        {
            return;
        }
        if (sendID.ToLower() == PlayerConfigLabel.DefaultID.ToLower() || receiveID.ToLower() == PlayerConfigLabel.DefaultID.ToLower())
        {
            return;
        }

        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("c", sendID);
        urlRequestData.Add("u", receiveID);
        urlRequestData.Add("i", content);
        // Sends the comment type's hash code as "t". GetPrivateMessage and SendPrivateMessage send
        // the type with GetHashString.
        urlRequestData.Add("t", type.GetHashCode());
        URLRequest.CreateStrURLRequest(true, AddCommentURL, urlRequestData, (string data) =>
        {
            // Success is matched against the exact BOM-prefixed body, as in SetNickName. On
            // success the comment page is refreshed and the comment reward is granted.
            if (data == "\uFEFF{\"error\":0}")
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Q_CommentDone));
                SocialManager.UpdateCommentPage(SocialManager.IsPlayer);
                CommentRewardManager.GetReward();
            }
            else
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Q_CommentFail));
            }
        });
    }

    /// <summary>
    /// 获取评论
    /// </summary>
    public static void GetComment(string id, string page, CommentType type, Action<JsonData> callback)
    {
        // For an empty or placeholder ID the callback runs synchronously with an object holding
        // only "error", the same shape a caller checks for on a server failure.
        JsonData failData = new JsonData();
        failData["error"] = 0;
        if (string.IsNullOrEmpty(id))
        {
            callback(failData);
            return;
        }
        if (id.ToLower() == PlayerConfigLabel.DefaultID.ToLower())
        {
            callback(failData);
            return;
        }

        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", id);
        urlRequestData.Add("p", page);
        urlRequestData.Add("t", type.GetHashCode());
        URLRequest.CreateURLRequest(true, GetCommentURL, urlRequestData, (JsonData data) =>
        {
            callback(data);
        });
    }
    #endregion

    #region 邮件
    /// <summary>
    /// 获取Url地址
    /// </summary>
    /// <param name="callback"></param>
    public static void GetUrlAddress(Action<JsonData> callback)
    {
        // Each caller triggers its own index round trip. On an "error" reply the callback is not
        // invoked. Instead, when a config is loaded, Android forces the pack limit on, iPhone
        // restores the saved PackLock value, and other platforms are left as they are.
        URLRequestData urlRequestData = new URLRequestData();

        URLRequest.CreateURLRequest(true, IndexURL, urlRequestData, (JsonData data) =>
        {
            if (data.Inst_Object.ContainsKey("error"))
            {
                if (ConfigManager.configDocument != null)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        BuyPackLimitFlag = true;
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        BuyPackLimitFlag = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.PackLock);
                    }
                }
            }
            else
            {
                // Entries are read by position: 4 is the asset bundle URL, 5 the host and 6 the
                // port. ToJson then Trim('"') strips the JSON quotes, so "\"abc\"" becomes abc. A
                // non-numeric port makes int.Parse throw before the callback runs.
                sfsIp = data["l"][5]["val"].ToJson().Trim('"');
                sfsPort = int.Parse(data["l"][6]["val"].ToJson().Trim('"'));

                AssetbundleUrl = data["l"][4]["val"].ToJson().Trim('"');

                callback(data);
            }
        });
    }
    /// <summary>
    /// 获取邮件奖励数据
    /// </summary>
    public static void GetMailAwardData()
    {
        // Index entry 1 supplies the mail XML URL. The raw XML is only stored here;
        // DecodeMailXmlStr parses it and clears MailXmlStr afterwards.
        GetUrlAddress((JsonData data) =>
        {
            URLRequestData urlRequestData = new URLRequestData();
            URLRequest.CreateStrURLRequest(true, data["l"][1]["val"].ToJson().Trim('"'), urlRequestData, (string mailXml) =>
            {
                MailXmlStr = mailXml;
            });
        });
    }
    /// <summary>
    /// 获取所有邮件奖励
    /// </summary>
    public static void GetAllMailReward()
    {
        // Grants every entry in order. The list is not cleared here, but each grant records its
        // mail ID, so the next decode skips it.
        for (int i = 0; i < MailRewardList.Count; i++)
        {
            GetMailReward(MailRewardList[i]);
        }
    }
    /// <summary>
    /// 获取邮件奖励
    /// </summary>
    /// <param name="mailReward"></param>
    public static void GetMailReward(MailReward mailReward)
    {
        // The mail ID is added to the space-separated OneTimeReward config before the grant, so a
        // grant that fails part-way still counts as claimed. Trim removes the leading space on the
        // first entry: an empty list plus 7 gives "7", and "3 5" gives "3 5 7". A mail with two
        // reward elements adds its ID twice, which is harmless because DecodeMailXmlStr only tests
        // Contains.
        ConfigManager.SaveStringToConfig(PlayerConfigLabel.OneTimeReward, string.Format("{0} {1}", ConfigManager.GetStringFormConfig(PlayerConfigLabel.OneTimeReward), mailReward.ID).Trim(' '));
        // Instantiates one mail item under the Bd_Grid parent and maps its children by name. The
        // Title child and the three icon children must exist, or the dictionary lookups throw.
        Transform itemGo = ResourceManager.Get(ResourceLabel.MailItem, Folder.UI, false, ResourceManager.Get(CanvasLabel.Bd_Grid));
        Dictionary<string, Transform> dic = new Dictionary<string, Transform>();
        Auxiliary.CompileDic(itemGo, dic);
        Text title = dic[MailItemLabel.Title].GetComponent<Text>();
        Image icon1 = dic[MailItemLabel.Icon1].GetComponent<Image>();
        Image icon2 = dic[MailItemLabel.Icon2].GetComponent<Image>();
        Image icon3 = dic[MailItemLabel.Icon3].GetComponent<Image>();

        // The shared Bd_Text label is overwritten on each grant. Personal rewards carry no Text,
        // so granting one clears whatever a broadcast reward had shown there.
        if (!string.IsNullOrEmpty(mailReward.Text))
        {
            ResourceManager.Get<Text>(CanvasLabel.Bd_Text).text = mailReward.Text;
        }
        else
        {
            ResourceManager.Get<Text>(CanvasLabel.Bd_Text).text = string.Empty;
        }

        // Pack rewards look up the skill named SkillConfigLabel.Pack followed by the value and
        // complete it as a purchase. An unknown value only logs a warning, leaving the item
        // instantiated but unfilled.
        if (mailReward.Key == "pack")
        {
            SkillRoot rootPack;
            if (Manager.SkillDictionary.TryGetValue(string.Format("{0}{1}", SkillConfigLabel.Pack, mailReward.Value), out rootPack))
            {
                Pack pack = rootPack as Pack;
                pack.OnBuySucceed(true);
                float scale = 0.35f;
                icon2.gameObject.SetActive(false);
                icon3.gameObject.SetActive(false);
                icon1.sprite = pack.Icon;
                icon1.Resize(true, scale, scale);
                icon1.transform.localPosition = new Vector2(0, 0);
                title.GetComponent<Text>().text = pack.Name;
                InfoBoxManager.GardenInfoBox.Display(string.Format("{0} {1}{2}", Language.GetStr(LanguageLabel.Common__Get), TransferLabel.PackSprite, pack.Name), 10, Color.white, ResourceManager.LoadSprite(ResourceLabel.Atlas, Folder.Atlas));
            }
            else
            {
                Debug.LogWarning(string.Format("Unknown id {0}", mailReward.Value));
            }
        }
        else if (mailReward.Key == "close")
        {
            // The value is a space-separated list of IDs. Only items not yet bought are unlocked
            // and recorded, but every known ID redraws the same mail item, so the item ends up
            // showing the last ID while each ID gets its own info line.
            List<int> ids = Auxiliary.StringToInts(' ', mailReward.Value);
            for (int i = 0; i < ids.Count; i++)
            {
                CloseItem tCloseItem;
                if (PlayerManager.CloseItemDictionary.TryGetValue(ids[i], out tCloseItem))
                {
                    if (!tCloseItem.IsBought)
                    {
                        tCloseItem.Unlock();
                        PlayerManager.BoughtCloseIDs.UniqueAdd(ids[i]);
                    }
                    float scale = 0.6f;
                    // The pixel size scales the item's PixelSize to its first sprite's width. A
                    // PixelSize of 200 with a 400-pixel-wide sprite and a scale of 0.6 gives 200 ×
                    // 0.6 / 400 = 0.3.
                    float pixelSize = tCloseItem.PixelSize * scale / tCloseItem.Sprites[0].rect.width;
                    tCloseItem.SetupUI(pixelSize, new Vector2(), icon1, icon3, icon2);
                    title.GetComponent<Text>().text = tCloseItem.Name;
                    InfoBoxManager.GardenInfoBox.Display(string.Format("{0} {1}{2}", Language.GetStr(LanguageLabel.Common__Get), TransferLabel.CloseSprite, tCloseItem.Name), 10, Color.white, ResourceManager.LoadSprite(ResourceLabel.Atlas, Folder.Atlas));
                }
                else
                {
                    Debug.LogWarning(string.Format("Unknown id {0}", ids[i]));
                }
            }
        }
        else if (mailReward.Key == "flower")
        {
            List<int> ids = Auxiliary.StringToInts(' ', mailReward.Value);
            for (int i = 0; i < ids.Count; i++)
            {
                FlowerInfo flowerInfo = GardenManager.GetFlowerInfo(ids[i]);
                // GetFlowerInfo returns ID 0 for an unknown flower, which is skipped without a
                // warning. Like closes, several flowers overwrite the same item's icon and title.
                if (flowerInfo.ID == 0)
                {
                    continue;
                }
                flowerInfo.Add();
                float scale = 0.225f;
                icon2.gameObject.SetActive(false);
                icon3.gameObject.SetActive(false);
                icon1.sprite = flowerInfo.Icon;
                icon1.Resize(true, scale, scale);
                icon1.transform.localPosition = new Vector2(0, 0);
                title.GetComponent<Text>().text = flowerInfo.Name;
                InfoBoxManager.GardenInfoBox.Display(string.Format("{0} {1}{2}", Language.GetStr(LanguageLabel.Common__Get), TransferLabel.FlowerSprite, flowerInfo.Name), 10, Color.white, ResourceManager.LoadSprite(ResourceLabel.Atlas, Folder.Atlas));
            }
        }
        else if (mailReward.Key == "coin")
        {
            // The value is parsed as a double three times. A non-numeric value throws
            // FormatException here, after the mail ID has been recorded and the item instantiated.
            // The title and the info line show the amount shortened to one decimal by
            // ShrinkBigNumberStr.
            Manager.AddCoin(double.Parse(mailReward.Value), StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.Mail);
            float scale = 0.75f;
            icon2.gameObject.SetActive(false);
            icon3.gameObject.SetActive(false);
            icon1.sprite = ResourceManager.LoadSprite(ResourceLabel.Gold, Folder.UI);
            icon1.Resize(true, scale, scale);
            icon1.transform.localPosition = new Vector2(0, 0);
            title.GetComponent<Text>().text = Auxiliary.ShrinkBigNumberStr(double.Parse(mailReward.Value), 1);
            InfoBoxManager.GardenInfoBox.Display(string.Format("{0} {1}{2}", Language.GetStr(LanguageLabel.Common__Get), TransferLabel.CoinSprite, Auxiliary.ShrinkBigNumberStr(double.Parse(mailReward.Value), 1)), 10, Color.white, ResourceManager.LoadSprite(ResourceLabel.Atlas, Folder.Atlas));
        }
        else if (mailReward.Key == "diamond")
        {
            // Mirrors the coin branch, with diamonds and the diamond icon.
            Manager.AddDiamond(double.Parse(mailReward.Value), StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.Mail);
            float scale = 0.75f;
            icon2.gameObject.SetActive(false);
            icon3.gameObject.SetActive(false);
            icon1.sprite = ResourceManager.LoadSprite(ResourceLabel.Diamond, Folder.UI);
            icon1.Resize(true, scale, scale);
            icon1.transform.localPosition = new Vector2(0, 0);
            title.GetComponent<Text>().text = Auxiliary.ShrinkBigNumberStr(double.Parse(mailReward.Value), 1);
            InfoBoxManager.GardenInfoBox.Display(string.Format("{0} {1}{2}", Language.GetStr(LanguageLabel.Common__Get), TransferLabel.DiamondSprite, Auxiliary.ShrinkBigNumberStr(double.Parse(mailReward.Value), 1)), 10, Color.white, ResourceManager.LoadSprite(ResourceLabel.Atlas, Folder.Atlas));
        }
        else
        {
            // Unknown keys are only logged. Their ID has already been recorded and an empty item
            // remains in the grid.
            Debug.Log(mailReward.Key);
        }
    }
    /// <summary>
    /// 解析邮件xml文本
    /// </summary>
    /// <param name="mailXml"></param>
    public static void DecodeMailXmlStr(string mailXml)
    {
        // A null or empty string leaves both reward lists untouched. Otherwise MailRewardList is
        // replaced on every call, while BroadcastMailRewardList is only appended to, so repeated
        // decodes keep adding broadcast entries.
        if (string.IsNullOrEmpty(mailXml))
        {
            return;
        }
        MailRewardList = new List<MailReward>();
        XmlDocument xmlDocument = new XmlDocument();

        try
        {
            xmlDocument.LoadXml(mailXml);
        }
        catch (Exception)
        {
            // On malformed XML, MailRewardList has already been emptied and MailXmlStr is left
            // set.
            return;
        }
        XmlNodeList xmlNodeList = xmlDocument.SelectSingleNode("mail").SelectNodes("OneTimeReward");
        List<string> tempMailRewardID = Auxiliary.StringToStrings(' ', ConfigManager.GetStringFormConfig(PlayerConfigLabel.OneTimeReward), new List<string>());
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            string id = xmlNodeList[i].SelectSingleNode("id").InnerText;
            if (tempMailRewardID.Contains(id))
            {
                continue;
            }
            // A mail is eligible only when start ≤ CurrentDateTime ≤ end, both bounds inclusive,
            // measured against server time after login. DateTime.Parse depends on the current
            // culture, and a bad date throws out of this method.
            DateTime start = DateTime.Parse(xmlNodeList[i].SelectSingleNode("start").InnerText);
            DateTime end = DateTime.Parse(xmlNodeList[i].SelectSingleNode("end").InnerText);
            if (CurrentDateTime < start || CurrentDateTime > end)
            {
                continue;
            }
            XmlNodeList xmlIdList = xmlNodeList[i].SelectSingleNode("targets").SelectNodes("id");
            for (int k = 0; k < xmlIdList.Count; k++)
            {
                // Only the first matching target decides the destination: the player's own ID
                // sends the rewards to MailRewardList, and "AllPlayersR" sends them to
                // BroadcastMailRewardList with the mail's text attached. The break means a mail
                // listing both targets is added once.
                if (xmlIdList[k].InnerText == ID || xmlIdList[k].InnerText == "AllPlayersR")
                {
                    XmlNodeList xmlRewardList = xmlNodeList[i].SelectSingleNode("reward").ChildNodes;
                    for (int j = 0; j < xmlRewardList.Count; j++)
                    {
                        // Each child element of "reward" becomes one MailReward, keyed by its
                        // element name, so <coin>500</coin> gives Key "coin" and Value "500".
                        MailReward reward = new MailReward(id, xmlRewardList[j].Name, xmlRewardList[j].InnerText);
                        if (xmlIdList[k].InnerText == ID)
                        {
                            MailRewardList.Add(reward);
                        }
                        else
                        {
                            reward.Text = xmlNodeList[i].SelectSingleNode("text").InnerText;
                            BroadcastMailRewardList.Add(reward);
                        }
                    }
                    break;
                }
            }

        }
        // Clearing the stored XML marks it as consumed.
        MailXmlStr = null;
    }
    #endregion

    #region 解决文件打不开的恶心Bug
    /// <summary>
    /// 获取购买礼包文件
    /// </summary>
    public static void GetBuyPackLimitFlag()
    {
        GetUrlAddress((JsonData data) =>
        {
            // Index entry 0 is converted with StringToBool(true). Android then forces the flag on.
            // Each assignment refreshes every Pack through the property setter.
            BuyPackLimitFlag = data["l"][0]["val"].ToJson().Trim('"').StringToBool(true);
            if (Application.platform == RuntimePlatform.Android)
            {
                BuyPackLimitFlag = true;
            }

            // The result is saved as PackLock so that GetUrlAddress can restore it on iPhone when
            // a later index request fails.
            if (ConfigManager.configDocument != null)
            {
                ConfigManager.SaveBoolToConfig(PlayerConfigLabel.PackLock, BuyPackLimitFlag);
            }
        });
    }
    /// <summary>
    /// 获取是否显示支付宝
    /// </summary>
    public static void GetAlipayFlag()
    {
        GetUrlAddress((JsonData data) =>
        {
        });
    }
    /// <summary>
    /// 获取支付宝产品id
    /// </summary>
    /// <param name="callback"></param>
    public static void GetAlipayProductID(string id, URLRequest.URLRequestCallBackDelegate callback)
    {
        // "u" is read from LoginCallbackData, so this needs a prior successful login; before one,
        // LoginCallbackData is null. The raw reply string goes to the caller's callback.
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("t", 1);
        urlRequestData.Add("i", id);
        urlRequestData.Add("u", LoginCallbackData.Inst_Object["i"].ToJson().Trim('"'));
        URLRequest.CreateStrURLRequest(true, AlipayIdURL, urlRequestData, callback, URLRequest.Method.POST);
    }
    /// <summary>
    /// 获取微信产品id
    /// </summary>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    public static void GetWXPayProductID(string id, URLRequest.URLRequestCallBackDelegate callback)
    {
        // Sends GetPlayerId as "u", which throws if SerialNumber is not an integer string.
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("i", id);
        urlRequestData.Add("u", GetPlayerId());
        URLRequest.CreateStrURLRequest(true, WXPayIdURL, urlRequestData, callback, URLRequest.Method.POST);
    }
    #endregion

    #region 连接与登陆
    /// <summary>
    /// 登陆
    /// </summary>
    public static void Login(URLRequest.URLRequestJsonCallBackDelegate callback = null)
    {
        // Delegate addition runs LoginCallback first and the caller's delegate second. With a null
        // callback the sum is just LoginCallback.
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", SystemInfo.deviceUniqueIdentifier);
        URLRequest.CreateURLRequest(false, LoginURL, urlRequestData, new URLRequest.URLRequestJsonCallBackDelegate(LoginCallback) + callback
            , URLRequest.Method.POST);
    }
    /// <summary>
    /// 登陆结果回调
    /// </summary>
    /// <param name="jsonData"></param>
    static void LoginCallback(JsonData jsonData)
    {
        // Set on every reply, connected or not, which stops Update's retry loop.
        Inited = true;

        // A "c" key marks a successful login; its absence means the server has no record for this
        // device.
        if (jsonData.Inst_Object.ContainsKey("c"))
        {
            //连接成功
            IsConnect = true;
            LoginCallbackData = jsonData;
            // Reads the server time, the praise count (quotes stripped so that a string or a
            // number both parse) and the friend cap. The cast requires "b" to arrive as a JSON
            // integer.
            CurrentDateTime = jsonData["time"].ToJson().GetTime();
            PraiseAmt = int.Parse(jsonData["p"].ToJson().Trim('"'));
            MaxFriend = (int)jsonData["b"];

            // With a damaged player config, both identifiers come from the server. Otherwise, with
            // a config loaded, an identifier is replaced only while its saved value still equals
            // the default.
            if (ConfigManager.PlayerDocumentDamageFlag)
            {
                ID = jsonData["o"].ToString();
                SerialNumber = jsonData["i"].ToString();
            }
            else if (ConfigManager.configDocument != null)
            {
                //准备向之前的玩家配置文件追加ID,serialNumber属性
                if (ConfigManager.GetStringFormConfig(PlayerConfigLabel.ID) == PlayerConfigLabel.DefaultID)
                {
                    ID = jsonData["o"].ToString();
                    // The on-screen user label exists only after initialisation, so it is updated
                    // only then.
                    if (Initializer.Inited)
                    {
                        ResourceManager.SetText(CanvasLabel.L_UserLab, ID);
                    }
                }
                if (ConfigManager.GetStringFormConfig(PlayerConfigLabel.SerialNumber) == PlayerConfigLabel.DefaultID)
                {
                    SerialNumber = LoginCallbackData["i"].ToString();
                }
            }
            // Runs only on the first success of a session: it aligns DateUtil with server time and
            // registers the player ID with the statistics service.
            if (FirstTimeConnectFlag)
            {
                FirstTimeConnectFlag = false;
                DateUtil.SetStandardTime(CurrentDateTime);
                StaticsManager.GetInstance().ActOrReg(ID, DataEyeGA.AccountType.Official);
            }
            ExAction.SafeInvoke(OnConnect);
        }
        else
        {
            //没有此设备登陆记录
            IsConnect = false;
            ExAction.SafeInvoke(OnConnectionLost);
        }
    }

    /// <summary>
    /// Sets the Wifi icon and attempts the offline payout. GetCompensateOfflineIncome returns early
    /// until Manager.Inited, and pays at most once per session.
    /// </summary>
    static void onConnect()
    {
        WifiButton.image.sprite = Lib.WifiOn;
        GetCompensateOfflineIncome();
    }
    static void onConnectionLost()
    {
        WifiButton.image.sprite = Lib.WifiOff;
    }
    #endregion

    #region 上传与下载配置
    /// <summary>
    /// 上传玩家配置
    /// </summary>
    public static void UploadConfig()
    {
        // No upload happens during the new-player tutorial. The document is saved first, so
        // OuterXml carries the latest in-memory state. The reply is ignored.
        if (TutorialManager.NewplayerTutorial)
        {
            return;
        }
        Manager.UploadConfigTimer = 0;
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", SerialNumber);
        urlRequestData.Add("v", ReplayVersion);

        ConfigManager.SaveConfigDocument();

        urlRequestData.Add("l", ConfigManager.ConfigDocument.OuterXml);
        URLRequest.CreateURLRequest(false, SaveURL, urlRequestData, (JsonData data) =>
        {
        }
        , URLRequest.Method.POST);
    }
    /// <summary>
    /// 获取玩家配置
    /// </summary>
    public static void GetSelfConfig()
    {
        // Tries the serial number first and the ID second. If neither returns a usable document
        // and the raw connection flag is set, the local config is uploaded instead. Otherwise the
        // player is offered the server copy.
        Debug.LogWarning("GetBySerialNumber");
        GetConfigBySerialNumber(SerialNumber, (JsonData jData0) =>
        {
            XmlDocument xmlDocument = ReadConfig(jData0);
            if (xmlDocument == null)
            {
                Debug.LogWarning("GetByID");
                GetConfigByID(ID, (JsonData jData1) =>
                 {
                     xmlDocument = ReadConfig(jData1);
                     if (xmlDocument == null)
                     {
                         Debug.LogWarning("Did not get");

                         if (isConnect)
                         {
                             UploadConfig();
                         }
                     }
                     else
                     {
                         RecoverConfig(jData1, xmlDocument);
                     }
                 });
            }
            else
            {
                RecoverConfig(jData0, xmlDocument);
            }
        });
    }
    /// <summary>
    /// 读取配置
    /// </summary>
    /// <param name="jData0"></param>
    /// <returns></returns>
    static XmlDocument ReadConfig(JsonData jData0)
    {
        // Needs an "l" field holding config XML. Malformed XML or a missing Version node throws
        // out of this method. The version is the first attribute of the Version node.
        if (jData0.Inst_Object.Keys.Contains("l"))
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(jData0["l"].ToString());
            int version = int.Parse(xmlDocument.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value);
            int defaultVersion = int.Parse(ConfigManager.DefaultConfigDocument.SelectSingleNode(PlayerConfigLabel.RootNode).SelectSingleNode(PlayerConfigLabel.Version).Attributes[0].Value);
            // Server copies newer than the bundled default are rejected. A server version of 3
            // with a default of 5 is migrated and accepted; a server version of 6 returns null.
            if (version <= defaultVersion)
            {
                ConfigManager.UpdateConfigDocument(version, xmlDocument, ConfigManager.DefaultConfigDocument);
                return xmlDocument;
            }
        }
        return null;
    }
    /// <summary>
    /// 回档方法
    /// </summary>
    /// <param name="jData1"></param>
    /// <param name="xmlDocument"></param>
    static void RecoverConfig(JsonData jData1, XmlDocument xmlDocument)
    {
        // The prompt shows the garden level from the server copy. One action schedules
        // Manager.SwitchConfigCallback with the server data through DelayCall. Both actions save
        // Interact_Config as true.
        string tempStr = Language.GetStr(LanguageLabel.Common__RecoverConfig);
        tempStr = tempStr.Replace(TransferLabel.Value, ConfigManager.GetGardenLevel(xmlDocument).ToString());
        Bubble.Show(null, tempStr, null, null, () =>
        {
            DelayCall.Call(2, () =>
            {
                Manager.SwitchConfigCallback(jData1);
            });
            PlayerPrefManager.SaveBool("Interact_Config", true);
        }, () =>
        {
            PlayerPrefManager.SaveBool("Interact_Config", true);
        }, true);
    }

    /// <summary>
    /// 新的对象获取配置
    /// </summary>
    public static void GetTargetConfig(string id, URLRequest.URLRequestJsonCallBackDelegate callback)
    {
        // Fetches another player's config through OtherURL and passes the parsed reply straight to
        // the caller.
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", id);
        URLRequest.CreateURLRequest(true, OtherURL, urlRequestData, callback,
        URLRequest.Method.POST);
    }
    /// <summary>
    /// 根据ID获取配置
    /// </summary>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    public static void GetConfigByID(string id, URLRequest.URLRequestJsonCallBackDelegate callback)
    {
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", id);
        URLRequest.CreateURLRequest(true, DownloadURL, urlRequestData, callback,
            URLRequest.Method.POST);
    }
    /// <summary>
    /// 根据SerialNumber获取配置
    /// </summary>
    /// <param name="serialNumber"></param>
    /// <param name="callback"></param>
    public static void GetConfigBySerialNumber(string serialNumber, URLRequest.URLRequestJsonCallBackDelegate callback)
    {
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", serialNumber);
        URLRequest.CreateURLRequest(true, DownloadURL, urlRequestData, callback,
            URLRequest.Method.POST);
    }

    /// <summary>
    /// 随机获取玩家配置
    /// </summary>
    /// <param name="callback"></param>
    public static void GetRandomConfig(URLRequest.URLRequestJsonCallBackDelegate callback)
    {
        // Sends an empty "i" field. The chosen player's config comes back in the parsed reply.
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("i", string.Empty);
        URLRequest.CreateURLRequest(false, RandomURL, urlRequestData, callback,
            URLRequest.Method.POST);
    }

    /// <summary>
    /// 获取感谢礼物信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="failed"></param>
    public static void GetThanksGiftInfo(Action<JsonData> callback, Action failed)
    {
        // Only the "l" subtree reaches callback. Any reply without it calls failed.
        URLRequestData urlRequestData = new URLRequestData();
        URLRequest.CreateURLRequest(false, ThanksGiftInfoURL, urlRequestData, (JsonData jData) =>
        {
            if (jData.Inst_Object.ContainsKey("l"))
            {
                callback(jData["l"]);
            }
            else
            {
                failed();
            }
        });
    }
    #endregion

    #endregion

    #region 好友
    /// <summary>
    /// 获取好友申请列表
    /// </summary>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void GetApplicantList(Action<List<AccountData>> succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        // Defaults to the player's own SerialNumber. Duplicate serial numbers are dropped and the
        // first one is kept, so entries A, B, A give [A, B]. A null nickname falls back to the
        // localized "Unnamed".
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);

        URLRequest.CreateURLRequest(true, GetApplicantListURL, urlRequestData, (JsonData jData) =>
        {
            if (jData.Inst_Object.ContainsKey("l"))
            {
                jData = jData["l"];
                List<AccountData> accountLists = new List<AccountData>();
                for (int i = 0; i < jData.Count; i++)
                {
                    string serialNumber = jData[i]["i"].ToString();
                    string timeStr = (string)jData[i]["t"];
                    string nickname = jData[i]["n"] != null ? (string)jData[i]["n"] : Language.GetStr(LanguageLabel.UI__Unnamed);
                    if (!accountLists.MyContains((AccountData accountData) =>
                    {
                        return accountData.SerialNumber == serialNumber;
                    }))
                    {
                        accountLists.Add(new AccountData(nickname, serialNumber, timeStr));
                    }
                }
                succeedCallback(accountLists);
            }
            else
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 获取好友列表
    /// </summary>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void GetBuddyList(Action<List<AccountData>> succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);

        // Parsed like the applicant list, but without removing duplicates.
        URLRequest.CreateURLRequest(true, GetBuddyListURL, urlRequestData, (JsonData jData) =>
        {
            if (jData.Inst_Object.ContainsKey("l"))
            {
                jData = jData["l"];
                List<AccountData> accountDatas = new List<AccountData>();
                for (int i = 0; i < jData.Count; i++)
                {
                    string serialNumber = jData[i]["i"].ToString();
                    string nickname = jData[i]["n"] != null ? (string)jData[i]["n"] : Language.GetStr(LanguageLabel.UI__Unnamed);
                    string timeStr = (string)jData[i]["t"];

                    accountDatas.Add(new AccountData(nickname, serialNumber, timeStr));
                }
                succeedCallback(accountDatas);
            }
            else
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 获取推荐好友列表
    /// </summary>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void GetRecommendBuddyList(Action<List<AccountData>> succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);

        // Parsed like the buddy list; duplicates are kept as well.
        URLRequest.CreateURLRequest(true, GetRecommendBuddyListURL, urlRequestData, (JsonData jData) =>
        {
            if (jData.Inst_Object.ContainsKey("l"))
            {
                jData = jData["l"];
                List<AccountData> accountDatas = new List<AccountData>();
                for (int i = 0; i < jData.Count; i++)
                {
                    string serialNumber = jData[i]["i"].ToString();
                    string nickname = jData[i]["n"] != null ? (string)jData[i]["n"] : Language.GetStr(LanguageLabel.UI__Unnamed);
                    string timeStr = (string)jData[i]["t"];

                    accountDatas.Add(new AccountData(nickname, serialNumber, timeStr));
                }
                succeedCallback(accountDatas);
            }
            else
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 删除好友
    /// </summary>
    /// <param name="targetSerialNumber"></param>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void DeleteBuddy(string targetSerialNumber, Action succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);
        urlRequestData.Add("b", targetSerialNumber);

        URLRequest.CreateStrURLRequest(true, DeleteBuddyURL, urlRequestData, (string data) =>
        {
            // The trimmed reply is compared with ResultCode.NoError; any other text calls
            // failedCallback.
            if (data.Trim() == ResultCode.NoError)
            {
                succeedCallback();
            }
            else
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 接受他人的好友申请
    /// </summary>
    /// <param name="targetSerialNumber"></param>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void AcceptApplicant(string targetSerialNumber, System.Action<JsonData> succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);
        urlRequestData.Add("b", targetSerialNumber);


        URLRequest.CreateStrURLRequest(true, AcceptApplicantURL, urlRequestData, (string data) =>
        {
            try
            {
                JsonData result = JsonMapper.ToObject(data.Trim());
                int error = (int)result[ResultCode.Error];
                // A friend list being full on either side still counts as success, and the whole
                // result object is passed on so the caller can tell which case happened.
                // Unparseable replies call failedCallback.
                if (error == 0 || error == ResultCode.FriendFullSelf || error == ResultCode.FriendFullOther)
                {
                    succeedCallback(result);
                }
                else
                {
                    failedCallback();
                }
            }
            catch (Exception)
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 请求他人的好友申请
    /// </summary>
    /// <param name="targetSerialNumber"></param>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void ApplyBuddy(string targetSerialNumber, System.Action succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);
        urlRequestData.Add("b", targetSerialNumber);

        URLRequest.CreateStrURLRequest(true, ApplyBuddyURL, urlRequestData, (string data) =>
        {
            Debug.Log(data);
            try
            {
                JsonData result = JsonMapper.ToObject(data.Trim());
                // Only error 0 succeeds. A missing "error" key or unparseable JSON ends in
                // failedCallback through the catch.
                if ((int)result["error"] == 0)
                {
                    succeedCallback();
                }
                else
                {
                    failedCallback();
                }
            }
            catch (Exception)
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 获取我对他人的私信
    /// </summary>
    /// <param name="targetSerialNumber"></param>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void GetPrivateMessage(string targetSerialNumber, string page, Action<string, string, List<PrivateMessageData>> succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);
        urlRequestData.Add("c", targetSerialNumber);
        // "c" is the other player's serial number and "p" the page. The callback echoes the target
        // and page so the caller can match the reply to its request. A "t" value DateTime.Parse
        // cannot read throws inside the reply handler.
        urlRequestData.Add("t", CommentType.PrivateMessage.GetHashString());
        urlRequestData.Add("p", page);

        URLRequest.CreateURLRequest(true, GetPrivateMessageURL, urlRequestData, (JsonData jData) =>
        {
            if (jData.Inst_Object.ContainsKey("l"))
            {
                jData = jData["l"];
                List<PrivateMessageData> tempPrivateMessageDatas = new List<PrivateMessageData>();
                for (int i = 0; i < jData.Count; i++)
                {
                    string serialNumber = (string)jData[i]["c"];
                    string nickname = jData[i]["n"] != null ? (string)jData[i]["n"] : Language.GetStr(LanguageLabel.UI__Unnamed);
                    string timeStr = (string)jData[i]["t"];
                    string content = jData[i]["s"].ToString();
                    DateTime time = DateTime.Parse(timeStr);

                    tempPrivateMessageDatas.Add(new PrivateMessageData(content, nickname, serialNumber, time));
                }
                succeedCallback(targetSerialNumber, page, tempPrivateMessageDatas);
            }
            else
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 发送私信
    /// </summary>
    /// <param name="targetSerialNumber"></param>
    /// <param name="content"></param>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void SendPrivateMessage(string targetSerialNumber, string content, Action<string, string> succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        // Field roles follow AddComment: "c" is the sender and "u" the receiver. The
        // private-message type in "t" separates these posts from ordinary comments.
        urlRequestData.Add("c", selfSerialNumber);
        urlRequestData.Add("u", targetSerialNumber);
        urlRequestData.Add("i", content);
        urlRequestData.Add("t", CommentType.PrivateMessage.GetHashString());

        URLRequest.CreateStrURLRequest(true, AddCommentURL, urlRequestData, (string data) =>
        {
            if (data.Trim() == ResultCode.NoError)
            {
                succeedCallback(targetSerialNumber, content);
            }
            else
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    /// <summary>
    /// 按昵称搜索
    /// </summary>
    /// <param name="searchNickname"></param>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    /// <param name="selfSerialNumber"></param>
    public static void SearchBuddyByNickname(string searchNickname, Action<List<AccountData>> succeedCallback, Action failedCallback, string selfSerialNumber = null)
    {
        if (selfSerialNumber == null)
        {
            selfSerialNumber = SerialNumber;
        }
        URLRequestData urlRequestData = new URLRequestData();
        urlRequestData.Add("u", selfSerialNumber);
        urlRequestData.Add("n", searchNickname);

        // Parsed like the buddy list. This endpoint's serial number is read with a string cast,
        // while the buddy list uses ToString.
        URLRequest.CreateURLRequest(true, SearchBuddyURL, urlRequestData, (JsonData jData) =>
        {
            if (jData.Inst_Object.ContainsKey("l"))
            {
                jData = jData["l"];
                List<AccountData> accountDatas = new List<AccountData>();
                for (int i = 0; i < jData.Count; i++)
                {
                    string serialNumber = (string)jData[i]["i"];
                    string nickname = jData[i]["n"] != null ? (string)jData[i]["n"] : Language.GetStr(LanguageLabel.UI__Unnamed);
                    string timeStr = (string)jData[i]["t"];

                    accountDatas.Add(new AccountData(nickname, serialNumber, timeStr));
                }
                succeedCallback(accountDatas);
            }
            else
            {
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    #endregion

    #region 时装赞
    /// <summary>
    /// 赞
    /// </summary>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    public static void PraiseFashionShow(Action succeedCallback, Action failedCallback)
    {
    }
    /// <summary>
    /// 取消赞
    /// </summary>
    /// <param name="succeedCallback"></param>
    /// <param name="failedCallback"></param>
    public static void UnpraiseFashionShow(Action succeedCallback, Action failedCallback)
    {
    }
    #endregion

    #region 配置文件下载
    /// <summary>
    /// 下载Assetbundle的Md5
    /// </summary>
    public static void LoadMd5()
    {
        // The file name is the platform prefix followed by Bundle.version. Any platform other than
        // Android or iPhone, the editor included, uses the Windows name. A failed load leaves Md5
        // unchanged and reports nothing.
        string fileName = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            fileName = "AndroidMD5" + Bundle.version;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            fileName = "IOSMD5" + Bundle.version;
        }
        else
        {
            fileName = "WindowsMD5" + Bundle.version;
        }

        if (string.IsNullOrEmpty(fileName))
        {
            Debug.LogWarning("fileName is unvalid");
            return;
        }
        LoadFile(fileName, (string str) =>
         {
             Md5 = str;
         }, () =>
         {
         });
    }
    /// <summary>
    /// 下载Assetbundle的Md5字典
    /// </summary>
    public static void LoadMd5Dictionary()
    {
        // Same naming rule as LoadMd5, with "Dictionary" inserted before the version.
        string fileName = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            fileName = "AndroidMD5Dictionary" + Bundle.version;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            fileName = "IOSMD5Dictionary" + Bundle.version;
        }
        else
        {
            fileName = "WindowsMD5Dictionary" + Bundle.version;
        }

        if (string.IsNullOrEmpty(fileName))
        {
            Debug.LogWarning("fileName is unvalid");
            return;
        }
        LoadFile(fileName, (string str) =>
        {
            Md5Dictionnary = str;
        }, () =>
        {
        });
    }
    /// <summary>
    /// 用Post方式获取文件
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="callback"></param>
    public static void LoadFile(string fileName, Action<string> succeedCallback, Action failedCallback)
    {
        // Posts the name as "f" and expects the file text as the string in "l". A missing "l" logs
        // the requested name before calling failedCallback.
        URLRequestData urlRequestData = new URLRequestData();

        urlRequestData.Add("f", fileName);

        URLRequest.CreateURLRequest(true, LoadFileURL, urlRequestData, (JsonData jData) =>
        {
            if (jData.Inst_Object.ContainsKey("l"))
            {
                succeedCallback((string)jData["l"]);
            }
            else
            {
                Debug.Log(fileName);
                failedCallback();
            }
        }, URLRequest.Method.POST);
    }
    #endregion

    #region 提交BUG
    /// <summary>
    /// 反馈问题
    /// </summary>
    public static void ReportIssue()
    {
        // The contact field must be non-empty and contain "@". The text is rejected when empty or
        // identical to the last report sent, which blocks repeat submissions of the same text.
        ResourceManager.Get(CanvasLabel.Lb_Info).TweenBacCG();
        string setter = ResourceManager.Get<Text>(CanvasLabel.Lb_InputLab0).text;
        if (string.IsNullOrEmpty(setter) || !setter.Contains("@"))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Lb_Send3));
            return;
        }
        string content = ResourceManager.Get<Text>(CanvasLabel.Lb_InputLab).text;
        if (string.IsNullOrEmpty(content))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Lb_Send2));
        }
        else if (ReportIssueContent == content)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Lb_Send1));
        }
        else
        {
            MailMessage msg = new MailMessage();
            msg.To.Add(new MailAddress(ReportMailAddress));
            msg.From = new MailAddress(ReporterMailAccount);
            // The stored copy is updated before sending, so a report whose delivery fails still
            // counts as sent for the duplicate check.
            ReportIssueContent = content;
            msg.Body = setter + '\n' + ReportIssueContent + '\n' + GetSystemInfo();
            msg.Subject = ID + " MyLovelyGargen Issue";
            SmtpClient client = new SmtpClient(SmtpHost, SmtpPort);
            client.Credentials = new MyCredentials(ReporterMailAccount, ReporterMailPassword);
            // SendAsync returns at once, so the success bubble appears when the mail is queued,
            // not when it is delivered.
            client.SendAsync(msg, "Async");

            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Lb_Send0));
        }
    }
    /// <summary>
    /// 发送邮件
    /// </summary>
    /// <param name="mainAddress"></param>
    /// <param name="content"></param>
    public static void SendEmail(string mainAddress, string content)
    {
        // Uses the same SMTP host, port and sender credentials as ReportIssue, but with a
        // caller-chosen recipient and body.
        MailMessage msg = new MailMessage();
        msg.To.Add(new MailAddress(mainAddress));
        msg.From = new MailAddress(ReporterMailAccount);
        msg.Body = content;
        msg.Subject = "MyLovelyGargen backup";
        SmtpClient client = new SmtpClient(SmtpHost, SmtpPort);
        client.Credentials = new MyCredentials(ReporterMailAccount, ReporterMailPassword);
        client.SendAsync(msg, "Async");
    }
    /// <summary>
    /// 获取系统信息
    /// </summary>
    /// <returns></returns>
    public static string GetSystemInfo()
    {
        // Writes one "name :value" line per device property. ReportIssue appends the result to the
        // report body.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine("deviceType :" + SystemInfo.deviceType);
        stringBuilder.AppendLine("deviceName :" + SystemInfo.deviceName);
        stringBuilder.AppendLine("deviceModel :" + SystemInfo.deviceModel);
        stringBuilder.AppendLine("deviceUniqueIdentifier :" + SystemInfo.deviceUniqueIdentifier);
        stringBuilder.AppendLine("graphicsDeviceID :" + SystemInfo.graphicsDeviceID);
        stringBuilder.AppendLine("graphicsDeviceType :" + SystemInfo.graphicsDeviceType);
        stringBuilder.AppendLine("graphicsDeviceName :" + SystemInfo.graphicsDeviceName);
        stringBuilder.AppendLine("graphicsShaderLevel :" + SystemInfo.graphicsShaderLevel);
        stringBuilder.AppendLine("graphicsMemorySize :" + SystemInfo.graphicsMemorySize);
        stringBuilder.AppendLine("graphicsDeviceVersion :" + SystemInfo.graphicsDeviceVersion);
        stringBuilder.AppendLine("graphicsMultiThreaded :" + SystemInfo.graphicsMultiThreaded);
        stringBuilder.AppendLine("graphicsDeviceVendor :" + SystemInfo.graphicsDeviceVendor);
        stringBuilder.AppendLine("graphicsDeviceVendorID :" + SystemInfo.graphicsDeviceVendorID);
        stringBuilder.AppendLine("npotSupport :" + SystemInfo.npotSupport);
        stringBuilder.AppendLine("maxTextureSize :" + SystemInfo.maxTextureSize);
        stringBuilder.AppendLine("operatingSystem :" + SystemInfo.operatingSystem);
        stringBuilder.AppendLine("operatingSystemFamily :" + SystemInfo.operatingSystemFamily);
        stringBuilder.AppendLine("processorType :" + SystemInfo.processorType);
        stringBuilder.AppendLine("processorCount :" + SystemInfo.processorCount);
        stringBuilder.AppendLine("processorFrequency :" + SystemInfo.processorFrequency);
        stringBuilder.AppendLine("copyTextureSupport :" + SystemInfo.copyTextureSupport);
        stringBuilder.AppendLine("graphicsMultiThreaded :" + SystemInfo.graphicsMultiThreaded);
        stringBuilder.AppendLine("supportedRenderTargetCount :" + SystemInfo.supportedRenderTargetCount);
        stringBuilder.AppendLine("supports3DTextures :" + SystemInfo.supports3DTextures);
        stringBuilder.AppendLine("supports2DArrayTextures :" + SystemInfo.supports2DArrayTextures);
        stringBuilder.AppendLine("supportsAccelerometer :" + SystemInfo.supportsAccelerometer);
        stringBuilder.AppendLine("supportsAudio :" + SystemInfo.supportsAudio);
        stringBuilder.AppendLine("supportsComputeShaders :" + SystemInfo.supportsComputeShaders);
        stringBuilder.AppendLine("supportsCubemapArrayTextures :" + SystemInfo.supportsCubemapArrayTextures);
        stringBuilder.AppendLine("supportsGyroscope :" + SystemInfo.supportsGyroscope);
        stringBuilder.AppendLine("supportsImageEffects :" + SystemInfo.supportsImageEffects);
        stringBuilder.AppendLine("supportsInstancing :" + SystemInfo.supportsInstancing);
        stringBuilder.AppendLine("supportsLocationService :" + SystemInfo.supportsLocationService);
        stringBuilder.AppendLine("supportsMotionVectors :" + SystemInfo.supportsMotionVectors);
        stringBuilder.AppendLine("supportsRawShadowDepthSampling :" + SystemInfo.supportsRawShadowDepthSampling);
        stringBuilder.AppendLine("supportsRenderToCubemap :" + SystemInfo.supportsRenderToCubemap);
        stringBuilder.AppendLine("supportsShadows :" + SystemInfo.supportsShadows);
        stringBuilder.AppendLine("supportsSparseTextures :" + SystemInfo.supportsSparseTextures);
        stringBuilder.AppendLine("supportsVibration :" + SystemInfo.supportsVibration);
        stringBuilder.AppendLine("systemMemorySize :" + SystemInfo.systemMemorySize);
        stringBuilder.AppendLine("usesReversedZBuffer :" + SystemInfo.usesReversedZBuffer);
        return stringBuilder.ToString();
    }
    #endregion

    #region 静态方法
    /// <summary>
    /// 根据误差时间获取字符串
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public static string GetTimespanAndTransfer(DateTime dateTime)
    {
        // Picks the largest unit still under its limit and rounds with the "0" format. 90 seconds
        // is 1.5 minutes and shows "2". 59.6 seconds stays in seconds and shows "60". A time later
        // than CurrentDateTime gives a negative count of seconds.
        TimeSpan timeSpan = CurrentDateTime.Subtract(dateTime);
        if (timeSpan.TotalSeconds < 60)
        {
            string tempStr = Language.GetStr(LanguageLabel.ApplicantItem__SecondsAgo);
            tempStr = tempStr.Replace(TransferLabel.Value, timeSpan.TotalSeconds.ToString("0"));
            return tempStr;
        }
        if (timeSpan.TotalMinutes < 60)
        {
            string tempStr = Language.GetStr(LanguageLabel.ApplicantItem__MinutesAgo);
            tempStr = tempStr.Replace(TransferLabel.Value, timeSpan.TotalMinutes.ToString("0"));
            return tempStr;
        }
        if (timeSpan.TotalHours < 24)
        {
            string tempStr = Language.GetStr(LanguageLabel.ApplicantItem__HoursAgo);
            tempStr = tempStr.Replace(TransferLabel.Value, timeSpan.TotalHours.ToString("0"));
            return tempStr;
        }
        string tempStr2 = Language.GetStr(LanguageLabel.ApplicantItem__DaysAgo);
        tempStr2 = tempStr2.Replace(TransferLabel.Value, timeSpan.TotalDays.ToString("0"));
        return tempStr2;
    }

    /// <summary>
    /// 获取离线收入
    /// </summary>
    public static void GetCompensateOfflineIncome()
    {
        // Pays at most once per session: AlreadyGetOfflineIncome is set on every path past the
        // Manager.Inited check. When the config's QuitFlag is false, the session is marked as paid
        // without any income.
        if (!Manager.Inited)
        {
            return;
        }
        if (Manager.AlreadyGetOfflineIncome)
        {
            return;
        }
        if (!ConfigManager.GetBoolFormConfig(PlayerConfigLabel.QuitFlag))
        {
            Manager.AlreadyGetOfflineIncome = true;
            return;
        }
        // Sums NewPerson and NewCoinPerson separately over abilities above level 0, then
        // multiplies the two sums. Abilities (2, 3) and (1, 4) give 3 × 7 = 21 per second, not 2×3
        // + 1×4 = 10.
        float tempNewPerson = 0;
        float tempNewCoinPerson = 0;
        foreach (var skillRoot in Manager.SkillList)
        {
            if (skillRoot.SkillType == SkillType.Ability)
            {
                Ability ability = skillRoot as Ability;
                if (ability.Level == 0)
                {
                    continue;
                }
                tempNewPerson += ability.NewPerson;
                tempNewCoinPerson += ability.NewCoinPerson;
            }
        }

        // The wall-clock gap since the last quit, less the time already played this session, is
        // clamped against the offline minimum and maximum.
        double timeSpanSeconds = (float)CurrentDateTime.Subtract(Manager.LastQuitTime).TotalSeconds;
        timeSpanSeconds -= Time.time - Manager.GameBeginTime;

        // With a minimum of 300 and a maximum of 7200, a 100-second gap pays nothing, while a
        // 10000-second gap is capped at 7200 and shows the cap notice.
        if (timeSpanSeconds < Manager.OfflineMinTime)
        {
            timeSpanSeconds = 0;
        }
        if (timeSpanSeconds > Manager.OfflineMaxTime)
        {
            timeSpanSeconds = (long)Manager.OfflineMaxTime;
            ResourceManager.SetText(CanvasLabel.Ba_Lab2, Language.GetStr(LanguageLabel.UI__Ba_Lab2));
            ResourceManager.SetActive(CanvasLabel.Ba_Lab2, true);
        }

        // AdjustOfflineIncome is applied and the result truncated to whole coins. Only a positive
        // amount adds coins and shows the panels, but the config is saved to memory and disk in
        // every case.
        double offlineGold = timeSpanSeconds * tempNewPerson * tempNewCoinPerson;
        if (offlineGold > 0)
        {
            offlineGold = (long)Manager.AdjustOfflineIncome(offlineGold);
            Manager.AddCoin(offlineGold, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.Income);
            ResourceManager.SetText(CanvasLabel.Ba_IconLab, Auxiliary.ShrinkBigNumberStr(offlineGold, 1));
            Manager.OfflineFlag = true;
            SignManager.ShowPanels();
        }
        Manager.AlreadyGetOfflineIncome = true;
        ConfigManager.SaveConfigDocument();
        ConfigManager.SaveConfigDocumentToDisk();
    }
    #endregion

    #region 字段获取
    /// <summary>
    /// long.Parse throws if SerialNumber is not an integer string.
    /// </summary>
    public static long GetPlayerId()
    {
        return long.Parse(SerialNumber);
    }
    #endregion

    /// <summary>
    /// One granted item from a mail. ID is shared by every reward from the same mail, Key is the
    /// reward element's name, Value its text, and Text is filled only for broadcast rewards.
    /// </summary>
    public class MailReward
    {
        public string ID;
        public string Key;
        public string Value;
        public string Text;
        public MailReward(string id, string key, string value)
        {
            ID = id;
            Key = key;
            Value = value;
        }
    }
}
