/*
 * Holds the JSON key names for recharge gift packs and maps each RechargeGift.GiftType to the
 * one-letter code used for it.
 */
using System.Collections.Generic;

public class RechargeGiftJsonLabel
{
    public static string PackID = "packid";
    public static string StartTime = "starttime";
    public static string EndTime = "endtime";
    public static string UnvalidValueStr = "0";

    /// <summary>
    /// Seven gift types map to distinct single-letter strings.
    /// </summary>
    public static Dictionary<RechargeGift.GiftType, string> TypeDictionary = new Dictionary<RechargeGift.GiftType, string>
    {
    {RechargeGift.GiftType.金币,"g"},
    {RechargeGift.GiftType.钻石,"d"},
    {RechargeGift.GiftType.礼包,"p"},
    {RechargeGift.GiftType.花朵,"f"},
    {RechargeGift.GiftType.服装,"c" },
    {RechargeGift.GiftType.开垦土地,"s"},
    {RechargeGift.GiftType.精灵,"a"},

    };
}
