/*
 * Works out and shows the reward at the end of a minigame: coins, possibly diamonds, and possibly
 * a flower unlock, then animates the result panel. The constructor reads XML attributes by
 * position into its own fields and into static settings on Flower, DropGold, Star and
 * GardenManager. GetAward clamps the score, rates it 0–2 against RateStandard, grants resources
 * through Manager, fills labels and DisplayContent, and resets the static drop bonuses. It then
 * calls SetupAnimation after a delay. SetupAnimation links tweens through one-shot ForwardFinish
 * handlers so the panel, stars, score, rewards and claim button appear in sequence.
 * SelectUnlockFlowerID is a separate static helper that picks a flower ID by formula-weighted
 * random rolls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;
using Object = UnityEngine.Object;
using System.Text;

public class MinigameAward
{
	/// <summary>
	/// Extra coins added after the formula and buff in GetAward; GetAward resets it to zero, so a
	/// value counts toward one award only.
	/// </summary>
	public static int DropCoin;
	/// <summary>
	/// When positive, this is added to a rolled diamond award, or alone makes diamonds appear when
	/// the roll fails; GetAward resets it to zero.
	/// </summary>
	public static int DropDiamond;
	public static string DisplayContent;

	/// <summary>
	/// Rating 0, 1 or 2 from the score thresholds; it picks the UnlockFlowerRate entry, the
	/// threshold for the bonus chance, and how many stars animate.
	/// </summary>
	public int Rate;
	public int Score;
	public int CoinAward;
	public int DiamondAward;

	public bool HaveDiamondFlag;

	/// <summary>
	/// Flower granted when the non-tutorial unlock roll succeeds; nothing in this class assigns it.
	/// </summary>
	public static int UnlockFlowerID;
	public static bool UnlockFlowerFlag;
	/// <summary>
	/// When true, and outside the tutorial, GetAward skips the flower step, so UnlockFlowerFlag
	/// stays false and no flower group is shown.
	/// </summary>
	public static bool HaveNewFlowerFlag = false;

	/// <summary>
	/// With MaxScore at infinity, only the lower bound matters: scores below 1 are raised to 1.
	/// </summary>
	public float MinScore = 1;
	public float MaxScore = float.PositiveInfinity;
	public int MinDiamondAward;
	public int MaxDiamondAward;
	/// <summary>
	/// Three thresholds from attribute 6; only indexes 1 and 2 choose the rate, but index 0 is the
	/// base for the unlock bonus when Rate is 0.
	/// </summary>
	public List<float> RateStandard = new List<float>();
	public string CoinAwardFml;
	public string UnlockFlowerFml;
	public string DiamondAwardFml;
	public static string FlowerIDRateFml;
	public static string FlowerAmtRateFml;
	/// <summary>
	/// Base unlock chance for each Rate, from attribute 5.
	/// </summary>
	public List<float> UnlockFlowerRate = new List<float>();

	//-------------------------------------------

	public MinigameAward(XmlAttributeCollection attribute)
	{
		// Attributes are read by position, indexes 1 through 13, so the element needs at least 14
		// attributes in this order. Attribute 0 is not read.
		Flower.AwardCoinFml = attribute[8].Value;
		DropGold.CoinFml = attribute[7].Value;

		Star.MinigameCD = float.Parse(attribute[9].Value);
		Star.Time = float.Parse(attribute[11].Value);

		string[] values = attribute[10].Value.Split(new char[] { ',' });
		GardenManager.MinCreateStarTime = float.Parse(values[0]);
		GardenManager.MaxCreateStarTime = float.Parse(values[1]);

		// Starts the first star timer at a random point between the bounds, e.g. min 10, max 30
		// and a roll of 0.25 give 15.
		GardenManager.CreateStarTimer = Mathf.Lerp(GardenManager.MinCreateStarTime, GardenManager.MaxCreateStarTime, Random.Range(0, 1f));

		CoinAwardFml = attribute[1].Value;
		UnlockFlowerFml = attribute[4].Value;
		DiamondAwardFml = attribute[3].Value;

		FlowerIDRateFml = attribute[12].Value;
		FlowerAmtRateFml = attribute[13].Value;

		// Each comma list must hold at least as many parts as are read: two here and three below,
		// or indexing throws.
		values = attribute[2].Value.Split(new char[] { ',' });
		MinDiamondAward = int.Parse(values[0]);
		MaxDiamondAward = int.Parse(values[1]);

		values = attribute[5].Value.Split(new char[] { ',' });
		UnlockFlowerRate = new List<float>
		{
			float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]),
		};
		values = attribute[6].Value.Split(new char[] { ',' });
		RateStandard = new List<float> 
		{
			float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]),
		};
	}
	public void GetAward(int score)
	{
		// The float clamp result is truncated back to int. Example with thresholds {0, 50, 100}:
		// score 70 is under 100 but not under 50, so Rate is 1.
		Score = (int)Mathf.Clamp(score, MinScore, MaxScore);
		if (Score < RateStandard[1]) Rate = 0;
		else if (Score < RateStandard[2]) Rate = 1;
		else Rate = 2;

		// Cleared each call so the previous result does not carry into SetupAnimation's group
		// visibility.
		UnlockFlowerFlag = false;
		HaveDiamondFlag = false;

		StringBuilder content = new StringBuilder();

		//Coin
		CoinAward = (int)Auxiliary.FmlParse(CoinAwardFml, "s", Score.ToString(), "l", Mathf.Clamp(Manager.GardenLevel, 1, 9999).ToString());
		// Example: base 100, IncomeBuff 0.2, DropCoin 5 gives 100 × 1.2 + 5 = 125. The next line
		// keeps the award at least 1.
		CoinAward = (int)(CoinAward * (1f + Manager.IncomeBuff) + DropCoin);
		CoinAward = (int)Mathf.Clamp(CoinAward, 1f, float.PositiveInfinity);
		ResourceManager.Get<Text>(CanvasLabel.Da_CoinLab).text = CoinAward.ToString();
		ResourceManager.Get<Text>(CanvasLabel.Da_CoinLab).Resize(true);
		// The fitter is enabled so the group resizes to the new text; the delayed callback below
		// disables it again.
		ResourceManager.Get<ContentSizeFitter>(CanvasLabel.Da_CoinGroup).enabled = true;
		ResourceManager.SetActive(CanvasLabel.Da_CoinLab, true);
		Manager.AddCoin(CoinAward, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.MiniGame);

		content.AppendFormat("{0}{1}{2}    ", Language.GetStr(LanguageLabel.UI__J_Info0), TransferLabel.CoinSprite, CoinAward);

		//Get Diamond
		float diamondRate = (float)Auxiliary.FmlParse(DiamondAwardFml, "l", Mathf.Clamp(Manager.GardenLevel, 1, 1000).ToString());
		// A chance of 1 or more always passes, because the float Random.Range can return its
		// maximum.
		if (Random.Range(0, 1F) <= diamondRate)
		{
			HaveDiamondFlag = true;
			//- DiamondAward
			DiamondAward = (int)(Mathf.Lerp(MinDiamondAward, MaxDiamondAward, Random.Range(0, 1f)) + DropDiamond);
			ResourceManager.Get<Text>(CanvasLabel.Da_DiamondLab).text = DiamondAward.ToString();
			ResourceManager.Get<Text>(CanvasLabel.Da_DiamondLab).Resize(true);
			ResourceManager.Get<ContentSizeFitter>(CanvasLabel.Da_DiamondGroup).enabled = true;
			ResourceManager.SetActive(CanvasLabel.Da_DiamondLab, true);
			Manager.AddDiamond(DiamondAward, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.MiniGame);
			ResourceManager.SetActive(CanvasLabel.Da_Diamond, true);

			content.AppendFormat("{0}{1}{2}    ", Language.GetStr(LanguageLabel.UI__J_Info0), TransferLabel.DiamondSprite, DiamondAward);
		}
		else if (DropDiamond > 0)
		{
			HaveDiamondFlag = true;
			DiamondAward = DropDiamond;
			ResourceManager.Get<Text>(CanvasLabel.Da_DiamondLab).text = DiamondAward.ToString();
			ResourceManager.Get<Text>(CanvasLabel.Da_DiamondLab).Resize(true);
			ResourceManager.Get<ContentSizeFitter>(CanvasLabel.Da_DiamondGroup).enabled = true;
			ResourceManager.SetActive(CanvasLabel.Da_DiamondLab, true);
			Manager.AddDiamond(DiamondAward, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.MiniGame);
			ResourceManager.SetActive(CanvasLabel.Da_Diamond, true);

			content.AppendFormat("{0}{1}{2}    ", Language.GetStr(LanguageLabel.UI__J_Info0), TransferLabel.DiamondSprite, DiamondAward);
		}
		else
		{
			// Zero keeps the diamond count-up at 0 and makes diamondStand 0 in SetupAnimation.
			DiamondAward = 0;
		}

		//Get Flower
		if (TutorialManager.NewplayerTutorial)
		{
			// The tutorial always shows flower 1. This branch does not call flower.Add, and it
			// activates Da_FlowerIcon rather than Da_Flower.
			UnlockFlowerFlag = true;
				
			FlowerInfo flower = GardenManager.GetFlowerInfo(1);

			ResourceManager.SetActive(CanvasLabel.Da_FlowerIcon, true);
			ResourceManager.Get<Image>(CanvasLabel.Da_FlowerIcon).sprite = flower.Icon;
			ResourceManager.Get<Image>(CanvasLabel.Da_FlowerIcon).Resize(true, flower.itemSize, flower.itemSize);

			ResourceManager.SetText(CanvasLabel.Da_FlowerLab, flower.Name);

			content.AppendFormat("{0}{1}{2}", Language.GetStr(LanguageLabel.UI__J_Info0), TransferLabel.FlowerSprite, flower.Name);
		}
		else if (!HaveNewFlowerFlag)
		{
			// The flag is set before the roll, so the flower group shows either the new flower or
			// the higher-score hint.
			UnlockFlowerFlag = true;
			float rate = UnlockFlowerRate[Rate];
			// Uses the raw score, not the clamped Score, and each 10 points above the rate's
			// threshold adds 1%. Example: threshold 50, score 70, base 0.3 gives 0.3 + 0.02 =
			// 0.32. A score below the threshold lowers the chance.
			float adjust = ((score - RateStandard[Rate]) / 10f) * 0.01f;
			rate += adjust;
			rate = Mathf.Min(1, rate);
			if (Random.Range(0f, 1f) <= rate)
			{
				FlowerInfo flower = GardenManager.GetFlowerInfo(UnlockFlowerID);
				flower.Add();

				ResourceManager.SetActive(CanvasLabel.Da_Flower, true);
				ResourceManager.Get<Image>(CanvasLabel.Da_FlowerIcon).sprite = flower.Icon;
				ResourceManager.Get<Image>(CanvasLabel.Da_FlowerIcon).Resize(true, flower.itemSize, flower.itemSize);
				ResourceManager.SetText(CanvasLabel.Da_FlowerLab, flower.Name);

				content.AppendFormat("{0}{1}{2}", Language.GetStr(LanguageLabel.UI__J_Info0), TransferLabel.FlowerSprite, flower.Name);
			}
			else
			{
				ResourceManager.SetActive(CanvasLabel.Da_Flower, false);
				ResourceManager.SetText(CanvasLabel.Da_FlowerLab, Language.GetStr(LanguageLabel.UI__Da_HigherScore));
			}
		}

		DisplayContent = content.ToString();

		// Bonuses are consumed here so they apply to one award only.
		DropCoin = 0;
		DropDiamond = 0;

		ResourceManager.SetActive(CanvasLabel.Da_Info, true);

		// After the delay (argument 2), labels are marked for re-layout and both fitters are
		// turned off. Only then does SetupAnimation start, so the animations work on the already
		// sized groups.
		Auxiliary.Instance.DelayCall(() =>
		{
			ResourceManager.Get<Text>(CanvasLabel.Da_CoinLab).SetLayoutDirty();
			ResourceManager.Get<Text>(CanvasLabel.Da_DiamondLab).SetLayoutDirty();
			ResourceManager.Get<ContentSizeFitter>(CanvasLabel.Da_CoinGroup).enabled = false;
			ResourceManager.Get<ContentSizeFitter>(CanvasLabel.Da_DiamondGroup).enabled = false;
			SetupAnimation();
		}, 2);
	}

	/// <summary>
	/// Orders flowerIDs with ExtList.MySort, then gives each ID a chance: the ID formula (i = id)
	/// times the amount formula (a = owned amount). An empty list reaches the final indexing with
	/// no element, which throws.
	/// </summary>
	public static int SelectUnlockFlowerID(List<int> flowerIDs)
	{
		ExtList.MySort(flowerIDs, (id0, id1) => id1 > id0);
		List<float> unlockRates = new List<float>();
		for (int i = 0; i < flowerIDs.Count; i++)
		{
			FlowerInfo flower = GardenManager.GetFlowerInfo(flowerIDs[i]);
			float idRate = (float)Auxiliary.FmlParse(FlowerIDRateFml, "i", flowerIDs[i].ToString());
			float amtRate = (float)Auxiliary.FmlParse(FlowerAmtRateFml, "a", flower.amount.ToString());
			float unlockRate = idRate * amtRate;
			unlockRates.Add(unlockRate);
		}
		// Up to 20 rounds. In round i, every chance is multiplied again by 1 + 0.1i, so growth
		// compounds: 0.05 becomes 0.05, then 0.055, then 0.066. Within a round, earlier IDs in the
		// sorted order roll first.
		for (int i = 0; i < 20; i++)
		{
			for (int j = 0; j < unlockRates.Count; j++)
			{
				unlockRates[j] = unlockRates[j] * (1 + i * 0.1f);
				if (Random.Range(0, 1f) <= unlockRates[j]) return flowerIDs[j];
			}
		}
		// If every roll fails, returns the ID with the highest boosted chance.
		return flowerIDs[ExtList.MyMaxIndex(unlockRates, f => f)];
	}
	public void SetupAnimation()
	{
		// Resets the panel: labels go to "0", detail widgets are hidden, and groups are shown only
		// for rewards actually granted.
		ResourceManager.Get(CanvasLabel.Da_Info).TweenForCG();

		ResourceManager.SetText(CanvasLabel.Da_Tit, Language.GetStr(LanguageLabel.UI__Da_Tit1));
		ResourceManager.SetText(CanvasLabel.Da_CoinLab, "0");
		ResourceManager.SetText(CanvasLabel.Da_DiamondLab, "0");

		ResourceManager.SetActive(CanvasLabel.Da_Lab, false);
		ResourceManager.SetActive(CanvasLabel.Da_Quit, false);
		ResourceManager.SetActive(CanvasLabel.Da_Cancel, false);
		ResourceManager.SetActive(CanvasLabel.Da_CoinLab, false);
		ResourceManager.SetActive(CanvasLabel.Da_ScoreTit, false);
		ResourceManager.SetActive(CanvasLabel.Da_ScoreLab, false);
		ResourceManager.SetActive(CanvasLabel.Da_GetAward, false);
		ResourceManager.SetActive(CanvasLabel.Da_DiamondLab, false);

		ResourceManager.SetActive(CanvasLabel.Da_VGroup, true);

		ResourceManager.SetActive(CanvasLabel.Da_HGroup1, false);
		ResourceManager.SetActive(CanvasLabel.Da_FlowerGroup, false);
		ResourceManager.SetActive(CanvasLabel.Da_DiamondGroup, false);

		if (UnlockFlowerFlag)
		{
			ResourceManager.SetActive(CanvasLabel.Da_FlowerGroup, true);
		}
		if (HaveDiamondFlag)
		{
			ResourceManager.SetActive(CanvasLabel.Da_DiamondGroup, true);
		}
		// After the delay (argument 1), the vertical layout is frozen and the groups are hidden so
		// they can scale in later. The claim button re-enables the layout.
		Auxiliary.Instance.DelayCall(() =>
		{
			ResourceManager.Get<VerticalLayoutGroup>(CanvasLabel.Da_VGroup).enabled = false;
			ResourceManager.SetActive(CanvasLabel.Da_CoinGroup, false);
			ResourceManager.SetActive(CanvasLabel.Da_FlowerGroup, false);
			ResourceManager.SetActive(CanvasLabel.Da_DiamondGroup, false);
		}, 1);

		// Each value maps linearly to 0..1.5, e.g. 5 coins gives 0.5 and 15 or more gives 1.5.
		// Coins and diamonds share the larger value.
		float coinStand = Mathf.Lerp(0, 1.5f, Mathf.Clamp01(CoinAward / 15f));
		float scoreStand = Mathf.Lerp(0, 1.5f, Mathf.Clamp01(Score / 50f));
		float diamondStand = Mathf.Lerp(0, 1.5f, Mathf.Clamp01(DiamondAward / 15f));
		
		float standard = Mathf.Max(coinStand, diamondStand);

		ResourceManager.Get(CanvasLabel.Da_CoinLab).CreateTweenNumber(0, CoinAward, standard);
		ResourceManager.Get(CanvasLabel.Da_ScoreLab).CreateTweenNumber(0, Score, scoreStand);
		ResourceManager.Get(CanvasLabel.Da_DiamondLab).CreateTweenNumber(0, DiamondAward, standard);

		TweenRoot tween;
		// With a flower, the coin count-up reveals the flower group, and the flower scale then
		// fades in the claim button. Without one, the coin count-up fades in the button directly.
		if (UnlockFlowerFlag)
		{
			tween = ResourceManager.Get(CanvasLabel.Da_CoinLab).GetTweenNumber();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				ResourceManager.Get(CanvasLabel.Da_FlowerGroup).TweenReForScale();
			});
		}

		if (UnlockFlowerFlag)
		{
			tween = ResourceManager.Get(CanvasLabel.Da_FlowerGroup).GetTweenScale();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				ResourceManager.Get(CanvasLabel.Da_GetAward).TweenReForCG();
			});
		}
		else
		{
			tween = ResourceManager.Get(CanvasLabel.Da_CoinLab).GetTweenNumber();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				ResourceManager.Get(CanvasLabel.Da_GetAward).TweenReForCG();
			});
		}

		// During the tutorial, the claim button is highlighted with arrows once it has faded in.
		if (TutorialManager.NewplayerTutorial)
		{
			tween = ResourceManager.Get(CanvasLabel.Da_GetAward).GetTweenCG();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				Tutorial.HightScreen(ResourceManager.Get(CanvasLabel.Da_Arrow0), ResourceManager.Get(CanvasLabel.Da_Arrow1), ResourceManager.Get(CanvasLabel.Da_GetAward));
			});
		}

		ResourceManager.AddButtonEventOnetime(CanvasLabel.Da_GetAward, () =>
		{
			ResourceManager.Get(CanvasLabel.Da_VGroup).GetComponent<VerticalLayoutGroup>().enabled = true;
		});

		// The highest star earned (Star1 for Rate 0) starts the score title, which starts the
		// score count-up.
		if (Rate == 0)
		{
			tween = ResourceManager.Get(CanvasLabel.Da_Star1).GetTweenScale();
		}
		else if (Rate == 1)
		{
			tween = ResourceManager.Get(CanvasLabel.Da_Star2).GetTweenScale();
		}
		else if (Rate == 2)
		{
			tween = ResourceManager.Get(CanvasLabel.Da_Star3).GetTweenScale();
		}

		tween.AddEventOnetime(EventType.ForwardFinish, () =>
		{
			ResourceManager.Get(CanvasLabel.Da_ScoreTit).TweenReForFont();
		});

		tween = ResourceManager.Get(CanvasLabel.Da_ScoreTit).GetTweenFont();
		tween.InOrigin = true;
		tween.AddEventOnetime(EventType.ForwardFinish, () =>
		{
			ResourceManager.Get(CanvasLabel.Da_ScoreLab).TweenReForNumber();
		});
		tween = ResourceManager.Get(CanvasLabel.Da_Star3).GetTweenScale();
		tween.InOrigin = true;

		tween = ResourceManager.Get(CanvasLabel.Da_Star2).GetTweenScale();
		tween.InOrigin = true;

		tween = ResourceManager.Get(CanvasLabel.Da_Star1).GetTweenScale();
		tween.InOrigin = true;

		// Start of the chain: when the panel fade finishes, Star1 scales in and HGroup1 shows.
		tween = ResourceManager.Get(CanvasLabel.Da_Info).GetTweenCG();
		tween.AddEventOnetime(EventType.ForwardFinish, () =>
		{
			ResourceManager.Get(CanvasLabel.Da_Star1).TweenReForScale();
			ResourceManager.SetActive(CanvasLabel.Da_HGroup1, true);
		});




		//Display
		if (Rate == 0)
		{
			ResourceManager.SetActive(CanvasLabel.Da_Star2, false);
			ResourceManager.SetActive(CanvasLabel.Da_Star3, false);
		}
		else if (Rate == 1)
		{
			ResourceManager.SetActive(CanvasLabel.Da_Star2, true);
			ResourceManager.SetActive(CanvasLabel.Da_Star3, false);

			tween = ResourceManager.Get(CanvasLabel.Da_Star1).GetTweenScale();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				ResourceManager.Get(CanvasLabel.Da_Star2).TweenReForScale();
			});
		}
		else if (Rate == 2)
		{
			ResourceManager.SetActive(CanvasLabel.Da_Star2, true);
			ResourceManager.SetActive(CanvasLabel.Da_Star3, true);

			tween = ResourceManager.Get(CanvasLabel.Da_Star1).GetTweenScale();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				ResourceManager.Get(CanvasLabel.Da_Star2).TweenReForScale();
			});
			tween = ResourceManager.Get(CanvasLabel.Da_Star2).GetTweenScale();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				ResourceManager.Get(CanvasLabel.Da_Star3).TweenReForScale();
			});
		}

		// Once the score has counted up, the reward groups scale in, and each group's scale then
		// starts its own number count-up.
		tween = ResourceManager.Get(CanvasLabel.Da_ScoreLab).GetTweenNumber();
		tween.AddEventOnetime(EventType.ForwardFinish, () =>
		{
			ResourceManager.Get(CanvasLabel.Da_CoinGroup).TweenReForScale();
			if (HaveDiamondFlag)
			{
				ResourceManager.Get(CanvasLabel.Da_DiamondGroup).TweenReForScale();
			}
		});

		tween = ResourceManager.Get(CanvasLabel.Da_CoinGroup).GetTweenScale();
		tween.AddEventOnetime(EventType.ForwardFinish, () =>
		{
			ResourceManager.Get(CanvasLabel.Da_CoinLab).TweenReForNumber();
		});

		if (HaveDiamondFlag)
		{
			tween = ResourceManager.Get(CanvasLabel.Da_DiamondGroup).GetTweenScale();
			tween.AddEventOnetime(EventType.ForwardFinish, () =>
			{
				ResourceManager.Get(CanvasLabel.Da_DiamondLab).TweenReForNumber();
			});
		}
	}
}
