/*
 * Client-side controller for chests in a plaza room. It drives the create-chest panel and sends
 * create requests through PlazaRoomEvent. It spawns PlazaRoomChest objects from received ChestData
 * and handles the replies for awards, refunds and system-chest timing. Two static collections
 * outlive a session: RefundRoomIDs and OperateDataDictionary. FirstInit loads both from the player
 * config, then asks the server about refunds and expired chests, and the server's replies prune
 * them. SaveToConfig writes them back. RegistReference caches the UI controls, so it must run
 * before any of the UI handlers here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Sfs2X.Util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChestManager : Regist
{
    public static int PlayerMaxGuessAmt = 3;

    /// <summary>
    /// Chests spawned for the current room. ReceiveChestAward removes retrieved player chests from
    /// it, and RetrieveAllChest replaces it with an empty list.
    /// </summary>
    public static List<PlazaRoomChest> PlazaRoomChests = new List<PlazaRoomChest>();

    /// <summary>
    /// Room IDs where the local player has owned a chest outside the system room. CheckRefund sends
    /// them to the server, and ReceiveChestRefund removes the rooms it reports.
    /// </summary>
    public static List<int> RefundRoomIDs = new List<int>();

    /// <summary>
    /// Local per-chest state keyed by chest ID: whether the award was received, guesses left, and
    /// the last system-chest activation.
    /// </summary>
    public static Dictionary<long, ChestOperateData> OperateDataDictionary = new Dictionary<long, ChestOperateData>();

    /// <summary>
    /// Bounds, in world units along X, of how far PlayerPosToChestPos places a new chest from the
    /// player.
    /// </summary>
    private static float ChestXMinOffset = 1f;
    private static float ChestXMaxOffset = 2f;

    private static Text Create_DescriptionText;

    private static Text Create_ButtonText;

    private static Text Create_SliderValueText;

    private static Slider Create_RoundSlider;

    private static Button Create_Button;

    private static InputField Create_InputField;

    private static Button GuessButton;

    private static InputField GuessInputField;

    /// <summary>
    /// Set by the type toggles. It is sent with CreateChest and read again in OnCreateChestSucceed
    /// to pick which statistic to increment.
    /// </summary>
    private static ChestType ChestType = ChestType.Lucky;

    /// <summary>
    /// Only updated when the typed amount passes the minimum, so a rejected entry leaves the
    /// previous accepted value in place.
    /// </summary>
    private static int Cost;

    private static int Round;

    /// <summary>
    /// Seconds that must pass after a system chest's recorded activation before ActivateSystemChest
    /// reactivates it.
    /// </summary>
    private static int SystemChestActivateTimespan = 600;

    public override void FirstInit()
    {
        // Each refund node's text must parse as an int, and each received node must hold a
        // ChestOperateData string; otherwise parsing throws.
        XmlNodeList refundNodeList = ConfigManager.ConfigRootNode.SelectNodes(PlayerConfigLabel.RefundNode);
        XmlNodeList receivedNodeList = ConfigManager.ConfigRootNode.SelectNodes(PlayerConfigLabel.ReceivedNode);

        for (int i = 0; i < refundNodeList.Count; i++) RefundRoomIDs.Add(int.Parse(refundNodeList[i].InnerText));

        for (int i = 0; i < receivedNodeList.Count; i++)
        {
            ChestOperateData chestDateReceived = new ChestOperateData(receivedNodeList[i].InnerText);
            // Dictionary.Add throws if the config holds two records with the same chest ID.
            OperateDataDictionary.Add(chestDateReceived.ChestID, chestDateReceived);
        }

        // Both server queries run only after the saved data is loaded, and each one returns early
        // when its collection is empty.
        CheckRefund();
        GetChestExpireStatus();
    }

    public override void RegistReference()
    {
        Create_Button = ResourceManager.Get<Button>(CanvasLabel.Yb_Btn, true);
        GuessButton = ResourceManager.Get<Button>(CanvasLabel.Y_Btn, true);

        Create_DescriptionText = ResourceManager.Get<Text>(CanvasLabel.Yb_Desc, true);
        Create_RoundSlider = ResourceManager.Get<Slider>(CanvasLabel.Yb_Slider, true);
        Create_ButtonText = ResourceManager.Get<Text>(CanvasLabel.Yb_BtnLab, true);
        Create_InputField = ResourceManager.Get<InputField>(CanvasLabel.Yb_InputField, true);
        GuessInputField = ResourceManager.Get<InputField>(CanvasLabel.Y_InputField, true);
        Create_SliderValueText = ResourceManager.Get<Text>(CanvasLabel.Yb_SliderValueLab, true);

        GuessInputField.onValueChanged.AddListener(OnGuessInputValueChange);
        // Calling the handler once with null starts the guess button grayed and disabled until the
        // user types something.
        OnGuessInputValueChange(null);
    }

    public static void OnGuessInputValueChange(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            GuessButton.image.material = Lib.GrayMat;
            GuessButton.interactable = false;
        }
        else
        {
            GuessButton.image.material = null;
            GuessButton.interactable = true;
        }
    }

    /// <summary>
    /// Shows only the create section of the shared chest panel. It refreshes the round label and
    /// cost state from the controls' current values, then resets the slider to 1 and caps it at the
    /// room's MaxPlayer.
    /// </summary>
    public static void OpenCreateChestPanel()
    {
        ResourceManager.Get(CanvasLabel.Y_Chest, true).TweenForCG();
        ResourceManager.SetActive(CanvasLabel.Ya_GetAward, false);
        ResourceManager.SetActive(CanvasLabel.Y_Guess, false);
        ResourceManager.SetActive(CanvasLabel.Yb_CreateChest, true);
        OnSliderValueChange(Create_RoundSlider.value);
        OnInputValueChange(Create_InputField.text);
        Create_RoundSlider.value = 1;
        Create_RoundSlider.maxValue = SFSManager.GardenSmartFox.PlazaRoomController.CurrentRoomData.MaxPlayer;
    }

    public static void CloseCreateChestPanel()
    {
        ResourceManager.Get(CanvasLabel.Y_Chest, true).TweenBacCG();
    }

    /// <summary>
    /// The three toggle handlers act only when a toggle turns on, so the toggle that turns off in
    /// the same switch does not overwrite the selected type or description.
    /// </summary>
    public static void OnLuckyToggle(bool enable)
    {
        if (enable)
        {
            ChestType = ChestType.Lucky;
            LanguageManager.Add(Create_DescriptionText, new MulLanStr(LanguageLabel.UI__Yb_LuckyDesc));
        }
    }

    public static void OnColorToggle(bool enable)
    {
        if (enable)
        {
            ChestType = ChestType.GuessColor;
            LanguageManager.Add(Create_DescriptionText, new MulLanStr(LanguageLabel.UI__Yb_GuessColorDesc));
        }
    }

    public static void OnNumberToggle(bool enable)
    {
        if (enable)
        {
            ChestType = ChestType.GuessNumber;
            LanguageManager.Add(Create_DescriptionText, new MulLanStr(LanguageLabel.UI__Yb_GuessNumberDesc));
        }
    }

    /// <summary>
    /// Enforces a minimum of 20 and the player's diamond balance. For example, "15" disables the
    /// button with the minimum label. "50" with 30 diamonds sets Cost to 50 but disables the button
    /// with the short-of-diamonds label. "50" with 100 diamonds enables it. A non-numeric,
    /// non-empty value makes int.Parse throw.
    /// </summary>
    public static void OnInputValueChange(string value)
    {
        if (string.IsNullOrEmpty(value) || int.Parse(value) < 20)
        {
            Create_Button.interactable = false;
            Create_Button.image.material = Lib.GrayMat; ;
            LanguageManager.Add(Create_ButtonText, new MulLanStr(LanguageLabel.UI__Yb_Minimum));
        }
        else
        {
            Cost = int.Parse(value);
            ResourceManager.SetText(CanvasLabel.Yb_CostLab, Language.GetStr(LanguageLabel.UI__AA_Cost) + TransferLabel.DiamondSprite + Cost);

            if (Manager.Diamond < Cost)
            {
                Create_Button.interactable = false;
                Create_Button.image.material = Lib.GrayMat;
                LanguageManager.Add(Create_ButtonText, new MulLanStr(LanguageLabel.Common__ShortDiamond));
            }
            else
            {
                Create_Button.interactable = true;
                Create_Button.image.material = null;
                LanguageManager.Add(Create_ButtonText, new MulLanStr(LanguageLabel.Common__Confirm));
            }
        }
    }

    public static void OnSliderValueChange(float value)
    {
        // The slider's float is truncated to a whole number of rounds.
        Round = (int)value;
        Create_SliderValueText.text = Round + Language.GetStr(LanguageLabel.UI__Yb_SliderValueLab);
    }

    /// <summary>
    /// Sends the current Round, Cost and ChestType for the player's room and position. The chest
    /// panel stays non-interactable until OnCreateChestError or OnCreateChestSucceed turns it back
    /// on.
    /// </summary>
    public static void CreateChest()
    {
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Tip, true), new MulLanStr(LanguageLabel.UI__AA_SendRequest));
        ResourceManager.Get(CanvasLabel.Y_Tip, true).TweenForCG();
        int roomID = SFSManager.GardenSmartFox.PlazaRoomController.CurrentRoomData.ID;
        // The player's database ID is HttpManager.SerialNumber parsed as a long, and it throws if
        // that value is not numeric.
        var playerDatabaseID = long.Parse(HttpManager.SerialNumber);
        var position = PlayerPosToChestPos(SFSManager.PlazaRoomController.SelfInstance.Player.transform.position);
        SFSManager.PlazaRoomEvent.CreateChest(Round, Cost, ChestType, roomID, playerDatabaseID, position);

        ResourceManager.Get<CanvasGroup>(CanvasLabel.Y_Chest, true).interactable = false;
    }

    public static Vector3 PlayerPosToChestPos(Vector3 playerPos)
    {
        // Offsets the chest only along X, to a random side. A roll of -0.3 gives sign -1, and a
        // magnitude of 1.5 places the chest 1.5 units to the player's left. Mathf.Sign returns 1
        // for 0, so a zero roll goes right.
        return playerPos + Mathf.Sign(UnityEngine.Random.Range(-1f, 1f)) * new Vector3(UnityEngine.Random.Range(ChestXMinOffset, ChestXMaxOffset), 0, 0);
    }

    public static void OnCreateChestError()
    {
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Tip, true), new MulLanStr(LanguageLabel.UI__AA_CreateError));
        ResourceManager.Get(CanvasLabel.Y_Tip, true).TweenBacCG();
        ResourceManager.Get<CanvasGroup>(CanvasLabel.Y_Chest, true).interactable = true;
    }

    /// <summary>
    /// Diamonds are deducted only here, after the server confirms, using the Cost field as it
    /// stands when the reply arrives.
    /// </summary>
    public static void OnCreateChestSucceed()
    {
        Manager.CreateChestAmt++;

        if (ChestType == ChestType.Lucky) Manager.CreateLuckyChestAmt++;
        else if (ChestType == ChestType.GuessColor) Manager.CreateGuessColorChestAmt++;
        else if (ChestType == ChestType.GuessNumber) Manager.CreateGuessNumberChestAmt++;

        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Y_Tip, true), new MulLanStr(LanguageLabel.UI__AA_CreateSucceed));
        ResourceManager.Get(CanvasLabel.Y_Tip, true).TweenBacCG();
        ResourceManager.Get<CanvasGroup>(CanvasLabel.Y_Chest, true).interactable = true;

        Manager.AddDiamond(-Cost, StaticsManager.ItemID.创建宝箱, StaticsManager.ConsumeModule.Charge);
        CloseCreateChestPanel();
    }

    public static void OnReceiveNewChest(ChestData chestData)
    {
        // Chest events that arrive while the player is outside a plaza room are dropped.
        if (!SFSManager.PlazaRoomController.JoinedPlazaRoom) { return; }
        AudioManager.PlayClip(AudioLabel.Bubble);

        InstantiateChest(chestData);

        // Records the room for a later refund check only when the new chest belongs to the local
        // player and the room is not the system room.
        if (chestData.Owner == long.Parse(HttpManager.SerialNumber) && SFSManager.PlazaRoomController.CurrentRoomData.ID != ChestData.SystemRoomDatabaseID)
        {
            RefundRoomIDs.UniqueAdd(SFSManager.PlazaRoomController.CurrentRoomData.ID);
        }
    }

    private static void CheckRefund()
    {
        if (RefundRoomIDs.Count == 0) { return; }
        SFSManager.PlazaRoomEvent.CheckChestRefund(RefundRoomIDs);
    }

    /// <summary>
    /// Sends every chest ID the player has a local record for. OnReceiveChestExpireStatus then
    /// drops the IDs the server returns.
    /// </summary>
    private static void GetChestExpireStatus()
    {
        if (OperateDataDictionary.Keys.Count == 0) { return; }
        SFSManager.PlazaRoomEvent.GetChestExpireStatus(OperateDataDictionary.Keys.ToList());
    }

    public static void OnReceiveChestExpireStatus(List<long> chestIDs)
    {
        foreach (var chestID in chestIDs) OperateDataDictionary.Remove(chestID);
    }

    public static void RetrieveAllChest()
    {
        // Each chest is retrieved first, then the list is replaced rather than cleared.
        foreach (var chest in PlazaRoomChests) chest.RetriveChest();
        PlazaRoomChests = new List<PlazaRoomChest>();
    }

    /// <summary>
    /// System chests are always spawned. A player chest is skipped when it has no rounds or value
    /// left, or when the local record says its award was already received. A spawned player chest
    /// is grayed out and deactivated when its record has RemainGuessAmt set to 0 or less. For
    /// example, a record with Received false and RemainGuessAmt 0 gives a gray chest, while a chest
    /// with no record is shown active.
    /// </summary>
    private static void InstantiateChest(ChestData chestData)
    {
        if (chestData.ChestType == ChestType.System)
        {
            var newChest = ResourceManager.GetPlazaRoomChest(chestData.Position);
            newChest.SystemChestInit(chestData);
            PlazaRoomChests.Add(newChest);
        }
        else
        {
            if (chestData.RemainRound <= 0 || chestData.RemainValue <= 0) { return; }
            ChestOperateData chestDataReceived;
            // TryGetValue leaves the variable null when there is no record, and the checks below
            // rely on that.
            OperateDataDictionary.TryGetValue(chestData.ID, out chestDataReceived);

            if (chestDataReceived == null || !chestDataReceived.Received)
            {
                var newChest = ResourceManager.GetPlazaRoomChest(chestData.Position);
                newChest.Init(chestData);
                PlazaRoomChests.Add(newChest);

                if (chestDataReceived != null && chestDataReceived.RemainGuessAmt != null && chestDataReceived.RemainGuessAmt <= 0)
                {
                    newChest.Deactive();
                    newChest.TurnGray();
                }
                else
                {
                    newChest.Active();
                    newChest.TurnNormalColor();
                }
            }
        }
    }

    public static void ReceiveAllChestData(List<ChestData> chestDatas)
    {
        AudioManager.PlayClip(AudioLabel.Bubble);
        foreach (var chestData in chestDatas) { InstantiateChest(chestData); }
    }

    /// <summary>
    /// When the system chest has a local record, it is reactivated only after at least
    /// SystemChestActivateTimespan seconds since the recorded LastActivatedTime. With a recorded
    /// time of 12:00:00, an activation at 12:09:59 gives 599 s and is ignored, while 12:10:00 gives
    /// 600 s and reactivates it. With no record, the chest is simply made active and
    /// normal-colored.
    /// </summary>
    public static void ActivateSystemChest(DateTime activatedTime)
    {
        if (!SFSManager.GardenSmartFox.PlazaRoomController.JoinedPlazaRoom)
        {
            return;
        }
        if (PlazaRoomChest.SystemChest == null) { return; }
        if (OperateDataDictionary.Keys.Contains(PlazaRoomChest.SystemChest.ChestData.ID))
        {
            var pasttime = activatedTime.Subtract(OperateDataDictionary[PlazaRoomChest.SystemChest.ChestData.ID].LastActivatedTime.Value).TotalSeconds;
            if (pasttime >= SystemChestActivateTimespan) { ReactivateSystemChest(activatedTime); }
        }
        else
        {
            PlazaRoomChest.SystemChest.Active();
            PlazaRoomChest.SystemChest.TurnNormalColor();
            PlazaRoomChest.SystemChest.ChestTimerTransform.TweenBacCG();
        }
    }

    public static void ReactivateSystemChest(DateTime activatedTime)
    {
        if (!SFSManager.GardenSmartFox.PlazaRoomController.JoinedPlazaRoom)
        {
            return;
        }
        if (PlazaRoomChest.SystemChest == null) { return; }
        // Removing the record makes the chest count as unused again, so the next
        // ActivateSystemChest takes the no-record branch.
        OperateDataDictionary.Remove(PlazaRoomChest.SystemChest.ChestData.ID);
        PlazaRoomChest.SystemChest.Active();
        PlazaRoomChest.SystemChest.TurnNormalColor();
        PlazaRoomChest.SystemChest.ChestTimerTransform.TweenBacCG();
        PlazaRoomChest.SystemChest.LastActivatedTime = activatedTime;
    }

    public static void DeactivateSystemChest(long pasttime)
    {
        if (!SFSManager.GardenSmartFox.PlazaRoomController.JoinedPlazaRoom)
        {
            return;
        }
        if (PlazaRoomChest.SystemChest == null) { return; }
        PlazaRoomChest.SystemChest.Deactive();
        PlazaRoomChest.SystemChest.TurnGray();
        // Sets the countdown to the remaining refresh time plus one. With a refresh time of 600
        // and pasttime 100, the timer becomes 501.
        PlazaRoomChest.SystemChest.ChestRefreshTimer = PlazaRoomChest.SystemChest.ChestRefreshTime - pasttime + 1;
    }

    /// <summary>
    /// First marks the chest as received in the local records. It then shows either a sold-out
    /// bubble (award 0 or less) or the award section and adds the diamonds. Finally it updates
    /// every spawned chest with this ID.
    /// </summary>
    public static void ReceiveChestAward(int award, long chestID)
    {
        ChestOperateData chestOperateData;
        if (OperateDataDictionary.TryGetValue(chestID, out chestOperateData))
        {
            chestOperateData.Received = true;
        }
        else
        {
            // When no record exists, it is created from PlazaRoomChest.SelectedChest rather than
            // from the chestID argument.
            chestOperateData = new ChestOperateData(true, PlazaRoomChest.SelectedChest.ChestData.ID, PlazaRoomChest.SelectedChest.ChestData.DatabaseRoomID);
            OperateDataDictionary.Add(chestOperateData.ChestID, chestOperateData);
        }

        ResourceManager.Get<CanvasGroup>(CanvasLabel.Y_Chest, true).interactable = true;
        if (award <= 0)
        {
            ResourceManager.Get(CanvasLabel.Y_Chest, true).TweenBacCG();
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Y_SoldOut));
        }
        else
        {
            AudioManager.PlayClip(AudioLabel.GetCurrent);
            ResourceManager.Get(CanvasLabel.Y_Chest, true).TweenForCG();
            ResourceManager.SetActive(CanvasLabel.Ya_GetAward, true);
            ResourceManager.SetActive(CanvasLabel.Y_Guess, false);
            ResourceManager.SetActive(CanvasLabel.Yb_CreateChest, false);
            ResourceManager.SetText(CanvasLabel.Ya_Desc, $"x{award}");
            Manager.AddDiamond(award, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.RoomChestAward);
            Manager.GetChestAwardAmt++;
        }
        for (int i = 0; i < PlazaRoomChests.Count; i++)
        {
            if (PlazaRoomChests[i].ChestData.ID == chestID)
            {
                if (PlazaRoomChests[i].ChestData.ChestType == ChestType.System)
                {
                    PlazaRoomChests[i].ResetChestRefreshTimer();
                    // For the system chest, guesses are set to zero and its activation time is
                    // stored in the record, which ActivateSystemChest later compares against.
                    OperateDataDictionary[chestID].RemainGuessAmt = 0;
                    OperateDataDictionary[chestID].LastActivatedTime = PlazaRoomChests[i].LastActivatedTime;
                }
                else
                {
                    PlazaRoomChests[i].RetriveChest();
                    // The index is decremented after RemoveAt so the element shifted into this
                    // slot is still checked.
                    PlazaRoomChests.RemoveAt(i--);
                }
            }
        }
    }

    public static void ReceiveChestRefund(int refund, List<int> databaseRoomIDs)
    {
        // Every room the server reports is dropped from the pending list, even when the refund
        // total is zero.
        foreach (var refundRoomID in databaseRoomIDs) RefundRoomIDs.Remove(refundRoomID);
        if (refund > 0)
        {
            Manager.AddDiamond(refund, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.RoomChestRefund);
            InfoBoxManager.GardenInfoBox.Display(Language.GetStr(LanguageLabel.UI__Y_Refund) + refund, 10f, Color.white, ResourceManager.LoadSprite("Atlas", Folder.Atlas));
        }
    }

    /// <summary>
    /// Old refund and received nodes are cleared first, so saving repeatedly does not duplicate
    /// entries. Each room ID and each record's ToString text becomes one element, which FirstInit
    /// parses back.
    /// </summary>
    public static void SaveToConfig()
    {
        ClearRefundAndOperateData(ConfigManager.ConfigRootNode);

        foreach (var refundRoomID in RefundRoomIDs)
        {
            var node = ConfigManager.ConfigDocument.CreateNode(XmlNodeType.Element, PlayerConfigLabel.RefundNode, null);
            node.InnerText = refundRoomID.ToString();
            ConfigManager.ConfigRootNode.AppendChild(node);
        }

        foreach (var operateData in OperateDataDictionary)
        {
            var node = ConfigManager.ConfigDocument.CreateNode(XmlNodeType.Element, PlayerConfigLabel.ReceivedNode, null);
            node.InnerText = operateData.Value.ToString();
            ConfigManager.ConfigRootNode.AppendChild(node);
        }
    }

    /// <summary>
    /// Repeatedly removes the first matching node until none is left, first for refund nodes and
    /// then for received nodes.
    /// </summary>
    public static void ClearRefundAndOperateData(XmlNode playerConfigNode)
    {
        XmlNode roomRefundNode =  playerConfigNode.SelectSingleNode(PlayerConfigLabel.RefundNode); ;
        while(roomRefundNode != null)
        {
            playerConfigNode.RemoveChild(roomRefundNode);
            roomRefundNode = playerConfigNode.SelectSingleNode(PlayerConfigLabel.RefundNode); ;
        }

        XmlNode roomReceivedNode = playerConfigNode.SelectSingleNode(PlayerConfigLabel.ReceivedNode); ;
        while (roomReceivedNode != null)
        {
            playerConfigNode.RemoveChild(roomReceivedNode);
            roomReceivedNode = playerConfigNode.SelectSingleNode(PlayerConfigLabel.ReceivedNode); ;
        }
    }
}
