/*
 * Builds SmartFox request objects for the plaza and hands them to GardenSmartFox.AddRequest: room
 * lists, room creation and joining, in-room info messages, chests, and system chests. It also
 * unpacks server events from each event's DefaultParams object and passes the fields to
 * PlazaRoomManager, ChestManager, RobotManager or the PlazaRoomController. Every outgoing request
 * names its command by an enum value's GetHashCode stored under CommandID. In-room messages are
 * wrapped by WrapInfoRequest under a SendInfo command and unwrapped by OnReceiveInfo, which picks
 * a handler by InfoID. A successful join stores an SFSRoom in CurrentPlazaRoom, and the
 * instantiate message needs that room's ID.
 */
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Core;
using UnityEngine;
using System;

public class PlazaRoomEvent
{
    public static string PlazaRoomGroupID = "Default";

    /// <summary>
    /// Set only by OnJoinPlazaRoomSucceed and read only by SendInstantiateRequset; the other
    /// in-room sends take their room ID from PlazaRoomController.CurrentPlazaRoom instead.
    /// </summary>
    public Room CurrentPlazaRoom;

    /// <summary>
    /// Owner whose GardenSmartFox queues most requests here; CreateRoom queues through the static
    /// SFSManager.GardenSmartFox instead.
    /// </summary>
    public SFSEventManager SFSEventManager;

    public PlazaRoomEvent(SFSEventManager eventManager)
    {
        SFSEventManager = eventManager;
    }

    #region GetRoomData

    /// <summary>
    /// 获取大厅可用的房间
    /// </summary>
    /// <param name="startIndex"></param>
    public void GetRoomData(int startIndex)
    {
        // Only the command and the start index, under Data, travel in this request; it is queued
        // as Immediate with no request name.
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.GetRoomData.GetHashCode());
        sfsObject.PutInt(SFSLabel.Data, startIndex);
        SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
    }

    /// <summary>
    /// 获取大厅可用的自定义房间
    /// </summary>
    /// <param name="startIndex"></param>
    public void GetCustomRoomData(int startIndex, long serialNumber)
    {
        // Same shape as GetRoomData, plus the caller's serial number as a long under UserID.
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.GetCustomRoomData.GetHashCode());
        sfsObject.PutInt(SFSLabel.Data, startIndex);
        sfsObject.PutLong(SFSLabel.UserID, serialNumber);
        SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
    }


    /// <summary>
    /// 获取大厅某房间的满人状态
    /// </summary>
    /// <param name="databaseRoomIDs"></param>
    public void GetRoomFullStatus(List<int> databaseRoomIDs)
    {
        var sfsObject = new SFSObject();

        // The room IDs go out as one int array under DataArray; an empty list still sends a
        // request, carrying an empty array.
        sfsObject.PutIntArray(SFSLabel.DataArray, databaseRoomIDs.ToArray());
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.GetRoomFullStatus.GetHashCode());

        SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
    }

    public void OnReceiveRoomData(BaseEvent baseEvent)
    {
        // The DataArray is handed to PlazaRoomManager as a raw SFSArray; parsing the rooms is left
        // to it.
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;
        var sfsArray = sfsObject.GetSFSArray(SFSLabel.DataArray);
        PlazaRoomManager.OnReceiveNormalRoomData(sfsArray);
    }

    public void OnReceiveCustomRoomData(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;
        var sfsArray = sfsObject.GetSFSArray(SFSLabel.DataArray);
        PlazaRoomManager.OnReceiveCustomRoomData(sfsArray);
    }

    public void OnReceiveRoomFullStatus(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;

        // Room IDs arrive under Data and booleans under DataArray; both go to PlazaRoomManager as
        // lists in the order received, leaving any pairing by index to it.
        var fullStatus = sfsObject.GetIntArray(SFSLabel.Data);

        var result = sfsObject.GetBoolArray(SFSLabel.DataArray);

        PlazaRoomManager.OnReceiveRoomFullStatus(fullStatus.ToList(), result.ToList());
    }

    #endregion

    #region CreateRoom

    public void CreateRoom(string roomName, long serialNumber, int duration, int maxPlayer, int value)
    {
        // The request is built and queued inside the action given to ExecuteAfterCheckConection,
        // so nothing is created unless that method invokes the action.
        SFSManager.GardenSmartFox.ExecuteAfterCheckConection(()=>
        {
        var sfsObject = new SFSObject();

        sfsObject.PutUtfString(SFSLabel.RoomName, roomName);
        sfsObject.PutLong(SFSLabel.UserID, serialNumber);
        // Duration and MaxPlayer are keyed by gd_room fields rather than SFSLabel, and the chest
        // value goes under ChestValue.
        sfsObject.PutInt(gd_room.Duration, duration);
        sfsObject.PutInt(gd_room.MaxPlayer, maxPlayer);
        sfsObject.PutInt(SFSLabel.ChestValue, value);
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.CreateRoom.GetHashCode());

            SFSManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
        },
        (bool succeed, BaseEvent baseEvent) =>
       {
           // Both callbacks act only when succeed is false, routing the event to
           // OnCreateRoomError; a true result does nothing here.
           if (!succeed)
           {
               SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.OnCreateRoomError(baseEvent);
           }
       },
        (bool succeed, BaseEvent baseEvent) =>
       {
           if (!succeed)
           {
               SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.OnCreateRoomError(baseEvent);
           }
       }
       );
    }

    public void OnCreateRoomError(BaseEvent baseEvent)
    {
        // The event is ignored; PlazaRoomManager is only told that creation failed.
        PlazaRoomManager.OnCreateRoomError();
    }

    public void OnCreateRoomSucceed(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;

        // RoomData is built from the whole response object, not a nested field.
        var roomData = new RoomData(sfsObject);

        PlazaRoomManager.OnCreateRoomSucceed(roomData);
    }

    #endregion

    #region JoinPlazaRoom

    public void JoinPlazaRoom(int databaseRoomID)
    {
        // Same deferred pattern as CreateRoom: the JoinRoom request carries only the database room
        // ID, and either callback reporting failure goes to OnJoinPlazaRoomError.
        SFSManager.GardenSmartFox.ExecuteAfterCheckConection(() =>
        {
            var sfsObject = new SFSObject();
            sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.JoinRoom.GetHashCode());
            sfsObject.PutInt(SFSLabel.DatabaseRoomID, databaseRoomID);
            SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
        },
        (bool succeed, BaseEvent baseEvent) =>
        {
            if (!succeed)
            {
                OnJoinPlazaRoomError(baseEvent);
            }
        },
            (bool succeed, BaseEvent baseEvent) =>
            {
                if (!succeed)
                {
                    OnJoinPlazaRoomError(baseEvent);
                }
            }
            );
    }
    public void OnJoinPlazaRoomSucceed(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;

        var roomID = sfsObject.GetInt(SFSLabel.RoomID);

        // The DateTime long is turned into its decimal string, for example 1234 into "1234",
        // because DateUtil.GetTimeFromSeconds takes a string.
        var startTimeString = sfsObject.GetLong(SFSLabel.DateTime).ToString();

        var startTime = DateUtil.GetTimeFromSeconds(startTimeString);

        // A client-side SFSRoom is made from the server's room ID, with a name from a random float
        // between 1 and 100 as text. It is stored in CurrentPlazaRoom before the controller hears
        // of the join, so sends made during that call already see it.
        var roomTest = new SFSRoom(roomID, UnityEngine.Random.Range(1f, 100f).ToString());
        CurrentPlazaRoom = roomTest;
        SFSEventManager.GardenSmartFox.PlazaRoomController.OnJoinPlazaRoom(roomTest, startTime);
    }

    public void OnJoinPlazaRoomError(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;
        var error = sfsObject.GetInt(SFSLabel.Error);
        // The Error int is cast straight to JoinRoomResult; a value with no matching member still
        // casts and yields an unnamed enum value.
        var joinRoomResult = (JoinRoomResult)error;

        SFSEventManager.GardenSmartFox.PlazaRoomController.OnJoinPlazaRoomError(joinRoomResult);
    }

    #endregion

    #region OnLeaveRoom

    public void OnLeaveRoom(BaseEvent baseEvent)
    {
        // Leaving the room is reported to the controller as a lost connection.
        SFSEventManager.GardenSmartFox.PlazaRoomController.OnConectionLost(baseEvent);
    }

    public void OnOtherExitRoom(BaseEvent baseEvent)
    {
        var sfsObject = (ISFSObject)baseEvent.Params[SFSLabel.DefaultParams];
        var userID = sfsObject.GetInt(SFSLabel.UserID);

        // Events carrying the local user's own ID are skipped, so the controller only hears about
        // other users; OnOtherEnterRoom applies the same filter.
        if (userID != SFSManager.GardenSmartFox.User.Id)
        {
            SFSEventManager.GardenSmartFox.PlazaRoomController.OnUserExitPlazaRoom(userID);
        }
    }

    public void OnOtherEnterRoom(BaseEvent baseEvent)
    {
        var sfsObject = (ISFSObject)baseEvent.Params[SFSLabel.DefaultParams];
        var userID = sfsObject.GetInt(SFSLabel.UserID);
        if (userID != SFSManager.GardenSmartFox.User.Id)
        {
            SFSEventManager.GardenSmartFox.PlazaRoomController.OnUserEnterPlazaRoom(userID);
        }
    }

    #endregion

    #region Send Info

    /// <summary>
    /// 实例化
    /// </summary>
    /// <param name="senderID"></param>
    /// <param name="position"></param>
    /// <param name="receiverID"></param>
    public void SendInstantiateRequset(int senderID, int[] dressDataIDs, string serialNumber, DateTime joinedTime, Vector3 position, PlayerDirection direction, string nickname, int receiverID)
    {
        // Payload keys come from InfoLabel.GetHashString, and the receiving handlers read SenderID
        // with the same call, so both sides must use matching labels. The join time goes as
        // DateTime.Ticks in 100-nanosecond units, not as the seconds value read in
        // OnJoinPlazaRoomSucceed.
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.InfoID, InfoID.Instantiate.GetHashCode());
        sfsObject.PutInt(InfoLabel.SenderID.GetHashString(), senderID);
        sfsObject.PutIntArray(InfoLabel.Close.GetHashString(), dressDataIDs);
        sfsObject.PutUtfString(InfoLabel.Position.GetHashString(), position.ToStr());
        sfsObject.PutInt(InfoLabel.PlayerDirection.GetHashString(), (int)direction);
        sfsObject.PutUtfString(InfoLabel.NickName.GetHashString(), nickname);
        sfsObject.PutUtfString(InfoLabel.SerialNumber.GetHashString(), serialNumber);
        sfsObject.PutLong(InfoLabel.JoinedTime.GetHashString(), joinedTime.Ticks);

        // Addressed to receiverID in CurrentPlazaRoom, so OnJoinPlazaRoomSucceed must have run
        // first; before that the field is null.
        SFSEventManager.GardenSmartFox.AddRequest(WrapInfoRequest(CurrentPlazaRoom.Id, receiverID, sfsObject), RequestType.Immediate, null, BatchOption.Always);
    }

    /// <summary>
    /// 同步角色位置
    /// </summary>
    /// <param name="senderID"></param>
    /// <param name="destination"></param>
    public void SendSynchronizeDestination(int senderID, Vector3 destination)
    {
        var sfsObject = new SFSObject();
        // SendSynchronizeClose uses this same Synchronize InfoID with a Close array instead of a
        // destination, so OnSynchronize receives both kinds of update.
        sfsObject.PutInt(SFSLabel.InfoID, InfoID.Synchronize.GetHashCode());
        sfsObject.PutInt(InfoLabel.SenderID.GetHashString(), senderID);
        sfsObject.PutUtfString(InfoLabel.Destination.GetHashString(), destination.ToStr());
        
        // Sends only when the controller has a current room; otherwise the update is dropped with
        // a warning.
        if(SFSEventManager.GardenSmartFox.PlazaRoomController.CurrentPlazaRoom!=null)
        {
        // Target -1 is used here and in the other room-wide sends, in place of a single receiver's
        // ID.
        var sendsfsObject = WrapInfoRequest(SFSEventManager.GardenSmartFox.PlazaRoomController.CurrentPlazaRoom.Id, -1, sfsObject);
        // Position updates are queued as BatchAndOverride under the SynchronizePosition name with
        // BatchOption.TryNot, unlike the Immediate sends elsewhere.
        SFSEventManager.GardenSmartFox.AddRequest(sendsfsObject, RequestType.BatchAndOverride, RequestName.SynchronizePosition, BatchOption.TryNot);
        }
        else
        {
            Debug.LogWarning("null");
        }
    }

    /// <summary>
    /// 同步角色装扮
    /// </summary>
    /// <param name="closeIDs"></param>
    public void SendSynchronizeClose(List<int> closeIDs)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.InfoID, InfoID.Synchronize.GetHashCode());
        // The sender is the local user from GardenSmartFox.User.Id rather than a parameter, as in
        // SendExpression and SendPublicMessage.
        sfsObject.PutInt(InfoLabel.SenderID.GetHashString(), SFSEventManager.GardenSmartFox.User.Id);
        sfsObject.PutIntArray(InfoLabel.Close.GetHashString(), closeIDs.ToArray());

        // Requires PlazaRoomController.CurrentPlazaRoom to be set; clothing updates are queued as
        // BatchAndOverride under SynchronizeClose with BatchOption.Always.
        var sendsfsObject = WrapInfoRequest(SFSEventManager.GardenSmartFox.PlazaRoomController.CurrentPlazaRoom.Id, -1, sfsObject);
        SFSEventManager.GardenSmartFox.AddRequest(sendsfsObject, RequestType.BatchAndOverride, RequestName.SynchronizeClose, BatchOption.Always);
    }

    public void SendExpression(ExpressionID expressionID)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.InfoID, InfoID.ReceiveExpression.GetHashCode());
        sfsObject.PutInt(InfoLabel.SenderID.GetHashString(), SFSEventManager.GardenSmartFox.User.Id);
        // The expression travels as its enum's GetHashCode, and OnReceiveExpression reads it back
        // as a plain int.
        sfsObject.PutInt(InfoLabel.Expression.GetHashString(), expressionID.GetHashCode());

        var sendsfsObject = WrapInfoRequest(SFSEventManager.GardenSmartFox.PlazaRoomController.CurrentPlazaRoom.Id, -1, sfsObject);
        SFSEventManager.GardenSmartFox.AddRequest(sendsfsObject, RequestType.Immediate, null, BatchOption.Always);
    }

    public void SendPublicMessage(string message)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.InfoID, InfoID.ReceivePublicMessage.GetHashCode());
        sfsObject.PutInt(InfoLabel.SenderID.GetHashString(), SFSEventManager.GardenSmartFox.User.Id);
        sfsObject.PutUtfString(InfoLabel.Message.GetHashString(), message);

        var sendsfsObject = WrapInfoRequest(SFSEventManager.GardenSmartFox.PlazaRoomController.CurrentPlazaRoom.Id, -1, sfsObject);
        SFSEventManager.GardenSmartFox.AddRequest(sendsfsObject, RequestType.Immediate, null, BatchOption.Always);
    }


    #endregion

    #region Receive Info

    public void OnReceiveInfo(BaseEvent baseEvent)
    {
        // Info payloads arrive nested under Data of DefaultParams, the inverse of WrapInfoRequest,
        // and are routed by InfoID. An ID matching none of the four branches is ignored.
        var info = (baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject).GetSFSObject(SFSLabel.Data);
        var infoID = info.GetInt(SFSLabel.InfoID);
        if (infoID == InfoID.Instantiate.GetHashCode())
        {
            OnInstantiate(info);
        }
        else if (infoID == InfoID.Synchronize.GetHashCode())
        {
            OnSynchronize(info);
        }
        else if (infoID == InfoID.ReceiveExpression.GetHashCode())
        {
            OnReceiveExpression(info);
        }
         else if (infoID == InfoID.ReceivePublicMessage.GetHashCode())
        {
            OnReceivePublicMessage(info);
        }
    }

    /// <summary>
    ///  实例化
    /// </summary>
    /// <param name="arg"></param>
    public void OnInstantiate(ISFSObject arg)
    {
        // Only the sender ID is read here; the controller receives the whole object and reads the
        // remaining fields itself.
        var senderID = arg.GetInt(InfoLabel.SenderID.GetHashString());
        SFSEventManager.GardenSmartFox.PlazaRoomController.OnInstantiate(senderID, arg);
    }

    /// <summary>
    ///  同步
    /// </summary>
    /// <param name="arg"></param>
    public void OnSynchronize(ISFSObject arg)
    {
        var senderID = arg.GetInt(InfoLabel.SenderID.GetHashString());
        SFSEventManager.GardenSmartFox.PlazaRoomController.Synchronize(senderID, arg);
    }

    public void OnReceiveExpression(ISFSObject arg)
    {
        var senderID = arg.GetInt(InfoLabel.SenderID.GetHashString());
        var expressionID = arg.GetInt(InfoLabel.Expression.GetHashString());
        // The controller takes the expression first and the sender second, the reverse of the
        // order they are read.
        SFSEventManager.GardenSmartFox.PlazaRoomController.ReceiveExpression(expressionID, senderID);
    }

    public void OnReceivePublicMessage(ISFSObject arg)
    {
        var senderID = arg.GetInt(InfoLabel.SenderID.GetHashString());
        var message = arg.GetUtfString(InfoLabel.Message.GetHashString());
        // The message text is read with the same GetHashString key SendPublicMessage wrote it
        // under.
        SFSEventManager.GardenSmartFox.PlazaRoomController.ReceivePublicMessage(message, senderID);
    }

    #endregion

    #region Chest

    public void CreateChest(int round, int value, ChestType type, int databaseRoomID, long serialNumber, Vector3 position)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.CreateChest.GetHashCode());
        sfsObject.PutInt(gd_chest.Round, round);
        sfsObject.PutInt(gd_chest.Value, value);
        // The chest type travels as its enum's GetHashCode, and the position is formatted with
        // ToStr(2), whereas the other position sends call ToStr() with no argument.
        sfsObject.PutInt(gd_chest.Type, type.GetHashCode());
        sfsObject.PutInt(SFSLabel.DatabaseRoomID, databaseRoomID);
        sfsObject.PutLong(SFSLabel.UserID, serialNumber);
        sfsObject.PutUtfString(gd_chest.Position, position.ToStr(2));

        SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
    }

    public void OnCreateChestError(BaseEvent baseEvent)
    {
        // Both chest-creation handlers ignore the event and only signal ChestManager.
        ChestManager.OnCreateChestError();
    }

    public void OnCreateChestSucceed(BaseEvent baseEvent)
    {
        ChestManager.OnCreateChestSucceed();
    }

    public void OnReceiveNewChest(BaseEvent baseEvent)
    {
        var sfsObject = (ISFSObject)baseEvent.Params[SFSLabel.DefaultParams];
        // The new chest's fields are nested under Data and parsed by ChestData.
        var chestData = new ChestData(sfsObject.GetSFSObject(SFSLabel.Data));
        ChestManager.OnReceiveNewChest(chestData);
    }

    public void GetChestExpireStatus(List<long> chestIDs)
    {
        // Deferred like CreateRoom, but passes null for both callbacks.
        SFSManager.GardenSmartFox.ExecuteAfterCheckConection(()=>
        {
            var sfsObject = new SFSObject();

            sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.GetChestExpireStatus.GetHashCode());
            // Chest IDs go as a long array, and OnReceiveChestExpireStatus reads its DataArray
            // back as longs too.
            sfsObject.PutLongArray(SFSLabel.DataArray, chestIDs.ToArray());

            SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
        },
        null,
        null);
    }

    public void OnReceiveChestExpireStatus(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;

        var chestIDs = sfsObject.GetLongArray(SFSLabel.DataArray);

        ChestManager.OnReceiveChestExpireStatus(chestIDs.ToList());
    }

    /// <summary>
    /// Static, so the award request object can be built without an instance; GetChestAward queues
    /// exactly this object.
    /// </summary>
    public static SFSObject WrapChestAwardArg(long chestID)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.GetChestAward.GetHashCode());
        sfsObject.PutLong(gd_chest.ID, chestID);
        return sfsObject;
    }

    /// <summary>
    /// 领取箱子
    /// </summary>
    /// <param name="chestID"></param>
    public void GetChestAward(long chestID)
    {
        var sfsObject = WrapChestAwardArg(chestID);

        SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
    }

    public void GetAllChestData(int databaseRoomID)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.GetAllChestData.GetHashCode());
        sfsObject.PutInt(SFSLabel.DatabaseRoomID, databaseRoomID);

        SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
    }

    /// <summary>
    /// 查询是否为领奖刷新
    /// </summary>
    /// <param name="databaseRoomIDs"></param>
    public void CheckChestRefund(List<int> databaseRoomIDs)
    {
        // Deferred with null callbacks; the request pairs the player's serial number with the list
        // of database room IDs.
        SFSManager.GardenSmartFox.ExecuteAfterCheckConection(() =>
        {
            var sfsObject = new SFSObject();

            sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.CheckChestRefund.GetHashCode());
            // HttpManager.SerialNumber is a string; long.Parse throws a FormatException inside the
            // deferred action if it is not a plain integer.
            sfsObject.PutLong(SFSLabel.UserID, long.Parse(HttpManager.SerialNumber));
            sfsObject.PutIntArray(SFSLabel.DataArray, databaseRoomIDs.ToArray());

            SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
        },
        null,
        null);
    }

    public void OnReceiveChestAward(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;
        // The award amount is an int under Data, and the chest ID is a long under ChestID.
        var award = sfsObject.GetInt(SFSLabel.Data);
        var chestID = sfsObject.GetLong(SFSLabel.ChestID);

        ChestManager.ReceiveChestAward(award, chestID);
    }

    public void OnReceiveAllChestData(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;

        var sfsArray = sfsObject.GetSFSArray(SFSLabel.DataArray);

        var chestDatas = new List<ChestData>();
        // Each array element becomes one ChestData in order; an empty array hands ChestManager an
        // empty list.
        for (int i = 0; i < sfsArray.Size(); i++)
            chestDatas.Add(new ChestData(sfsArray.GetSFSObject(i)));

        ChestManager.ReceiveAllChestData(chestDatas);
    }

    public void OnReceiveChestRefund(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;

        var status = sfsObject.GetInt(SFSLabel.Data);

        // These chest IDs are read as an int array and passed as a List<int>, together with the
        // status int.
        var chestIDs = sfsObject.GetIntArray(SFSLabel.DataArray).ToList();

        ChestManager.ReceiveChestRefund(status, chestIDs);
    }

    #endregion

    #region Robot

    /// <summary>
    /// 创建服务器上的机器人
    /// </summary>
    /// <param name="baseEvent"></param>
    public void CreateRobot(BaseEvent baseEvent)
    {
        // Reads the room, user ID, random flag, nickname and a string list from the server event
        // and passes them to RobotManager.AddRobot.
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as SFSObject;

        var databaseRoomID = sfsObject.GetInt(SFSLabel.Data);

        var userID = sfsObject.GetLong(SFSLabel.UserID);

        var random = sfsObject.GetBool(SFSLabel.Random);

        var nickname = sfsObject.GetUtfString(SFSLabel.Nickname);

        var dataArray = sfsObject.GetUtfStringArray(SFSLabel.DataArray).ToList();

        RobotManager.AddRobot(databaseRoomID, userID, random, nickname, dataArray);
    }

    #endregion

    #region System Chest

    public void CheckDefaultChestStatus(int databaseRoomID)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.CheckDefaultChest.GetHashCode());
        // Queries the system chest state for one database room.
        sfsObject.PutInt(SFSLabel.DatabaseRoomID, databaseRoomID);

        SFSEventManager.GardenSmartFox.AddRequest(sfsObject, RequestType.Immediate, null, BatchOption.Always);
    }

    public void OnActivateDefaultChest(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;
        // Same long-to-string conversion as the join start time, here giving the system chest's
        // end time.
        var endTimeString = sfsObject.GetLong(SFSLabel.Data).ToString();
        var endTime = DateUtil.GetTimeFromSeconds(endTimeString);
        ChestManager.ActivateSystemChest(endTime);
    }

    public void OnReactivateDefaultChest(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;
        // Parsed exactly as in OnActivateDefaultChest; only the ChestManager call differs.
        var endTimeString = sfsObject.GetLong(SFSLabel.Data).ToString();
        var endTime = DateUtil.GetTimeFromSeconds(endTimeString);
        ChestManager.ReactivateSystemChest(endTime);
    }

    public void OnDeactivateDefaultChest(BaseEvent baseEvent)
    {
        var sfsObject = baseEvent.Params[SFSLabel.DefaultParams] as ISFSObject;
        // Deactivation carries a chest ID under Data instead of a time.
        var chestID = sfsObject.GetLong(SFSLabel.Data);
        ChestManager.DeactivateSystemChest(chestID);
    }

    #endregion

    public static SFSObject WrapInfoRequest(int roomID, int targetUserID, SFSObject parameter)
    {
        // Outer envelope: the SendInfo command, room ID, target user and the inner payload under
        // Data, which is where OnReceiveInfo looks for it on arrival.
        var sfsObject = new SFSObject();
        sfsObject.PutInt(SFSLabel.CommandID, PlazaRoomReq.SendInfo.GetHashCode());
        sfsObject.PutInt(SFSLabel.RoomID, roomID);
        sfsObject.PutInt(SFSLabel.TargetUserID, targetUserID);  // 发给某人

        sfsObject.PutSFSObject(SFSLabel.Data, parameter);
        return sfsObject;
    }
}
