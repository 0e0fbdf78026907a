/*
 * Runs the three-card lottery that a sign-in day can award. Init loads each type's weight and
 * inclusive ID ranges from config rows and records the three card slots. PlayAnimation draws three
 * distinct award types, builds a Lottery per card through CreateLottery and schedules the shuffle
 * tweens. OnClick grants the first card built, TempLotteryList[0], whichever slot was clicked, and
 * EndAnimation clears the round. The static Temp lists carry one round's state between these
 * calls, so EndAnimation must run before the next PlayAnimation, and Init must run before any
 * draw.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Lottery
{
    /// <summary>
    /// Award types drawn this round; index 0 is the weighted pick, and OnClick always grants that
    /// one.
    /// </summary>
    public static List<int> TempTypeList = new List<int>();
    /// <summary>
    /// IDs already placed on a card this round, so no two cards show the same item; flower IDs and
    /// Close item IDs share this one list.
    /// </summary>
    public static List<int> TempValueList = new List<int>();
    /// <summary>
    /// Cards of the current round in creation order, matching TempTypeList.
    /// </summary>
    public static List<Lottery> TempLotteryList = new List<Lottery>();
    public int Index;
    public int Type;
    public int Value;
    public Text DescriptionText;
    public Image Icon1;
    public Image Icon2;
    public Image Icon3;
    public Button Button;
    /// <summary>
    /// Parallel to RateList and the two border lists: config row i fills entry i of each.
    /// </summary>
    public static List<int> TypeList = new List<int>();
    public static List<float> RateList = new List<float>();
    /// <summary>
    /// For each config row, the inclusive lower bounds of its ID ranges. CreateLottery indexes this
    /// by type - 1, so the row for type k must be row k - 1.
    /// </summary>
    public static List<List<int>> LeftBorderIDList = new List<List<int>>();
    public static List<List<int>> RightBorderIDList = new List<List<int>>();
    /// <summary>
    /// World positions of the three card slots. Init appends to this list, so it must run only once
    /// for the list to keep exactly three entries.
    /// </summary>
    public static List<Vector3> PosList = new List<Vector3>();
    /// <summary>
    /// Whether granting the prize should also advance the sign-in day; PlayAnimation sets it and
    /// GetAward reads it.
    /// </summary>
    public static bool ResetSignRound;
    public Transform BK;
    public Transform Item;

    public static void Init(List<XmlAttributeCollection> attributeList)
    {
        PosList.Add(ResourceManager.Get(CanvasLabel.Bc_LotteryItem1, true).position);
        PosList.Add(ResourceManager.Get(CanvasLabel.Bc_LotteryItem2, true).position);
        PosList.Add(ResourceManager.Get(CanvasLabel.Bc_LotteryItem3, true).position);

        for (var i = 0; i < attributeList.Count; i++)
        {
            // Attribute 1 is the type, 2 its selection weight, and 3 and 4 comma-separated lists
            // of lower and upper bounds.
            RateList.Add((float)Auxiliary.FmlParse(attributeList[i][2].Value));
            TypeList.Add((int)Auxiliary.FmlParse(attributeList[i][1].Value));
            var left = Auxiliary.StringToStrings(',', attributeList[i][3].Value);
            var right = Auxiliary.StringToStrings(',', attributeList[i][4].Value);
            var leftBorders = new List<int>();
            var rightBorders = new List<int>();
            for (var j = 0; j < left.Count; j++)
            {
                // Each bound is a formula parsed with "l" given as GardenLevel + 1, so the ranges
                // are fixed at the garden level current when Init runs. The right list needs at
                // least as many entries as the left.
                leftBorders.Add((int)Auxiliary.FmlParse(left[j], "l", (Manager.GardenLevel + 1).ToString()));
                rightBorders.Add((int)Auxiliary.FmlParse(right[j], "l", (Manager.GardenLevel + 1).ToString()));
            }
            LeftBorderIDList.Add(leftBorders);
            RightBorderIDList.Add(rightBorders);
        }
    }

    private enum LotteryType
    {
        Coin = 1,
        Diamond = 2,
        Flower = 3,
        Close = 4,
    }

    /// <summary>
    /// The lotteryItem must have the backdrop as child 0 and, under child 1, the three icons, the
    /// text and the button in that order.
    /// </summary>
    public static Lottery CreateLottery(int type, int posIndex, Transform lotteryItem)
    {
        var l = new Lottery();
        l.Type = type;
        l.Value = Random.Range(LeftBorderIDList[0][0], RightBorderIDList[0][0] + 1);

        // Enum members are compared through GetHashCode, which for these int-backed values yields
        // the number itself, e.g. Flower gives 3.
        if (l.Type == LotteryType.Flower.GetHashCode())
        {
            // Gathers every ID in the type's inclusive ranges not already on a card; ranges 5-7
            // with 6 taken give 5 and 7.
            var temp2 = new List<int>();
            for (var j = 0; j < LeftBorderIDList[type - 1].Count; j++)
            {
                for (var i = LeftBorderIDList[type - 1][j]; i < RightBorderIDList[type - 1][j] + 1; i++)
                {
                    if (!TempValueList.Contains(i))
                        temp2.Add(i);
                }
            }
            l.Value = MinigameAward.SelectUnlockFlowerID(temp2);
            TempValueList.Add(l.Value);
        }
        else if (l.Type == LotteryType.Close.GetHashCode())
        {
            // Stays true only while every ID in the ranges is bought or already on another card.
            // The inner break plus the check after it stop both loops at the first free ID.
            var noBoughtHas = true;
            for (var j = 0; j < LeftBorderIDList[type - 1].Count; j++)
            {
                for (var i = LeftBorderIDList[type - 1][j]; i < RightBorderIDList[type - 1][j] + 1; i++)
                {
                    if (!PlayerManager.CloseItemDictionary[i].IsBought&&!TempValueList.Contains(i))
                    {
                        noBoughtHas = false;
                        break;
                    }
                }
                if (!noBoughtHas) break;
            }

            var hasNoBought = !noBoughtHas;
            // With nothing left to unlock, a random item becomes currency worth a fifth of its
            // price, e.g. BuyCost 500 gives 100. Integer division drops the remainder. The card's
            // type switches to Coin or Diamond to match the item's buy currency.
            if (!hasNoBought)
            {
                var index = UnityEngine.Random.Range(0, LeftBorderIDList[type - 1].Count);
                l.Value = UnityEngine.Random.Range(LeftBorderIDList[type - 1][index], RightBorderIDList[type - 1][index] + 1);
                var item = PlayerManager.CloseItemDictionary[l.Value];
                l.Value = (int)item.BuyCost / 5;
                if (item.BuyCurrent == Current.Coin) l.Type = LotteryType.Coin.GetHashCode();
                else if (item.BuyCurrent == Current.Diamond) l.Type = LotteryType.Diamond.GetHashCode();
            }
            else
            {
                // Redraws until it finds an unbought ID that is not on another card, throwing
                // after about 10000 tries. The scan above ensures at least one such ID exists.
                var count = 0;
                do
                {
                    if (count++ > 10000) throw new System.Exception();
                    var index = UnityEngine.Random.Range(0, LeftBorderIDList[type - 1].Count);
                    l.Value = UnityEngine.Random.Range(LeftBorderIDList[type - 1][index], RightBorderIDList[type - 1][index] + 1);
                }
                while (PlayerManager.CloseItemDictionary[l.Value].IsBought||TempValueList.Contains(l.Value));
                TempValueList.Add(l.Value);
            }
        }
        else
        {
            // Coin and Diamond pick one range uniformly, then a value inside it. Random.Range with
            // ints excludes its upper bound, hence the + 1.
            var index = Random.Range(0, LeftBorderIDList[type - 1].Count);
            l.Value = Random.Range(LeftBorderIDList[type - 1][index], RightBorderIDList[type - 1][index] + 1);
        }

        l.Index = posIndex;
        l.Item = lotteryItem;
        l.BK = lotteryItem.GetChild(0);
        l.Icon1 = lotteryItem.GetChild(1).GetChild(0).GetComponent<Image>();
        l.Icon2 = lotteryItem.GetChild(1).GetChild(1).GetComponent<Image>();
        l.Icon3 = lotteryItem.GetChild(1).GetChild(2).GetComponent<Image>();
        l.DescriptionText = lotteryItem.GetChild(1).GetChild(3).GetComponent<Text>();
        l.Button = lotteryItem.GetChild(1).GetChild(4).GetComponent<Button>();

        // The backdrop stays hidden until the card is granted.
        l.BK.SetActive(false);

        if (l.Type == LotteryType.Coin.GetHashCode())
        {
            l.Icon1.SetActive(false);
            l.Icon2.SetActive(true);
            l.Icon3.SetActive(false);
            l.Icon2.sprite = Lib.GoldSprite;
            l.Icon2.Resize(true, 1f, 1f);
            l.Icon2.transform.localPosition = new Vector3(0f, 7.5f, 0f);
            l.DescriptionText.SetActive(true);
            l.DescriptionText.text = l.Value.ToString();
        }
        else if (l.Type == LotteryType.Diamond.GetHashCode())
        {
            l.Icon1.SetActive(false);
            l.Icon2.SetActive(true);
            l.Icon3.SetActive(false);
            l.Icon2.sprite = Lib.DiamondSprite;
            l.Icon2.Resize(true, 1f, 1f);
            l.Icon2.transform.localPosition = new Vector3(0f, 7.5f, 0f);
            l.DescriptionText.SetActive(true);
            l.DescriptionText.text = l.Value.ToString();
        }
        else if (l.Type == LotteryType.Flower.GetHashCode())
        {
            l.Icon1.SetActive(false);
            l.Icon2.SetActive(true);
            l.Icon3.SetActive(false);
            l.Icon2.sprite = GardenManager.GetFlowerInfo(l.Value).Icon;
            l.Icon2.Resize(true, .3125f, .3125f);
            l.Icon2.transform.localPosition = Vector3.zero;
            l.DescriptionText.SetActive(false);
        }
        else if (l.Type == LotteryType.Close.GetHashCode())
        {
            var item = PlayerManager.CloseItemDictionary[l.Value];
            // Scales the item so its first sprite's width maps to PixelSize, e.g. PixelSize 64
            // over a 256-wide sprite gives 0.25. SetupUI receives the icons in the order 1, 3, 2.
            var scale =item.PixelSize/ item.Sprites[0].rect.width;
            item.SetupUI(scale,Vector2.zero,l.Icon1,l.Icon3,l.Icon2);
            l.DescriptionText.SetActive(false);
        }

        // Replacing the event drops listeners left from earlier rounds, so one click fires OnClick
        // once. The lambda captures posIndex, not the card.
        l.Button.onClick = new Button.ButtonClickedEvent();
        l.Button.onClick.AddListener(() =>
        {
            OnClick(posIndex);
        });

        return l;
    }

    /// <summary>
    /// The sign-in flow passes true here, so the day advances when the prize is taken rather than
    /// when the lottery opens.
    /// </summary>
    public static void PlayAnimation(bool resetSign)
    {
        ResetSignRound = resetSign;
        ResourceManager.Get(CanvasLabel.Bc_Lottery, true).TweenForCG();
        ResourceManager.Get(CanvasLabel.Ba_Notice0, true).TweenBacCG();
        // A uniform roll in [0, 1] is matched against running totals of RateList. With rates 0.5,
        // 0.3 and 0.2, a roll of 0.6 fails at 0.5, passes at 0.8 and picks TypeList[1].
        var rate = Random.Range(0f, 1f);

        for (var i = 0; i < RateList.Count; i++)
        {
            if (rate <= RateList.MySum(f => f, i + 1))
            {
                TempTypeList.Add(TypeList[i]);
                // Two more types are added, filtered to ones not yet chosen, so the three cards
                // show three distinct types; TypeList needs at least three entries.
                TempTypeList.AddRange(TypeList.Random(2, true, false, type => !TempTypeList.Contains(type)));
                break;
            }
        }

        // Card 0 always holds the weighted type.
        TempLotteryList.Add(CreateLottery(TempTypeList[0], 0, ResourceManager.Get(CanvasLabel.Bc_LotteryItem1, true)));
        TempLotteryList.Add(CreateLottery(TempTypeList[1], 1, ResourceManager.Get(CanvasLabel.Bc_LotteryItem2, true)));
        TempLotteryList.Add(CreateLottery(TempTypeList[2], 2, ResourceManager.Get(CanvasLabel.Bc_LotteryItem3, true)));

        // Cards first appear at positions from Disturb. After delays of 1, 1.5 and 2, the cards
        // gather at the middle slot, then spin, then spread to slots 0, 1 and 2 by item. The back
        // buttons stay disabled until that last step, so a pick cannot land mid-shuffle.
        var temp = PosList.Disturb();
        TempLotteryList[0].Item.position = temp[0];
        TempLotteryList[1].Item.position = temp[1];
        TempLotteryList[2].Item.position = temp[2];

        var button1 = ResourceManager.Get<Button>(CanvasLabel.Bc_LotteryBack1, true);
        var button2 = ResourceManager.Get<Button>(CanvasLabel.Bc_LotteryBack2, true);
        var button3 = ResourceManager.Get<Button>(CanvasLabel.Bc_LotteryBack3, true);

        button1.interactable = false;
        button2.interactable = false;
        button3.interactable = false;

        Auxiliary.Instance.DelayCall(() =>
        {
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem1, true).Move2D(PosList[1], .25f, false, Curve.EaseOutQuad);
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem2, true).Move2D(PosList[1], .25f, false, Curve.EaseOutQuad);
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem3, true).Move2D(PosList[1], .25f, false, Curve.EaseOutQuad);
        }, 1f);

        Auxiliary.Instance.DelayCall(() =>
        {
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem1, true).TweenForEuler();
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem2, true).TweenForEuler();
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem3, true).TweenForEuler();
        }, 1.5f);

        Auxiliary.Instance.DelayCall(() =>
        {
            button1.interactable = true;
            button2.interactable = true;
            button3.interactable = true;
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem1, true).Move2D(PosList[0], .25f, false, Curve.EaseOutQuad);
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem2, true).Move2D(PosList[1], .25f, false, Curve.EaseOutQuad);
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem3, true).Move2D(PosList[2], .25f, false, Curve.EaseOutQuad);
        }, 2f);

        Auxiliary.Instance.DelayCall(() =>
        {
            ResourceManager.Get(CanvasLabel.Bc_Lab, true).TweenForCG();
            ResourceManager.SetText(CanvasLabel.Bc_Lab, Language.GetStr(LanguageLabel.UI__Bc_Lab));
        }, 2.5f);
    }

    /// <summary>
    /// Fresh lists reset the round state so the next PlayAnimation starts empty. The tweens then
    /// close the lottery and sign-in views and bring Ba_Notice0 back.
    /// </summary>
    public static void EndAnimation()
    {
        TempTypeList = new List<int>();
        TempValueList = new List<int>();
        TempLotteryList = new List<Lottery>();
        ResourceManager.Get(CanvasLabel.Bc_Lab, true).TweenBacCG(); ;
        ResourceManager.Get(CanvasLabel.Bc_Confirm, true).TweenBacCG();
        ResourceManager.Get(CanvasLabel.Ba_Notice0, true).TweenForCG();
        ResourceManager.Get(CanvasLabel.B_SignIn, true).TweenBacCG();
        ResourceManager.Get(CanvasLabel.Ba_Notice, true).TweenBacCG();
        ResourceManager.Get(CanvasLabel.Bb_SignIn, true).TweenBacCG();
        ResourceManager.Get(CanvasLabel.Bc_Lottery, true).TweenBacCG();
        AudioManager.PlayClip(AudioLabel.ClickButton);
    }

    /// <summary>
    /// The clicked slot always receives TempLotteryList[0], the weighted pick, and the other two
    /// cards take the remaining slots in an order from Disturb. Clicking slot 2 puts card 0 at
    /// PosList[2] and cards 1 and 2 at PosList[0] and PosList[1].
    /// </summary>
    public static void OnClick(int index)
    {
        AudioManager.PlayClip(AudioLabel.GetCurrent);
        // All three buttons are disabled first so only one pick counts per round.
        ResourceManager.Get<Button>(CanvasLabel.Bc_LotteryBack1, true).interactable = false;
        ResourceManager.Get<Button>(CanvasLabel.Bc_LotteryBack2, true).interactable = false;
        ResourceManager.Get<Button>(CanvasLabel.Bc_LotteryBack3, true).interactable = false;
        TempLotteryList[0].Item.TweenBacEuler();
        TempLotteryList[0].BK.SetActive(true);
        TempLotteryList[0].GetAward();

        var temp = new List<Vector3>(PosList);
        // Remove deletes the clicked slot's position by value, leaving the other two.
        temp.Remove(PosList[index]);
        temp = temp.Disturb();
        TempLotteryList[0].Item.position = PosList[index];
        TempLotteryList[1].Item.position = temp[0];
        TempLotteryList[2].Item.position = temp[1];

        // After a second the confirm button appears and all three cards reverse their rotation
        // tween.
        Auxiliary.Instance.DelayCall(() =>
        {
            ResourceManager.Get(CanvasLabel.Bc_Confirm, true).TweenForCG();
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem1, true).TweenBacEuler();
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem2, true).TweenBacEuler();
            ResourceManager.Get(CanvasLabel.Bc_LotteryItem3, true).TweenBacEuler();
        }, 1f);
    }

    /// <summary>
    /// Grants Value according to Type and writes the result into the Bc_Lab label. Close cards
    /// unlock the item and record its ID once in BoughtCloseIDs.
    /// </summary>
    public void GetAward()
    {
        // When the lottery was opened with resetSign true, the sign-in day advances here instead
        // of in SignItem.Get.
        if (ResetSignRound)
        {
            SignItem.ResetSignRound();
        }

        BK.SetActive(true);
        if (Type == LotteryType.Coin.GetHashCode())
        {
            Manager.AddCoin(Value, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.Checkin);
            ResourceManager.SetText(CanvasLabel.Bc_Lab, Language.GetStr(LanguageLabel.UI__Bc_Lab1) + Language.GetStr(LanguageLabel.Common__Coin) + " " + Value);
        }
        else if (Type == LotteryType.Diamond.GetHashCode())
        {
            Manager.AddDiamond(Value, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.Checkin);
            ResourceManager.SetText(CanvasLabel.Bc_Lab, Language.GetStr(LanguageLabel.UI__Bc_Lab1) + Language.GetStr(LanguageLabel.Common__Diamond) + " " + Value);
        }
        else if (Type == LotteryType.Flower.GetHashCode())
        {
            GardenManager.GetFlowerInfo(Value).Add();
            ResourceManager.SetText(CanvasLabel.Bc_Lab, Language.GetStr(LanguageLabel.UI__Bc_Lab1) + " " + GardenManager.GetFlowerInfo(Value).Name);
        }
        else if (Type == LotteryType.Close.GetHashCode())
        {
            PlayerManager.CloseItemDictionary[Value].Unlock();
            PlayerManager.BoughtCloseIDs.UniqueAdd(Value);
            ResourceManager.SetText(CanvasLabel.Bc_Lab, Language.GetStr(LanguageLabel.UI__Bc_Lab1) + " " + PlayerManager.CloseItemDictionary[Value].Name);
        }
    }
}
