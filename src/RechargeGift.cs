/*
 * Parses one recharge pack's JSON into a queue of gift awards and hands them out one value at a
 * time, inside a start and end date window. The constructor reads one string per GiftType, splits
 * it on '|' and turns each piece into a single, multiple or random award, appending them in a
 * fixed type order. Callers check IsAwardAvailable and then call GetOneGiftAward repeatedly. Each
 * call applies the front award's next value to game state through GiftAward.GetGiftAward, and that
 * award is dropped once it reports itself finished. A 服装 already bought or a 精灵 in Lock status is
 * converted into a currency amount, so the reported type can differ from the configured one.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RechargeGift
{
    /// <summary>
    /// Inclusive bounds that IsAwardAvailable compares with HttpManager.CurrentDateTime; both are
    /// parsed at the end of the constructor.
    /// </summary>
    private DateTime StartDate;
    private DateTime EndDate;
    /// <summary>
    /// Ordered queue of pending awards; index 0 is always the one granted next, and an award leaves
    /// only when it reports that it is finished.
    /// </summary>
    private List<GiftAward> GiftAwards = new List<GiftAward>();

    /// <summary>
    /// Each member is read by its own block in the constructor and handled by its own branch in
    /// GiftAward.GetGiftAward, which throws for a type it does not handle.
    /// </summary>
    public enum GiftType
    {
        金币,
        钻石,
        礼包,
        花朵,
        服装,
        开垦土地,
        精灵,
    }

    public RechargeGift(JsonData jsonData)
    {
        // The blocks run in enum order, so awards queue as 金币, 钻石, 礼包, 花朵, 服装, 开垦土地, 精灵; a value
        // equal to UnvalidValueStr means the pack has none of that type.
        string key = RechargeGiftJsonLabel.TypeDictionary[GiftType.金币];
        string valueStr = jsonData[key].ToString();
        if (valueStr != RechargeGiftJsonLabel.UnvalidValueStr)
            GiftAwards.AddRange(ParseAllGiftAward(GiftType.金币, valueStr));
        key = RechargeGiftJsonLabel.TypeDictionary[GiftType.钻石];
        valueStr = jsonData[key].ToString();
        if (valueStr != RechargeGiftJsonLabel.UnvalidValueStr)
            GiftAwards.AddRange(ParseAllGiftAward(GiftType.钻石, valueStr));
        key = RechargeGiftJsonLabel.TypeDictionary[GiftType.礼包];
        valueStr = jsonData[key].ToString();
        if (valueStr != RechargeGiftJsonLabel.UnvalidValueStr)
            GiftAwards.AddRange(ParseAllGiftAward(GiftType.礼包, valueStr));
        key = RechargeGiftJsonLabel.TypeDictionary[GiftType.花朵];
        valueStr = jsonData[key].ToString();
        if (valueStr != RechargeGiftJsonLabel.UnvalidValueStr)
            GiftAwards.AddRange(ParseAllGiftAward(GiftType.花朵, valueStr));
        key = RechargeGiftJsonLabel.TypeDictionary[GiftType.服装];
        valueStr = jsonData[key].ToString();
        if (valueStr != RechargeGiftJsonLabel.UnvalidValueStr)
            GiftAwards.AddRange(ParseAllGiftAward(GiftType.服装, valueStr));
        key = RechargeGiftJsonLabel.TypeDictionary[GiftType.开垦土地];
        valueStr = jsonData[key].ToString();
        if (valueStr != RechargeGiftJsonLabel.UnvalidValueStr)
            GiftAwards.AddRange(ParseAllGiftAward(GiftType.开垦土地, valueStr));
        key = RechargeGiftJsonLabel.TypeDictionary[GiftType.精灵];
        valueStr = jsonData[key].ToString();
        if (valueStr != RechargeGiftJsonLabel.UnvalidValueStr)
            GiftAwards.AddRange(ParseAllGiftAward(GiftType.精灵, valueStr));
        // DateTime.Parse uses the current culture and throws FormatException on an unparseable
        // string, which aborts construction.
        StartDate = DateTime.Parse(jsonData[RechargeGiftJsonLabel.StartTime].ToString());
        EndDate = DateTime.Parse(jsonData[RechargeGiftJsonLabel.EndTime].ToString());
    }

    /// <summary>
    /// Counts GiftAward objects, not individual values: a MultipleGiftAward holding three values
    /// counts as one until its last value is granted.
    /// </summary>
    public int RemainGiftAward { get { return GiftAwards.Count; } }

    /// <summary>
    /// Each '|'-separated piece is an independent award, e.g. "100|200" gives two SingleGiftAwards
    /// of 100 and 200, granted on separate calls.
    /// </summary>
    private List<GiftAward> ParseAllGiftAward(GiftType giftType, string valueStr)
    {
        List<GiftAward> results = new List<GiftAward>();
        string[] singleStrs = valueStr.Split('|');
        for (int i = 0; i < singleStrs.Length; i++)
            results.Add(ParseGiftAward(giftType, singleStrs[i]));
        return results;
    }

    private GiftAward ParseGiftAward(GiftType giftType, string valueStr)
    {
        // The formats are tested in this order, so a piece containing a space is always treated as
        // a list; e.g. "1 2 3" becomes a MultipleGiftAward of three values.
        if (valueStr.Contains(" "))
        {
            List<int> awardValues = Auxiliary.StringToInts(' ', valueStr, new List<int>());
            return new MultipleGiftAward(giftType, awardValues);
        }
        // For "[3,7]" the brackets are trimmed and the first two comma fields become the random
        // bounds 3 and 7; any further fields are ignored.
        if (valueStr.Contains(","))
        {
            valueStr = valueStr.TrimStart('[');
            valueStr = valueStr.TrimEnd(']');
            string[] awardValues = valueStr.Split(',');
            int startIndex = int.Parse(awardValues[0]);
            int endIndex = int.Parse(awardValues[1]);
            return new RandomGiftAward(giftType, startIndex, endIndex);
        }
        // For "2-4" the two bounds are passed to Auxiliary.StartEndIndexToInts, and the returned
        // list is granted one value per call.
        if (valueStr.Contains("-"))
        {
            string[] results = valueStr.Split('-');
            int startIndex = int.Parse(results[0]);
            int endIndex = int.Parse(results[1]);
            List<int> awardValues = Auxiliary.StartEndIndexToInts(startIndex, endIndex);
            return new MultipleGiftAward(giftType, awardValues);
        }
        // Any other piece must be a plain integer, or int.Parse throws FormatException.
        int awardValue = int.Parse(valueStr);
        return new SingleGiftAward(giftType, awardValue);
    }

    /// <summary>
    /// True only while the current time from HttpManager lies within StartDate..EndDate, both ends
    /// inclusive, and at least one award remains.
    /// </summary>
    public bool IsAwardAvailable()
    {
        if (HttpManager.CurrentDateTime > EndDate)
            return false;
        if (HttpManager.CurrentDateTime < StartDate)
            return false;
        if (GiftAwards.Count == 0)
            return false;
        return true;
    }

    /// <summary>
    /// Grants one value from the front award and dequeues that award once it reports finished;
    /// returns true only when the queue is then empty. With no awards left, GiftAwards[0] throws,
    /// so callers check RemainGiftAward or IsAwardAvailable first.
    /// </summary>
    public bool GetOneGiftAward(out KV<GiftType, int> giftAwardInfo)
    {
        bool isSucceed = GiftAwards[0].GetOneGiftAward(out giftAwardInfo);
        if (isSucceed)
            GiftAwards.RemoveAt(0);
        if (GiftAwards.Count > 0)
            return false;
        return true;
    }

    /// <summary>
    /// Base for the three award shapes: subclasses choose which value to grant, and GetGiftAward
    /// applies it to game state.
    /// </summary>
    public abstract class GiftAward
    {
        protected GiftType GiftType;
        /// <summary>
        /// 获取一次礼包奖励之后是否可以消除这个对象
        /// </summary>
        public abstract bool GetOneGiftAward(out KV<GiftType, int> giftAwardInfo);
        protected float CloseExchangeRatio = 0.25f; //充值赠送的物品兑换的黄金不可以超过购买价格的25%
        protected float AbilityExchangeRatio = 0.25f; //充值赠送的物品兑换的黄金不可以超过购买价格的25%
        public GiftAward(GiftType giftType) { this.GiftType = giftType; }
        /// <summary>
        /// Applies one value of the given type and reports what was actually received. Each branch
        /// sets both Key and Value so the out struct is fully assigned, and an unknown type throws.
        /// </summary>
        protected void GetGiftAward(GiftType type, int value, out KV<GiftType, int> giftAwardInfo)
        {
            if (type == GiftType.开垦土地)
            {
                AudioManager.PlayClip(ResourceLabel.CurrentClip);
                // Here value is a count: e.g. 2 unlocks two slots and raises the saved ExtraSlot
                // config by 2, with one read and one write per slot.
                for (int i = 0; i < value; i++)
                {
                    GardenManager.UnlockSlot();
                    int extraSlot = ConfigManager.GetIntFormConfig(PlayerConfigLabel.ExtraSlot);
                    ConfigManager.SaveIntToConfig(PlayerConfigLabel.ExtraSlot, extraSlot + 1);
                }
                giftAwardInfo.Key = type;
                giftAwardInfo.Value = value;
                Debug.LogWarning($"{ giftAwardInfo.Key } { giftAwardInfo.Value }");
            }
            else if (type == GiftType.服装)
            {
                // Here value is a CloseItem id; an id missing from the dictionary makes the
                // indexer throw.
                CloseItem closeItem = PlayerManager.CloseItemDictionary[value];
                // An owned item is replaced by its exchange value under CloseExchangeRatio, so the
                // reported key becomes 金币 or 钻石 and the value is that amount truncated to int.
                if (closeItem.IsBought)
                {
                    AudioManager.PlayClip(ResourceLabel.CurrentClip);
                    ExchangeInfo exchangeInfo = closeItem.GetExchangeValue(CloseExchangeRatio, StaticsManager.ConsumeModule.Gift);
                    giftAwardInfo.Key = CurrentToGiftType(exchangeInfo.Current);
                    giftAwardInfo.Value = (int)exchangeInfo.Value;
                }
                else
                {
                    closeItem.OnBuySucceed(true);
                    giftAwardInfo.Key = type;
                    giftAwardInfo.Value = value;
                }
                Debug.LogWarning($"{ giftAwardInfo.Key } { giftAwardInfo.Value }");
            }
            else if (type == GiftType.礼包)
            {
                string fullID = SkillConfigLabel.GetFullID(SkillType.Pack, value);
                (Manager.SkillDictionary[fullID] as Pack).OnBuySucceed(false);
                giftAwardInfo.Key = type;
                giftAwardInfo.Value = value;
                Debug.LogWarning($"{ giftAwardInfo.Key } { giftAwardInfo.Value }");
            }
            else if (type == GiftType.精灵)
            {
                string fullID = SkillConfigLabel.GetFullID(SkillType.Ability, value);
                Ability ability = Manager.SkillDictionary[fullID] as Ability;
                // Lock converts the award to currency at AbilityExchangeRatio, UnLock completes
                // the unlock and Upgrade applies an upgrade; any other status throws.
                if (ability.ItemStatus == SkillStatus.Lock)
                {
                    AudioManager.PlayClip(ResourceLabel.CurrentClip);
                    ExchangeInfo exchangeInfo = ability.GetUnlockAheadExchangeValue(AbilityExchangeRatio, StaticsManager.ConsumeModule.Gift);
                    giftAwardInfo.Key = CurrentToGiftType(exchangeInfo.Current);
                    giftAwardInfo.Value = (int)exchangeInfo.Value;
                }
                else if (ability.ItemStatus == SkillStatus.UnLock)
                {
                    ability.UnlockSucceed();
                    giftAwardInfo.Key = type;
                    giftAwardInfo.Value = value;
                }
                else if (ability.ItemStatus == SkillStatus.Upgrade)
                {
                    ability.UpgradeSucceed();
                    giftAwardInfo.Key = type;
                    giftAwardInfo.Value = value;
                }
                else
                    throw new Exception();
                Debug.LogWarning($"{ giftAwardInfo.Key } { giftAwardInfo.Value }");
            }
            else if (type == GiftType.花朵)
            {
                FlowerInfo flowerInfo = GardenManager.GetFlowerInfo(value);
                // A result whose ID is 0 falls back to flower 1, while the reported value stays
                // the requested id.
                if (flowerInfo.ID == 0)
                    flowerInfo = GardenManager.GetFlowerInfo(1);
                flowerInfo.Add();
                giftAwardInfo.Key = type;
                giftAwardInfo.Value = value;
                Debug.LogWarning($"{ giftAwardInfo.Key } { giftAwardInfo.Value }");
            }
            else if (type == GiftType.金币)
            {
                AudioManager.PlayClip(ResourceLabel.CurrentClip);
                Manager.AddCoin(value, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.Gift);
                giftAwardInfo.Key = type;
                giftAwardInfo.Value = value;
                Debug.LogWarning($"{ giftAwardInfo.Key } { giftAwardInfo.Value }");
            }
            else if (type == GiftType.钻石)
            {
                AudioManager.PlayClip(ResourceLabel.CurrentClip);
                Manager.AddDiamond(value, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.Gift);
                giftAwardInfo.Key = type;
                giftAwardInfo.Value = value;
                Debug.LogWarning($"{ giftAwardInfo.Key } { giftAwardInfo.Value }");
            }
            else
                throw new Exception();
        }
        /// <summary>
        /// Maps the exchange currency back to the matching award type for the UI; any currency
        /// other than Coin or Diamond throws.
        /// </summary>
        protected GiftType CurrentToGiftType(Current current)
        {
            if (current == Current.Coin)
                return GiftType.金币;
            else if (current == Current.Diamond)
                return GiftType.钻石;
            else
                throw new Exception();
        }
    }

    public class SingleGiftAward : GiftAward
    {
        protected int Value;
        public SingleGiftAward(GiftType giftType, int value) : base(giftType) { Value = value; }
        /// <summary>
        /// Grants its fixed value and always reports finished, so it leaves the queue after one
        /// call.
        /// </summary>
        public override bool GetOneGiftAward(out KV<GiftType, int> giftAwardInfo)
        {
            GetGiftAward(GiftType, Value, out giftAwardInfo);
            return true;
        }
    }

    public class MultipleGiftAward : GiftAward
    {
        protected List<int> Values;
        public MultipleGiftAward(GiftType giftType, List<int> values) : base(giftType) { Values = values; }
        /// <summary>
        /// Grants and removes the first value and reports finished only when none remain: values
        /// [4,5] grant 4 and return false, then grant 5 and return true. An empty list throws.
        /// </summary>
        public override bool GetOneGiftAward(out KV<GiftType, int> giftAwardInfo)
        {
            GetGiftAward(GiftType, Values[0], out giftAwardInfo);
            Values.RemoveAt(0);
            if (Values.Count > 0)
                return false;
            return true;
        }
    }

    public class RandomGiftAward : GiftAward
    {
        protected int StartIndex;
        protected int EndIndex;
        public RandomGiftAward(GiftType giftType, int startIndex, int endIndex) : base(giftType)
        { StartIndex = startIndex; EndIndex = endIndex; }
        public override bool GetOneGiftAward(out KV<GiftType, int> giftAwardInfo)
        {
            // The int overload of Random.Range excludes its maximum, so EndIndex + 1 makes the
            // bound inclusive: [3,7] yields 3 to 7. One draw is made per call, and the award is
            // finished after that call.
            int awardValue = UnityEngine.Random.Range(StartIndex, EndIndex + 1);
            GetGiftAward(GiftType, awardValue, out giftAwardInfo);
            return true;
        }
    }
}
