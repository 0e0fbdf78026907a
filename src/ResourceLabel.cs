/*
 * String names of assets, config files, audio clips, materials and UI objects. Each value has to
 * match its resource name exactly, including the ones written in Chinese.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ResourceLabel
{
    /// <summary>
    /// Dress skeleton and texture names use the _ske and _tex suffixes, the same pattern as the
    /// stand and PhonoGraph entries below.
    /// </summary>
    public static string NewDressSke = "new_dress_ske";
    public static string NewDressTex = "new_dress_tex";
    public static string NewLanguage = "new_language_config";
    public static string NewFlowerTex = "new_flower_tex";
    public static string MouseCloseItem = "MouseCloseItem";
    public static string ChestTimer = "ChestTimer";
    public static string PlazaRoom = "PlazaRoom";
    public static string ObjPool = "ObjPool";
    public static string SkillAtlas = "SkillAtlas";
    public static string Atlas = "Atlas";
    public static string TimerMat = "TimerMat";
    public static string EventSystem = "EventSystem";
    public static string MainCamera = "MainCamera";
    public static string Canvas = "Canvas";
    public static string UI = "UI";
    public static string LOGO0005 = "LOGO0005";
    public static string PlazaroomMemberItem = "PlazaroomMemberItem";
    public static string MailItem = "MailItem";
    public static string NotifyTitle = "NotifyTitle";
    public static string NotifySplit = "NotifySplit";
    public static string NotifyContent = "NotifyContent";
    public static string NotifyDate = "NotifyDate";
    public static string NotifyImage = "NotifyImage";

    public static string Music = "Music";                         // Music文件夹
    public static string MessageBox = "MessageBox";               // 提示框的资源名称(()内)
    public static string NickName = "NickName";                   // 昵称面板
    public static string PlazaRoomItem = "PlazaRoomItem";         // 玩家列表中房间的资源名称
    public static string PlazaRoomStar = "PlazaRoomStar";
    public static string CloseItem = "CloseItem";                 // 商店中的服装资源名称
    public static string FlyGold = "FlyGold";                     // 飘出金币
    public static string FlowerItem = "FlowerItem";               // 花朵长按界面
    public static string SignItem = "SignItem";

    public static string LightwallUI = "LightwallUI";
    public static string Firework = "Firework";
    /// <summary>
    /// This is only a string name that shares its spelling with the AchieveItem class; the two are
    /// not linked by the language.
    /// </summary>
    public static string AchieveItem = "AchieveItem";

    public static string SkillItem = "SkillItem";
    public static string CommentItem = "CommentItem";
    public static string RankItem = "RankItem";

    public static string HudText = "HudText";
    public static string GardenInfoItem = "GardenInfoItem";
    public static string PlazaInfoItem = "PlazaInfoItem";
    public static string FashionShowCloseItem = "FashionShowCloseItem";

    public static string Flower = "Flower";      

    public static string DropGold = "DropGold";
    public static string DropDiamond = "DropDiamond";
    public static string PlazaRoomChest = "PlazaRoomChest";
    public static string ADChest = "ADChest";
    public static string Star = "Star";

    public static string Page = "Page";
    public static string Player = "Player";

    public static string Garden = "Garden";
    public static string Tutorial = "Tutorial";
    public static string DressRoom = "DressRoom";

    /// <summary>
    /// The expression button names and several icon names below are Chinese strings, and WifiOn and
    /// WifiOff hold wifi_ok and wifi_lost, so a field's name alone does not give its value.
    /// </summary>
    public static string Expression_BlueFace = "郁闷按钮";
    public static string Expression_SweatFace = "汗颜按钮";
    public static string Expression_SurpriseFace = "惊讶按钮";
    public static string Expression_HappyFace = "开心按钮";
    public static string Expression_CryFace = "哭按钮";
    public static string Expression_HopeFace = "期待按钮";
    public static string Expression_OgleFace = "色咪咪按钮";
    public static string Expression_ChagrinFace = "委屈按钮";
    public static string Expression_SendPublicMessage = "发送按钮";
    public static string Expression_Expression = "表情按钮";
    public static string Expression_InputField = "打字框";
    public static string WifiOn = "wifi_ok";
    public static string WifiOff = "wifi_lost";

    public static string Expression = "Expression";
    /// <summary>
    /// Slot and the chest, shadow and pack names are also Chinese strings, while Rip, Water and
    /// Fertilize keep English values equal to their field names.
    /// </summary>
    public static string Slot = "未开垦图标";
    public static string SystemChest = "系统宝箱";
    public static string DiamondChest = "钻石宝箱";
    public static string NumberChest = "数字宝箱";
    public static string FlowerChest = "花朵宝箱";
    public static string FlowerShadow = "花影子";
    public static string Chest = "宝箱";
    public static string Rip = "Rip";
    public static string Water = "Water";
    public static string Fertilize = "Fertilize";
    public static string Pack = "礼包";

    public static string Gold = "金币";
    public static string Diamond = "钻石";
    public static string BigGold = "大金币图标";
    public static string MinigameRateStar = "游戏等级评分";

    // StandInfo
    public static string RobotConfig = "robot_config";
    /// <summary>
    /// There are two spellings per index: StandTex0 is stand_tex_0 while StandTexture0 is
    /// stand_texture_0, so the Tex and Texture fields name different resources.
    /// </summary>
    public static string StandTex0 = "stand_tex_0";
    public static string StandTex1 = "stand_tex_1";
    public static string StandSke = "stand_ske";
    public static string StandTexture0 = "stand_texture_0";
    public static string StandTexture1 = "stand_texture_1";

    // PhonoGraphInfo
    public static string PhonoGraphTex = "PhonoGraph_tex";
    /// <summary>
    /// The PhonoGraph names keep the capitals of PhonoGraph_ and add the same _tex, _ske and
    /// _texture endings as the stand set.
    /// </summary>
    public static string PhonoGraphSke = "PhonoGraph_ske";
    public static string PhonoGraphTexture = "PhonoGraph_texture";

    public static string Setting = "Setting";                     // Setting文件夹
    /// <summary>
    /// Language names come in three sets of English, ChineseSimplified and ChineseTraditional: a
    /// plain set, one with the new_ prefix and one with the default_ prefix. For example,
    /// NewEnglish is new_English and DefaultEnglish is default_English.
    /// </summary>
    public static string English = "English";
    public static string ChineseSimplified = "ChineseSimplified";
    public static string ChineseTraditional = "ChineseTraditional";

    public static string DefaultNickName = "DefaultNickName"; // 换皮改名

    /// <summary>
    /// Config names are lower-case snake case, such as achieve_config for AchieveConfig;
    /// PlayerConfig and PlayerConfigXml use capitals instead.
    /// </summary>
    public static string Config = "config";
    public static string MinigameConfig = "minigame_config";
    public static string DressroomConfig = "dressRoom_config";
    public static string CostConfig = "cost_config";
    public static string AchieveConfig = "achieve_config";
    public static string LotteryConfig = "lottery_config";
    public static string FlowerConfig = "flower_config";
    public static string SigninConfig = "signin_config";
    public static string PackConfig = "pack_config";
    public static string SkillConfig = "skill_config";
    public static string AbilityConfig = "ability_config";
    public static string VisitConfig = "visit_config";
    public static string PlazaroomConfig = "plaza_room_config";
    public static string AwardConfig = "award_config";
    public static string IAPConfig = "iap_config";
    public static string OfflineConfig = "offline_config"; // 离线收益
    public static string PlayerConfig = "PlayerConfig";
    /// <summary>
    /// PlayerConfig has no extension while PlayerConfigXml ends in .xml, so the two are not
    /// interchangeable where a full file name is expected.
    /// </summary>
    public static string PlayerConfigXml = "PlayerConfig.xml";
    public static string NewDressroomConfig = "new_dressRoom_config";
    public static string NewEnglish = "new_English";
    public static string NewChineseSimplified = "new_ChineseSimplified";
    public static string NewChineseTraditional = "new_ChineseTraditional";

    public static string DefaultEnglish = "default_English";
    public static string DefaultChineseSimplified = "default_ChineseSimplified";
    public static string DefaultChineseTraditional = "default_ChineseTraditional";

    /// <summary>
    /// Audio clip names, each ending in Clip and equal to its field name.
    /// </summary>
    public static string BtnClip = "BtnClip";
    public static string SkillClip = "SkillClip";
    public static string ErrorClip = "ErrorClip";
    public static string DropClip = "DropClip";
    public static string CloseClip = "CloseClip";
    public static string FlowerClip = "FlowerClip";
    public static string BubbleClip = "BubbleClip";
    public static string CurrentClip = "CurrentClip";
    public static string MiniEndClip = "MiniEndClip";

    /// <summary>
    /// Material names, each ending in Mat and equal to its field name.
    /// </summary>
    public static string GrayMat = "GrayMat";
    public static string UIMaskMat = "UIMaskMat";
    public static string GraySpriteMat = "GraySpriteMat";
    public static string GrayMeshMat = "GrayMeshMat";
    public static string DragonboneUGUIMat = "DragonboneUGUIMat";
}
