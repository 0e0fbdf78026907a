/*
 * Builds GET requests for a remote REST event endpoint and hands them to URLRequest. Init has to
 * run first: it fills the request-path table through MakeDict, stores the game identifiers, and
 * reads device data (address, screen size, OS, model, language, network kind) into static fields.
 * Every public event method returns early with a log line until isInited is set. SetAccount then
 * adds the account id and type. Each event method gathers its own key/value pairs and passes them
 * to SendUrl, which joins the path, the shared static fields and those pairs into one query
 * string.
 */
using System.Collections.Generic;

using UnityEngine;

public class DataEyeGA
{
    /// <summary>
    /// Set only at the end of Init; CheckIsInited reads it to gate SetAccount and every event
    /// method.
    /// </summary>
    public static bool isInited;
    public static bool isAccountSet;

    /// <summary>
    /// Shared by every request; SendUrl puts the per-event path from requestDict directly after it.
    /// </summary>
    private static string urlPrefix = "http://ext.gdatacube.net/dc/rest/";
    /// <summary>
    /// Filled once by MakeDict from Init and indexed by SendUrl without a null check. SendUrl is
    /// reached only after CheckIsInited passes, and Init fills this table before it sets isInited.
    /// </summary>
    private static Dictionary<RequestType, string> requestDict;
    private static string appId;
    private static string accountId;
    /// <summary>
    /// Stored as the enum's integer value, because GetHashCode of an int-backed enum returns that
    /// value; for example, ADR gives 2.
    /// </summary>
    private static int platform;
    private static string gameRegion;
    private static string channel;
    private static string appVersion;
    //角色ID
    private static string roleId;
    //角色名
    private static string roleName;
    //角色职业
    private static string roleClass;
    //角色种族
    private static string roleRace;

    /// <summary>
    /// Stays 0 (the _Anonymous value) until SetAccount runs, so events sent before SetAccount carry
    /// accountType=0 and an empty accountId, since a null string concatenates as empty.
    /// </summary>
    private static int accountType;

    private static string imei;
    private static int gender;
    private static int age;
    private static string resolution;
    private static string osVersion;
    private static string brand;
    private static string language;
    /// <summary>
    /// Left at 0 unless Init sees a carrier or LAN connection; 0 matches no NetType member.
    /// </summary>
    private static int netType;
    /// <summary>
    /// Stays null if the lookup in Init fails, and is then sent as an empty value.
    /// </summary>
    private static string ip;
    private static string country;
    private static string province;
    private static string operators;

    /// <summary>
    /// The integer values of these enums are what reach the server, so renumbering a member changes
    /// the data that is sent.
    /// </summary>
    public enum PlatformType
    {
        IOS = 1,
        ADR = 2,
        WP = 3
    }

    public enum AccountType
    {
        _Anonymous = 0,
        _Registered = 1,
        _SinaWeibo = 2,
        _QQ = 3,
        _QQWeibo = 4,
        _ND91 = 5,
        _GooglePlay = 6,
        _Facebook = 7,
        Type3 = 8,
        Type4 = 9,
        Type5 = 10,
        Type6 = 11,
        Type7 = 12,
        Type8 = 13,
        Type9 = 14,
        Type10 = 15,
        Official = 16
    }

    /// <summary>
    /// These are the keys of requestDict. A member added here needs a matching entry in MakeDict,
    /// or SendUrl throws KeyNotFoundException for it.
    /// </summary>
    public enum RequestType
    {
        ActOrReg = 0,
        Online = 1,
        Pay = 2,
        VirtualCurrency = 3,
        BuyItem = 4,
        UseItem = 5,
        GetItem = 6,
        Task = 7,
        LevelUp = 8,
        CustomEvent = 9
    }

    /// <summary>
    /// Task sends the integer value, so Daily goes out as taskType=4.
    /// </summary>
    public enum TaskType
    {
        GuideLine = 1,
        MainLine = 2,
        BranchLine = 3,
        Daily = 4,
        Activity = 5,
        Other = 6
    }

    /// <summary>
    /// Init assigns only _4G, for any carrier data connection whatever its generation, or WIFI.
    /// </summary>
    public enum NetType
    {
        _3G = 1,
        WIFI = 2,
        OTHER = 3,
        _2G = 4,
        _4G = 14
    }

    public enum Gender
    {
        _UNKNOWN = 0,
        _MALE = 1,
        _FEMALE = 2
    }

    /// <summary>
    /// A second call, for example from a repeated Init, returns at once because the table already
    /// exists. This avoids the ArgumentException that Add throws on a duplicate key.
    /// </summary>
    public static void MakeDict()
    {
        if(requestDict != null)
        {
            return;
        }

        requestDict = new Dictionary<RequestType, string>();
        requestDict.Add(RequestType.ActOrReg, "actOrReg?");
        requestDict.Add(RequestType.Online, "online?");
        requestDict.Add(RequestType.Pay, "pay?");
        requestDict.Add(RequestType.VirtualCurrency, "coin?");
        requestDict.Add(RequestType.BuyItem, "itemBuy?");
        requestDict.Add(RequestType.UseItem, "itemUse?");
        requestDict.Add(RequestType.GetItem, "itemGet?");
        requestDict.Add(RequestType.Task, "task?");
        requestDict.Add(RequestType.LevelUp, "levelUp?");
        requestDict.Add(RequestType.CustomEvent, "event?");
    }

    public static void Init(string appId, PlatformType platform, string gameRegion, string channel)
    {
        MakeDict();

        DataEyeGA.appId = appId;
        DataEyeGA.platform = platform.GetHashCode();
        DataEyeGA.gameRegion = gameRegion;
        DataEyeGA.channel = channel;

        appVersion = Application.version;

        try
        {
            // Resolves this machine's own host name and takes whichever address the resolver lists
            // first. GetValue(0) throws on an empty list, and the catch below also absorbs that
            // case.
            var c_HostName = System.Net.Dns.GetHostName();
            ip = System.Net.Dns.GetHostEntry(c_HostName).AddressList.GetValue(0).ToString();
        }
        catch (System.Exception)
        {
            // Offline, or with no address for the host name, the events go without an ip.
        }

        imei = SystemInfo.deviceUniqueIdentifier;
        // Screen size in pixels at Init time, for example 1920*1080; later rotation or resizing is
        // not reflected.
        resolution = Screen.width + "*" + Screen.height;
        osVersion = SystemInfo.operatingSystem;
        brand = SystemInfo.deviceModel;
        // The SystemLanguage enum name, for example English, rather than a locale code.
        language = Application.systemLanguage.ToString();

        // The connection is sampled only once here, so a later switch between WiFi and mobile data
        // is not reported.
        if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            netType = NetType._4G.GetHashCode();
        }
        else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            netType = NetType.WIFI.GetHashCode();
        }

        // Set last, so CheckIsInited lets calls through only after the shared fields above are
        // filled.
        isInited = true;
    }

    /// <summary>
    /// Requires Init. With sendOnline set, the Online event goes out with the new accountId already
    /// stored, but before isAccountSet becomes true.
    /// </summary>
    public static void SetAccount(string accountId, AccountType accountType, bool sendOnline = false)
    {
        if(!CheckIsInited())
        {
            return;
        }

        DataEyeGA.accountId = accountId;
        DataEyeGA.accountType = accountType.GetHashCode();

        if(sendOnline)
        {
            Online();
        }

        isAccountSet = true;
    }

    //激活注册事件
    public static void ActOrReg()
    {
        if(!CheckIsInited())
        {
            return;
        }

        // Both times come from DateUtil, which is read separately for each field.
        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        c_SpecialParamList.Add(new KeyValuePair<string, string>("actTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("regTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.ActOrReg, c_SpecialParamList);
    }

    //在线事件
    public static void Online(int level = 0)
    {
        if(!CheckIsInited())
        {
            return;
        }

        // Nothing is sent while GetRealTimeSinceStart is 60 or less. With a value of 45, the call
        // returns here, so SetAccount(id, type, true) early after launch sends no online event.
        if(DateUtil.GetRealTimeSinceStart() <= 60)
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        c_SpecialParamList.Add(new KeyValuePair<string, string>("loginTime", DateUtil.GetStandardTimeExistByTimeStamp().ToString()));
        // The same time-since-start value tested above is read again here for onlineTime.
        c_SpecialParamList.Add(new KeyValuePair<string, string>("onlineTime", DateUtil.GetRealTimeSinceStart().ToString()));
        // Level defaults to 0 when the caller omits it, as SetAccount does.
        c_SpecialParamList.Add(new KeyValuePair<string, string>("level", level.ToString()));

        SendUrl(RequestType.Online, c_SpecialParamList);
    }

    //购买物品事件
    public static void Pay(int currencyAmount, string currencyType, string iapid, string orderId)
    {
        if(!CheckIsInited())
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        // currencyAmount is an int, so it carries no fractional part. The string arguments go out
        // URL-escaped by SendUrl.
        c_SpecialParamList.Add(new KeyValuePair<string, string>("currencyAmount", currencyAmount.ToString()));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("currencyType", currencyType));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("iapid", iapid));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("orderId", orderId));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("payTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.Pay, c_SpecialParamList);
    }

    //虚拟币事件
    public static void VirtualCurrency(string coinNum, string coinType, string type, bool isGain, int totalCoin)
    {
        if(!CheckIsInited())
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        // coinNum is taken as a string and passed on unchanged apart from escaping, while
        // totalCoin is an int.
        c_SpecialParamList.Add(new KeyValuePair<string, string>("coinNum", coinNum));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("coinType", coinType));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("type", type));
        // Booleans go out as 1 or 0, the same convention Task uses for isSucc.
        c_SpecialParamList.Add(new KeyValuePair<string, string>("isGain", isGain ? "1" : "0"));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("totalCoin", totalCoin.ToString()));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("msgTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.VirtualCurrency, c_SpecialParamList);
    }

    //物品购物事件
    public static void BuyItem(string itemId, string itemType, string itemCnt, string coinNum, string coinType)
    {
        if(!CheckIsInited())
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        // All item fields, count included, are strings that the caller formats.
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemId", itemId));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemType", itemType));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemCnt", itemCnt));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("coinNum", coinNum));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("coinType", coinType));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("msgTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.BuyItem, c_SpecialParamList);
    }

    //物品消耗事件
    public static void UseItem(string itemId, string itemType, string itemCnt, string reason)
    {
        if(!CheckIsInited())
        {
            return;
        }

        // Builds the same list as GetItem; only the request path differs.
        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemId", itemId));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemType", itemType));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemCnt", itemCnt));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("reason", reason));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("msgTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.UseItem, c_SpecialParamList);
    }

    //物品产出接口
    public static void GetItem(string itemId, string itemType, string itemCnt, string reason)
    {
        if(!CheckIsInited())
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemId", itemId));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemType", itemType));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("itemCnt", itemCnt));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("reason", reason));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("msgTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.GetItem, c_SpecialParamList);
    }

    //任务事件接口
    public static void Task(string taskId, TaskType taskType, int duration, bool isSucc, string reason)
    {
        if(!CheckIsInited())
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        c_SpecialParamList.Add(new KeyValuePair<string, string>("taskId", taskId));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("taskType", taskType.GetHashCode().ToString()));
        // Duration is passed on as given; this class attaches no unit to it.
        c_SpecialParamList.Add(new KeyValuePair<string, string>("duration", duration.ToString()));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("isSucc", isSucc ? "1" : "0"));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("reason", reason));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("msgTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.Task, c_SpecialParamList);
    }

    //玩家升级事件接口
    public static void LevelUp(int startLevel, int endLevel, int interval)
    {
        if(!CheckIsInited())
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        c_SpecialParamList.Add(new KeyValuePair<string, string>("startLevel", startLevel.ToString()));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("endLevel", endLevel.ToString()));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("interval", interval.ToString()));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("msgTime", DateUtil.GetCurrentTimeByStandardTime().ToString()));

        SendUrl(RequestType.LevelUp, c_SpecialParamList);
    }

    //自定义事件
    public static void CustomEvent(string eventId, int duration, List<KeyValuePair<string, string>> labelMapList)
    {
        if(!CheckIsInited())
        {
            return;
        }

        var c_SpecialParamList = new List<KeyValuePair<string, string>>();
        c_SpecialParamList.Add(new KeyValuePair<string, string>("eventId", eventId));
        c_SpecialParamList.Add(new KeyValuePair<string, string>("duration", duration.ToString()));
        // labelMap is built as {key:value,...} with no quoting: [(a,1),(b,2)] gives {a:1,b:2}, and
        // an empty list gives {}. A null labelMapList throws at Count. SendUrl escapes the whole
        // string once, so braces, commas and colons arrive percent-encoded.
        string c_LabelMap = "{";
        for(int i = 0; i < labelMapList.Count; ++i)
        {
            // The comma is prepended to every pair except the first, so the string has no trailing
            // comma.
            c_LabelMap += (i > 0 ? "," : "") + labelMapList[i].Key + ":" + labelMapList[i].Value;
        }
        c_LabelMap += "}";
        c_SpecialParamList.Add(new KeyValuePair<string, string>("labelMap", c_LabelMap));

        SendUrl(RequestType.CustomEvent, c_SpecialParamList);
    }

    /// <summary>
    /// Logs a colored message to the Unity console and returns false when Init has not run. Every
    /// caller treats false as a reason to drop the event.
    /// </summary>
    private static bool CheckIsInited()
    {
        if(!isInited)
        {
            Debug.Log("<color=#ff6600>DataEyeGA is not Inited!</color>");
            return false;
        }

        return true;
    }

    private static string SendUrl(RequestType requestType, List<KeyValuePair<string, string>> specialParamList = null)
    {
        string c_Url = urlPrefix + requestDict[requestType];

        // The first field has no leading ampersand because every path in requestDict already ends
        // in a question mark.
        c_Url += "appId=" + appId;
        c_Url += "&accountId=" + accountId;
        c_Url += "&platform=" + platform;
        c_Url += "&gameRegion=" + gameRegion;
        c_Url += "&channel=" + channel;
        c_Url += "&appVersion=" + appVersion;
        c_Url += "&accountType=" + accountType;
        c_Url += "&ip=" + ip;
        c_Url += "&imei=" + imei;
        c_Url += "&resolution=" + resolution;
        // Percent-encodes the device strings so that any spaces or symbols in them stay inside
        // their own query value.
        c_Url += "&osVersion=" + WWW.EscapeURL(osVersion);
        c_Url += "&brand=" + WWW.EscapeURL(brand);
        c_Url += "&language=" + language;
        c_Url += "&netType=" + netType;

        // A null list would send only the shared fields; every caller in this class passes a
        // non-null list.
        if(specialParamList != null)
        {
            for(int i = 0; i < specialParamList.Count; ++i)
            {
                c_Url += "&" + specialParamList[i].Key + "=" + WWW.EscapeURL(specialParamList[i].Value);
            }
        }

        // Hands the URL to URLRequest as a GET and then returns the same string that was sent.
        URLRequest.CreateStrURLRequest(false, c_Url, null, null, URLRequest.Method.GET, true);

        return c_Url;
    }
}
