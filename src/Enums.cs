/// <summary>
/// Global-namespace integer enums for creature kinds, expressions, asset folders, plaza-room
/// requests, replies and message labels, object kinds, skills, payment channels, mini-games, and UI
/// layout and text options. Every enum numbers its members from zero without gaps, so an int from 0
/// up to the member count minus one casts to a named member. Some put a placeholder such as None or
/// Null at zero, while others put a real choice there, and that choice is what an unassigned field
/// holds.
/// </summary>
public enum ElfType : int
{
    /// <summary>
    /// Values run in blocks of five per species with the colours in a fixed order, so value =
    /// species block × 5 + colour index; Dragonfly_White is 3 × 5 + 2 = 17.
    /// </summary>
    Bee_Red = 0,
    Bee_Blue = 1,
    Bee_White = 2,
    Bee_Purple = 3,
    Bee_Yellow = 4,
    Beetle_Red = 5,
    Beetle_Blue = 6,
    Beetle_White = 7,
    Beetle_Purple = 8,
    Beetle_Yellow = 9,
    Butterfly_Red = 10,
    Butterfly_Blue = 11,
    Butterfly_White = 12,
    Butterfly_Purple = 13,
    Butterfly_Yellow = 14,
    Dragonfly_Red = 15,
    Dragonfly_Blue = 16,
    Dragonfly_White = 17,
    Dragonfly_Purple = 18,
    Dragonfly_Yellow = 19,
}

/// <summary>
/// Shares its name with DragonBones.EventType; inside the DragonBones namespace the short name
/// resolves to that enum, so this one has to be written as global::EventType there.
/// </summary>
public enum EventType : int
{
    ForwardStart = 0,
    BackwardStart = 1,
    ForwardFinish = 2,
    BackwardFinish = 3,
}

public enum ExpressionID : int
{
    郁闷 = 0,
    汗颜 = 1,
    惊讶 = 2,
    开心 = 3,
    哭 = 4,
    期待 = 5,
    色咪咪 = 6,
    委屈 = 7,
}

public enum FashionShowType : int
{
    All = 0,
    Cute = 1,
    Grace = 2,
    Vivid = 3,
    Simple = 4,
    Glory = 5,
    Mine = 6,
}

public enum Folder : int
{
    Default = 0,
    UI = 1,
    Atlas = 2,
    Atlas2 = 3,
    Effect = 4,
    Audio = 5,
    Scene = 6,
    Config = 7,
    Discard = 8,
    PlazaRoom = 9,
}

public enum HandlerID : int
{
    PlazaRoom = 0,
}

public enum InfoID : int
{
    ReceivePublicMessage = 0,
    Synchronize = 1,
    Instantiate = 2,
    ReceiveExpression = 3,
}

public enum InfoLabel : int
{
    SenderID = 0,
    Message = 1,
    Destination = 2,
    Close = 3,
    Position = 4,
    PlayerDirection = 5,
    NickName = 6,
    Expression = 7,
    SerialNumber = 8,
    JoinedTime = 9,
}

/// <summary>
/// Succeed is 3, so the zero default of an unassigned result reads as RoomFullError rather than
/// Unknown.
/// </summary>
public enum JoinRoomResult : int
{
    RoomFullError = 0,
    RoomExpireError = 1,
    Unknown = 2,
    Succeed = 3,
    Pending = 4,
}

public enum KerningSolution : int
{
    Precalculate = 0,
    Shrink = 1,
}

public enum LocatePos : int
{
    Left = 0,
    Right = 1,
    Center = 2,
    Up = 3,
    Down = 4,
    Middle = 5,
}

public enum MiniGameType : int
{
    None = 0,
    Punch = 1,
    Memory = 2,
    FindSolo = 3,
    FindMissing = 4,
}

/// <summary>
/// Values run without gaps from Null = 0 to Dragonfly = 45, so any int in that range casts to a
/// named member.
/// </summary>
public enum ObjType : int
{
    Null = 0,
    Firework = 1,
    LightwallUI = 2,
    Player = 3,
    SlotPage = 4,
    Flower = 5,
    Garden = 6,
    Tutorial = 7,
    CloseItem = 8,
    DressRoom = 9,
    Canvas = 10,
    EventSystem = 11,
    MainCamera = 12,
    ChestTimer = 13,
    NickName = 14,
    MessageBox = 15,
    HudText = 16,
    MailItem = 17,
    ApplicantItem = 18,
    GardenInfoItem = 19,
    PrivateMessageItem = 20,
    PlazaroomMemberItem = 21,
    PlazaroomInfoItem = 22,
    FriendItem = 23,
    SkillItem = 24,
    SignItem = 25,
    RankItem = 26,
    PlazaRoomItem = 27,
    FlowerItem = 28,
    AchieveItem = 29,
    CommentItem = 30,
    ShowComment = 31,
    FashionShowCloseItem = 32,
    FashionShowCloseBox = 33,
    Music = 34,
    Star = 35,
    FlyGold = 36,
    ADChest = 37,
    PlazaRoomChest = 38,
    DropGold = 39,
    DropDiamond = 40,
    PlazaRoomStar = 41,
    Bee = 42,
    Beetle = 43,
    Butterfly = 44,
    Dragonfly = 45,
}

/// <summary>
/// Null is 1, not 0, so a zero-initialised value is Rip.
/// </summary>
public enum OpType : int
{
    Rip = 0,
    Null = 1,
    Water = 2,
    Fertilize = 3,
}

public enum PayChannel : int
{
    AliPay = 0,
    UnityIAP = 1,
    WXPay = 2,
}

public enum PlayerDirection : int
{
    Left = 0,
    Right = 1,
}

/// <summary>
/// Numbered on its own rather than against PlazaRoomReq, so equal integers do not line up by name:
/// 1 is JoinRoomSucceed here but JoinRoom in requests, and 2 is CreateRoomError against CreateRoom.
/// </summary>
public enum PlazaRoomRep : int
{
    JoinRoomError = 0,
    JoinRoomSucceed = 1,
    CreateRoomError = 2,
    CreateRoomSucceed = 3,
    ReceiveInfo = 4,
    ActivateDefaultChest = 5,
    CreateChestError = 6,
    CreateChestSucceed = 7,
    ReceiveNewChest = 8,
    ReceiveChestRefund = 9,
    ReceiveChestAward = 10,
    ReceiveAllChestData = 11,
    ReceiveRoomData = 12,
    ReceiveCustomRoomData = 13,
    ReceiveRoomFullStatus = 14,
    OtherEnterRoom = 15,
    OtherExitRoom = 16,
    ReceiveChestExpireStatus = 17,
    ReactivateDefaultChest = 18,
    DeactivateDefaultChest = 19,
    MarkRobotError = 20,
    LeaveRoomSucceed = 21,
    CreateRobot = 22,
}

public enum PlazaRoomReq : int
{
    KeepAlive = 0,
    JoinRoom = 1,
    CreateRoom = 2,
    SendInfo = 3,
    CreateChest = 4,
    CheckDefaultChest = 5,
    CheckChestRefund = 6,
    GetChestAward = 7,
    GetAllChestData = 8,
    GetRoomData = 9,
    GetCustomRoomData = 10,
    GetRoomFullStatus = 11,
    GetChestExpireStatus = 12,
    MarkAsRobot = 13,
    LeaveRoom = 14,
}

public enum RequestType : int
{
    Batch = 0,
    BatchAndOverride = 1,
    Immediate = 2,
}

public enum Restrain2D : int
{
    None = 0,
    X = 1,
    Y = 2,
}

public enum SkillStatus : int
{
    Buy = 0,
    Use = 1,
    Lock = 2,
    Cool = 3,
    UnLock = 4,
    Upgrade = 5,
}

/// <summary>
/// As in OpType, Null is 1 here, so zero is Elf.
/// </summary>
public enum SkillTab : int
{
    Elf = 0,
    Null = 1,
    Store = 2,
    Magic = 3,
    Garden = 4,
}

public enum SkillType : int
{
    Skill = 0,
    Pack = 1,
    Ability = 2,
    BigSkill = 3,
}

public enum UnderlineStyle : int
{
    Ellipse = 0,
    Rectangle = 1,
}

/// <summary>
/// Second is the only member and has value 0, so the only named value is also the default.
/// </summary>
public enum Unit : int
{
    Second = 0,
}

public enum ZoomPhase : int
{
    Stay = 0,
    Forward = 1,
    Bacward = 2,
}
