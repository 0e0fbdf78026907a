/*
 * Runs the client side of a shared plaza room over a SmartFoxServer connection: entering and
 * leaving the room, creating an avatar per user, relaying movement, outfits, expressions and chat,
 * and moving the camera and sky with the local avatar. Entering needs two things:
 * BeginEnterPlazaRoom fades in a black mask and starts a timeout, while the server's answer
 * arrives through OnJoinPlazaRoom or OnJoinPlazaRoomError. TryEnterPlazaRoom goes ahead only once
 * the mask has finished and JoinRoomResult is no longer Pending. UserInstanceDictionary, keyed by
 * SmartFox user id, holds every visible avatar, including the local SelfInstance, and ResetScene
 * empties it on exit. The class is not a component, so Update, KeepAliveThread and
 * CheckDefautChestThread only run when a caller ticks them each frame.
 */
using LitJson;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static PlazaRoomManager;

public class PlazaRoomController
{
    /// <summary>
    /// Font size bounds given to each avatar's chat bubble text in the PlazaRoomPlayer constructor.
    /// </summary>
    private static int MinMessageFontSize = 12;
    private static int MaxMessageFontSize = 20;
    /// <summary>
    /// Scale applied to each avatar when it is created, and again when EnterPlazaRoom attaches it
    /// to the plaza root.
    /// </summary>
    private static Vector3 PlazaRoomPlayerScale = new Vector3(0.525f, 0.525f, 0.525f);
    /// <summary>
    /// Range for a random z jitter added in GetDefaultPosition, so avatars spawned at the default
    /// point get slightly different depths.
    /// </summary>
    private static float MinZOffset = 0.0001f, MaxZOffset = 0.001f;
    public static PlayerDirection DefaultDirection = PlayerDirection.Left;


    public GardenSmartFox GardenSmartFox;

    /// <summary>
    /// Local user's avatar, created in OnJoinPlazaRoom and also stored in UserInstanceDictionary
    /// under the local user id.
    /// </summary>
    public PlazaRoomPlayer SelfInstance;
    /// <summary>
    /// JoinedPlazaRoom is derived from this; it is set on a successful join and cleared by
    /// QuitPlazaRoom.
    /// </summary>
    public Room CurrentPlazaRoom;
    public RoomData CurrentRoomData;
    public bool InPlazaRoom;
    /// <summary>
    /// Set when the entry fade finishes; this is the first of the two gates checked in
    /// TryEnterPlazaRoom.
    /// </summary>
    public bool IsBlackMaskFinish;
    /// <summary>
    /// Timeout started in BeginEnterPlazaRoom; it is stopped once a join result or join error has
    /// been accepted.
    /// </summary>
    private Coroutine JoinRoomCoroutine;
    private Vector3 PlayerDefaultPosition;

    /// <summary>
    /// Stays Pending until a result arrives; OnJoinPlazaRoom and OnJoinPlazaRoomError accept a
    /// result only while Pending, so the first outcome wins.
    /// </summary>
    public JoinRoomResult JoinRoomResult = JoinRoomResult.Pending;
    public Dictionary<int, PlazaRoomPlayer> UserInstanceDictionary = new Dictionary<int, PlazaRoomPlayer>();


    /// <summary>
    /// Set by ExitToVisit and read in ExitPlazaRoom to choose between visiting another player and
    /// reopening the join panel.
    /// </summary>
    public bool ExitToVisitFlag;
    public string VisiteeSerialNumber;


    /// <summary>
    /// Grows in KeepAliveThread; once it passes KeepAliveTime, a keep-alive request is sent and it
    /// is reset.
    /// </summary>
    public float KeepAliveTimer;
    public float KeepAliveTime = 30f;
    /// <summary>
    /// Border x positions and the camera's starting position, all captured in EnterPlazaRoom;
    /// ResetScene puts the camera back at CameraOriginPosition.
    /// </summary>
    public float CameraLeftBorder;
    public float CameraRightBorder;
    public Vector3 CameraOriginPosition;
    public Camera PlazaRoomCamera;
    /// <summary>
    /// Drives CheckDefautChestThread, which asks about chest status once every CheckTime seconds.
    /// </summary>
    private float CheckTimer;
    private float CheckTime = 10f;
    /// <summary>
    /// The sky moves against the player's direction by this fraction of the player's displacement.
    /// </summary>
    float SkyMoveRatio = 0.1f;
    /// <summary>
    /// Subtracted from the local avatar's local z after it spawns.
    /// </summary>
    float SelfInstanceOffset = 0.001f;
    float ExpressionDuration = 1f;
    /// <summary>
    /// Local z set on each avatar's shadow in InstantiatePlayer; Save sets it back to 0.
    /// </summary>
    float ShaowLocalZ = 3;
    private Vector3 SkyOriginPosition;
    /// <summary>
    /// Latest tween from MoveSky; CameraControllThread pauses it while the player is at or beyond a
    /// camera border.
    /// </summary>
    TweenRoot SkyTween;
    public Transform PlazaRoomSky;


    #region Finction
    /// <summary>
    /// Subscribes to connection loss so that a dropped connection runs ExitPlazaRoom while in a
    /// room.
    /// </summary>
    public PlazaRoomController(GardenSmartFox gardenSmartFox)
    {
        GardenSmartFox = gardenSmartFox;
        gardenSmartFox.Connector.onConnectionLost += OnConectionLost;
    }
    #endregion

    #region Callback
    public bool JoinedPlazaRoom { get { return CurrentPlazaRoom != null; } }

    /// <summary>
    /// Starts entering a room: fades out the garden music and sign-in UI, runs the black mask
    /// backward, checks the connection and starts a timeout, with each path ending in
    /// TryEnterPlazaRoom.
    /// </summary>
    public void BeginEnterPlazaRoom(RoomData roomData)
    {
        CurrentRoomData = roomData;
        IsBlackMaskFinish = false;
        JoinRoomResult = JoinRoomResult.Pending;
        ExtensionAnim.TweenBacAudio(AudioManager.GardenThemeAudio);
        ExtensionAnim.TweenBacCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.B_SignIn0));
        ExtensionAnim.TweenBacCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickName));
        Manager.SceneSwitchFlag = true;
        TweenRoot blackMask = ExtensionAnim.TweenBacCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask));
        // When the fade finishes the first gate opens; the call below does nothing if the server
        // has not answered yet.
        blackMask.AddEventOnetime(EventType.BackwardFinish, () =>
        {
            IsBlackMaskFinish = true;
            TryEnterPlazaRoom();
        });

        // The same handler is passed for both outcomes of the connection check and reacts only to
        // a failure; on success JoinRoomResult stays Pending until the server's join event
        // arrives.
        Action<bool, BaseEvent> onChecked = (bool succeed, BaseEvent baseEvent) =>
        {
            if (!succeed)
            {
                // A failed connection sets Unknown directly, without the Pending check used by
                // OnJoinPlazaRoomError.
                JoinRoomResult = JoinRoomResult.Unknown;
                TryEnterPlazaRoom();
            }
        };
        GardenSmartFox.ExecuteAfterCheckConection(null, onChecked, onChecked);

        // Stops any earlier timeout so that a repeated entry attempt does not leave an older timer
        // running.
        if (JoinRoomCoroutine != null)
        {
            DelayCall.stopCoroutine(JoinRoomCoroutine);
        }
        // If nothing has arrived after the delay, this reports Unknown; OnJoinPlazaRoomError
        // ignores it when a result is already set.
        JoinRoomCoroutine = DelayCall.Call(5, () =>
        {
            OnJoinPlazaRoomError(JoinRoomResult.Unknown);
        });
    }

    /// <summary>
    /// Called both when the fade ends and when a result arrives, so only the later of the two gets
    /// past the guards. For example, if the server joins first, OnJoinPlazaRoom calls this and it
    /// returns early; the mask callback then enters the room. Any non-success result leaves the
    /// room and shows a bubble whose confirm action fades the mask back and restores the garden
    /// music.
    /// </summary>
    public void TryEnterPlazaRoom()
    {
        if (!GardenSmartFox.PlazaRoomController.IsBlackMaskFinish) { return; }
        if (JoinRoomResult == JoinRoomResult.Pending) { return; }

        if (JoinRoomResult == JoinRoomResult.Succeed)
        {
            EnterPlazaRoom();
        }
        else
        {
            // Sends a leave for the room and clears SceneSwitchFlag, which BeginEnterPlazaRoom
            // set.
            QuitPlazaRoom();

            if (JoinRoomResult == JoinRoomResult.RoomFullError)
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Z_RoomFull), null, null, () =>
                {
                    ExtensionAnim.TweenForCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask));
                    ExtensionAnim.TweenForAudio(AudioManager.GardenThemeAudio);
                }, null, false);
            }
            else if(JoinRoomResult == JoinRoomResult.RoomExpireError)
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Z_RoomExpire), null, null, () =>
                {
                    ExtensionAnim.TweenForCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask));
                    ExtensionAnim.TweenForAudio(AudioManager.GardenThemeAudio);
                }, null, false);
            }
            else
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Z_Unknown), null, null, () =>
                {
                    ExtensionAnim.TweenForCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask));
                    ExtensionAnim.TweenForAudio(AudioManager.GardenThemeAudio);
                }, null, false);
            }
        }
    }

    /// <summary>
    /// Switches the scene from garden to plaza once the join has succeeded and the fade is done. It
    /// requests chest data for the room, swaps the music and hides the join panel and garden
    /// objects.
    /// </summary>
    public void EnterPlazaRoom()
    {
        GardenSmartFox.EventManager.PlazaRoomEvent.GetAllChestData(CurrentRoomData.ID);

        // Avatars that have no parent yet are attached to the plaza root here and given the plaza
        // scale.
        foreach (KeyValuePair<int,PlazaRoomPlayer> instance in UserInstanceDictionary)
        {
            if (instance.Value.Player.transform.parent == null)
            {
                instance.Value.Player.transform.parent = ResourceManager.Get<Transform>(PlazaRoomLabel.PlazaRoom);
                instance.Value.Player.transform.localScale = PlazaRoomPlayerScale;
            }
        }

        ExtensionAnim.TweenForAudio(AudioManager.PartyThemeAudio);
        
        InPlazaRoom = true;
        PlazaRoomManager.CloseJoinRoomPanel();
        GardenManager.RetrieveAllElf();
        IAPManager.RetrieveADChest();


        #region Parameter    
        // Sky and camera origins are captured here so ResetScene can restore them; the camera
        // starts at the left border.
        PlazaRoomSky = ResourceManager.Get<Transform>(PlazaRoomLabel.PlazaRoomSky);
        SkyOriginPosition = PlazaRoomSky.position;
        PlazaRoomCamera = ResourceManager.Get<Camera>(ResourceLabel.MainCamera);
        CameraOriginPosition = PlazaRoomCamera.transform.position;
        CameraLeftBorder = ResourceManager.Get<Transform>(PlazaRoomLabel.PlazaRoomCameraLeftBorder).position.x;
        CameraRightBorder = ResourceManager.Get<Transform>(PlazaRoomLabel.PlazaRoomCameraRightBorder).position.x;
        PlazaRoomCamera.transform.SetX(CameraLeftBorder);
        #endregion
        ExtensionAnim.TweenForCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask));
        ResourceManager.SetActive(CanvasLabel.C_Main2, false);
        ResourceManager.SetActive(ResourceLabel.Garden, false);
        ResourceManager.SetActive(PlazaRoomLabel.PlazaRoom, true);
        ResourceManager.SetActive(CanvasLabel.W_HudParent, true);
        ResourceManager.SetActive(CanvasLabel.X_PlazaRoom, true);

    }

    /// <summary>
    /// Leaves the SmartFox room at once, then fades the mask and rebuilds the garden scene when the
    /// backward fade finishes.
    /// </summary>
    public void ExitPlazaRoom()
    {
        QuitPlazaRoom();

        ExtensionAnim.TweenBacAudio(AudioManager.PartyThemeAudio);
        TweenRoot blackMask = ExtensionAnim.TweenBacCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask));
        blackMask.AddEventOnetime(EventType.BackwardFinish, () =>
              {
                  ResetScene();
              });
        // When leaving to visit, the visit is attached to the same BackwardFinish event as the
        // reset; otherwise the join panel opens on ForwardFinish.
        if (ExitToVisitFlag)
        {
            blackMask.AddEventOnetime(EventType.BackwardFinish, () =>
            {
                ExitToVisitFlag = false;
                VisitManager.Visit(ConfigSource.SerialNumber, VisiteeSerialNumber);
            });
        }
        else
        {
            blackMask.AddEventOnetime(EventType.ForwardFinish, () =>
                 {
                     PlazaRoomManager.OpenJoinRoomPanel();
                 });
        }


    }


    /// <summary>
    /// Sends a LeaveRoomRequest for the current room and clears CurrentPlazaRoom, which makes
    /// JoinedPlazaRoom false and stops Update from moving the camera.
    /// </summary>
    public void QuitPlazaRoom()
    {
        PlazaRoomChest.SystemChest = null;
        Manager.SceneSwitchFlag = false;
        GardenSmartFox.SmartFox.Send(new LeaveRoomRequest(GardenSmartFox.PlazaRoomController.CurrentPlazaRoom));
        GardenSmartFox.PlazaRoomController.CurrentPlazaRoom = null;
    }

    /// <summary>
    /// Asks the server extension to leave, using a custom command that carries the current room id;
    /// the enum's hash code is used as the command id. It changes no local state itself.
    /// </summary>
    public void LeavePlazaRoom()
    {
        SFSObject parameter = new SFSObject();
        parameter.PutInt(SFSLabel.CommandID, PlazaRoomReq.LeaveRoom.GetHashCode());
        parameter.PutInt(SFSLabel.RoomID, SFSManager.GardenSmartFox.PlazaRoomController.CurrentPlazaRoom.Id);
        SFSManager.GardenSmartFox.AddRequest(parameter, RequestType.Immediate);
    }

    /// <summary>
    /// Undoes EnterPlazaRoom: restores the sky and camera, switches active objects back to the
    /// garden, fades the sign-in UI back in, and returns pooled info rows and avatars.
    /// </summary>
    private void ResetScene()
    {
        ChestManager.RetrieveAllChest();

        InPlazaRoom = false;
        ExtensionAnim.TweenForAudio(AudioManager.GardenThemeAudio);

        PlazaRoomSky.position = SkyOriginPosition;
        PlazaRoomCamera.transform.position = CameraOriginPosition;

        ResourceManager.SetActive(CanvasLabel.C_Main2, true);
        ResourceManager.SetActive(ResourceLabel.Garden, true);
        ResourceManager.SetActive(PlazaRoomLabel.PlazaRoom, false);
        ResourceManager.SetActive(CanvasLabel.W_HudParent, false);
        ResourceManager.SetActive(CanvasLabel.X_PlazaRoom, false);

        ExtensionAnim.TweenForCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask));
        ExtensionAnim.TweenForCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.B_SignIn0));
        ExtensionAnim.TweenForCG(ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickName));

        ResourceManager.Get<Text>(CanvasLabel.X_CurrentInfoLab).text = string.Empty;
        Transform infoParent = ResourceManager.Get<Transform>(CanvasLabel.X_Info);
        // The loop ends only because ResourceManager.Save takes each child out of infoParent;
        // otherwise GetChild(0) would return the same child forever.
        while (infoParent.childCount > 0)
        {
            ResourceManager.Save(infoParent.GetChild(0));
        }
        // Every avatar, the local one included, is returned to the pool; the dictionary is then
        // replaced rather than changed while it is being enumerated.
        foreach (KeyValuePair<int, PlazaRoomPlayer> instance in UserInstanceDictionary)
        {
            instance.Value.Save();
        }
        UserInstanceDictionary = new Dictionary<int, PlazaRoomPlayer>();

        RobotManager.DeactivateAllRobots(true);
    }
    #endregion

    #region Thread
    /// <summary>
    /// Moves the camera only while a room is joined and the scene has actually switched to the
    /// plaza.
    /// </summary>
    public void Update()
    {
        if (!JoinedPlazaRoom) { return; }
        if (!InPlazaRoom) { return; }
        CameraControllThread();
    }

    /// <summary>
    /// Per-frame tick: for example, at 60 frames per second about 1800 frames pass before a request
    /// is sent. The timer resets to 0, so any time past the threshold is dropped.
    /// </summary>
    public void KeepAliveThread()
    {
        KeepAliveTimer += Time.deltaTime;
        if (KeepAliveTimer > KeepAliveTime)
        {
            KeepAliveTimer = 0;
            SFSObject parameter = new SFSObject();
            parameter.PutInt(SFSLabel.CommandID, PlazaRoomReq.KeepAlive.GetHashCode());
            GardenSmartFox.AddRequest(parameter, RequestType.Immediate);
        }
    }

    /// <summary>
    /// Lerp with Time.deltaTime as its factor moves the camera a fraction of the remaining gap each
    /// frame. For example, with a gap of 5 and deltaTime of 0.02, the camera moves 0.1. At or past
    /// a border the target becomes that border instead of the player, and the sky tween is paused.
    /// </summary>
    public void CameraControllThread()
    {
        float x;
        if (SelfInstance.Player.transform.position.x <= CameraLeftBorder)
        {
            x = Mathf.Lerp(PlazaRoomCamera.transform.position.x, CameraLeftBorder, Time.deltaTime);
            if (SkyTween!=null)
            {
                SkyTween.Pause();
            }
        }
        else if (SelfInstance.Player.transform.position.x >= CameraRightBorder)
        {
            x = Mathf.Lerp(PlazaRoomCamera.transform.position.x, CameraRightBorder, Time.deltaTime);
            if (SkyTween != null)
            {
                SkyTween.Pause();
            }
        }
        else
        {
            x = Mathf.Lerp(PlazaRoomCamera.transform.position.x, SelfInstance.Player.transform.position.x, Time.deltaTime);
        }

        PlazaRoomCamera.transform.SetX(x);
    }

    /// <summary>
    /// Per-frame tick that asks the server for the default chest status of the current room every
    /// CheckTime seconds, using &gt;= where the keep-alive uses &gt;.
    /// </summary>
    public void CheckDefautChestThread()
    {
        CheckTimer += Time.deltaTime;
        if (CheckTimer >= CheckTime)
        {
            CheckTimer = 0;
            GardenSmartFox.EventManager.PlazaRoomEvent.CheckDefaultChestStatus(CurrentRoomData.ID);
        }
    }
    #endregion


    #region Player Controller System


    /// <summary>
    /// Walks the local avatar, sends the destination to others, and drives the sky. This must come
    /// after SelfInstance.MoveTo, because MoveSky reads the MoveTween that call creates.
    /// </summary>
    public void MoveTo(Vector3 destination)
    {
        SFSManager.GardenSmartFox.PlazaRoomController.SelfInstance.MoveTo(destination);
        SFSManager.GardenSmartFox.PlazaRoomController.SendSynchronizeDestination(destination);
        MoveSky(SelfInstance.MoveTween.Duration, SelfInstance.MoveTween.Delta);
    }


    /// <summary>
    /// Turns the player's move into a horizontal sky shift. For example, a move of +4 in x with
    /// SkyMoveRatio 0.1 gives -0.4 in x, with y and z set to zero, over the same duration as the
    /// move.
    /// </summary>
    private void MoveSky(float duration,Vector3 offset)
    {
        offset *= -SkyMoveRatio;
        offset.y = 0;
        offset.z = 0;

        SkyTween = PlazaRoomSky.CreateTweenVecOffset2D(offset, duration, false, true, true, Curve.Linear);
        SkyTween.StartForward();
    }
    #endregion

    #region Instance Synchronize System
    public void OnConectionLost(BaseEvent baseEvent)
    {
        if (JoinedPlazaRoom)
            ExitPlazaRoom();
    }

    /// <summary>
    /// Accepted only while Pending, so a join that arrives after the timeout is ignored. It stores
    /// the room, creates the local avatar at a jittered default point with the player's own outfit,
    /// and registers it under the local user id. It then broadcasts it with receiver -1, shifts its
    /// local z by SelfInstanceOffset, marks success, and stops the timeout.
    /// </summary>
    public void OnJoinPlazaRoom(Room room,DateTime joinedTime)
    {
        if (JoinRoomResult == JoinRoomResult.Pending)
        {
            GardenSmartFox.PlazaRoomController.CurrentPlazaRoom = room;
            PlazaRoom.Initialize();

            PlayerDefaultPosition = GetDefaultPosition();
            SelfInstance = InstantiatePlayer(NickNameManager.NickName, HttpManager.SerialNumber, joinedTime, PlayerDefaultPosition, PlazaRoomController.DefaultDirection, ConfigManager.GetDressDataIDs(PlayerManager.Player));
            UserInstanceDictionary.Add(SFSManager.GardenSmartFox.User.Id, SelfInstance);
            SendInstantiateRequset(-1);
            SelfInstance.Player.transform.SetLZ(SelfInstance.Player.transform.localPosition.z - SelfInstanceOffset);
            JoinRoomResult = JoinRoomResult.Succeed;
            TryEnterPlazaRoom();
            DelayCall.stopCoroutine(JoinRoomCoroutine);
        }
    }

    /// <summary>
    /// Records the first error while Pending; later errors or timeouts change nothing.
    /// </summary>
    public void OnJoinPlazaRoomError(JoinRoomResult joinRoomResult)
    {
        if (JoinRoomResult == JoinRoomResult.Pending)
        {
            JoinRoomResult = joinRoomResult;
            TryEnterPlazaRoom();
            DelayCall.stopCoroutine(JoinRoomCoroutine);
        }
    }

    /// <summary>
    /// Returns the leaving user's avatar to the pool. The Dictionary indexer throws
    /// KeyNotFoundException for an id that is not present.
    /// </summary>
    public void OnUserExitPlazaRoom(int userID)
    {
        UserInstanceDictionary[userID].Save();
        UserInstanceDictionary.Remove(userID);
    }

    /// <summary>
    /// Answers a newcomer with the local avatar's state, addressed to that sender so the newcomer
    /// can create it.
    /// </summary>
    public void OnUserEnterPlazaRoom(int senderID)
    {
        SendInstantiateRequset(senderID);
    }

    /// <summary>
    /// Ignores unknown senders and the local user's own echo. Otherwise it applies whichever of the
    /// hashed destination and outfit keys the parameter carries; both may be present.
    /// </summary>
    public void Synchronize(int senderID,  ISFSObject parameter)
    {
        if (!UserInstanceDictionary.ContainsKey(senderID))
        {
            return;
        }
        if (SFSManager.GardenSmartFox.User.Id == senderID) { return; }
        if (parameter.ContainsKey(InfoLabel.Destination.GetHashString()))
        {
            Vector3 destination = DataParse.ToVector(parameter.GetUtfString(InfoLabel.Destination.GetHashString()));
            SynchronizeDestination(destination, senderID);
        }

        if (parameter.ContainsKey(InfoLabel.Close.GetHashString()))
        {
            List<int> closeIDs = parameter.GetIntArray(InfoLabel.Close.GetHashString()).ToList();
            SynchronizeClose(closeIDs, senderID);
        }
    }

    /// <summary>
    /// Each outfit id is looked up in CloseItemDictionary and put on its body part of the sender's
    /// avatar.
    /// </summary>
    public void SynchronizeClose(List<int> closeIDs, int senderID)
    {
        Player player = UserInstanceDictionary[senderID].Player;
        foreach (int closeID in closeIDs)
        {
            CloseItem closeItem = PlayerManager.CloseItemDictionary[closeID];
            player.ChangeClose(closeItem.BodyPart, closeItem.ArmatureName);
        }
    }

    public void SynchronizeDestination(Vector3 destination, int senderID)
    {
        UserInstanceDictionary[senderID].MoveTo(destination);
    }
    #endregion

    #region Information Synchronize System
    /// <summary>
    /// The id becomes an enum name through Enum.GetName, which is used both as the animation key
    /// and in the log text. The sender is shown as the local "self" label or the avatar's nickname.
    /// The line goes to the info box with infinite duration, and into the current-info label in the
    /// sender's colour.
    /// </summary>
    public void ReceiveExpression(int expressionID, int senderID)
    {
        PlazaRoomPlayer instance = UserInstanceDictionary[senderID];
        string expressionName = System.Enum.GetName(typeof(ExpressionID), expressionID);
        instance.Player.ChangeExpression(expressionName, ExpressionDuration);
        string name = senderID == SFSManager.GardenSmartFox.User.Id ? Language.GetStr(LanguageLabel.UI__X_Self) : instance.NickName;
        string message = string.Format("{0}:　<({1}按钮)>", name, expressionName);
        Color color = senderID == SFSManager.GardenSmartFox.User.Id ? Lib.SelfMessage : Lib.OtherMessage;
        //插入Info面板
        InfoBoxManager.PlazaRoomInfoBox.Display(message, float.PositiveInfinity, color, ResourceManager.LoadSprite(ResourceLabel.Expression, Folder.Scene));
        Text lab = ResourceManager.Get<Text>(CanvasLabel.X_CurrentInfoLab);
        lab.color = color;
        lab.text = message;
    }


    /// <summary>
    /// Shows the raw text in the sender's bubble, then logs it with the sender's name in front. The
    /// colour depends on whether the sender is the local user.
    /// </summary>
    public void ReceivePublicMessage(string message, int senderID)
    {
        Color color = senderID == SFSManager.GardenSmartFox.User.Id ? Lib.SelfMessage : Lib.OtherMessage;
        PlazaRoomPlayer instance = UserInstanceDictionary[senderID];
        instance.ShowMessage(color, message);
        string name = senderID == SFSManager.GardenSmartFox.User.Id ? Language.GetStr(LanguageLabel.UI__X_Self) : instance.NickName;
        message = string.Format("{0}:　{1}", name, message);
        InfoBoxManager.PlazaRoomInfoBox.Display(message, float.PositiveInfinity, color, ResourceManager.LoadSprite(ResourceLabel.Expression, Folder.Scene));
        ResourceManager.SetText(CanvasLabel.X_CurrentInfoLab, message);
        Text lab = ResourceManager.Get<Text>(CanvasLabel.X_CurrentInfoLab);
        lab.color = color;
        lab.text = message;
    }

    /// <summary>
    /// Creates a remote avatar from its broadcast and skips the local user's own. Dictionary.Add
    /// throws if that sender already has an avatar.
    /// </summary>
    public void OnInstantiate(int senderID, ISFSObject parameter)
    {
        if (SFSManager.GardenSmartFox.User.Id == senderID) { return; }

        UserInstanceDictionary.Add(senderID, InstantiatePlayer(parameter));
    }

    public void SendExpression(ExpressionID expressionID)
    {
        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.SendExpression(expressionID);
    }

    /// <summary>
    /// Returns false and shows a warning for null or empty text; otherwise the text passes through
    /// StringFilter before it is sent.
    /// </summary>
    public bool SendPublicMessage(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__CannotEmpty), null, null, null, null, true);
            return false;
        }
        message = StringFilter.GetFilteredString(message);

        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.SendPublicMessage(message);
        return true;
    }
    #endregion

    #region Networking
    /// <summary>
    /// Broadcasts a snapshot of the local avatar: outfit, serial number, join time, position,
    /// direction and nickname. If the avatar is walking, the destination is also sent so the
    /// receiver's copy carries on the walk.
    /// </summary>
    public void SendInstantiateRequset(int receiverID)
    {
        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.SendInstantiateRequset(GardenSmartFox.User.Id,
            ConfigManager.GetDressDataIDs(SelfInstance.Player).ToArray(), 
            HttpManager.SerialNumber, 
            SelfInstance.JoinedTime, 
            SelfInstance.Player.transform.position, 
            SelfInstance.Player.PlayerDirection, 
            NickNameManager.NickName, 
            receiverID);
        if (SelfInstance.IsMoving)
        {
            SendSynchronizeDestination(SelfInstance.Destination);
        }
    }

    public void SendSynchronizeDestination(Vector3 destination)
    {
        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.SendSynchronizeDestination(GardenSmartFox.User.Id, destination);
    }
    #endregion

    #region Instance
    /// <summary>
    /// Takes a player rig from the pool, builds a Player component on it if it has none, and
    /// dresses it with each outfit id. It then turns off colliders, places and flips it, enables
    /// the shadow at ShaowLocalZ, scales it, and wraps it with its HUD objects.
    /// </summary>
    public PlazaRoomPlayer InstantiatePlayer(string nickName, string serialNumber, DateTime joinedTime, Vector3 position, PlayerDirection direction, List<int> dressDataIDs)
    {
        Transform plazaRoomTransform = ResourceManager.Get<Transform>(PlazaRoomLabel.PlazaRoom, false);
        Transform rigTransform = ResourceManager.Get(ResourceLabel.Player, Folder.Scene, false, plazaRoomTransform.transform, false, ObjType.Player, null);
        Player player = rigTransform.GetComponent<Player>();
        if (player == null)
        {
            player = rigTransform.AddScript<Player>();
            player.Build();
        }
        foreach (int dressDataID in dressDataIDs)
        {
            CloseItem closeItem = PlayerManager.CloseItemDictionary[dressDataID];
            closeItem.ChangeDress(player);
        }

        player.SetAllCollider(false);
        player.transform.position = position;
        player.Flip(direction);
        player.ActiveShadow();
        player.Shadow.SetLZ(ShaowLocalZ);

        rigTransform.localScale = PlazaRoomPlayerScale;
        return new PlazaRoomPlayer(player, nickName, serialNumber, joinedTime);
    }

    /// <summary>
    /// Decodes a broadcast into the arguments of the overload above; the join time is rebuilt from
    /// the long as DateTime ticks.
    /// </summary>
    public PlazaRoomPlayer InstantiatePlayer(ISFSObject parameter)
    {
        List<int> dressDataIDs = ConfigManager.GetDressDataIDs(parameter);
        Vector3 position = DataParse.ToVector(parameter.GetUtfString(InfoLabel.Position.GetHashString()));
        PlayerDirection direction = (PlayerDirection)parameter.GetInt(InfoLabel.PlayerDirection.GetHashString());
        string nickName = parameter.GetUtfString(InfoLabel.NickName.GetHashString());
        string serialNumber = parameter.GetUtfString(InfoLabel.SerialNumber.GetHashString());
        DateTime joinedTime = new DateTime(parameter.GetLong(InfoLabel.JoinedTime.GetHashString()));
        return InstantiatePlayer(nickName, serialNumber, joinedTime, position,direction, dressDataIDs);
    }


    #endregion

    #region Other
    /// <summary>
    /// For example, an offset of 0.0005 is added to the z of the default-position marker; x and y
    /// are kept.
    /// </summary>
    public static Vector3 GetDefaultPosition()
    {
        float offset = UnityEngine.Random.Range(MinZOffset, MaxZOffset);
        Vector3 position = ResourceManager.Get<Transform>(PlazaRoomLabel.PlazaRoomDefaultPosition).position;
        position.z += offset;
        return position;
    }

    /// <summary>
    /// If coins are below the visit cost, shows a shortage bubble. Otherwise it asks for
    /// confirmation, and on confirm runs ExitToVisit and then the caller's callback.
    /// </summary>
    public void TryExitToVisit(string visiteeSerialNumber, Action onExitToVisit)
    {
        if (Manager.Coin < VisitManager.VisitCost)
        {
            Bubble.Show(null, null, null, Lib.GoldSprite, null, null, true);
            Bubble.Lab3.text = Language.GetStr(LanguageLabel.Common__ShortCoin);
            Bubble.Lab3.SetActive(true);
        }
        else
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.PlazaroomMemberItem__VisitWarning), null, null, () =>
            {
                ExitToVisit(visiteeSerialNumber);
                onExitToVisit();
            }, null, true);
        }
    }

    /// <summary>
    /// Only sets the flag and the visitee, then asks the server to leave; ExitPlazaRoom reads both
    /// later.
    /// </summary>
    public void ExitToVisit(string visiteeSerialNumber)
    {
        SFSManager.GardenSmartFox.PlazaRoomController.ExitToVisitFlag = true;
        SFSManager.GardenSmartFox.PlazaRoomController.VisiteeSerialNumber = visiteeSerialNumber;
        SFSManager.GardenSmartFox.PlazaRoomController.LeavePlazaRoom();
    }
    #endregion
    /// <summary>
    /// One avatar together with its pooled nickname label and chat bubble, which follow anchor
    /// children of the player through HudTarget.
    /// </summary>
    public class PlazaRoomPlayer
    {
        public string NickName;
        public string SerialNumber;
        public DateTime JoinedTime;
        public Player Player;
        public Transform NickNameTransform;
        public List<TweenRoot> TweenRoots;
        public BestfitText MessageLab;
        public Transform MessageBox;
        public float Speed = 1.0f;
        public bool IsMoving;
        public Vector3 Destination;
        /// <summary>
        /// Delay passed to DelayCall before the chat bubble fades back out.
        /// </summary>
        public float MessgeTime = 3;
        public TweenVec MoveTween;
        public Coroutine MessgeCoroutine;

        /// <summary>
        /// The label shows the Unnamed text when the nickname is empty, but the member panel gets
        /// the raw nickname. Only users whose serial number differs from the local one are added to
        /// that panel.
        /// </summary>
        public PlazaRoomPlayer(Player player, string nickname, string serialNumber, DateTime joinedTime)
        {
            Player = player;
            SerialNumber = serialNumber;
            JoinedTime = joinedTime;
            TweenRoots = new List<TweenRoot>();

            NickNameTransform = ResourceManager.Get(ResourceLabel.NickName, Folder.UI, false, ResourceManager.Get<Transform>(CanvasLabel.W_HudParent), false, ObjType.NickName, null);
            HudTarget hudTarget = NickNameTransform.GetComponent<HudTarget>();
            if (hudTarget == null)
            {
                hudTarget = NickNameTransform.AddComponent<HudTarget>();
            }
            hudTarget.PosTra = Player.ChildDic[PlayerLabel.NickName];
            hudTarget.SetPosition();
            this.NickName = string.IsNullOrEmpty(nickname) ? Language.GetStr(LanguageLabel.UI__Unnamed) : nickname;
            NickNameTransform.GetComponent<Text>().text = NickName;
            if (serialNumber != HttpManager.SerialNumber)
            {
                PlazaroomMemberPanel.AddMemberItem(nickname, serialNumber, joinedTime);
            }
            MessageBox = ResourceManager.Get(ResourceLabel.MessageBox, Folder.UI, false, ResourceManager.Get<Transform>(CanvasLabel.W_HudParent), false, ObjType.MessageBox, null);
            MessageLab = MessageBox.GetComponentInChildren<BestfitText>(true);
            MessageLab.VerticalMinSize = PlazaRoomController.MinMessageFontSize;
            MessageLab.VerticalMaxSize = PlazaRoomController.MaxMessageFontSize;
            hudTarget = MessageBox.GetComponent<HudTarget>();
            if (hudTarget == null)
            {
                hudTarget = MessageBox.AddComponent<HudTarget>();
            }
            hudTarget.PosTra = Player.ChildDic[PlayerLabel.MessageBox];
            // The bubble's fade runs from alpha 0 to 1 over 0.25, and ShowMessage and the delayed
            // hide play it forward and back.
            MessageBox.CreateTweenCG(0, 1, 0.25f, true, true, Curve.EaseOutQuad).InOrigin = true;
        }


        /// <summary>
        /// Returns an avatar to the pool: pauses every tween it started, saves the player and HUD
        /// objects, and removes its member entry. It then resets the idle animation and shadow, and
        /// moves the expression mesh back under the player root.
        /// </summary>
        public void Save()
        {
            foreach (TweenRoot tweenRoot in TweenRoots)
            {
                tweenRoot.Pause();
            }
            ResourceManager.Save(Player);
            ResourceManager.Save(NickNameTransform);
            ResourceManager.Save(MessageBox);
            if (SerialNumber != HttpManager.SerialNumber)
            {
                PlazaroomMemberPanel.SaveMemberItem(SerialNumber);
            }
            Player.PlayAnim(Player.IdleAnimationName);
            Player.DeactiveShadow();
            Player.Shadow.SetLZ(0);
            Player.ExpressionMeshFilter.transform.parent = Player.transform;
        }
        /// <summary>
        /// Moves within 0.0005 of the current spot are ignored. Duration is distance / 1.5, clamped
        /// to 0.25 to 100, then divided by Speed. For example, a distance of 3 gives 2, and 0.3
        /// gives 0.2, which is clamped up to 0.25. Each tween is kept in TweenRoots so Save can
        /// pause it, and StopMove runs when it finishes.
        /// </summary>
        public void MoveTo(Vector3 destination)
        {
            if (destination.Equal(Player.transform.position, 0.0005f))
            {
                return;
            }
            if (destination.x > Player.transform.position.x)
            {
                Player.Flip(PlayerDirection.Right);
            }
            else
            {
                Player.Flip(PlayerDirection.Left);
            }
            float xDistance = Mathf.Abs(destination.x - Player.transform.position.x);
            float yDistance = Mathf.Abs(destination.y - Player.transform.position.y);
            float distance = Mathf.Sqrt(xDistance * xDistance + yDistance * yDistance);
            float duration = Mathf.Clamp(distance / 1.5f, 0.25f, 100) / Speed;
            MoveTween = Player.transform.CreateTweenVec3D(destination, duration, false, true, true, Curve.EaseOutQuad);
            MoveTween.StartForward();
            MoveTween.AddEventOnetime(EventType.ForwardFinish, StopMove);
            TweenRoots.Add(MoveTween);
            IsMoving = true;
            Destination = destination;
            Player.PlayAnim(Player.WalkAnimationName);
        }
        public void StopMove()
        {
            IsMoving = false;
            Player.PlayAnim(Player.IdleAnimationName);
        }

        /// <summary>
        /// Cancels any pending hide so a new message gets the full display time before the bubble
        /// fades back.
        /// </summary>
        public void ShowMessage(Color color, string message)
        {
            if (MessgeCoroutine != null)
            {
                Auxiliary.Instance.StopCoroutine(MessgeCoroutine);
            }
            MessageLab.text = message;
            MessageLab.color = color;
            ExtensionAnim.TweenForCG(MessageBox);
            MessgeCoroutine = Auxiliary.Instance.DelayCall(() => { ExtensionAnim.TweenBacCG(MessageBox); }, MessgeTime);
        }
    }
}
