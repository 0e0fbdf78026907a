/*
 * Keeps every recharge pack's gift data keyed by pack ID and drives the dialog that shows their
 * awards one by one. Init must run first: it builds the dictionary from a JSON array, caches the
 * dialog's UI pieces and wires the confirm button. GetAllRechargeGiftAward selects a pack, opens
 * the panel and grants the first award. Each confirm click then grants the next award through the
 * shared CurrentRechargeGift, and the panel closes when none remain. Every granted award is drawn
 * with an icon, a scale and description text chosen by the type actually received.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RechargeGiftManager
{
    public static bool Inited;
    /// <summary>
    /// Pack ID to gift data; Dictionary.Add throws if the JSON repeats a PackID.
    /// </summary>
    private static Dictionary<int, RechargeGift> GiftDictionary = new Dictionary<int, RechargeGift>();
    /// <summary>
    /// Set by GetAllRechargeGiftAward and read by the confirm button on every click, which ties the
    /// open dialog to its pack.
    /// </summary>
    private static RechargeGift CurrentRechargeGift;

    private static Text Title;
    private static Text Description;
    private static Text ConfirmButtonText;
    private static Image AwardImage0, AwardImage1, AwardImage2;
    private static Image FlowerAwardImage;
    private static Button ConfirmButton;

    private static Transform PanelBK;

    private static string AmountTextPrefix = "x";
    /// <summary>
    /// Starts with the three award images; FlowerAwardImage is added on the first display and then
    /// moved between the front and the back of the list.
    /// </summary>
    private static List<Image> AwardImages = new List<Image>();

    public static void Init(JsonData jsonData)
    {
        Inited = true;
        for (int i = 0; i < jsonData.Count; i++)
        {
            int key = (int)jsonData[i][RechargeGiftJsonLabel.PackID];
            RechargeGift value = new RechargeGift(jsonData[i]);
            GiftDictionary.Add(key, value);
        }

        Title = ResourceManager.Get<Text>(CanvasLabel.AB_Title, true);
        Description = ResourceManager.Get<Text>(CanvasLabel.AB_Description, true);
        ConfirmButtonText = ResourceManager.Get<Text>(CanvasLabel.AB_ConfirmText, true);
        AwardImage0 = ResourceManager.Get<Image>(CanvasLabel.AB_AwardImage0, true);
        AwardImage1 = ResourceManager.Get<Image>(CanvasLabel.AB_AwardImage1, true);
        AwardImage2 = ResourceManager.Get<Image>(CanvasLabel.AB_AwardImage2, true);
        FlowerAwardImage = ResourceManager.Get<Image>(CanvasLabel.AB_FlowerAwardImage, true);
        ConfirmButton = ResourceManager.Get<Button>(CanvasLabel.AB_Confirm, true);
        PanelBK = ResourceManager.Get(CanvasLabel.AB_PanelBK, true);

        AwardImages.Add(AwardImage0);
        AwardImages.Add(AwardImage1);
        AwardImages.Add(AwardImage2);
        // Sets up the panel's fade from 0 to 1 over 0.25 s with an ease-out curve, which
        // TweenForCG and TweenBacCG later drive.
        ExtensionAnim.CreateTweenCG(PanelBK, 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
        // The lambda reads the static field at click time, so it always acts on whichever pack was
        // opened last.
        ConfirmButton.onClick.AddListener(() => { GetNextRechargeGiftAward(CurrentRechargeGift); });

        LanguageManager.Add(Title, new MulLanStr(LanguageLabel.UI__AB_RechargeGiftTitle));
        LanguageManager.Add(ConfirmButtonText, new MulLanStr(LanguageLabel.Common__Confirm));
    }

    public static void GetAllRechargeGiftAward(int packID)
    {
        // Unknown pack IDs are ignored silently. CurrentRechargeGift is set even if the pack then
        // proves unavailable, but in that case the panel is not opened.
        if (!GiftDictionary.ContainsKey(packID))
            return;
        CurrentRechargeGift = GiftDictionary[packID];
        if (!CurrentRechargeGift.IsAwardAvailable())
            return;
        ExtensionAnim.TweenForCG(PanelBK);
        GetNextRechargeGiftAward(CurrentRechargeGift);
    }

    private static void GetNextRechargeGiftAward(RechargeGift rechargeGift)
    {
        // RemainGiftAward is checked instead of the bool from GetOneGiftAward, so the click after
        // the last grant closes the panel, not the last grant itself.
        if (rechargeGift.RemainGiftAward == 0)
        {
            ExtensionAnim.TweenBacCG(PanelBK);
        }
        else
        {
            rechargeGift.GetOneGiftAward(out KV<RechargeGift.GiftType, int> awardInfo);
            SetupRechargeGiftAwardUI(awardInfo);
        }
    }

    private static void SetupRechargeGiftAwardUI(KV<RechargeGift.GiftType, int> awardInfo)
    {
        // Flower awards use FlowerAwardImage as slot 0; every other type moves it to the end, past
        // the images the display code writes to.
        if (awardInfo.Key == RechargeGift.GiftType.花朵)
        {
            AwardImages.Remove(FlowerAwardImage);
            AwardImages.Insert(0, FlowerAwardImage);
        }
        else
        {
            AwardImages.Remove(FlowerAwardImage);
            AwardImages.Add(FlowerAwardImage);
        }

        // Key is the type actually received, so an owned 服装 or a locked 精灵 that was converted to
        // currency is shown as 金币 or 钻石 with its amount.
        if (awardInfo.Key == RechargeGift.GiftType.金币)
        {
            SetupRechargeGiftAwardUI(awardInfo.Key, awardInfo.Value, AwardImages, 0.75f, 0.75f);
            // E.g. a value of 100 shows "x100".
            Description.text = String.Concat(AmountTextPrefix, awardInfo.Value);
        }
        else if (awardInfo.Key == RechargeGift.GiftType.钻石)
        {
            SetupRechargeGiftAwardUI(awardInfo.Key, awardInfo.Value, AwardImages, 0.75f, 0.75f);
            Description.text = String.Concat(AmountTextPrefix, awardInfo.Value);
        }
        else if (awardInfo.Key == RechargeGift.GiftType.花朵)
        {
            FlowerInfo flowerInfo = (FlowerInfo)SetupRechargeGiftAwardUI(awardInfo.Key, awardInfo.Value, AwardImages, 0.3f, 0.3f);
            Description.text = flowerInfo.Name;
        }
        else if (awardInfo.Key == RechargeGift.GiftType.精灵)
        {
            SkillRoot skillRoot = (SkillRoot)SetupRechargeGiftAwardUI(awardInfo.Key, awardInfo.Value, AwardImages, 0.4f, 0.4f);
            Description.text = skillRoot.Name;
        }
        else if (awardInfo.Key == RechargeGift.GiftType.服装)
        {
            CloseItem closeItem = (CloseItem)SetupRechargeGiftAwardUI(awardInfo.Key, awardInfo.Value, AwardImages, 1, 1);
            Description.text = closeItem.Name;
        }
        else if (awardInfo.Key == RechargeGift.GiftType.礼包)
        {
            SkillRoot skillRoot = (SkillRoot)SetupRechargeGiftAwardUI(awardInfo.Key, awardInfo.Value, AwardImages, 0.4f, 0.4f);
            Description.text = skillRoot.Name;
        }
        else if (awardInfo.Key == RechargeGift.GiftType.开垦土地)
        {
            SetupRechargeGiftAwardUI(awardInfo.Key, awardInfo.Value, AwardImages, 0.4f, 0.4f);
            Description.text = String.Concat(AmountTextPrefix, awardInfo.Value);
        }
        else
            throw new Exception();
    }

    /// <summary>
    /// Resets positions and hides every image, then shows and sizes the ones this type needs.
    /// Returns the looked-up FlowerInfo, SkillRoot or CloseItem for the caller to read a name from,
    /// or null for 金币, 钻石 and 开垦土地.
    /// </summary>
    private static object SetupRechargeGiftAwardUI(RechargeGift.GiftType type, int id,
        List<UnityEngine.UI.Image> images, float deltaSizeX, float deltaSizeY)
    {
        // Resets the local position of every image except FlowerAwardImage, which sits at index 0
        // for flowers and at the end otherwise.
        if (type == RechargeGift.GiftType.花朵)
        {
            for (int i = 1; i < images.Count; i++)
                images[i].transform.localPosition = Vector3.zero;
        }
        else
        {
            for (int i = 0; i < images.Count - 1; i++)
                images[i].transform.localPosition = Vector3.zero;
        }
        // Every image starts hidden, so images used by the previous award do not stay visible.
        for (int i = 0; i < images.Count; i++)
            ExtensionComponent.SetActive(images[i].transform, false);

        if (type == RechargeGift.GiftType.金币)
        {
            ExtensionComponent.SetActive(images[0].transform, true);
            images[0].sprite = ResourceManager.LoadSprite(ResourceLabel.Gold, Folder.Atlas);
            images[0].SetNativeSize();
            ExtensionResize.Resize(images[0].rectTransform, true, deltaSizeX, deltaSizeY);
            return null;
        }
        else if (type == RechargeGift.GiftType.钻石)
        {
            ExtensionComponent.SetActive(images[0].transform, true);
            images[0].sprite = ResourceManager.LoadSprite(ResourceLabel.Diamond, Folder.Atlas);
            images[0].SetNativeSize();
            ExtensionResize.Resize(images[0].rectTransform, true, deltaSizeX, deltaSizeY);
            return null;
        }
        else if (type == RechargeGift.GiftType.花朵)
        {
            FlowerInfo flowerInfo = GardenManager.GetFlowerInfo(id);
            ExtensionComponent.SetActive(images[0].transform, true);
            images[0].sprite = flowerInfo.Icon;
            images[0].SetNativeSize();
            ExtensionResize.Resize(images[0].rectTransform, true, deltaSizeX, deltaSizeY);
            return flowerInfo;
        }
        else if (type == RechargeGift.GiftType.精灵)
        {
            // The key is built from AbilityFullIDPrefix and the id; a key missing from
            // SkillDictionary makes the indexer throw.
            string fullID = SkillRoot.AbilityFullIDPrefix + id;
            SkillRoot skillRoot = Manager.SkillDictionary[fullID];
            ExtensionComponent.SetActive(images[0].transform, true);
            images[0].sprite = skillRoot.Icon;
            images[0].SetNativeSize();
            ExtensionResize.Resize(images[0].rectTransform, true, deltaSizeX, deltaSizeY);
            return skillRoot;
        }
        else if (type == RechargeGift.GiftType.服装)
        {
            // Clothing uses the three non-flower images, sized natively before SetupUI, and no
            // image is activated in this branch. The scale maps PixelSize onto the first sprite's
            // width: PixelSize 64, width 128 and deltaSizeX 1 give 0.5.
            images[0].SetNativeSize();
            images[1].SetNativeSize();
            images[2].SetNativeSize();
            CloseItem closeItem = PlayerManager.CloseItemDictionary[id];
            float pixelScale = (closeItem.PixelSize / closeItem.Sprites[0].rect.width) * deltaSizeX;
            closeItem.SetupUI(pixelScale, new Vector2(), images[0], images[1], images[2]);
            return closeItem;
        }
        else if (type == RechargeGift.GiftType.礼包)
        {
            // Same lookup as the 精灵 branch, but with PackFullIDPrefix.
            string fullID = SkillRoot.PackFullIDPrefix + id;
            SkillRoot skillRoot = Manager.SkillDictionary[fullID];
            ExtensionComponent.SetActive(images[0].transform, true);
            images[0].sprite = skillRoot.Icon;
            images[0].SetNativeSize();
            ExtensionResize.Resize(images[0].rectTransform, true, deltaSizeX, deltaSizeY);
            return skillRoot;
        }
        else if (type == RechargeGift.GiftType.开垦土地)
        {
            ExtensionComponent.SetActive(images[0].transform, true);
            images[0].sprite = ResourceManager.LoadSprite(ResourceLabel.Slot, Folder.Scene);
            images[0].SetNativeSize();
            ExtensionResize.Resize(images[0].rectTransform, true, deltaSizeX, deltaSizeY);
            return null;
        }
        else
            throw new Exception();
    }
}
