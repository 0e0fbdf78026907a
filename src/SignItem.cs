/*
 * Represents one sign-in day. The constructor reads the day's rewards from a config row and binds
 * its UI, SetupUI shows what the day would give, and Get grants it. ResetSignRound advances the
 * day counter and round shared through SignManager. SetupUI and Get use the same priority:
 * lottery, then the first still-locked flower, then diamonds, then coins.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class SignItem
{
    /// <summary>
    /// SignIndex wraps back to 1 on reaching this value, so days 1 to 21 are used in each round.
    /// </summary>
    public static int MaxSignIndex = 22;
    public int coin;
    public int diamond;
    public float RoundBuff;
    public bool LotteryAwardFlag;
    public Text AmountText;
    public Text IndexText;
    public Image Award;
    public Image Tick;
    public List<int> AwardFlowerIDs = new List<int>();
    public Vector2 OriginSpriteSize;

    public SignItem(int index, Transform tra, XmlAttributeCollection attribute)
    {
        var dic = new Dictionary<string, Transform>();
        Auxiliary.CompileDic(tra, dic);
        AmountText = dic[SignItemLabel.Amount].GetComponent<Text>();
        IndexText = dic[SignItemLabel.Index].GetComponent<Text>();
        Award = dic[SignItemLabel.Award].GetComponent<Image>();
        Tick = dic[SignItemLabel.Tick].GetComponent<Image>();
        OriginSpriteSize = Award.rectTransform.sizeDelta;
        IndexText.text = index.ToString();
        // Attribute 1 is the lottery flag, 2 the flower IDs, 3 diamonds, 4 coins and 5 the round
        // multiplier, whose default -1 means no scaling.
        Coin = Auxiliary.StringToInt(attribute[4].Value,0);
        LotteryAwardFlag = Auxiliary.StringToBool(attribute[1].Value,false);
        Diamond = Auxiliary.StringToInt(attribute[3].Value,0);
        AwardFlowerIDs = Auxiliary.StringToInts(',', attribute[2].Value);
        RoundBuff = Auxiliary.StringToFloat(attribute[5].Value,-1f);
        SetupUI();
    }

    /// <summary>
    /// With a multiplier set, the reward grows with the round and is truncated, e.g. coin 100,
    /// RoundBuff 0.5 and SignRound 3 give 150. Diamond works the same way.
    /// </summary>
    public int Coin
    {
        get
        {
            if (RoundBuff.Equal(-1f))
            {
                return coin;
            }
            return (int)(coin*RoundBuff* SignManager.SignRound);
        }
        set { coin = value; }
    }

    public int Diamond
    {
        get
        {
            if (RoundBuff.Equal(-1f))
            {
                return diamond;
            }
            return (int)(diamond * RoundBuff * SignManager.SignRound);
        }
        set { diamond = value; }
    }

    public void Get()
    {
        // Lottery days hand off to Lottery and return; the day is advanced later in
        // Lottery.GetAward.
        if (LotteryAwardFlag)
        {
            Lottery.PlayAnimation(true);
            return;
        }

        AudioManager.PlayClip(AudioLabel.GetCurrent);
        Tick.SetActive(true);
        ResetSignRound();

        ResourceManager.SetActive(CanvasLabel.Bb_Get, false);
        ResourceManager.SetActive(CanvasLabel.Bb_Rotate, true);
        ResourceManager.SetActive(CanvasLabel.Bb_Confirm, true);

        // Only the first flower still locked is granted; once all are unlocked the day falls back
        // to currency.
        if (AwardFlowerIDs.Valid())
        {
            for (var i = 0; i < AwardFlowerIDs.Count; i++)
            {
                var info = GardenManager.GetFlowerInfo(AwardFlowerIDs[i]);
                if (!info.Unlock)
                {
                    ResourceManager.SetText(CanvasLabel.Bb_InfoLabA, info.Name);
                    ResourceManager.SetActive(CanvasLabel.Bb_IconA, true);
                    ResourceManager.SetSprite(CanvasLabel.Bb_IconA0, info.Icon);
                    ResourceManager.Get<Image>(CanvasLabel.Bb_IconA0, true).Resize(true, .8125f, .8125f);
                    info.Add();
                    return;
                }
            }
        }

        if (Diamond > 0)
        {
            ResourceManager.SetText(CanvasLabel.Bb_InfoLabB, Diamond.ToString());
            ResourceManager.SetSprite(CanvasLabel.Bb_IconB, Lib.DiamondSprite);
            ResourceManager.SetActive(CanvasLabel.Bb_IconB, true);
            Manager.AddDiamond(Diamond, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.Checkin);
        }
        else if (Coin > 0)
        {
            ResourceManager.SetText(CanvasLabel.Bb_InfoLabB, Coin.ToString());
            ResourceManager.SetSprite(CanvasLabel.Bb_IconB, Lib.GoldSprite);
            ResourceManager.SetActive(CanvasLabel.Bb_IconB, true);
            Manager.AddCoin(Coin, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.Checkin);
        }
        else
        {
            // A day with no lottery, no locked flower and no positive currency has no reward and
            // raises an exception.
            throw new System.Exception();
        }
    }

    /// <summary>
    /// Must rerun whenever SignRound or flower unlocks change, since both alter what is shown.
    /// </summary>
    public void SetupUI()
    {
        if (LotteryAwardFlag)
        {
            Award.sprite = Lib.PackSprite;
            Award.Resize(true, 0.3f, 0.3f);
            return;
        }

        if (AwardFlowerIDs.Valid())
        {
            for (var i = 0; i < AwardFlowerIDs.Count; i++)
            {
                var info = GardenManager.GetFlowerInfo(AwardFlowerIDs[i]);
                if (!info.Unlock)
                {
                    Award.sprite = info.Icon;
                    Award.Resize(true, .1875f, .1875f);
                    return;
                }
            }
        }

        if (Diamond > 0)
        {
            Award.sprite = Lib.DiamondSprite;
            Award.Resize(false,OriginSpriteSize);
            AmountText.text = Diamond.ToString();
        }
        else if (Coin > 0)
        {
            Award.sprite = Lib.GoldSprite;
            Award.Resize(false,OriginSpriteSize);
            AmountText.text = Coin.ToString();
        }
    }

    /// <summary>
    /// Records the sign time and moves to the next day. On wrapping it starts a new round; once the
    /// B_SignIn panel finishes closing, it refreshes every day's display and clears its tick.
    /// </summary>
    public static void ResetSignRound()
    {
        SignManager.LastSignTime = HttpManager.CurrentDateTime;
        SignManager.SignIndex++;
        if (SignManager.SignIndex == MaxSignIndex)
        {
            SignManager.SignIndex = 1;
            SignManager.SignRound++;
            ResourceManager.Get(CanvasLabel.B_SignIn, true).GetTweenCG().AddEventOnetime(EventType.BackwardFinish, () =>
            {
                foreach (var item in SignManager.SignItemDictionary)
                {
                    item.Value.SetupUI();
                    item.Value.Tick.SetActive(false);
                }
            });
        }
    }
}
