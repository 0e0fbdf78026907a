/*
 * Runs one garden flower: the coin award bubble, the punch mini-game prompt and the click
 * handling. InitAtOnce must run before any other method, since it fills ChildDic and builds the
 * renderers and tweens the rest of the code reads. In the mini-game, CreateOp picks an operation
 * and styles its icon, and Operate compares the player's choice with it, adding score on a match.
 * Clicking the bubble sets HaveAward to false, which pays coins through GetAward. RetrieveFlower
 * resets the effects and hands the flower and its elves to ResourceManager.Save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Flower : Regist,IPointerClickHandler
{
    public OpType punchGameOperateType;
    public SpriteRenderer FlowerIcon;
    public SpriteRenderer OperatePanelBk;
    public SpriteRenderer OperateIcon;
    public SpriteRenderer OperateOutlineParent;
    public bool haveAward = false;
    FlowerInfo flowerInfo;
    public SpriteRenderer ShadowSR;
    public int ID;
    public Slot Slot;

    public OpType PunchGameOperateType
    {
        get
        {
            return punchGameOperateType;
        }
        set
        {
            // OpType.Null, or any value without a case below, is stored but leaves the previous
            // icon sprite in place, so callers hide the icon separately.
            punchGameOperateType = value;
            switch (punchGameOperateType)
            {
                case OpType.Rip:
                    OperateIcon.sprite = RipSprite;
                    break;

                case OpType.Water:
                    OperateIcon.sprite = WaterSprite;
                    break;

                case OpType.Fertilize:
                    OperateIcon.sprite = FertilizeSprite;
                    break;
            }
        }
    }

    public bool HaveAward
    {
        get
        {
            return haveAward;
        }
        set
        {
            haveAward = value;
            // Assigning false runs GetAward and pays coins even if haveAward was already false;
            // RetrieveFlower writes the field directly to avoid this.
            if (haveAward)
            {
                ShowAward();
            }
            else
            {
                GetAward();
            }
        }
    }

    /// <summary>
    /// Each access calls ResourceManager.LoadSprite again; nothing is cached here.
    /// </summary>
    public Sprite RipSprite
    {
        get
        {
            return ResourceManager.LoadSprite(ResourceLabel.Rip, Folder.UI);
        }
    }

    public Sprite WaterSprite
    {
        get
        {
            return ResourceManager.LoadSprite(ResourceLabel.Water, Folder.UI);
        }
    }

    public Sprite FertilizeSprite
    {
        get
        {
            return ResourceManager.LoadSprite(ResourceLabel.Fertilize, Folder.UI);
        }
    }

    public FlowerInfo FlowerInfo {
        get {
            return flowerInfo;
        }
        set {
            flowerInfo = value;
            // FlowerInfo is dereferenced at once, so assigning null throws.
            ID = FlowerInfo.ID;
            FlowerIcon.sprite = FlowerInfo.Icon;

        }
    }

    public void GameOver()
    {
        // Clearing the type first stops the scale tween's backward-finish handler, added in
        // InitAtOnce, from showing the panel again.
        PunchGameOperateType = OpType.Null;
        ExtensionComponent.SetActive(ChildDic[FlowerLabel.MiniGamePanel], false);
        ExtensionAnim.TweenBacScale(OperatePanelBk);
    }

    public void GameBegin()
    {
        // The panel is shown but the operation bubble stays hidden until CreateOp turns it on.
        ExtensionComponent.SetActive(ChildDic[FlowerLabel.MiniGamePanel], true);
        ExtensionComponent.SetActive(OperatePanelBk, false);
    }

    public void SetFirstOp()
    {
        // First operation: the bubble scales up and the icon and outline are fully opaque; the
        // second drops the outline, and the third and later also fade the icon to half alpha.
        ExtensionAnim.TweenForScale(OperatePanelBk);
        ExtensionAlpha.SetAlpha(OperateIcon, 1);
        ExtensionAlpha.SetAlpha(OperateOutlineParent, 1);
        ExtensionComponent.SetActive(OperateIcon, true);
        ExtensionComponent.SetActive(OperateOutlineParent, true);
    }

    public void SetThirdOp()
    {
        ExtensionAlpha.SetAlpha(OperateIcon, 0.5f);
        ExtensionAlpha.SetAlpha(OperateOutlineParent, 0.5f);
        ExtensionComponent.SetActive(OperateIcon, true);
        ExtensionComponent.SetActive(OperateOutlineParent, false);
    }

    public void SetSecondOp()
    {
        ExtensionAlpha.SetAlpha(OperateIcon, 1);
        ExtensionAlpha.SetAlpha(OperateOutlineParent, 1);
        ExtensionComponent.SetActive(OperateIcon, true);
        ExtensionComponent.SetActive(OperateOutlineParent, false);
    }

    public void CreateOp(int sequence)
    {
        // The range splits into thirds: 0.2 gives Rip, 0.5 gives Water, 0.9 gives Fertilize;
        // exactly 1/3 still counts as Rip.
        float rate = Random.Range(0f, 1f);
        ExtensionComponent.SetActive(OperatePanelBk, true);
        if (rate <= 1 / 3f)
        {
            PunchGameOperateType = OpType.Rip;
        }
        else if (rate <= 2 / 3f)
        {
            PunchGameOperateType = OpType.Water;
        }
        else
        {
            PunchGameOperateType = OpType.Fertilize;
        }


        // 0 and 1 pick the first and second styles; any other value, negative ones included, gets
        // the third style.
        if (sequence == 0)
        {
            SetFirstOp();
        }
        else if (sequence == 1)
        {
            SetSecondOp();
        }
        else
        {
            SetThirdOp();
        }
    }

    /// <summary>
    /// Same as the random overload, but with the operation type given by the caller.
    /// </summary>
    public void CreateOp(int sequence, OpType opType)
    {

        PunchGameOperateType = opType;
        ExtensionComponent.SetActive(OperatePanelBk, true);
        if (sequence == 0)
        {
            SetFirstOp();
        }
        else if (sequence == 1)
        {
            SetSecondOp();
        }
        else
        {
            SetThirdOp();
        }
    }

    /// <summary>
    /// 点击操作.
    /// </summary>
    /// <param name="opType"></param>
    /// <returns>是否执行成功.</returns>
    public bool Operate(OpType opType)
    {
        // The matching button animates whether or not the choice is correct.
        if (opType == OpType.Rip)
        {
            ExtensionAnim.TweenForScale(CanvasLabel.D_Rip2.Get());
        }
        else if (opType == OpType.Water)
        {
            ExtensionAnim.TweenForScale(CanvasLabel.D_Water2.Get());
        }
        else if (opType == OpType.Fertilize)
        {
            ExtensionAnim.TweenForScale(CanvasLabel.D_Fertilize2.Get());
        }

        // On a wrong choice the flower tints red and back, the icon shakes and an error clip
        // plays; the expected type stays set, so the player can try again.
        if (opType != PunchGameOperateType)
        {
            //震动红光
            TweenRoot allTween = ExtensionAnim.CreateTweenSr(FlowerIcon, new Color(1, 1, 1), new Color(1, 0.5f, 0.5f), 0.2f, true, true, Curve.EaseOutQuad, false, true);
            allTween.OnForwardFinish += delegate ()
            {
                ExtensionAnim.TweenBacSr(FlowerIcon);
            };
            ExtensionAnim.TweenForSr(OperatePanelBk);
            ExtensionAnim.TweenForSr(FlowerIcon);
            ExtensionAnim.Shake(OperateIcon, 0.5f, 3, new Vector3(0.2f, 0, 0), Curve.EaseOutQuad);
            AudioManager.PlayClip(AudioLabel.Error);
            return false;
        }

        // Floating text shows the fixed correct-answer score above the flower.
        ResourceManager.GetHudText(string.Format("+{0}",MiniGameManager.PunchCorrectScore),
            Color.white,90, ChildDic[FlowerLabel.ScorePos],
            CanvasLabel.D_HudParent.Get(), true,2.5f*3,0.5f,0.5f);

        MiniGameManager.Score += MiniGameManager.PunchCorrectScore;

        PlayFlashLight();
        // Cleared before the scale-back so the backward-finish handler leaves the panel hidden.
        PunchGameOperateType = OpType.Null;

        ExtensionAnim.TweenBacScale(OperatePanelBk);

        ExtensionComponent.SetActive(OperatePanelBk, false);
        ExtensionComponent.SetActive(OperateIcon, false);
        ExtensionComponent.SetActive(OperateOutlineParent, false);

        AudioManager.PlayClip(AudioLabel.ClickButton);
        return true;
    }

    public override bool InitAtOnce()
    {
        // When the base call returns true, setup is skipped and true is returned; setup below runs
        // only when it returns false.
        if (base.InitAtOnce())
        {
            return true;
        }
        this.enabled = true;
        // Every ChildDic lookup below throws if a label is missing from the hierarchy.
        Auxiliary.CompileDic(transform, ChildDic, true);

        AwardGoldBk = ChildDic[FlowerLabel.AwardGoldBk];
        AwardGoldIcon = ChildDic[FlowerLabel.AwardGoldIcon];
        FlashLightAC = ChildDic[FlowerLabel.FlashLight].GetComponent<Animator>();
        FlowerIcon = ChildDic[FlowerLabel.FlowerIcon].GetComponent<SpriteRenderer>();
        OperatePanelBk = ChildDic[FlowerLabel.OperatePanelBk].GetComponent<SpriteRenderer>();
        OperateIcon = ChildDic[FlowerLabel.OperateIcon].GetComponent<SpriteRenderer>();
        OperateOutlineParent = ChildDic[FlowerLabel.OperateOutlineParent].GetComponent<SpriteRenderer>();
        NewFlowerEffect = ChildDic[FlowerLabel.NewFlowerEffect].GetComponent<ParticleSystem>();
        ShadowSR = ChildDic[FlowerLabel.FlowerShadow].GetComponent<SpriteRenderer>();

        // Bubble fade tweens are only created here; ShowAward and ResetAward later fetch them with
        // GetTweenSr.
        ExtensionAnim.CreateTweenSr(AwardGoldBk, 0, 1, 1, false, true, Curve.EaseOutQuad, false, false);

        ExtensionAnim.CreateTweenSr(AwardGoldIcon, 0, 1, 1, false, true, Curve.EaseOutQuad, false, false);

        Renderer sr = NewFlowerEffect.GetComponent<Renderer>();
        // The copied material gives this renderer its own instance, so tweening _Alpha changes
        // only this flower's effect.
        Material mat = new Material(sr.material);
        sr.material = mat;
        NewFlowerEffectMatUnit = new MaterialUnit(mat, NewFlowerEffect.transform, new List<string> { "_Alpha" });
        ExtensionAnim.CreateTweenMatFloat(NewFlowerEffectMatUnit, 0, 1, 0.25f, false, true, Curve.EaseOutQuad,false);

        // Red tint on the operation panel that plays back to white as soon as it finishes.
        TweenRoot allTween = ExtensionAnim.CreateTweenSr(OperatePanelBk,new Color(1,1,1), new Color(1,0.5f,0.5f), 0.2f, true, true, Curve.EaseOutQuad, false, true);
        allTween.OnForwardFinish += delegate ()
        {
            ExtensionAnim.TweenBacSr(OperatePanelBk);
        };

        // Target scale is the scale at init plus 0.1 on each axis; on the way back the panel is
        // shown again only while an operation is still pending.
        allTween= ExtensionAnim.CreateTweenScale(OperatePanelBk, OperatePanelBk.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f), 0.25f, false, true, Curve.EaseOutQuad, false);
        allTween.OnBackwardFinish += delegate ()
        {
            if (PunchGameOperateType!=OpType.Null)
            {
                ExtensionComponent.SetActive(OperatePanelBk,true);
            }
        };

        return false;
    }
    public List<Transform> ElfList = new List<Transform>();
    public void GetElf(ElfType elfType, float xMin = -0.75f, float xMax = 0.75f, float yMin = 0f, float yMax = 0.75f)
    {

        // The Vector4 packs the spawn area as xMin, xMax, yMin, yMax; the defaults span ±0.75
        // horizontally and 0 to 0.75 vertically.
        ElfList.Add(ResourceManager.GetElf(this, new Vector4(xMin, xMax, yMin, yMax), elfType));
    }

    public void RetrieveFlower()
    {
        ExtensionComponent.SetActive(ChildDic[FlowerLabel.Flash],false);
        ExtensionComponent.SetActive(ChildDic[FlowerLabel.ParticleSystem], false);
        // FlowerInfo must be set before retrieval, because its ChildDic is read here.
        ExtensionComponent.SetActive(FlowerInfo.ChildDic[FlowerItemLabel.UIFlash], false);
        ExtensionComponent.SetActive(FlowerInfo.ChildDic[FlowerItemLabel.UIParticleSystem], false);
        ExtensionAlpha.SetAlpha(ShadowSR, 1);
        StopNewFlowerEffec();
        ResourceManager.Save(this, false);
        RetrieveElf();
        haveAward = false;
        ResetAward();
    }

    public void RetrieveElf()
    {
        for (int i = 0; i < ElfList.Count; i++)
        {
            ResourceManager.Save(ElfList[i], false);
        }
        // A new list replaces the old one after every elf has been passed to Save.
        ElfList = new List<Transform>();
    }

    public void PlayFlashLight()
    {
        FlashLightAC.SetTrigger("Play");
    }

    public void PlayNewFlowerEffec()
    {
        ExtensionAnim.TweenForMatFloat(NewFlowerEffectMatUnit);
    }

    public void StopNewFlowerEffec()
    {
        ExtensionAnim.TweenBacMatFloat(NewFlowerEffectMatUnit);
    }

    public void GetAward()
    {
        int coin;
        AudioManager.PlayClip(AudioLabel.GetCurrent);

        PlayFlashLight();
        if (VisitManager.InVisit)
        {
            // In a visit, min and max come from formulas with "l" set to the garden level, each
            // rounded up; with min 10, max 20 and a random 0.25 the lerp gives 12.5, so the coin
            // is 13.
            float min = Mathf.CeilToInt((float)Auxiliary.FmlParse(VisitManager.AwardMinFml, new string[] { "l", Manager.GardenLevel.ToString() }));
            float max = Mathf.CeilToInt((float)Auxiliary.FmlParse(VisitManager.AwardMaxFml, new string[] { "l", Manager.GardenLevel.ToString() }));
            coin = Mathf.CeilToInt(Mathf.Lerp(min, max, Random.Range(0f, 1f)));
        }
        else
        {
            // In the own garden the level is clamped to at least 1 and the formula result is
            // multiplied by the flower's buff, then rounded up: 7.2 × 1.5 = 10.8 gives 11.
            coin = Mathf.CeilToInt((float)Auxiliary.FmlParse(AwardCoinFml, new string[] { "l", Mathf.Clamp(Manager.GardenLevel, 1, float.PositiveInfinity).ToString() }) * FlowerInfo.AwardCoinBuff);
            Manager.TotalFlowerAwardCoin++;
        }


        // A fly-gold tween found on a reused object is reset to its origin; a new one fades from 1
        // to 0 and then passes the object to ResourceManager.Save.
        Transform goldTrans = ResourceManager.Get(ResourceLabel.FlyGold, Folder.Scene, false, null, AwardGoldIcon.position, ObjType.FlyGold, null);
        TweenRoot tweenRoot = ExtensionAnim.GetTweenSr(goldTrans);
        if (tweenRoot == null)
        {
            tweenRoot = ExtensionAnim.CreateTweenSr(goldTrans, 1, 0, 0.25f, true, false, Curve.EaseOutQuad, false, false);
            tweenRoot.PushEvent(EventType.ForwardFinish, delegate ()
            {
                ResourceManager.Save(goldTrans, false);
            });
        }
        else
        {
            tweenRoot.InOrigin = true;
        }
      

       
       
        // Two movers drive the same transform toward the coin counter for 0.5 s, one with
        // Restrain2D.Y and EaseOutQuad, the other with Restrain2D.X and Linear, so the two axes
        // follow different curves.
        Move2D move2d = new Move2D(goldTrans);
        move2d.Restrain2D = Restrain2D.Y;
        Vector3 tagPos = Camera.main.ScreenToWorldPoint(CanvasLabel.C_Coin.Get().position);
        move2d.StartMove(tagPos, 0.5f, false, Curve.EaseOutQuad);
        move2d = new Move2D(goldTrans);
        move2d.Restrain2D = Restrain2D.X;
        tagPos =  Camera.main.ScreenToWorldPoint(CanvasLabel.C_Coin.Get().position);
        move2d.StartMove(tagPos, 0.5f, false, Curve.Linear);
        // After 0.4 s the coin starts fading and the captured amount is credited.
        DelayCall.Call(0.4f, delegate ()
         {
             tweenRoot.StartForward();
             Manager.AddCoin(coin, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.ClickFlower);
         });



        ResourceManager.GetHudText(string.Format("{0}+{1}", TransferLabel.CoinSprite, coin),
          Color.white, 90, ChildDic[FlowerLabel.AwardGoldPos],
          CanvasLabel.A_HudParent.Get(), true, 2.5f*3, 0.5f, 0.5f);

        ResetAward();
    }
    public void ResetAward()
    {
        // The GetTweenSr calls assume the tweens built in InitAtOnce; the bubble is hidden and
        // both fades are rewound for the next ShowAward.
        ExtensionComponent.SetActive(AwardGoldBk, false);
        ExtensionAnim.GetTweenSr(AwardGoldBk).Pause();
        ExtensionAnim.GetTweenSr(AwardGoldIcon).Pause();
        ExtensionAnim.GetTweenSr(AwardGoldBk).InOrigin = true;
        ExtensionAnim.GetTweenSr(AwardGoldIcon).InOrigin = true;
    }
    public void ShowAward()
    {
        // The bubble starts at the left anchor, flipped, 2.5 units above the flower, then fades in
        // while drifting up 0.5 over one second.
        ExtensionTransform.SetX(AwardGoldBk,ChildDic[FlowerLabel.AwardGoldBkLeftPos].position.x);
        AwardGoldBk.GetComponent<SpriteRenderer>().flipX = true;
        ExtensionTransform.SetY(AwardGoldBk, transform.position.y + 2.5f);
        ExtensionAnim.TweenReForSr(AwardGoldBk);
        ExtensionAnim.TweenReForSr(AwardGoldIcon);
        ExtensionAnim.MoveOffset2D(AwardGoldBk, new Vector3(0, 0.5f, 0), 1f, true, Curve.EaseOutQuad);
    }

    /// <summary>
    /// Shared by every flower; GetAward parses it outside visits.
    /// </summary>
    public static string AwardCoinFml;
    public Dictionary<string, Transform> ChildDic = new Dictionary<string, Transform>();
    public Transform AwardGoldBk;
    public Transform AwardGoldIcon;
    public Animator FlashLightAC;
    public MaterialUnit NewFlowerEffectMatUnit;
    public ParticleSystem NewFlowerEffect;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only a press on the flower root or on the bubble is handled; presses on other children
        // are ignored.
        if (eventData.rawPointerPress.transform.Equals(transform))
        {
            //打开查看或回收面板.
            if (VisitManager.InVisit)
            {
                return;
            }
            ExtensionAnim.TweenForCG(CanvasLabel.G_Flower.Get());
            GardenManager.ShowRetrieveCard(FlowerInfo, Slot);
        }
        else if(eventData.rawPointerPress.transform.Equals(AwardGoldBk))
        {
            HaveAward = false;
        }
    }

    public void OnDisable()
    {
        // Turns off the first two children of the flash-light object whenever the flower is
        // disabled.
        ExtensionComponent.SetActive(FlashLightAC.transform.GetChild(0),false);
        ExtensionComponent.SetActive(FlashLightAC.transform.GetChild(1), false);
    }
}
