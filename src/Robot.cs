/*
 * Simulates plaza players that each run their own SmartFox connection. Connect registers
 * listeners, then the connection, login and MarkAsRobot request follow one after another through
 * callbacks. A JoinRoomSucceed response activates the robot and announces it through the main
 * client's PlazaRoomEvent. From then on Update, called by RobotManager, pumps the robot's events
 * and runs timed behaviours: random moves, at most one chest-creation roll, and award attempts on
 * nearby chests. All of these stop once the randomly chosen lifetime runs out. Static tuning
 * values are shared by every robot and loaded by Init from the robot XML config.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class Robot
{
    /// <summary>
    /// Bounds in seconds for the random wait before a delayed Deactivate removes the robot.
    /// </summary>
    static float MinDelayTime = 3;
    static float MaxDelayTime = 10;
    private static Vector2 LeftDownBorder;
    private static Vector2 RightTop;
    private static Camera Camera;
    private static bool Inited;
    private static int MinChestValue;
    private static int MaxChestValue;
    private static float MinLifetime;
    private static float MaxLifetime;
    private static float CreateChestRate;
    private static float ColorChestRate;
    private static float DigitChestRate;
    private static float MinMoveTime;
    private static float MaxMoveTime;
    /// <summary>
    /// A formula string that RobotManager evaluates with the room's player count to get the robot
    /// cap.
    /// </summary>
    public static string MaxRobotAmtFml;

    private long RobotConfigID;
    private string Nickname;
    private List<string> DressdataNames = new List<string>();
    private List<int> DressdataIDs = new List<int>();
    private Vector3 Position;
    private DateTime JoinedTime;
    private PlayerDirection Direction;
    private User User;

    private SmartFox SmartFox;

    private bool Activated;
    private float MoveTime;
    private float MoveTimer;

    private float LifetimeTime;
    private float LifetimeTimer;

    private bool CreateChestLock;
    private float CreateChestTime;
    private float CreateChestTimer;

    private float GetChestTime = 3;
    private float GetChestTimer;
    private float MaxChestDistance = 8;
    /// <summary>
    /// Chest IDs already rolled for by this robot, so that each chest gets at most one award
    /// decision.
    /// </summary>
    private List<long> OperatedChestIDs = new List<long>();

    public Robot(long robotConfigID, bool randomPos, string nickname, List<string> dressdatas)
    {
        // Position and direction are set before the try block, so they keep their defaults even
        // when the dress lookup below throws.
        this.Position = PlazaRoomController.GetDefaultPosition();
        this.Direction = PlazaRoomController.DefaultDirection;
        try
        {
            this.RobotConfigID = robotConfigID;
            this.Nickname = nickname;
            this.DressdataNames = dressdatas;
            this.DressdataIDs = ConfigManager.GetDressDataIDs(this.DressdataNames);
        }
        catch (Exception ex)
        {
            foreach (string dressdata in this.DressdataNames)
            {
                Debug.LogWarning(dressdata);
            }
            Debug.LogWarning(ex);
        }
    }
    public static void Init()
    {
        if (Inited)
        {
            Inited = true;
            return;
        }
        LeftDownBorder = ResourceManager.Get(PlazaRoomLabel.PlayerLeftDownBorder).position;
        RightTop = ResourceManager.Get(PlazaRoomLabel.PlayerRightTopBorder).position;
        Camera = ResourceManager.Get<Camera>(ResourceLabel.MainCamera);
        // Attributes are read by position from index 1 onward, so the XML must list them in
        // exactly this order: robot cap formula, digit rate, color rate, move time range, create
        // chest rate, chest value range, lifetime range.
        XmlDocument xml = ConfigManager.GetXmlDocument(ResourceLabel.RobotConfig);
        XmlNode node = xml.SelectSingleNode(ConfigLabel.RootNode).SelectSingleNode(ConfigLabel.ChildNode);
        XmlAttributeCollection attrs = node.Attributes;
        int i = 1;
        MaxRobotAmtFml = attrs[i++].Value;
        DigitChestRate = float.Parse(attrs[i++].Value);
        ColorChestRate = float.Parse(attrs[i++].Value);
        // Range attributes are comma-separated pairs. For example, "2,5" gives MinMoveTime 2 and
        // MaxMoveTime 5.
        List<int> ints = Auxiliary.StringToInts(seperateChar: ',', str: attrs[i++].Value);
        MinMoveTime = ints[0];
        MaxMoveTime = ints[1];
        CreateChestRate = float.Parse(attrs[i++].Value);
        ints = Auxiliary.StringToInts(seperateChar: ',', str: attrs[i++].Value);
        MinChestValue = ints[0];
        MaxChestValue = ints[1];
        ints = Auxiliary.StringToInts(seperateChar: ',', str: attrs[i++].Value);
        MinLifetime = ints[0];
        MaxLifetime = ints[1];
    }

    public void Connect(int sfsRoomID, int maxRobotAmt)
    {
        // Each robot owns a separate client, so its events must be pumped through ProcessEvents in
        // Update rather than by the main client.
        this.SmartFox = new SmartFox();
        this.SmartFox.AddEventListener(SFSEvent.CONNECTION, this.OnConnectReturn);
        // Losing the connection, failing to log in or logging out all remove the robot at once.
        this.SmartFox.AddEventListener(SFSEvent.CONNECTION_LOST, delegate (BaseEvent evt) { this.Deactivate(false); });
        this.SmartFox.AddEventListener(SFSEvent.LOGIN, delegate (BaseEvent evt) { this.MarkAsRobot(evt, sfsRoomID, maxRobotAmt); });
        this.SmartFox.AddEventListener(SFSEvent.LOGIN_ERROR, delegate (BaseEvent evt) { this.Deactivate(false); });
        this.SmartFox.AddEventListener(SFSEvent.LOGOUT, delegate (BaseEvent evt) { this.Deactivate(false); });
        this.SmartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, this.OnExtensionResponse);
        ConfigData data = new ConfigData();
        data.Host = HttpManager.sfsIp;
        data.Port = HttpManager.sfsPort;
        data.Zone = BaseConnector.Zone;
        this.SmartFox.Connect(data);
    }

    private void Login()
    {
        string username = Loggor.GetRandomUsername();
        // Logs in under a random username with an empty password. The LOGIN event then triggers
        // MarkAsRobot.
        this.SmartFox.Send(new LoginRequest(username, string.Empty));
    }
    private void MarkAsRobot(BaseEvent evt, int sfsRoomID, int maxRobotAmt)
    {
        this.User = evt.Params[SFSLabel.DefaultUser] as User;
        Sfs2X.Entities.Data.SFSObject data = new Sfs2X.Entities.Data.SFSObject();
        // Asks the plaza extension to flag this session as a robot in the given room and passes
        // the robot cap along for the server's own check. The server answers with JoinRoomSucceed
        // or MarkRobotError.
        data.PutInt(SFSLabel.CommandID, PlazaRoomReq.MarkAsRobot.GetHashCode());
        data.PutInt(SFSLabel.Data, maxRobotAmt);
        data.PutInt(SFSLabel.RoomID, sfsRoomID);
        data.PutLong(SFSLabel.UserID, this.RobotConfigID);
        this.SendRequest(data);
    }
    private void SendRequest(Sfs2X.Entities.Data.SFSObject arg)
    {
        List<Sfs2X.Entities.Data.SFSObject> args = new List<Sfs2X.Entities.Data.SFSObject>();
        args.Add(arg);
        // The single request object is wrapped into an array form before it is sent to the
        // PlazaRoom handler.
        arg = GardenSmartFox.WrapIntoArray(args);
        this.SmartFox.Send(new ExtensionRequest(HandlerID.PlazaRoom.GetHashString(), arg));
    }
    private void SendChestAwardRequest(long chestID)
    {
        Sfs2X.Entities.Data.SFSObject data = PlazaRoomEvent.WrapChestAwardArg(chestID);
        this.SendRequest(data);
    }
    private void SendInstantiateRequest(int receiver)
    {
        // The instantiate message goes out through the main client's PlazaRoomEvent but carries
        // this robot's user ID, dress IDs and position. Activate passes -1 as the receiver, while
        // OnOtherEnterRoom passes the specific newcomer.
        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.SendInstantiateRequset(
            senderID: this.User.Id,
            dressDataIDs: this.DressdataIDs.ToArray(),
            serialNumber: this.RobotConfigID.ToString(),
            joinedTime: this.JoinedTime,
            position: this.Position,
            direction: this.Direction,
            nickname: this.Nickname,
            receiverID: receiver);
    }

    private void OnConnectReturn(BaseEvent evt)
    {
        if ((bool)evt.Params[SFSLabel.DefaultResult] == true)
        {
            this.Login();
        }
        else
        {
            this.Deactivate(false);
        }
    }
    private void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = evt.Params[SFSLabel.DefaultCommand].ToString();
        if (cmd == PlazaRoomRep.JoinRoomSucceed.GetHashString())
        {
            this.Activate(evt);
        }
        else if (cmd == PlazaRoomRep.MarkRobotError.GetHashString())
        {
            this.Deactivate(false);
        }
        else if (cmd == PlazaRoomRep.OtherEnterRoom.GetHashString())
        {
            this.OnOtherEnterRoom(evt);
        }
    }
    private void OnOtherEnterRoom(BaseEvent evt)
    {
        ISFSObject data = evt.Params[SFSLabel.DefaultParams] as ISFSObject;
        int userID = data.GetInt(SFSLabel.UserID);
        // A user who enters later is sent this robot's data directly, so they can see the robot.
        // The robot's own entry is ignored.
        if (userID != this.User.Id)
        {
            this.SendInstantiateRequest(userID);
        }
    }

    public bool Update()
    {
        if (this.SmartFox != null)
        {
            // Dispatches this robot's queued SmartFox events, which drives every callback above,
            // before the behaviours run.
            this.SmartFox.ProcessEvents();
        }
        // Returns true only when the lifetime has expired. RobotManager then deactivates the
        // robot.
        return this.Behaviour();
    }
    private void Activate(BaseEvent evt)
    {
        this.Activated = true;
        this.MoveTime = UnityEngine.Random.Range(MinMoveTime, MaxMoveTime);
        this.LifetimeTime = UnityEngine.Random.Range(MinLifetime, MaxLifetime);
        // Chest creation time is drawn within the lifetime. For example, LifetimeTime 60 can give
        // 23.4, so the single roll happens before the robot expires.
        this.CreateChestTime = UnityEngine.Random.Range(0, this.LifetimeTime);

        // The join time comes from the server as seconds in a long and is converted to a DateTime
        // for the instantiate message.
        this.JoinedTime = DateUtil.GetTimeFromSeconds((evt.Params[SFSLabel.DefaultParams] as ISFSObject).GetLong(SFSLabel.DateTime).ToString());
        this.SendInstantiateRequest(-1);
    }

    private bool Behaviour()
    {
        if (this.Activated == false)
        {
            return false;
        }
        // While the main client is outside a plaza room, no timer advances, so lifetimes pause as
        // well.
        if (SFSManager.GardenSmartFox.PlazaRoomController.JoinedPlazaRoom == false)
        {
            return false;
        }
        // Lifetime is checked first, and an expired robot skips all other behaviours for that
        // frame.
        if (this.LifetimeBehaviour())
        {
            return true;
        }
        this.MoveBehaviour();
        this.CreateChestBehaviour();
        this.GetChestAwardBehaviour();
        return false;
    }
    private void MoveBehaviour()
    {
        this.MoveTimer += Time.deltaTime;
        if (this.MoveTimer >= this.MoveTime)
        {
            // The timer resets even when the raycast finds no destination, so the next try waits a
            // full MoveTime.
            this.MoveTimer = 0;
            Vector3? dest = this.Raycast();
            if (dest.HasValue == true)
            {
                this.Position = dest.Value;
                SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.SendSynchronizeDestination(User.Id, this.Position);
            }
        }
    }
    private Vector3? Raycast()
    {
        // Picks a random point inside the player border rectangle at the camera's depth and casts
        // forward along +z.
        Vector3 ori = new Vector3(UnityEngine.Random.Range(LeftDownBorder.x, RightTop.x),
                                      UnityEngine.Random.Range(LeftDownBorder.y, RightTop.y),
                                      Camera.transform.position.z);
        Ray ray = new Ray(ori, Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // A hit on a chest yields no destination, so robots never pick a spot by landing on a
            // chest.
            if (hit.collider.tag == Tags.PlazaChestTag)
            {
                return null;
            }
            return PlazaRoom.HitPositionToDestination(hit.point);
        }
        else
        {
            return null;
        }
    }
    private bool LifetimeBehaviour()
    {
        this.LifetimeTimer += Time.deltaTime;
        if (this.LifetimeTimer >= this.LifetimeTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void CreateChestBehaviour()
    {
        if (this.CreateChestLock == true)
        {
            return;
        }
        this.CreateChestTimer += Time.deltaTime;
        if (this.CreateChestTimer >= this.CreateChestTime)
        {
            // The lock is set before the rate roll, so each robot rolls once in its lifetime
            // whatever the outcome. With CreateChestRate 0.3, a roll of 0.45 creates nothing.
            this.CreateChestLock = true;
            if (UnityEngine.Random.Range(0, 1f) >= CreateChestRate)
            {
                return;
            }
            RoomData roomData = SFSManager.GardenSmartFox.PlazaRoomController.CurrentRoomData;
            // The int overload of Random.Range excludes the maximum, so maxAmount lies between 1
            // and MaxPlayer, and chestValue lies between MinChestValue and MaxChestValue minus
            // one.
            int maxAmount = UnityEngine.Random.Range(1, roomData.MaxPlayer + 1);
            int chestValue = UnityEngine.Random.Range(MinChestValue, MaxChestValue);
            // Needs this robot's player instance to already be in the main client's
            // UserInstanceDictionary under its user ID.
            Vector3 playerPos = SFSManager.GardenSmartFox.PlazaRoomController.UserInstanceDictionary[User.Id].Player.transform.position; ;
            Vector3 chestPos = ChestManager.PlayerPosToChestPos(playerPos);
            // The int range 1 to 4 yields chest type values 1, 2 or 3.
            ChestType ct = (ChestType)(UnityEngine.Random.Range(1, 4));
            SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.CreateChest(maxAmount, chestValue, ct, roomData.ID, -2, chestPos);
        }
    }
    private void GetChestAwardBehaviour()
    {
        this.GetChestTimer += Time.deltaTime;
        // Nearby chests are checked every GetChestTime seconds, 3 by default, rather than every
        // frame.
        if (this.GetChestTimer >= this.GetChestTime)
        {
            this.GetChestTimer = 0;
            List<PlazaRoomChest> detectedChests = this.DetectChest();
            for (int i = 0; i < detectedChests.Count; i++)
            {
                this.TryGetChestAward(detectedChests[i]);
            }
        }
    }
    private List<PlazaRoomChest> DetectChest()
    {
        List<PlazaRoomChest> res = new List<PlazaRoomChest>();
        for (int i = 0; i < ChestManager.PlazaRoomChests.Count; i++)
        {
            // Only the horizontal distance counts: a chest within 8 units on x qualifies whatever
            // its height.
            if (Mathf.Abs(ChestManager.PlazaRoomChests[i].transform.position.x - this.Position.x) <= MaxChestDistance)
            {
                if (this.OperatedChestIDs.Contains(ChestManager.PlazaRoomChests[i].ChestData.ID))
                {
                    continue;
                }
                res.Add(ChestManager.PlazaRoomChests[i]);
            }
        }
        return res;
    }
    private void TryGetChestAward(PlazaRoomChest chest)
    {
        float rate = UnityEngine.Random.Range(0, 1f);
        bool attempt;
        if (chest.ChestData.ChestType == ChestType.GuessColor)
        {
            if (rate < Robot.ColorChestRate)
            {
                attempt = true;
            }
            else
            {
                attempt = false;
            }
        }
        else if (chest.ChestData.ChestType == ChestType.GuessNumber)
        {
            if (rate < Robot.DigitChestRate)
            {
                attempt = true;
            }
            else
            {
                attempt = false;
            }
        }
        else if (chest.ChestData.ChestType == ChestType.System)
        {
            if (chest.IsActive == true)
            {
                attempt = true;
            }
            else
            {
                attempt = false;
            }
        }
        else
        {
            // Chest types not listed above are always attempted, GuessColor and GuessNumber chests
            // pass only their configured rate, and System chests pass only while active.
            attempt = true;
        }
        // The ID is recorded whether or not an attempt is made, so a failed roll is final for that
        // chest.
        OperatedChestIDs.Add(chest.ChestData.ID);
        if (attempt == true)
        {
            this.SendChestAwardRequest(chest.ChestData.ID);
        }
    }

    public void Deactivate(bool delay)
    {
        // Clearing Activated stops Behaviour at once, even while removal waits for the delay.
        this.Activated = false;
        if (delay == true)
        {
            // The delay lasts between 3 and 10 seconds, during which the robot stays in
            // RobotManager.Robots.
            DelayCall.Call(UnityEngine.Random.Range(MinDelayTime, MaxDelayTime), this.Remove);
        }
        else
        {
            this.Remove();
        }
    }
    private void Remove()
    {
        // Removal happens before the disconnect, so callers that iterate Robots must expect the
        // list to shrink within this call.
        RobotManager.Robots.Remove(this);
        this.SmartFox.Disconnect();
    }
}
