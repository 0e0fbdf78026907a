/*
 * Grants an occasional coin reward with an animation of a coin flying to the counter. ThirdInit
 * reads three formulas from the cost config and evaluates them into a coin amount, a cooldown and
 * a chance. Update counts the shared timer down every frame. GetReward pays out only when the
 * cooldown has run out and a random roll succeeds, then restarts the cooldown.
 */
using System.Xml;
using UnityEngine;
public class CommentRewardManager : Regist {
    public static double rewardCoin;            // 奖励的金币
    public static float rewardTime;             // 冷却时间
    public static float rewardChance;           // 奖励概率
    public static string rewardCoinFml;         // 公式
    public static string rewardTimeFml;         // 公式
    public static string rewardChanceFml;       // 公式

    public static float timer;                   // 计时器

    public override void ThirdInit()
    {
        XmlDocument document = ConfigManager.GetXmlDocument(ResourceLabel.CostConfig);
        XmlNodeList list = document.SelectSingleNode(ConfigLabel.RootNode).ChildNodes;

        // The formulas are taken from attribute 1 of child nodes 3, 4 and 5 of the root.
        rewardCoinFml = list[3].Attributes[1].Value;
        rewardChanceFml = list[4].Attributes[1].Value;
        rewardTimeFml = list[5].Attributes[1].Value;

        // The variable c is six times the circle income, written without decimals. The result is
        // then cut to a whole number, so 12.7 becomes 12.
        rewardCoin = Auxiliary.FmlParse(rewardCoinFml, new string[] { "c", (Manager.CircleIncome * 6).ToString("0") });
        rewardCoin = (long)rewardCoin;
        rewardTime = (float)Auxiliary.FmlParse(rewardTimeFml, new string[] { });
        rewardChance = (float)Auxiliary.FmlParse(rewardChanceFml, new string[] { });
    }

    public void Update()
    {
        // Starts at 0 and keeps falling below zero; GetReward only compares it with zero.
        timer -= Time.deltaTime;
    }

    /// <summary>
    /// 获得奖励
    /// </summary>
    public static void GetReward()
    {
        // 冷却时间还没到
        if (timer >= 0)
        {
            return;
        }

        // 没抽中
        if (Random.Range(0.0f, 1) > rewardChance)
        {
            // The roll misses when it lands above the chance; with rewardChance 0.3, any roll
            // above 0.3 misses.
            return;
        }
        // Only a successful roll gets here. A miss leaves the timer unchanged, so the next call
        // can roll again at once.
        Transform flyGold = ResourceManager.Get("UIFlyGold", Folder.UI, false, ResourceManager.Get(CanvasLabel.Canvas));
        flyGold.transform.localPosition = new Vector3(0, 0, 0);
        // The object is destroyed when this 1-to-0 tween finishes, and the tween only starts 0.4
        // after launch.
        TweenRoot tweenRoot = ExtensionAnim.CreateTweenGra(flyGold, 1, 0, 0.25f);
        tweenRoot.AddEventOnetime(EventType.ForwardFinish, () =>
        {
            GameObject.Destroy(flyGold.gameObject);
        });

        // Two moves run on the same object toward the coin counter over 0.5: one is restrained to
        // Y with ease-out and the other to X with a linear curve.
        Move2D move2D = new Move2D(flyGold);
        move2D.Restrain2D = Restrain2D.Y;
        Vector3 target = ResourceManager.Get(CanvasLabel.C_Coin).position;
        move2D.StartMove(target, 0.5f, false, Curve.EaseOutQuad);

        move2D = new Move2D(flyGold);
        move2D.Restrain2D = Restrain2D.X;
        target = ResourceManager.Get(CanvasLabel.C_Coin).position;
        move2D.StartMove(target, 0.5f, false, Curve.Linear);

        // Coins are added when the tween starts, 0.4 in, before the 0.5 moves end.
        DelayCall.Call(0.4f, () =>
        {
            tweenRoot.StartForward();
            Manager.AddCoin(rewardCoin, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.ClickFlower);
        });


        // 播放音效
        AudioManager.PlayClip(ResourceLabel.CurrentClip);

        // 文字嘚瑟
        ResourceManager.GetHudText(
                string.Format("{0}+{1}", TransferLabel.CoinSprite, rewardCoin),
                Color.gray, 90, ResourceManager.Get("UIFlyGoldPos"), ResourceManager.Get(CanvasLabel.A_HudParent),
                true, 7.5f, 0.5f, 0.5f
            );

        // 开始冷却
        timer = rewardTime;
    }
}
