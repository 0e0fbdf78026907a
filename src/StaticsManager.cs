/*
 * Funnels game events into the DataEyeGA analytics class through a lazily created shared instance.
 * It covers accounts, payments, level and task results, item gains and uses, tutorial steps and ad
 * events. Some calls are guarded on DataEyeGA.isInited or isAccountSet and do nothing otherwise,
 * so SetAccount or ActOrReg has to succeed before Online or StartSession report anything. Item
 * calls turn enum values into text with ToString and modules through GetStringByConsumeModule, so
 * renaming an enum member changes the reported data.
 */
using System;
using System.Collections.Generic;

public class StaticsManager
{
    private static StaticsManager instance;

    public static string currencyType = "USD";

    public StaticsManager()
    {
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same instance on every later call.
    /// </summary>
    public static StaticsManager GetInstance()
    {
        if (instance == null)
        {
            instance = new StaticsManager();
        }
        return instance;
    }

    public void StopSession()
    {
    }

    public void SetSessionInterval(long interval)
    {
    }

    public void SetCaptureUncaughtException(bool value)
    {
    }

    public void SetAccount(String accountId, DataEyeGA.AccountType accountType)
    {
        // When DataEyeGA is not inited, both the account and the online report are skipped without
        // any warning, unlike ActOrReg.
        if (DataEyeGA.isInited)
        {
            DataEyeGA.SetAccount(accountId, accountType, false);
            DataEyeGA.Online(0);
        }
    }

    //发起充值请求
    public void ChargeRequest(int requestTimeStamp, string productName, int currencyAmount, String currencyType, String paymentType, int virtualCurrencyAmount)
    {
    }

    //充值成功
    public void ChargeSuccess(int requestTimeStamp)
    {
    }

    public void ChargeSuccess(int requestTimeStamp, string productName, int currencyAmount, String currencyType, String paymentType, String virtualCurrencyAmount)
    {
        // The request timestamp doubles as the order id and is passed as its decimal string.
        DataEyeGA.Pay(currencyAmount, currencyType, productName, requestTimeStamp.ToString());
        
        // This also records the virtual currency gained, tagged with the Charge module label and
        // the int value of Manager.Diamond.
        DataEyeGA.VirtualCurrency((virtualCurrencyAmount),"钻石",GetStringByConsumeModule(ConsumeModule.Charge),true, (int)Manager.Diamond);

    }

    public void ChargeFailed(int requestTimeStamp, String failReason)
    {
    }

    public void StartLevel(int levelId, int seqNum)
    {
    }

    public void FinishLevel(int levelId)
    {
        // A finish is reported as a MainLine task with success true and an empty reason. FailLevel
        // sends the same id with false and its own reason.
        DataEyeGA.Task(levelId.ToString(), DataEyeGA.TaskType.MainLine, 0, true, string.Empty);
    }

    public void FailLevel(int levelId, String failReason)
    {
        DataEyeGA.Task(levelId.ToString(), DataEyeGA.TaskType.MainLine, 0, false, failReason);
    }

    public void StartTask(int taskId, String taskType)
    {
    }

    public void FinishTask(int taskId)
    {
        // The task id travels as a single "id" dimension on a custom event.
        List<KeyValuePair<String, String>> dimensions = new List<KeyValuePair<string, string>>();
        dimensions.Add(new KeyValuePair<string, string>("id", taskId.ToString()));
        DataEyeGA.CustomEvent("任务完成", 0, dimensions);
    }

    public void FailTask(int taskId, String failReason)
    {
    }

    public void LevelUp(int startLevel, int endLevel, int interval)
    {
        DataEyeGA.LevelUp(startLevel, endLevel, interval);
    }

    /// <summary>
    /// Only eight modules have their own label. None, Mail, VisitRefund, RoomChestAward,
    /// RoomChestRefund and Gift all fall through to the shared fallback label.
    /// </summary>
    public static String GetStringByConsumeModule(ConsumeModule module)
    {
        switch (module)
        {
            case ConsumeModule.Charge:
                return "充值";
            case ConsumeModule.Checkin:
                return "签到";
            case ConsumeModule.Shop:
                return "商店";
            case ConsumeModule.MiniGame:
                return "小游戏";
            case ConsumeModule.Achieve:
                return "成就";
            case ConsumeModule.AD:
                return "广告";
            case ConsumeModule.Income:
                return "收入";
            case ConsumeModule.ClickFlower:
                return "点花";
        }
        return "未知";
    }

    //解锁了东西， 还是可以反正统一理解为 获得东西
    public void RewardItem(ItemID itemId, ItemType itemType, String itemCount, ConsumeModule module)
    {
        // Diamond gains are reported as virtual currency named after the item id; every other type
        // is reported as a generic item of that type.
        if (itemType == ItemType.钻石) {
            DataEyeGA.VirtualCurrency(itemCount, itemId.ToString(), GetStringByConsumeModule(module), true, (int)Manager.Diamond);
        } else
        {
            DataEyeGA.GetItem(itemId.ToString(), itemType.ToString(), itemCount, GetStringByConsumeModule(module));
        }
        
    }

    //使用了东西
    public void UseItem(ItemID itemId, ItemType itemType, String itemCount, ConsumeModule module)
    {
        DataEyeGA.UseItem(itemId.ToString(), itemType.ToString(), itemCount, GetStringByConsumeModule(module));
    }

    //购买了东西
    public void PurchaseItem(ItemID itemId, ItemType itemType, String itemCount, string virtualCurrency, ConsumeModule consumeModule)
    {
        DataEyeGA.BuyItem(itemId.ToString(), itemType.ToString(), itemCount, virtualCurrency, "钻石");
    }

    //DE Guide: 统计激活 or 统计注册
    public void ActOrReg(string accountId, DataEyeGA.AccountType accountType)
    {
        // The account is set before activation is reported, and when DataEyeGA is not inited this
        // only logs a warning.
        if (DataEyeGA.isInited)
        {
            DataEyeGA.SetAccount(accountId, accountType, false);
            DataEyeGA.ActOrReg();
        }
        else
        {
            Debuger.LogWarning("[DataEyeGA] is not inited!!");
        }
    }

    //手动调用在线统计
    public void Online()
    {
        // An account has to be set first, so calling this before SetAccount or ActOrReg sends
        // nothing.
        if (DataEyeGA.isAccountSet)
        {
            DataEyeGA.Online(0);
        }
    }

    public void StartSession()
    {
        // Uses the same guard and the same call as Online.
        if (DataEyeGA.isAccountSet)
        {
            DataEyeGA.Online(0);
        }
    }

    public void TutoComplete(string step)
    {
        DataEyeGA.CustomEvent(step, 0, new List<KeyValuePair<string, string>>());
    }

    public void AdClicked(int id)
    {
        // Each click sends two events: one with the id appended (id 3 gives the label followed by
        // -3) and one overall count without it.
        DataEyeGA.CustomEvent("点击广告-" + id, 0, new List<KeyValuePair<string, string>>());
        DataEyeGA.CustomEvent("点击广告", 0, new List<KeyValuePair<string, string>>());
    }

    public void AdChannel(int id)
    {
        DataEyeGA.CustomEvent("播放广告-" + id, 0, new List<KeyValuePair<string, string>>());
    }

    public void AdFinished()
    {
        DataEyeGA.CustomEvent("广告播放完毕", 0, new List<KeyValuePair<string, string>>());
    }

    /// <summary>
    /// The explicit values fix each member's number, but the analytics calls send the member name
    /// through ToString.
    /// </summary>
    public enum ItemID
    {
            None=0,
            参观花费=1,
            解锁花朵=2,
            解锁服装=3,
            购买礼包=4,
            使用技能=5,
            解锁技能=6,
            升级技能=7,
            提前解锁技能=8,
            开始小游戏=9,
            获得钻石=10,
            获得金币=11,
            获得小游戏=12,
            创建派对=13,
            创建宝箱=14,
            冷却小游戏=15,
            更换小游戏类型=16,
    }

    public enum ItemType
    {
        金币,
        钻石,
        小游戏,
    }

    public enum ConsumeType
    {
        None,
        Purchase,
        Use,
        Reward
    }

    public enum ConsumeModule
    {
        None,
        AD,
        Charge,
        Shop,
        Checkin,
        MiniGame,
        Achieve,
        Income,
        ClickFlower,
        Mail,
        VisitRefund,
        RoomChestAward,
        RoomChestRefund,
        Gift
    }
}
