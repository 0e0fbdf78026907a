/*
 * Declares hundreds of public static string fields, each set to a literal that repeats its own
 * identifier letter for letter, so that nameof(E_Debug) and E_Debug yield the same text. The
 * fields are grouped only by their shared prefixes, the text before the first underscore, and by
 * #region blocks and Start/End comment markers. Regions and comments are editor-only and have no
 * effect on the compiled type. There are no methods and no logic: the only state is these fields.
 * None is const or readonly, so any code holding the type can reassign one, and every later reader
 * sees the new value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The class is not static, so it can be instantiated, but an instance has no members of its own.
/// Every field is static, and the class has no static constructor, so under C# rules the runtime
/// may run the field initializers at any moment before the first static field is read. No
/// initializer reads another field, so the order in which the fields are declared has no effect on
/// their values.
/// </summary>
public class CanvasLabel 
{
    #region Sence Canvas
    /// <summary>
    /// This value has no prefix. The only other field without one is Image, in the Pg_ block. A
    /// text search for a prefix such as "C_" therefore never finds this field.
    /// </summary>
    public static string Canvas = "Canvas";
    /// <summary>
    /// The E_ fields run from E_Debug to E_ShowLab. Because every value repeats a distinct
    /// identifier, no two fields anywhere in the class share a value. Comparing two of them with ==
    /// is therefore true only when both name the same field and neither has been reassigned.
    /// </summary>
    public static string E_Debug = "E_Debug";
    public static string E_Group = "E_Group";
    /// <summary>
    /// E_Scrr and E_ScrrLab share their tail with Fd_Scrr, Fc_Scrr, G_Scrr, M_Scrr and others. Only
    /// the prefix keeps them apart, so an EndsWith("Scrr") test would match all of them, while
    /// exact comparison matches one.
    /// </summary>
    public static string E_Scrr = "E_Scrr";
    public static string E_Mask = "E_Mask";
    public static string E_ScrrLab = "E_ScrrLab";
    /// <summary>
    /// Most buttons here come as an X and XLab pair, for example E_CentralBtn with E_CentralLab.
    /// The Lab member drops the Btn suffix rather than appending to it: the partner of "E_ShowBtn"
    /// is "E_ShowLab", not "E_ShowBtnLab".
    /// </summary>
    public static string E_CentralBtn = "E_CentralBtn";
    public static string E_CentralLab = "E_CentralLab";
    public static string E_ShowBtn = "E_ShowBtn";
    public static string E_ShowLab = "E_ShowLab";
    /// <summary>
    /// The Ea_ block pairs Ea_X with Ea_XLab for Reset, Send, Free, Unlock, Lottery, Close, Cool,
    /// Score and End. Ea_Central has no Lab partner.
    /// </summary>
    public static string Ea_Central = "Ea_Central";
    public static string Ea_Reset = "Ea_Reset";
    public static string Ea_ResetLab = "Ea_ResetLab";
    public static string Ea_Send = "Ea_Send";
    public static string Ea_SendLab = "Ea_SendLab";
    public static string Ea_Free = "Ea_Free";
    public static string Ea_FreeLab = "Ea_FreeLab";
    public static string Ea_Unlock = "Ea_Unlock";
    public static string Ea_UnlockLab = "Ea_UnlockLab";
    public static string Ea_Lottery = "Ea_Lottery";
    public static string Ea_LotteryLab = "Ea_LotteryLab";
    public static string Ea_Close = "Ea_Close";
    public static string Ea_CloseLab = "Ea_CloseLab";
    public static string Ea_Cool = "Ea_Cool";
    public static string Ea_CoolLab = "Ea_CoolLab";
    public static string Ea_Score = "Ea_Score";
    public static string Ea_ScoreLab = "Ea_ScoreLab";
    public static string Ea_End = "Ea_End";
    public static string Ea_EndLab = "Ea_EndLab";
    /// <summary>
    /// The pairing rule above breaks here. The partner of "Ea_IncreaseFR" is "Ea_IncreaseLab", with
    /// FR removed, and the same holds for Ea_DecreaseFR and Ea_DecreaseLab. Text built by appending
    /// "Lab" to either FR value names no field in this class.
    /// </summary>
    public static string Ea_IncreaseFR = "Ea_IncreaseFR";
    public static string Ea_IncreaseLab = "Ea_IncreaseLab";
    public static string Ea_DecreaseFR = "Ea_DecreaseFR";
    public static string Ea_DecreaseLab = "Ea_DecreaseLab";
    /// <summary>
    /// C_Main and C_Main2 differ only in the trailing 2. A lookup by prefix or by
    /// Contains("C_Main") would match both, while exact comparison picks one.
    /// </summary>
    public static string C_Main = "C_Main";
    public static string C_Main2 = "C_Main2";
    /// <summary>
    /// The C_Group family is declared out of numeric order: C_Group2 here, then C_Group0, C_Group,
    /// C_Group1, C_Group4 and, inside the left-panel comments, C_Group3. This is harmless because
    /// the initializers do not depend on each other. Unsuffixed C_Group is a separate value from
    /// C_Group0.
    /// </summary>
    public static string C_Group2 = "C_Group2";
    /// <summary>
    /// C_MiniGame owns two numbered arrow fields, 0 and 1, and a single C_MiniGameLab. The arrows
    /// are numbered from 0, as are the arrow fields in most other blocks.
    /// </summary>
    public static string C_MiniGame = "C_MiniGame";
    public static string C_MiniArrow0 = "C_MiniArrow0";
    public static string C_MiniArrow1 = "C_MiniArrow1";
    public static string C_MiniGameLab = "C_MiniGameLab";
    public static string C_Group0 = "C_Group0";
    public static string C_Group = "C_Group";
    public static string C_Tip = "C_Tip";
    public static string C_TipLab = "C_TipLab";
    /// <summary>
    /// The right-side set includes C_RightSidePanelPosition and C_RightSidePanel. It also has one
    /// C_OpenCloseRightSidePanelButtons field that stands above a Close and an Open field, a
    /// pattern mirrored later by the C_ left-side fields.
    /// </summary>
    public static string C_RightSidePanelPosition = "C_RightSidePanelPosition";
    public static string C_RightSidePanel = "C_RightSidePanel";
    public static string C_OpenCloseRightSidePanelButtons = "C_OpenCloseRightSidePanelButtons";
    /// <summary>
    /// These two fields say SidePanel without "Right", unlike their left-side counterparts
    /// C_CloseLeftSidePanelButton and C_OpenLeftSidePanelButton. Code that builds these names by
    /// inserting "Right" into a pattern gets text that no field holds.
    /// </summary>
    public static string C_CloseSidePanelButton = "C_CloseSidePanelButton";
    public static string C_OpenSidePanelButton = "C_OpenSidePanelButton";
    public static string C_RightSidePanelGroup = "C_RightSidePanelGroup";
    public static string C_Group1 = "C_Group1";
    /// <summary>
    /// C_Manage is followed by C_LevelBK, C_LevelText and one arrow field, C_ManageArrow0. The "BK"
    /// spelling here differs from the "Bk" used by C_CoinBk and the F_SkillBk fields. Comparisons
    /// on these strings are case-sensitive, so the two spellings never match each other.
    /// </summary>
    public static string C_Manage = "C_Manage";
    public static string C_LevelBK = "C_LevelBK";
    public static string C_LevelText = "C_LevelText";
    public static string C_ManageArrow0 = "C_ManageArrow0";
    public static string C_Achieve = "C_Achieve";
    public static string C_Setting = "C_Setting";
    /// <summary>
    /// C_DressRoom has an arrow field without a number, C_DressRoomArrow, unlike C_MiniArrow0 and
    /// C_ManageArrow0.
    /// </summary>
    public static string C_DressRoom = "C_DressRoom";
    public static string C_DressRoomArrow = "C_DressRoomArrow";
    public static string C_DressRoomLabPos = "C_DressRoomLabPos";
    public static string C_Group4 = "C_Group4";
    /// <summary>
    /// C_FashionShowButton and P_FashionShowButton differ only in their prefix, and each is a value
    /// of its own.
    /// </summary>
    public static string C_FashionShowButtonParent = "C_FashionShowButtonParent";
    public static string C_FashionShowButton = "C_FashionShowButton";
    public static string C_FashionShowArrow = "C_FashionShowArrow";
    public static string C_AddFriendButton = "C_AddFriendButton";
    /// <summary>
    /// C_EnterPlazaRoom0 and C_EnterPlazaRoom sit side by side, followed by C_PlazaRoomArrow0,
    /// whose name leaves out "Enter". A "0" suffix on an otherwise identical name recurs throughout
    /// the class: Lb_Info0, F_Manage0, G_Flower0 and others.
    /// </summary>
    public static string C_EnterPlazaRoom0 = "C_EnterPlazaRoom0";
    public static string C_EnterPlazaRoom = "C_EnterPlazaRoom";
    public static string C_PlazaRoomArrow0 = "C_PlazaRoomArrow0";
    public static string C_HeartIcon = "C_HeartIcon";
    public static string C_WelcomeIcon = "C_WelcomeIcon";
    /// <summary>
    /// C_Return and C_ReturnArrow0 are separated only by a blank line. The blank line has no effect
    /// on either value.
    /// </summary>
    public static string C_Return = "C_Return";

    public static string C_ReturnArrow0 = "C_ReturnArrow0";
    /// <summary>
    /// The C_Visit set pairs C_VisitLab and C_CostLab with C_VisitImagePlus. The "ImagePlus" tail
    /// recurs in the Fe_, H_, Pa_, X_, Yb_, AC_, AD_, AL_, T_ and K_ blocks, always behind that
    /// block's own prefix.
    /// </summary>
    public static string C_Visit = "C_Visit";
    public static string C_VisitLab = "C_VisitLab";
    public static string C_CostLab = "C_CostLab";
    public static string C_VisitImagePlus = "C_VisitImagePlus";
    public static string C_VisitArrow0 = "C_VisitArrow0";
    /// <summary>
    /// The coin set runs C_Coin, C_Pos, C_CoinBk, C_CoinLab and C_IncomeLab. C_Pos carries no
    /// "Coin" in its name, so grouping these fields by the text "Coin" leaves it out.
    /// </summary>
    public static string C_Coin = "C_Coin";
    public static string C_Pos = "C_Pos";
    public static string C_CoinBk = "C_CoinBk";
    public static string C_CoinLab = "C_CoinLab";
    public static string C_IncomeLab = "C_IncomeLab";
    /// <summary>
    /// C_Garden and C_GardenLab are distinct from F_Garden, F_GardenLab and Fa_Garden. Only the
    /// prefix tells them apart.
    /// </summary>
    public static string C_Garden = "C_Garden";
    public static string C_GardenLab = "C_GardenLab";

    //C_LeftSidePanel
    public static string C_LeftSidePanel = "C_LeftSidePanel";
    /// <summary>
    /// C_LeftSidePanelHidePos has no right-side twin among the C_ fields; the right side instead
    /// has C_RightSidePanelPosition.
    /// </summary>
    public static string C_LeftSidePanelHidePos = "C_LeftSidePanelHidePos";
    public static string C_Group3 = "C_Group3";
    //C_NicknameParent
    public static string C_NicknameParent = "C_NicknameParent";
    /// <summary>
    /// C_NickNameBK and C_NickNameLab capitalise "Name". The comment above them and the field
    /// C_NicknameParent do not. Because comparisons are case-sensitive, "C_NickName" is not a
    /// prefix of "C_NicknameParent".
    /// </summary>
    public static string C_NickNameBK = "C_NickNameBK";
    public static string C_NickNameLab = "C_NickNameLab";
    //C_SocialGroup
    public static string C_SocialGroup = "C_SocialGroup";
    //C_CommentParent
    public static string C_CommentParent = "C_CommentParent";
    /// <summary>
    /// C_Comment is declared directly after C_CommentParent. The two values differ only in the
    /// "Parent" tail.
    /// </summary>
    public static string C_Comment = "C_Comment";

    //C_PraiseParent
    public static string C_Praise = "C_Praise";
    /// <summary>
    /// The Praise set holds just C_Praise and C_PraiseText. The comment above it names a Parent
    /// value that no field in this class holds.
    /// </summary>
    public static string C_PraiseText = "C_PraiseText";

    //C_NotifyParent
    public static string C_NotifyParent = "C_NotifyParent";
    /// <summary>
    /// C_Notify shares its tail with R_Notify and R_Notify0 in the R_ block, and with K_NotifyLab.
    /// Only the prefixes keep these values apart.
    /// </summary>
    public static string C_Notify = "C_Notify";
    //C_FriendButtonParent
    public static string C_FriendButtonParent = "C_FriendButtonParent";
    public static string C_FriendButton = "C_FriendButton";
    /// <summary>
    /// C_NewMessageFlag and C_NewMessageFlagText repeat, after a different prefix, the
    /// AF_NewMessageFlag and AF_NewMessageFlagText pair in the friend block. Exact comparison keeps
    /// all four values apart.
    /// </summary>
    public static string C_NewMessageFlag = "C_NewMessageFlag";
    public static string C_NewMessageFlagText = "C_NewMessageFlagText";
    //C_RankRarent
    public static string C_RankRarent = "C_RankRarent";
    /// <summary>
    /// C_Rank follows C_RankRarent, whose value repeats the identifier exactly as spelled. Any text
    /// compared against it must use that same spelling to match.
    /// </summary>
    public static string C_Rank = "C_Rank";

    /// <summary>
    /// The left open/close trio mirrors the right-side one. Here the close and open members both
    /// include "LeftSidePanel", so left and right use different naming patterns.
    /// </summary>
    public static string C_OpenCloseLeftSidePanelButtons = "C_OpenCloseLeftSidePanelButtons";
    public static string C_CloseLeftSidePanelButton = "C_CloseLeftSidePanelButton";
    public static string C_OpenLeftSidePanelButton = "C_OpenLeftSidePanelButton";
    public static string C_Info = "C_Info";
    /// <summary>
    /// C_Info and C_WifiButton close the C_ run. The next field starts the L_ prefix.
    /// </summary>
    public static string C_WifiButton = "C_WifiButton";
    /// <summary>
    /// The L_ block opens with L_Setting and L_Setting0, the same pairing of a plain name with a
    /// "0" name used by Lb_Info and Lb_Info0. C_Setting is a separate value.
    /// </summary>
    public static string L_Setting = "L_Setting";
    public static string L_Setting0 = "L_Setting0";
    public static string L_Tit = "L_Tit";
    /// <summary>
    /// The L_User set has a Tit field, a Lab field and an L_UserBtns field. Under L_UserBtns come
    /// three Btn/Lab pairs: Change, Backup and Reset.
    /// </summary>
    public static string L_User = "L_User";
    public static string L_UserTit = "L_UserTit";
    public static string L_UserLab = "L_UserLab";
    public static string L_UserBtns = "L_UserBtns";
    public static string L_ChangeBtn = "L_ChangeBtn";
    public static string L_ChangeLab = "L_ChangeLab";
    public static string L_BackupBtn = "L_BackupBtn";
    public static string L_BackupLab = "L_BackupLab";
    public static string L_ResetBtn = "L_ResetBtn";
    public static string L_ResetLab = "L_ResetLab";
    public static string L_Audio = "L_Audio";
    public static string L_AudioTit = "L_AudioTit";
    /// <summary>
    /// The Music fields and the Audio fields that follow use the same seven tails: Btn, Bk, On,
    /// OnLab, Off, OffLab and Lab. L_MusicOn maps to L_AudioOn by replacing the word "Music" with
    /// "Audio". L_AudioTit has no Music twin.
    /// </summary>
    public static string L_MusicBtn = "L_MusicBtn";
    public static string L_MusicBk = "L_MusicBk";
    public static string L_MusicOn = "L_MusicOn";
    public static string L_MusicOnLab = "L_MusicOnLab";
    public static string L_MusicOff = "L_MusicOff";
    public static string L_MusicOffLab = "L_MusicOffLab";
    public static string L_MusicLab = "L_MusicLab";
    public static string L_AudioBtn = "L_AudioBtn";
    public static string L_AudioBk = "L_AudioBk";
    public static string L_AudioOn = "L_AudioOn";
    public static string L_AudioOnLab = "L_AudioOnLab";
    public static string L_AudioOff = "L_AudioOff";
    public static string L_AudioOffLab = "L_AudioOffLab";
    public static string L_AudioLab = "L_AudioLab";
    /// <summary>
    /// L_Confirm and L_ConfirmLab sit between the Audio and Language sets without any Tit field of
    /// their own.
    /// </summary>
    public static string L_Confirm = "L_Confirm";
    public static string L_ConfirmLab = "L_ConfirmLab";
    public static string L_Language = "L_Language";
    /// <summary>
    /// The three language entries each come with a Lab field: L_English, L_SimChi and L_TraChi.
    /// They are listed under L_LanguageButtonLayout, with L_LanguageTit declared after all of them.
    /// </summary>
    public static string L_LanguageButtonLayout = "L_LanguageButtonLayout";
    public static string L_English = "L_English";
    public static string L_EnglishLab = "L_EnglishLab";
    public static string L_SimChi = "L_SimChi";
    public static string L_SimChiLab = "L_SimChiLab";
    public static string L_TraChi = "L_TraChi";
    public static string L_TraChiLab = "L_TraChiLab";
    public static string L_LanguageTit = "L_LanguageTit";
    /// <summary>
    /// The Support set follows the Btn/Lab pattern for Report, Share and Credits, under a single
    /// L_SupportTit.
    /// </summary>
    public static string L_Support = "L_Support";
    public static string L_SupportTit = "L_SupportTit";
    public static string L_ReportBtn = "L_ReportBtn";
    public static string L_ReportLab = "L_ReportLab";
    public static string L_ShareBtn = "L_ShareBtn";
    public static string L_ShareLab = "L_ShareLab";
    public static string L_CreditsBtn = "L_CreditsBtn";
    public static string L_CreditsLab = "L_CreditsLab";

    /// <summary>
    /// Lb_ and Ld_ use the same thirteen tails in the same order, so each Lb_ value maps to an Ld_
    /// value by swapping the second letter of the prefix. For example, Lb_InputLab0 maps to
    /// Ld_InputLab0.
    /// </summary>
    public static string Lb_Info = "Lb_Info";
    public static string Lb_Info0 = "Lb_Info0";
    public static string Lb_Tit = "Lb_Tit";
    public static string Lb_Cancel = "Lb_Cancel";
    public static string Lb_CancelLab = "Lb_CancelLab";
    public static string Lb_Confirm = "Lb_Confirm";
    public static string Lb_ConfirmLab = "Lb_ConfirmLab";
    /// <summary>
    /// Each of these blocks holds two input trios: InputField0, InputLab0 and Placeholder0,
    /// followed by the same three tails without the 0. Dropping the "0" gives a different, existing
    /// value, not the same one.
    /// </summary>
    public static string Lb_InputField0 = "Lb_InputField0";
    public static string Lb_InputLab0 = "Lb_InputLab0";
    public static string Lb_Placeholder0 = "Lb_Placeholder0";
    public static string Lb_InputField = "Lb_InputField";
    public static string Lb_InputLab = "Lb_InputLab";
    public static string Lb_Placeholder = "Lb_Placeholder";
    /// <summary>
    /// The Lc_ block has only four fields: Lc_CreditsMask, Lc_Pos, Lc_CreditsContent and
    /// Lc_CreditsIcon. Lc_Pos does not contain "Credits".
    /// </summary>
    public static string Lc_CreditsMask = "Lc_CreditsMask";
    public static string Lc_Pos = "Lc_Pos";
    public static string Lc_CreditsContent = "Lc_CreditsContent";
    public static string Lc_CreditsIcon = "Lc_CreditsIcon";
    public static string Ld_Info = "Ld_Info";
    public static string Ld_Info0 = "Ld_Info0";
    public static string Ld_Tit = "Ld_Tit";
    public static string Ld_Cancel = "Ld_Cancel";
    public static string Ld_CancelLab = "Ld_CancelLab";
    public static string Ld_Confirm = "Ld_Confirm";
    public static string Ld_ConfirmLab = "Ld_ConfirmLab";
    public static string Ld_InputField0 = "Ld_InputField0";
    public static string Ld_InputLab0 = "Ld_InputLab0";
    public static string Ld_Placeholder0 = "Ld_Placeholder0";
    public static string Ld_InputField = "Ld_InputField";
    public static string Ld_InputLab = "Ld_InputLab";
    public static string Ld_Placeholder = "Ld_Placeholder";
    /// <summary>
    /// La_ shares Info, Info0, Tit, Cancel, Confirm and one input trio with Lb_ and Ld_. It adds
    /// La_Lab and La_Mask and lacks the "0" input trio, so swapping the prefix from Lb_ to La_
    /// names an existing field only for the shared tails.
    /// </summary>
    public static string La_Info = "La_Info";
    public static string La_Info0 = "La_Info0";
    public static string La_Tit = "La_Tit";
    public static string La_Lab = "La_Lab";
    public static string La_Cancel = "La_Cancel";
    public static string La_CancelLab = "La_CancelLab";
    public static string La_Confirm = "La_Confirm";
    public static string La_ConfirmLab = "La_ConfirmLab";
    public static string La_InputField = "La_InputField";
    public static string La_InputLab = "La_InputLab";
    public static string La_Placeholder = "La_Placeholder";
    public static string La_Mask = "La_Mask";

    /// <summary>
    /// F_Manage and F_Manage0 open the F_ block. F_CloseExtent has a twin, M_CloseExtent, in the M_
    /// block.
    /// </summary>
    public static string F_Manage = "F_Manage";
    public static string F_Manage0 = "F_Manage0";
    public static string F_Close = "F_Close";
    public static string F_CloseExtent = "F_CloseExtent";
    public static string F_Tab = "F_Tab";
    /// <summary>
    /// The four lettered sub-blocks, Fd_Elf, Fc_Store, Fb_Magic and Fa_Garden, each hold one Scrr
    /// and one Grid field. They are declared in the order d, c, b, a. Ff_SkillBar has no Scrr or
    /// Grid field.
    /// </summary>
    public static string Fd_Elf = "Fd_Elf";
    public static string Fd_Scrr = "Fd_Scrr";
    public static string Fd_Grid = "Fd_Grid";
    public static string Fc_Store = "Fc_Store";
    public static string Fc_Scrr = "Fc_Scrr";
    public static string Fc_Grid = "Fc_Grid";
    public static string Fb_Magic = "Fb_Magic";
    public static string Fb_Scrr = "Fb_Scrr";
    public static string Fb_Grid = "Fb_Grid";
    public static string Ff_SkillBar = "Ff_SkillBar";
    /// <summary>
    /// Skill slots 1 to 4 each own a pair of Bk fields, with suffixes 0 and 1, and a Lab field. For
    /// slot 3 the names are F_SkillBk30, F_SkillBk31 and F_SkillLab3. F_Arrow0 appears only after
    /// slot 1.
    /// </summary>
    public static string F_Skill1 = "F_Skill1";
    public static string F_Arrow0 = "F_Arrow0";
    public static string F_SkillBk10 = "F_SkillBk10";
    public static string F_SkillBk11 = "F_SkillBk11";
    public static string F_SkillLab1 = "F_SkillLab1";
    public static string F_Skill2 = "F_Skill2";
    public static string F_SkillBk20 = "F_SkillBk20";
    public static string F_SkillBk21 = "F_SkillBk21";
    public static string F_SkillLab2 = "F_SkillLab2";
    public static string F_Skill3 = "F_Skill3";
    public static string F_SkillBk30 = "F_SkillBk30";
    public static string F_SkillBk31 = "F_SkillBk31";
    public static string F_SkillLab3 = "F_SkillLab3";
    public static string F_Skill4 = "F_Skill4";
    public static string F_SkillBk40 = "F_SkillBk40";
    public static string F_SkillBk41 = "F_SkillBk41";
    public static string F_SkillLab4 = "F_SkillLab4";
    public static string Fa_Garden = "Fa_Garden";
    public static string Fa_Scrr = "Fa_Scrr";
    public static string Fa_Grid = "Fa_Grid";
    /// <summary>
    /// F_TabBtn precedes four Icon/Lab sets named Store, Magic, Elf and Garden. These are the same
    /// words used by the lettered Fc_, Fb_, Fd_ and Fa_ sub-blocks, but F_Store and Fc_Store remain
    /// separate values.
    /// </summary>
    public static string F_TabBtn = "F_TabBtn";
    public static string F_Store = "F_Store";
    public static string F_StoreIcon = "F_StoreIcon";
    public static string F_StoreLab = "F_StoreLab";
    public static string F_Magic = "F_Magic";
    public static string F_MagicIcon = "F_MagicIcon";
    public static string F_MagicLab = "F_MagicLab";
    public static string F_Elf = "F_Elf";
    public static string F_ElfIcon = "F_ElfIcon";
    public static string F_ElfLab = "F_ElfLab";
    public static string F_Garden = "F_Garden";
    public static string F_GardenIcon = "F_GardenIcon";
    public static string F_GardenLab = "F_GardenLab";
    public static string F_Info = "F_Info";
    /// <summary>
    /// F_DataA and F_DataB are followed by five Lab fields and two Btn fields. The Btn fields match
    /// F_PersonLab and F_CoinPersonLab by replacing "Lab" with "Btn".
    /// </summary>
    public static string F_DataA = "F_DataA";
    public static string F_DataB = "F_DataB";
    public static string F_CoinLab = "F_CoinLab";
    public static string F_DiamondLab = "F_DiamondLab";
    public static string F_FlowerLab = "F_FlowerLab";
    public static string F_PersonLab = "F_PersonLab";
    public static string F_CoinPersonLab = "F_CoinPersonLab";
    public static string F_PersonBtn = "F_PersonBtn";
    public static string F_CoinPersonBtn = "F_CoinPersonBtn";
    public static string F_Flower = "F_Flower";
    /// <summary>
    /// F_CoinLabArrow ends in "Arrow" with no number, unlike F_Arrow0.
    /// </summary>
    public static string F_CoinLabArrow = "F_CoinLabArrow";
    /// <summary>
    /// The tip set is F_TipBK, F_Tip and F_TipBtn, with F_PosTra after them. The same "PosTra" tail
    /// recurs as M_PosTra and as G_PosTraL and G_PosTraR.
    /// </summary>
    public static string F_TipBK = "F_TipBK";
    public static string F_Tip = "F_Tip";
    public static string F_TipBtn = "F_TipBtn";
    public static string F_PosTra = "F_PosTra";
    /// <summary>
    /// The Fe_ block holds two numbered Lab/ImagePlus pairs, 0 and 1, plus an unnumbered
    /// Fe_ImagePlus that follows Fe_BtnLab, and arrow fields 0 and 1.
    /// </summary>
    public static string Fe_Info = "Fe_Info";
    public static string Fe_Info0 = "Fe_Info0";
    public static string Fe_Tit = "Fe_Tit";
    public static string Fe_Icon = "Fe_Icon";
    public static string Fe_Lab0 = "Fe_Lab0";
    public static string Fe_ImagePlus0 = "Fe_ImagePlus0";
    public static string Fe_Lab1 = "Fe_Lab1";
    public static string Fe_ImagePlus1 = "Fe_ImagePlus1";
    public static string Fe_Btn = "Fe_Btn";
    public static string Fe_BtnLab = "Fe_BtnLab";
    public static string Fe_ImagePlus = "Fe_ImagePlus";
    public static string Fe_Arrow0 = "Fe_Arrow0";
    public static string Fe_Arrow1 = "Fe_Arrow1";
    public static string Fe_Close = "Fe_Close";
    /// <summary>
    /// The Fg_ block follows the Info/Info0 layout with Fg_Reconnect and Fg_Reconnect0, then Tit,
    /// Btn, BtnLab, Lab and Close.
    /// </summary>
    public static string Fg_Reconnect = "Fg_Reconnect";
    public static string Fg_Reconnect0 = "Fg_Reconnect0";
    public static string Fg_Tit = "Fg_Tit";
    public static string Fg_Btn = "Fg_Btn";
    public static string Fg_BtnLab = "Fg_BtnLab";
    public static string Fg_Lab = "Fg_Lab";
    public static string Fg_Close = "Fg_Close";


    /// <summary>
    /// The AK_ block sets AK_PayCard and AK_PayCard0 above AK_Desc, AK_Close and one AK_Buttons
    /// field that lists AK_Alipay and AK_WXPay.
    /// </summary>
    public static string AK_PayCard = "AK_PayCard";
    public static string AK_PayCard0 = "AK_PayCard0";
    public static string AK_Desc = "AK_Desc";
    public static string AK_Close = "AK_Close";
    public static string AK_Buttons = "AK_Buttons";
    public static string AK_Alipay = "AK_Alipay";
    public static string AK_WXPay = "AK_WXPay";

    /// <summary>
    /// The D_ block is the longest run after the C_ fields. D_HudParent shares its tail with
    /// W_HudParent and A_HudParent, so only the first letters tell them apart.
    /// </summary>
    public static string D_MiniGame = "D_MiniGame";
    public static string D_HudParent = "D_HudParent";
    public static string D_Quit = "D_Quit";
    public static string D_PrepareLab = "D_PrepareLab";
    /// <summary>
    /// Operate, PrepareLayout and Status each appear with suffixes 1, 2 and 3, spread through the
    /// block. D_Operate1 is followed by D_PrepareLayout1 and D_Status1, and the same order repeats
    /// for 2 and 3.
    /// </summary>
    public static string D_Operate1 = "D_Operate1";
    public static string D_PrepareLayout1 = "D_PrepareLayout1";
    public static string D_Status1 = "D_Status1";
    /// <summary>
    /// Rip, Water and Fertilize each come in two, numbered 1 and 2. Only Water has arrow fields,
    /// and those are numbered 0 and 1, so the second arrow is D_WaterArrow1, not D_WaterArrow2.
    /// </summary>
    public static string D_Rip1 = "D_Rip1";
    public static string D_Rip2 = "D_Rip2";
    public static string D_Water1 = "D_Water1";
    public static string D_Water2 = "D_Water2";
    public static string D_WaterArrow0 = "D_WaterArrow0";
    public static string D_WaterArrow1 = "D_WaterArrow1";
    public static string D_Fertilize1 = "D_Fertilize1";
    public static string D_Fertilize2 = "D_Fertilize2";
    public static string D_DescA = "D_DescA";
    public static string D_Operate2 = "D_Operate2";
    /// <summary>
    /// D_Begin carries arrows 0 and 1, declared around D_BeginLab.
    /// </summary>
    public static string D_Begin = "D_Begin";
    public static string D_BeginLab = "D_BeginLab";
    public static string D_BeginArrow0 = "D_BeginArrow0";
    public static string D_BeginArrow1 = "D_BeginArrow1";
    public static string D_PrepareLayout2 = "D_PrepareLayout2";
    public static string D_Status2 = "D_Status2";
    /// <summary>
    /// D_Timer owns a Lab field and an Icon field. D_ScoreLab and D_StatusLab follow, and D_DescB
    /// follows them, in the same Desc series as D_DescA and D_DescC.
    /// </summary>
    public static string D_Timer = "D_Timer";
    public static string D_TimerLab = "D_TimerLab";
    public static string D_TimerIcon = "D_TimerIcon";
    public static string D_Grid = "D_Grid";
    public static string D_ScoreLab = "D_ScoreLab";
    public static string D_StatusLab = "D_StatusLab";
    public static string D_DescB = "D_DescB";
    /// <summary>
    /// Flower entries 1 to 6 each have four fields: Btn, Icon, Arrow and Tick. Entries 7 to 9,
    /// after D_Status3, have no Tick field. So "D_FlowerTick" followed by 7, 8 or 9 matches no
    /// value in this class.
    /// </summary>
    public static string D_FlowerBtn1 = "D_FlowerBtn1";
    public static string D_FlowerIcon1 = "D_FlowerIcon1";
    public static string D_FlowerArrow1 = "D_FlowerArrow1";
    public static string D_FlowerTick1 = "D_FlowerTick1";
    public static string D_FlowerBtn2 = "D_FlowerBtn2";
    public static string D_FlowerIcon2 = "D_FlowerIcon2";
    public static string D_FlowerArrow2 = "D_FlowerArrow2";
    public static string D_FlowerTick2 = "D_FlowerTick2";
    public static string D_FlowerBtn3 = "D_FlowerBtn3";
    public static string D_FlowerIcon3 = "D_FlowerIcon3";
    public static string D_FlowerArrow3 = "D_FlowerArrow3";
    public static string D_FlowerTick3 = "D_FlowerTick3";
    public static string D_FlowerBtn4 = "D_FlowerBtn4";
    public static string D_FlowerIcon4 = "D_FlowerIcon4";
    public static string D_FlowerArrow4 = "D_FlowerArrow4";
    public static string D_FlowerTick4 = "D_FlowerTick4";
    public static string D_FlowerBtn5 = "D_FlowerBtn5";
    public static string D_FlowerIcon5 = "D_FlowerIcon5";
    public static string D_FlowerArrow5 = "D_FlowerArrow5";
    public static string D_FlowerTick5 = "D_FlowerTick5";
    public static string D_FlowerBtn6 = "D_FlowerBtn6";
    public static string D_FlowerIcon6 = "D_FlowerIcon6";
    public static string D_FlowerArrow6 = "D_FlowerArrow6";
    public static string D_FlowerTick6 = "D_FlowerTick6";
    /// <summary>
    /// D_Mask is distinct from D_FindMissingGameMask and from the Mask fields in other blocks. Only
    /// the prefix and the middle words keep them apart.
    /// </summary>
    public static string D_Mask = "D_Mask";
    public static string D_Operate3 = "D_Operate3";
    public static string D_PrepareLayout3 = "D_PrepareLayout3";
    public static string D_Status3 = "D_Status3";
    public static string D_FlowerBtn7 = "D_FlowerBtn7";
    public static string D_FlowerIcon7 = "D_FlowerIcon7";
    public static string D_FlowerArrow7 = "D_FlowerArrow7";
    public static string D_FlowerBtn8 = "D_FlowerBtn8";
    public static string D_FlowerIcon8 = "D_FlowerIcon8";
    public static string D_FlowerArrow8 = "D_FlowerArrow8";
    public static string D_FlowerBtn9 = "D_FlowerBtn9";
    public static string D_FlowerIcon9 = "D_FlowerIcon9";
    public static string D_FlowerArrow9 = "D_FlowerArrow9";
    public static string D_DescC = "D_DescC";
    //D_FindMissingGamePanel
    public static string D_FindMissingGamePanel = "D_FindMissingGamePanel";
    /// <summary>
    /// Within the FindMissingGame set, the three Button/Icon/Arrow triples are declared in the
    /// order 0, 2, 1. Each triple shares its numeric suffix across all three tails.
    /// </summary>
    public static string D_FindMissingGamePrepareLayout = "D_FindMissingGamePrepareLayout";
    public static string D_FindMissingGameStatus = "D_FindMissingGameStatus";
    public static string D_FindMissingGameButton0 = "D_FindMissingGameButton0";
    public static string D_FindMissingGameIcon0 = "D_FindMissingGameIcon0";
    public static string D_FindMissingGameArrow0 = "D_FindMissingGameArrow0";
    public static string D_FindMissingGameButton2 = "D_FindMissingGameButton2";
    public static string D_FindMissingGameIcon2 = "D_FindMissingGameIcon2";
    public static string D_FindMissingGameArrow2 = "D_FindMissingGameArrow2";
    public static string D_FindMissingGameButton1 = "D_FindMissingGameButton1";
    public static string D_FindMissingGameIcon1 = "D_FindMissingGameIcon1";
    public static string D_FindMissingGameArrow1 = "D_FindMissingGameArrow1";
    public static string D_FindMissingGameDesc = "D_FindMissingGameDesc";
    public static string D_FindMissingGameMask = "D_FindMissingGameMask";
    //Da_Info
    public static string Da_Info = "Da_Info";
    /// <summary>
    /// The Da_ block pairs Da_Info with Da_Info0 and has Quit/QuitLab and Cancel/CancelLab.
    /// Da_HGroup1 has a number, but no other Da_HGroup field exists.
    /// </summary>
    public static string Da_Info0 = "Da_Info0";
    public static string Da_Tit = "Da_Tit";
    public static string Da_Lab = "Da_Lab";
    public static string Da_Quit = "Da_Quit";
    public static string Da_QuitLab = "Da_QuitLab";
    public static string Da_Cancel = "Da_Cancel";
    public static string Da_CancelLab = "Da_CancelLab";
    public static string Da_HGroup1 = "Da_HGroup1";
    /// <summary>
    /// There are exactly three Star fields, numbered 1 to 3 from 1 rather than 0, unlike the arrow
    /// fields Da_Arrow0 and Da_Arrow1 further down.
    /// </summary>
    public static string Da_Star1 = "Da_Star1";
    public static string Da_Star2 = "Da_Star2";
    public static string Da_Star3 = "Da_Star3";
    public static string Da_VGroup = "Da_VGroup";
    public static string Da_Award = "Da_Award";
    /// <summary>
    /// Coin and Diamond each have Group, a base field and Lab. Flower has the same three plus
    /// Da_FlowerIcon, so its set holds four fields where the others hold three.
    /// </summary>
    public static string Da_CoinGroup = "Da_CoinGroup";
    public static string Da_Coin = "Da_Coin";
    public static string Da_CoinLab = "Da_CoinLab";
    public static string Da_DiamondGroup = "Da_DiamondGroup";
    public static string Da_Diamond = "Da_Diamond";
    public static string Da_DiamondLab = "Da_DiamondLab";
    public static string Da_FlowerGroup = "Da_FlowerGroup";
    public static string Da_Flower = "Da_Flower";
    public static string Da_FlowerIcon = "Da_FlowerIcon";
    public static string Da_FlowerLab = "Da_FlowerLab";
    public static string Da_ScoreTit = "Da_ScoreTit";
    public static string Da_ScoreLab = "Da_ScoreLab";
    /// <summary>
    /// Da_GetAward and Da_GetAwardLab are separated by the two arrow fields. Declaration order has
    /// no effect on these values.
    /// </summary>
    public static string Da_GetAward = "Da_GetAward";
    public static string Da_Arrow0 = "Da_Arrow0";
    public static string Da_Arrow1 = "Da_Arrow1";
    public static string Da_GetAwardLab = "Da_GetAwardLab";

    //G_Flower
    public static string G_Flower = "G_Flower";
    /// <summary>
    /// G_Flower0 follows G_Flower, which sits under the comment above. The G_ block closes with
    /// G_Tit, G_RegularLab and two numbered Collect labs.
    /// </summary>
    public static string G_Flower0 = "G_Flower0";
    public static string G_Close = "G_Close";
    public static string G_Arrow0 = "G_Arrow0";
    public static string G_Retrieve = "G_Retrieve";
    public static string G_Tab = "G_Tab";
    /// <summary>
    /// Special and Regular each have a tab field, a Lab field and a Scrr/Grid pair. G_SpecialLab is
    /// declared near the top, while G_RegularLab sits near the end.
    /// </summary>
    public static string G_Special = "G_Special";
    public static string G_SpecialLab = "G_SpecialLab";
    public static string G_Regular = "G_Regular";
    /// <summary>
    /// G_PosTraL and G_PosTraR end in single letters rather than digits, the only such pair in the
    /// class.
    /// </summary>
    public static string G_PosTraL = "G_PosTraL";
    public static string G_PosTraR = "G_PosTraR";
    public static string G_Scrr = "G_Scrr";
    public static string G_SpecialScrr = "G_SpecialScrr";
    public static string G_SpecialGrid = "G_SpecialGrid";
    public static string G_RegularScrr = "G_RegularScrr";
    public static string G_RegularGrid = "G_RegularGrid";
    /// <summary>
    /// G_Collect has two Lab fields, numbered 1 and 2, with no unnumbered G_CollectLab.
    /// </summary>
    public static string G_Collect = "G_Collect";
    public static string G_RetrieveLab = "G_RetrieveLab";
    public static string G_Tit = "G_Tit";
    public static string G_RegularLab = "G_RegularLab";
    public static string G_CollectLab1 = "G_CollectLab1";
    public static string G_CollectLab2 = "G_CollectLab2";

    //H_FlowerCard
    public static string H_FlowerCard = "H_FlowerCard";
    /// <summary>
    /// H_FlowerCard0 repeats the plain-name-plus-"0" pairing. H_Lab, H_Desc, H_AmtLab, H_Rotate and
    /// H_Icon1 follow it.
    /// </summary>
    public static string H_FlowerCard0 = "H_FlowerCard0";
    public static string H_Lab = "H_Lab";
    public static string H_Desc = "H_Desc";
    public static string H_AmtLab = "H_AmtLab";
    public static string H_Rotate = "H_Rotate";
    /// <summary>
    /// H_Icon1 and H_Icon2 are split by the four flash and particle fields declared under their own
    /// comments. Their values are still a numbered pair.
    /// </summary>
    public static string H_Icon1 = "H_Icon1";
    //H_UIFlashLight
    public static string H_UIFlashLight = "H_UIFlashLight";

    //H_UIFlash
    public static string H_UIFlash = "H_UIFlash";
    //H_UIFlash2
    public static string H_UIFlash2 = "H_UIFlash2";
    //H_UIParticleSystem
    public static string H_UIParticleSystem = "H_UIParticleSystem";



    public static string H_Icon2 = "H_Icon2";
    /// <summary>
    /// The arrow set is H_ArrowPos, H_ArrowParent and H_Arrow, with no number on the arrow field.
    /// </summary>
    public static string H_ArrowPos = "H_ArrowPos";
    public static string H_ArrowParent = "H_ArrowParent";
    public static string H_Arrow = "H_Arrow";
    public static string H_Close = "H_Close";
    public static string H_HGroup = "H_HGroup";
    /// <summary>
    /// H_Btn has a Lab field and an ImagePlus field, and H_Btn1 repeats both with a 1 suffix, as
    /// H_BtnLab1 and H_BtnImagePlus1. The number sits at the end of the whole name, not after
    /// "Btn".
    /// </summary>
    public static string H_Btn = "H_Btn";
    public static string H_BtnLab = "H_BtnLab";
    public static string H_BtnImagePlus = "H_BtnImagePlus";
    public static string H_Btn1 = "H_Btn1";
    public static string H_BtnLab1 = "H_BtnLab1";
    public static string H_BtnImagePlus1 = "H_BtnImagePlus1";

    /// <summary>
    /// The M_ block uses the Info/Info0-style pairing with M_Achieve and M_Achieve0. M_Achieve and
    /// C_Achieve are distinct values.
    /// </summary>
    public static string M_Achieve = "M_Achieve";
    public static string M_Achieve0 = "M_Achieve0";
    public static string M_Close = "M_Close";
    public static string M_CloseExtent = "M_CloseExtent";
    public static string M_Tit = "M_Tit";
    public static string M_Scrr = "M_Scrr";
    public static string M_Grid = "M_Grid";
    public static string M_PosTra = "M_PosTra";
    /// <summary>
    /// The P_ block runs from P_DressRoom to P_CloseTipBtn. The lettered Pa_ to Pf_ fields sit
    /// inside it, even though their prefixes differ.
    /// </summary>
    public static string P_DressRoom = "P_DressRoom";
    public static string P_ChangeDressPanel = "P_ChangeDressPanel";
    public static string P_ShareParent = "P_ShareParent";
    public static string P_Share = "P_Share";
    /// <summary>
    /// P_ScreenShotRect sits beside P_Share and P_ShareParent. P_CancelShare, declared near the end
    /// of the block, belongs to the same share words.
    /// </summary>
    public static string P_ScreenShotRect = "P_ScreenShotRect";
    public static string P_Group = "P_Group";
    public static string P_HorizontalGroup = "P_HorizontalGroup";
    public static string P_FashionShowButton = "P_FashionShowButton";
    public static string P_Reset = "P_Reset";
    public static string P_Save = "P_Save";
    public static string P_Return = "P_Return";
    public static string P_Tutorial = "P_Tutorial";
    public static string P_TutorialBg = "P_TutorialBg";
    /// <summary>
    /// The tip fields come in BK/value pairs: P_CloseTipBK with P_CloseTip, and P_CreateTipBK with
    /// P_CreateTip. P_CloseTipBtn is declared separately at the end of the block, and P_CloseArrow0
    /// and P_CloseArrow1 sit between the pairs and the side panel.
    /// </summary>
    public static string P_CloseTipBK = "P_CloseTipBK";
    public static string P_CloseTip = "P_CloseTip";
    public static string P_CreateTipBK = "P_CreateTipBK";
    public static string P_CreateTip = "P_CreateTip";
    public static string P_CloseArrow0 = "P_CloseArrow0";
    public static string P_CloseArrow1 = "P_CloseArrow1";
    /// <summary>
    /// P_SidePanel is followed by P_Close and P_Open. These are different values from the C_
    /// side-panel buttons and from P_Return.
    /// </summary>
    public static string P_SidePanel = "P_SidePanel";
    public static string P_Close = "P_Close";
    public static string P_Open = "P_Open";
    public static string P_Data = "P_Data";
    public static string P_CoinLab = "P_CoinLab";
    public static string P_DiamondLab = "P_DiamondLab";
    /// <summary>
    /// P_TabBtn precedes six Icon/Lab sets, in the order Top, Dress, Shoe, Decarator, Wing, Hair.
    /// The lettered tabs that follow run in the order Hair, Top, Dress, Decarator, Wing, Shoe, so
    /// position in one list does not give position in the other.
    /// </summary>
    public static string P_TabBtn = "P_TabBtn";
    public static string P_Top = "P_Top";
    public static string P_TopIcon = "P_TopIcon";
    public static string P_TopLab = "P_TopLab";
    public static string P_Dress = "P_Dress";
    public static string P_DressIcon = "P_DressIcon";
    public static string P_DressLab = "P_DressLab";
    public static string P_Shoe = "P_Shoe";
    public static string P_ShoeIcon = "P_ShoeIcon";
    public static string P_ShoeLab = "P_ShoeLab";
    public static string P_Decarator = "P_Decarator";
    public static string P_DecaratorIcon = "P_DecaratorIcon";
    public static string P_DecaratorLab = "P_DecaratorLab";
    public static string P_Wing = "P_Wing";
    public static string P_WingIcon = "P_WingIcon";
    public static string P_WingLab = "P_WingLab";
    public static string P_Hair = "P_Hair";
    public static string P_HairIcon = "P_HairIcon";
    public static string P_HairLab = "P_HairLab";
    public static string P_Pos = "P_Pos";
    public static string P_Tab = "P_Tab";
    /// <summary>
    /// Each lettered prefix, Pa_ to Pf_, holds exactly one Tab field and one Grid field. The Pa_
    /// prefix is used again in the Left Side Panel region for a separate set of fields, so a prefix
    /// here does not identify a single block.
    /// </summary>
    public static string Pa_HairTab = "Pa_HairTab";
    public static string Pa_HairGrid = "Pa_HairGrid";
    public static string Pb_TopTab = "Pb_TopTab";
    public static string Pb_TopGrid = "Pb_TopGrid";
    public static string Pc_DressTab = "Pc_DressTab";
    public static string Pc_DressGrid = "Pc_DressGrid";
    public static string Pd_DecaratorTab = "Pd_DecaratorTab";
    public static string Pd_DecaratorGrid = "Pd_DecaratorGrid";
    public static string Pe_WingTab = "Pe_WingTab";
    public static string Pe_WingGrid = "Pe_WingGrid";
    public static string Pf_ShoeTab = "Pf_ShoeTab";
    public static string Pf_ShoeGrid = "Pf_ShoeGrid";
    public static string P_CancelShare = "P_CancelShare";
    public static string P_CloseTipBtn = "P_CloseTipBtn";


    //Canvas/AL_ChangeMousePanel=======Start
    public static string AL_ChangeMousePanel = "AL_ChangeMousePanel";
    /// <summary>
    /// The AL_ block opens with AL_ChangeMousePanel under the Start marker and ends at the End
    /// marker. AL_Bg spells "Bg" where other blocks use "BK" or "bg", and comparisons are
    /// case-sensitive.
    /// </summary>
    public static string AL_Bg = "AL_Bg";
    public static string AL_Close = "AL_Close";
    public static string AL_CloseLab = "AL_CloseLab";
    public static string AL_Tit = "AL_Tit";
    public static string AL_Buttons = "AL_Buttons";
    public static string AL_Reset = "AL_Reset";
    public static string AL_Save = "AL_Save";
    public static string AL_Shadow = "AL_Shadow";
    /// <summary>
    /// AL_CostLab and AL_CostLabImagePlus put the ImagePlus tail directly after the Lab name, as
    /// X_CurrentInfoImagePlus does.
    /// </summary>
    public static string AL_CostLab = "AL_CostLab";
    public static string AL_CostLabImagePlus = "AL_CostLabImagePlus";
    public static string AL_PlayerPos = "AL_PlayerPos";
    public static string AL_Dress = "AL_Dress";
    /// <summary>
    /// Mouse and Eye each have four fields: Parent, Bg, Scroll and Tab, for example AL_EyeBg. The
    /// scroll fields say "Scroll", while most other blocks use "Scrr" or "ScrollRect".
    /// </summary>
    public static string AL_MouseParent = "AL_MouseParent";
    public static string AL_MouseBg = "AL_MouseBg";
    public static string AL_ScrollMouse = "AL_ScrollMouse";
    public static string AL_MouseTab = "AL_MouseTab";
    public static string AL_EyeParent = "AL_EyeParent";
    public static string AL_EyeBg = "AL_EyeBg";
    public static string AL_ScrollEye = "AL_ScrollEye";
    public static string AL_EyeTab = "AL_EyeTab";
    /// <summary>
    /// AL_TabBtn precedes two Btn/Icon/Lab triples, Hair and Dress. These are distinct from the
    /// P_Hair and P_Dress fields.
    /// </summary>
    public static string AL_TabBtn = "AL_TabBtn";
    public static string AL_HairBtn = "AL_HairBtn";
    public static string AL_HairIcon = "AL_HairIcon";
    public static string AL_HairLab = "AL_HairLab";
    public static string AL_DressBtn = "AL_DressBtn";
    public static string AL_DressIcon = "AL_DressIcon";
    public static string AL_DressLab = "AL_DressLab";
    //Canvas/AL_ChangeMousePanel=======End


    //AM_StoreMagicRoom
    public static string AM_Bubble = "AM_Bubble";
    /// <summary>
    /// The AM_ block pairs AM_Bubble with AM_Bubble0. AM_Gold's partner is AM_CoinLab, while
    /// AM_Diamond's partner is AM_DiamondLab, so the Lab field does not always repeat the word
    /// before it.
    /// </summary>
    public static string AM_Bubble0 = "AM_Bubble0";
    public static string AM_Title = "AM_Title";
    public static string AM_Gold = "AM_Gold";
    public static string AM_CoinLab = "AM_CoinLab";
    public static string AM_Diamond = "AM_Diamond";
    public static string AM_DiamondLab = "AM_DiamondLab";
    public static string AM_HGroup = "AM_HGroup";
    /// <summary>
    /// AM_Confirm and AM_Cancel each have a Lab field, and both sit after AM_HGroup.
    /// </summary>
    public static string AM_Confirm = "AM_Confirm";
    public static string AM_ConfirmLab = "AM_ConfirmLab";
    public static string AM_Cancel = "AM_Cancel";
    public static string AM_CancelLab = "AM_CancelLab";

    //Canvas/P_FashionShow=======Start
    public static string Pi_FashionShowHomePanel = "Pi_FashionShowHomePanel";
    /// <summary>
    /// The Pi_ block holds the fashion-show home fields between the Start and End markers, although
    /// the marker says P_FashionShow and no field of that value exists.
    /// </summary>
    public static string Pi_FashionShowHomePanelPosition = "Pi_FashionShowHomePanelPosition";
    public static string Pi_FashionShowHomeSidePanel = "Pi_FashionShowHomeSidePanel";
    public static string Pi_Tutorial = "Pi_Tutorial";
    public static string Pi_TutorialBg = "Pi_TutorialBg";
    public static string Pi_HomePageArrow0 = "Pi_HomePageArrow0";
    public static string Pi_HomePageArrow1 = "Pi_HomePageArrow1";
    public static string Pi_SidePanelBg = "Pi_SidePanelBg";
    public static string Pi_Ribbon = "Pi_Ribbon";
    public static string Pi_Return = "Pi_Return";
    public static string Pi_TabButtons = "Pi_TabButtons";
    /// <summary>
    /// Seven tab buttons share the tails TabButton, TabBubble and TabButtonText: Cute, Grace,
    /// Vivid, Simple, Glory, Mine and Home. Only Mine adds an Arrow field, placed between its
    /// button and its bubble.
    /// </summary>
    public static string Pi_CuteTabButton = "Pi_CuteTabButton";
    public static string Pi_CuteTabBubble = "Pi_CuteTabBubble";
    public static string Pi_CuteTabButtonText = "Pi_CuteTabButtonText";
    public static string Pi_GraceTabButton = "Pi_GraceTabButton";
    public static string Pi_GraceTabBubble = "Pi_GraceTabBubble";
    public static string Pi_GraceTabButtonText = "Pi_GraceTabButtonText";
    public static string Pi_VividTabButton = "Pi_VividTabButton";
    public static string Pi_VividTabBubble = "Pi_VividTabBubble";
    public static string Pi_VividTabButtonText = "Pi_VividTabButtonText";
    public static string Pi_SimpleTabButton = "Pi_SimpleTabButton";
    public static string Pi_SimpleTabBubble = "Pi_SimpleTabBubble";
    public static string Pi_SimpleTabButtonText = "Pi_SimpleTabButtonText";
    public static string Pi_GloryTabButton = "Pi_GloryTabButton";
    public static string Pi_GloryTabBubble = "Pi_GloryTabBubble";
    public static string Pi_GloryTabButtonText = "Pi_GloryTabButtonText";
    public static string Pi_MineTabButton = "Pi_MineTabButton";
    public static string Pi_MineTabButtonArrow = "Pi_MineTabButtonArrow";
    public static string Pi_MineTabBubble = "Pi_MineTabBubble";
    public static string Pi_MineTabButtonText = "Pi_MineTabButtonText";
    public static string Pi_HomeTabButton = "Pi_HomeTabButton";
    public static string Pi_HomeTabBubble = "Pi_HomeTabBubble";
    public static string Pi_HomeTabButtonText = "Pi_HomeTabButtonText";
    public static string Pi_RecommendTitle = "Pi_RecommendTitle";
    /// <summary>
    /// Each tab has a Tab field and a ScrollRect field under Pi_, but its grid uses the Ph_ prefix.
    /// For example, Pi_CuteTab and Pi_CuteScrollRect go with Ph_CuteGrid. A search by the Pi_
    /// prefix alone misses all seven grids.
    /// </summary>
    public static string Pi_HomeTab = "Pi_HomeTab";
    public static string Pi_HomeScrollRect = "Pi_HomeScrollRect";
    public static string Ph_HomeGrid = "Ph_HomeGrid";
    public static string Pi_CuteTab = "Pi_CuteTab";
    public static string Pi_CuteScrollRect = "Pi_CuteScrollRect";
    public static string Ph_CuteGrid = "Ph_CuteGrid";
    public static string Pi_GraceTab = "Pi_GraceTab";
    public static string Pi_GraceScrollRect = "Pi_GraceScrollRect";
    public static string Ph_GraceGrid = "Ph_GraceGrid";
    public static string Pi_VividTab = "Pi_VividTab";
    public static string Pi_VividScrollRect = "Pi_VividScrollRect";
    public static string Ph_VividGrid = "Ph_VividGrid";
    public static string Pi_SimpleTab = "Pi_SimpleTab";
    public static string Pi_SimpleScrollRect = "Pi_SimpleScrollRect";
    public static string Ph_SimpleGrid = "Ph_SimpleGrid";
    public static string Pi_GloryTab = "Pi_GloryTab";
    public static string Pi_GloryScrollRect = "Pi_GloryScrollRect";
    public static string Ph_GloryGrid = "Ph_GloryGrid";
    public static string Pi_MineTab = "Pi_MineTab";
    public static string Pi_MineScrollRect = "Pi_MineScrollRect";
    public static string Ph_MineGrid = "Ph_MineGrid";
    /// <summary>
    /// Pi_ShareArrow, Pi_ShareBg and Pi_Share form the share set. Pi_ShareBg says "Bg", while the
    /// tip fields below say "BK".
    /// </summary>
    public static string Pi_ShareArrow = "Pi_ShareArrow";
    public static string Pi_ShareBg = "Pi_ShareBg";
    public static string Pi_Share = "Pi_Share";
    /// <summary>
    /// Pi_HomePageTipBtn, Pi_HomePageTipBK and Pi_HomePageTip form one tip set. Pi_LeaveTipBK and
    /// Pi_LeaveTip form a second, which has no Btn field.
    /// </summary>
    public static string Pi_HomePageTipBtn = "Pi_HomePageTipBtn";
    public static string Pi_HomePageTipBK = "Pi_HomePageTipBK";
    public static string Pi_HomePageTip = "Pi_HomePageTip";
    public static string Pi_LeaveTipBK = "Pi_LeaveTipBK";
    public static string Pi_LeaveTip = "Pi_LeaveTip";
    //Canvas/P_FashionShow=======End

    //Canvas/Pg_FashionShowEditPanel=======Start
    public static string Pg_FashionShowEditPanel = "Pg_FashionShowEditPanel";
    /// <summary>
    /// The Pg_ edit-panel fields begin after the Start marker. Pg_RecommendTitle mirrors
    /// Pi_RecommendTitle with a different prefix.
    /// </summary>
    public static string Pg_FashionShowEditPanelPosition = "Pg_FashionShowEditPanelPosition";
    public static string Pg_Ribbon = "Pg_Ribbon";
    public static string Pg_Return = "Pg_Return";
    /// <summary>
    /// Pg_CurrentData groups Pg_CoinText and Pg_DiamondText. These say "Text", where the F_ and P_
    /// blocks use "CoinLab" and "DiamondLab".
    /// </summary>
    public static string Pg_CurrentData = "Pg_CurrentData";
    public static string Pg_CoinText = "Pg_CoinText";
    public static string Pg_DiamondText = "Pg_DiamondText";
    public static string Pg_RecommendTitle = "Pg_RecommendTitle";
    public static string Pg_DisplayBackground = "Pg_DisplayBackground";
    /// <summary>
    /// This value is a bare "Image" with no prefix. Searching by "Pg_" skips it, and any field
    /// elsewhere named plain Image would collide with it.
    /// </summary>
    public static string Image = "Image";
    public static string Pg_DisplayEditButton = "Pg_DisplayEditButton";
    public static string Pg_HorizontalGroup = "Pg_HorizontalGroup";
    /// <summary>
    /// Pg_HorizontalGroup is followed by Delete, Reset, Save, Praise, Comment and Share buttons.
    /// Only Praise has a Text field.
    /// </summary>
    public static string Pg_DeleteButton = "Pg_DeleteButton";
    public static string Pg_ResetButton = "Pg_ResetButton";
    public static string Pg_SaveButton = "Pg_SaveButton";
    public static string Pg_PraiseButton = "Pg_PraiseButton";
    public static string Pg_PraiseText = "Pg_PraiseText";
    public static string Pg_CommentButton = "Pg_CommentButton";
    public static string Pg_ShareButton = "Pg_ShareButton";
    /// <summary>
    /// The title set and the content set that follow use matching tails: Background, Parent, the
    /// base field, PlaceHolder and EditButton. Pg_FashionTitleEditButton maps to
    /// Pg_FashionContentEditButton by changing "Title" to "Content". Pg_Content stands outside that
    /// pattern.
    /// </summary>
    public static string Pg_FashionTitleBackground = "Pg_FashionTitleBackground";
    public static string Pg_FashionTitleParent = "Pg_FashionTitleParent";
    public static string Pg_FashionTitle = "Pg_FashionTitle";
    public static string Pg_FashionTitlePlaceHolder = "Pg_FashionTitlePlaceHolder";
    public static string Pg_FashionTitleEditButton = "Pg_FashionTitleEditButton";
    public static string Pg_Content = "Pg_Content";
    public static string Pg_FashionContentBackground = "Pg_FashionContentBackground";
    public static string Pg_FashionContentParent = "Pg_FashionContentParent";
    public static string Pg_FashionContent = "Pg_FashionContent";
    public static string Pg_FashionContentPlaceHolder = "Pg_FashionContentPlaceHolder";
    public static string Pg_FashionContentEditButton = "Pg_FashionContentEditButton";
    public static string Pg_SliderBackground = "Pg_SliderBackground";
    public static string Pg_VerticalSliderGroup = "Pg_VerticalSliderGroup";
    /// <summary>
    /// Five sliders, Cute, Grace, Vivid, Simple and Glory, each use ten tails in the same order:
    /// Slider, Title, Value, Background, FillArea, Fill, HandleSlideArea, Handle, RateBackground
    /// and RateText. This gives fifty fields, and each maps to its peer by replacing the word.
    /// </summary>
    public static string Pg_CuteSlider = "Pg_CuteSlider";
    public static string Pg_CuteTitle = "Pg_CuteTitle";
    public static string Pg_CuteValue = "Pg_CuteValue";
    public static string Pg_CuteBackground = "Pg_CuteBackground";
    public static string Pg_CuteFillArea = "Pg_CuteFillArea";
    public static string Pg_CuteFill = "Pg_CuteFill";
    public static string Pg_CuteHandleSlideArea = "Pg_CuteHandleSlideArea";
    public static string Pg_CuteHandle = "Pg_CuteHandle";
    public static string Pg_CuteRateBackground = "Pg_CuteRateBackground";
    public static string Pg_CuteRateText = "Pg_CuteRateText";
    public static string Pg_GraceSlider = "Pg_GraceSlider";
    public static string Pg_GraceTitle = "Pg_GraceTitle";
    public static string Pg_GraceValue = "Pg_GraceValue";
    public static string Pg_GraceBackground = "Pg_GraceBackground";
    public static string Pg_GraceFillArea = "Pg_GraceFillArea";
    public static string Pg_GraceFill = "Pg_GraceFill";
    public static string Pg_GraceHandleSlideArea = "Pg_GraceHandleSlideArea";
    public static string Pg_GraceHandle = "Pg_GraceHandle";
    public static string Pg_GraceRateBackground = "Pg_GraceRateBackground";
    public static string Pg_GraceRateText = "Pg_GraceRateText";
    public static string Pg_VividSlider = "Pg_VividSlider";
    public static string Pg_VividTitle = "Pg_VividTitle";
    public static string Pg_VividValue = "Pg_VividValue";
    public static string Pg_VividBackground = "Pg_VividBackground";
    public static string Pg_VividFillArea = "Pg_VividFillArea";
    public static string Pg_VividFill = "Pg_VividFill";
    public static string Pg_VividHandleSlideArea = "Pg_VividHandleSlideArea";
    public static string Pg_VividHandle = "Pg_VividHandle";
    public static string Pg_VividRateBackground = "Pg_VividRateBackground";
    public static string Pg_VividRateText = "Pg_VividRateText";
    public static string Pg_SimpleSlider = "Pg_SimpleSlider";
    public static string Pg_SimpleTitle = "Pg_SimpleTitle";
    public static string Pg_SimpleValue = "Pg_SimpleValue";
    public static string Pg_SimpleBackground = "Pg_SimpleBackground";
    public static string Pg_SimpleFillArea = "Pg_SimpleFillArea";
    public static string Pg_SimpleFill = "Pg_SimpleFill";
    public static string Pg_SimpleHandleSlideArea = "Pg_SimpleHandleSlideArea";
    public static string Pg_SimpleHandle = "Pg_SimpleHandle";
    public static string Pg_SimpleRateBackground = "Pg_SimpleRateBackground";
    public static string Pg_SimpleRateText = "Pg_SimpleRateText";
    public static string Pg_GlorySlider = "Pg_GlorySlider";
    public static string Pg_GloryTitle = "Pg_GloryTitle";
    public static string Pg_GloryValue = "Pg_GloryValue";
    public static string Pg_GloryBackground = "Pg_GloryBackground";
    public static string Pg_GloryFillArea = "Pg_GloryFillArea";
    public static string Pg_GloryFill = "Pg_GloryFill";
    public static string Pg_GloryHandleSlideArea = "Pg_GloryHandleSlideArea";
    public static string Pg_GloryHandle = "Pg_GloryHandle";
    public static string Pg_GloryRateBackground = "Pg_GloryRateBackground";
    public static string Pg_GloryRateText = "Pg_GloryRateText";
    /// <summary>
    /// Pg_SubmitRateButton, Pg_ResetRateButton and Pg_RateButton follow the sliders. None is tied
    /// by name to a single slider.
    /// </summary>
    public static string Pg_SubmitRateButton = "Pg_SubmitRateButton";
    public static string Pg_ResetRateButton = "Pg_ResetRateButton";
    public static string Pg_RateButton = "Pg_RateButton";
    /// <summary>
    /// Pg_Frame stands alone. The next three fields say "Closes" in the title field but "Close" in
    /// the ScrollRect and Grid fields, so those names differ by more than their last word.
    /// </summary>
    public static string Pg_Frame = "Pg_Frame";
    public static string Pg_FashionShowClosesTitle = "Pg_FashionShowClosesTitle";
    public static string Pg_FashionShowCloseScrollRect = "Pg_FashionShowCloseScrollRect";
    public static string Pg_FashionShowCloseGrid = "Pg_FashionShowCloseGrid";
    /// <summary>
    /// The totals come as Image/Text pairs for Coin and Diamond, with "Total" inside the name. For
    /// example, Pg_CloseTotalCoinImage pairs with Pg_CloseTotalCoinText.
    /// </summary>
    public static string Pg_CloseTotalCoinImage = "Pg_CloseTotalCoinImage";
    public static string Pg_CloseTotalCoinText = "Pg_CloseTotalCoinText";
    public static string Pg_CloseTotalDiamondImage = "Pg_CloseTotalDiamondImage";
    public static string Pg_CloseTotalDiamondText = "Pg_CloseTotalDiamondText";
    /// <summary>
    /// Pg_BuyAllButton and its Text field close the edit-panel block before the End marker.
    /// </summary>
    public static string Pg_BuyAllButton = "Pg_BuyAllButton";
    public static string Pg_BuyAllButtonText = "Pg_BuyAllButtonText";
    //Canvas/Pg_FashionShowEditPanel=======End


    //Canvas/Ph_CommentPanel=======Start
    public static string Ph_CommentMask = "Ph_CommentMask";
    /// <summary>
    /// Ph_CommentPanel follows Ph_CommentMask. The Ph_ prefix is also used for the seven grids in
    /// the Pi_ block, so Ph_Grid here and Ph_HomeGrid there share a prefix but are unrelated
    /// values.
    /// </summary>
    public static string Ph_CommentPanel = "Ph_CommentPanel";
    public static string Ph_Frame = "Ph_Frame";
    public static string Ph_NicknameTitle = "Ph_NicknameTitle";
    public static string Ph_ContentTitle = "Ph_ContentTitle";
    public static string Ph_Title = "Ph_Title";
    public static string Ph_CloseButton = "Ph_CloseButton";
    public static string Ph_CloseButtonText = "Ph_CloseButtonText";
    /// <summary>
    /// Ph_ScrollRect and Ph_Grid follow the same ScrollRect/Grid pairing as Q_, R_, S_, AE_ and
    /// AH_.
    /// </summary>
    public static string Ph_ScrollRect = "Ph_ScrollRect";
    public static string Ph_Grid = "Ph_Grid";
    public static string Ph_InputFieldBK = "Ph_InputFieldBK";
    /// <summary>
    /// The input set declares the send button and its Text field before Ph_InputField. It has
    /// Ph_Placeholder and Ph_PlaceholderText as two separate values, where Q_ has only
    /// Q_Placeholder.
    /// </summary>
    public static string Ph_SendCommentButton = "Ph_SendCommentButton";
    public static string Ph_SendCommentButtonText = "Ph_SendCommentButtonText";
    public static string Ph_InputField = "Ph_InputField";
    public static string Ph_Placeholder = "Ph_Placeholder";
    public static string Ph_PlaceholderText = "Ph_PlaceholderText";
    public static string Ph_Tip = "Ph_Tip";
    //Canvas/Ph_CommentPanel=======End


    #region Left Side Panel=====Stat
    public static string Pa_Info = "Pa_Info";
    /// <summary>
    /// Pa_Info0 pairs with Pa_Info, declared just above it under the region marker. The Pa_ prefix
    /// is shared with Pa_HairTab and Pa_HairGrid in the P_ block.
    /// </summary>
    public static string Pa_Info0 = "Pa_Info0";
    public static string Pa_Tit = "Pa_Tit";
    /// <summary>
    /// Pa_Icon has four numbered fields, 0 to 3. Pa_Btn, Pa_BtnLab and Pa_ImagePlus follow, with an
    /// unnumbered ImagePlus as in the Fe_ block.
    /// </summary>
    public static string Pa_Icon0 = "Pa_Icon0";
    public static string Pa_Icon1 = "Pa_Icon1";
    public static string Pa_Icon2 = "Pa_Icon2";
    public static string Pa_Icon3 = "Pa_Icon3";
    public static string Pa_Lab = "Pa_Lab";
    public static string Pa_Desc = "Pa_Desc";
    public static string Pa_Btn = "Pa_Btn";
    public static string Pa_BtnLab = "Pa_BtnLab";
    public static string Pa_ImagePlus = "Pa_ImagePlus";
    public static string Pa_Close = "Pa_Close";

    //R_NotifyPanel
    public static string R_Notify0 = "R_Notify0";
    /// <summary>
    /// R_Notify follows R_Notify0, and the remaining R_ fields are BK, Close/CloseLab, Tit,
    /// ScrollRect and Grid.
    /// </summary>
    public static string R_Notify = "R_Notify";
    public static string R_NotifyBK = "R_NotifyBK";
    public static string R_Close = "R_Close";
    public static string R_CloseLab = "R_CloseLab";
    public static string R_NotifyTit = "R_NotifyTit";
    public static string R_ScrollRect = "R_ScrollRect";
    public static string R_Grid = "R_Grid";

    //Q_CommentPanel
    public static string Q_Comment = "Q_Comment";
    /// <summary>
    /// The Q_ block uses the same Frame, NicknameTitle and ContentTitle fields as Ph_, AE_, AF_ and
    /// AH_. It adds Q_FriendFilterButton, Icon and Title, which AE_ repeats with its own prefix.
    /// </summary>
    public static string Q_CommentBK = "Q_CommentBK";
    public static string Q_CommentPanel = "Q_CommentPanel";
    public static string Q_Frame = "Q_Frame";
    public static string Q_NicknameTitle = "Q_NicknameTitle";
    public static string Q_ContentTitle = "Q_ContentTitle";
    public static string Q_FriendFilterButton = "Q_FriendFilterButton";
    public static string Q_FriendFilterIcon = "Q_FriendFilterIcon";
    public static string Q_FriendFilterTitle = "Q_FriendFilterTitle";
    public static string Q_Tit = "Q_Tit";
    public static string Q_Close = "Q_Close";
    public static string Q_CloseLab = "Q_CloseLab";
    public static string Q_ScrollRect = "Q_ScrollRect";
    public static string Q_Grid = "Q_Grid";
    public static string Q_InputBK = "Q_InputBK";
    /// <summary>
    /// Q_CommentBtn with Q_CommentLab and Q_InputField with Q_Placeholder form the input set. Q_Lab
    /// and Q_Tip stand apart from both.
    /// </summary>
    public static string Q_CommentBtn = "Q_CommentBtn";
    public static string Q_CommentLab = "Q_CommentLab";
    public static string Q_InputField = "Q_InputField";
    public static string Q_Placeholder = "Q_Placeholder";
    public static string Q_Lab = "Q_Lab";
    public static string Q_Tip = "Q_Tip";
    //S_RankPanel
    public static string S_Rank = "S_Rank";
    /// <summary>
    /// The S_ block follows the BK/Panel/Close layout of R_ and Q_. S_Tit is declared last, after
    /// S_Grid.
    /// </summary>
    public static string S_RankBK = "S_RankBK";
    public static string S_RankPanel = "S_RankPanel";
    public static string S_Close = "S_Close";
    public static string S_CloseLab = "S_CloseLab";
    public static string S_ScrollRect = "S_ScrollRect";
    public static string S_Grid = "S_Grid";
    public static string S_Tit = "S_Tit";


    #endregion

    #region PlazaRoom_InstallPanel
    /// <summary>
    /// The AA_ fields sit inside a region titled PlazaRoom_InstallPanel. The later region titled
    /// PlazaRoomInstallPanel holds the T_ fields, so the two region titles differ by one underscore
    /// while their contents differ completely.
    /// </summary>
    public static string AA_CreatePlazaRoom = "AA_CreatePlazaRoom";
    public static string AA_Panel = "AA_Panel";
    public static string AA_Lab = "AA_Lab";
    public static string AA_InputField = "AA_InputField";
    public static string AA_InputFieldLab = "AA_InputFieldLab";
    public static string AA_Close = "AA_Close";
    public static string AA_Desc = "AA_Desc";
    /// <summary>
    /// AA_Desc and AA_DestImagePlus differ in the letter after "Des", so neither value is a prefix
    /// of the other.
    /// </summary>
    public static string AA_DestImagePlus = "AA_DestImagePlus";
    public static string AA_Btn = "AA_Btn";
    public static string AA_BtnLab = "AA_BtnLab";
    /// <summary>
    /// AAa_ and AAb_ use the same eight tails: Slider, Tit, ValueLab, Background, FillArea, Fill,
    /// HandleSlideArea and Handle. AAa_Fill maps to AAb_Fill by changing one letter of the prefix.
    /// </summary>
    public static string AAa_Slider = "AAa_Slider";
    public static string AAa_Tit = "AAa_Tit";
    public static string AAa_ValueLab = "AAa_ValueLab";
    public static string AAa_Background = "AAa_Background";
    public static string AAa_FillArea = "AAa_FillArea";
    public static string AAa_Fill = "AAa_Fill";
    public static string AAa_HandleSlideArea = "AAa_HandleSlideArea";
    public static string AAa_Handle = "AAa_Handle";
    public static string AAb_Slider = "AAb_Slider";
    public static string AAb_Tit = "AAb_Tit";
    public static string AAb_ValueLab = "AAb_ValueLab";
    public static string AAb_Background = "AAb_Background";
    public static string AAb_FillArea = "AAb_FillArea";
    public static string AAb_Fill = "AAb_Fill";
    public static string AAb_HandleSlideArea = "AAb_HandleSlideArea";
    public static string AAb_Handle = "AAb_Handle";
    public static string AA_Tip = "AA_Tip";
    #endregion
    #region PlazaRoomList
    /// <summary>
    /// The Z_ block sets Z_PlazaRoomList above Z_BK and Z_Panel. Create and Close each have a Lab
    /// field.
    /// </summary>
    public static string Z_PlazaRoomList = "Z_PlazaRoomList";
    public static string Z_BK = "Z_BK";
    public static string Z_Panel = "Z_Panel";
    public static string Z_Create = "Z_Create";
    public static string Z_CreateLab = "Z_CreateLab";
    public static string Z_Close = "Z_Close";
    public static string Z_CloseLab = "Z_CloseLab";
    public static string Z_ScrollRect = "Z_ScrollRect";
    public static string Z_Frame = "Z_Frame";
    public static string Z_Grid = "Z_Grid";
    public static string Z_Tit = "Z_Tit";
    /// <summary>
    /// Z_Info0 to Z_Info5 each pair with a Z_InfoLab field of the same number. The unnumbered
    /// Z_Info comes before them.
    /// </summary>
    public static string Z_Info = "Z_Info";
    public static string Z_Info0 = "Z_Info0";
    public static string Z_InfoLab0 = "Z_InfoLab0";
    public static string Z_Info1 = "Z_Info1";
    public static string Z_InfoLab1 = "Z_InfoLab1";
    public static string Z_Info2 = "Z_Info2";
    public static string Z_InfoLab2 = "Z_InfoLab2";
    public static string Z_Info3 = "Z_Info3";
    public static string Z_InfoLab3 = "Z_InfoLab3";
    public static string Z_Info4 = "Z_Info4";
    public static string Z_InfoLab4 = "Z_InfoLab4";
    public static string Z_Info5 = "Z_Info5";
    /// <summary>
    /// Only entry 5 has image fields, two of them: Z_InfoImg50 and Z_InfoImg51. Entries 0 to 4 have
    /// no Img field.
    /// </summary>
    public static string Z_InfoImg50 = "Z_InfoImg50";
    public static string Z_InfoImg51 = "Z_InfoImg51";
    public static string Z_InfoLab5 = "Z_InfoLab5";
    public static string Z_Tip = "Z_Tip";
    #endregion
    #region BlackMask
    /// <summary>
    /// I_BlackMask and V_BlackMask, in the Mask region, share the "BlackMask" tail and differ only
    /// in their first letter.
    /// </summary>
    public static string I_BlackMask = "I_BlackMask";
    public static string I_Lab = "I_Lab";
    #endregion





    #endregion
    #region PlazaRoom HUD

    /// <summary>
    /// W_HudParent is the only field in the PlazaRoom HUD region before the X_ fields. D_HudParent
    /// and A_HudParent share its tail.
    /// </summary>
    public static string W_HudParent = "W_HudParent";



    //PlazaRoomPanel
    public static string X_PlazaRoom = "X_PlazaRoom";
    /// <summary>
    /// X_Coin and X_Diamond each have BK and Text fields. For example, X_CoinBK pairs with
    /// X_CoinText.
    /// </summary>
    public static string X_Coin = "X_Coin";
    public static string X_CoinBK = "X_CoinBK";
    public static string X_CoinText = "X_CoinText";
    public static string X_Diamond = "X_Diamond";
    public static string X_DiamondBK = "X_DiamondBK";
    public static string X_DiamondText = "X_DiamondText";
    /// <summary>
    /// The info set nests X_InfoBK, X_InfoMask and X_Info under X_InfoParent. X_CloseInfo and
    /// X_OpenInfo put the verb first, unlike the C_ side-panel buttons.
    /// </summary>
    public static string X_InfoParent = "X_InfoParent";
    public static string X_InfoBK = "X_InfoBK";
    public static string X_InfoMask = "X_InfoMask";
    public static string X_Info = "X_Info";
    public static string X_CloseInfo = "X_CloseInfo";
    public static string X_CurrentInfo = "X_CurrentInfo";
    public static string X_CurrentInfoLab = "X_CurrentInfoLab";
    public static string X_CurrentInfoImagePlus = "X_CurrentInfoImagePlus";
    public static string X_OpenInfo = "X_OpenInfo";
    public static string X_Quit = "X_Quit";
    /// <summary>
    /// X_InputField, X_InputFieldLab and X_SendPublicMessage form the input set. X_Quit sits just
    /// before them.
    /// </summary>
    public static string X_InputField = "X_InputField";
    public static string X_InputFieldLab = "X_InputFieldLab";
    public static string X_SendPublicMessage = "X_SendPublicMessage";
    //X_Expression
    public static string X_Expression = "X_Expression";
    /// <summary>
    /// X_Mask, X_GridBK and X_Grid follow X_Expression. Eight Face fields follow them, each ending
    /// in "Face".
    /// </summary>
    public static string X_Mask = "X_Mask";
    public static string X_GridBK = "X_GridBK";
    public static string X_Grid = "X_Grid";
    public static string X_HappyFace = "X_HappyFace";
    public static string X_HopeFace = "X_HopeFace";
    public static string X_SurpriseFace = "X_SurpriseFace";
    public static string X_ChagrinFace = "X_ChagrinFace";
    public static string X_BlueFace = "X_BlueFace";
    public static string X_OgleFace = "X_OgleFace";
    public static string X_SweatFace = "X_SweatFace";
    public static string X_CryFace = "X_CryFace";

    //X_CreateChest
    public static string X_CreateChest = "X_CreateChest";

    //X_MemberButton
    public static string X_MemberButton = "X_MemberButton";
    /// <summary>
    /// X_MemberIcon pairs with X_MemberButton, declared under the comment above. X_CreateChest
    /// stands alone under its own comment.
    /// </summary>
    public static string X_MemberIcon = "X_MemberIcon";
    #endregion


    #region Chest=====Start

    /// <summary>
    /// Y_Chest, Y_BK and Y_Close open the region. The Ya_ and Yb_ sub-prefixes mark two nested
    /// sets, while Y_Guess and Y_Tip keep the plain Y_ prefix.
    /// </summary>
    public static string Y_Chest = "Y_Chest";
    public static string Y_BK = "Y_BK";
    public static string Y_Close = "Y_Close";
    /// <summary>
    /// Ya_GetAward holds Btn/BtnLab, Rotate, Icon and Desc. Ya_Rotate shares its tail with
    /// H_Rotate, Bb_Rotate and AB_RotateIcon.
    /// </summary>
    public static string Ya_GetAward = "Ya_GetAward";
    public static string Ya_Btn = "Ya_Btn";
    public static string Ya_BtnLab = "Ya_BtnLab";
    public static string Ya_Rotate = "Ya_Rotate";
    public static string Ya_Icon = "Ya_Icon";
    public static string Ya_Desc = "Ya_Desc";

    /// <summary>
    /// The Y_Guess set has RewardItem, RewardIcon and RewardLab, then Btn/BtnLab, Desc, Tit and an
    /// InputField/InputFieldLab pair.
    /// </summary>
    public static string Y_Guess = "Y_Guess";
    public static string Y_RewardItem = "Y_RewardItem";
    public static string Y_RewardIcon = "Y_RewardIcon";
    public static string Y_RewardLab = "Y_RewardLab";
    public static string Y_Btn = "Y_Btn";
    public static string Y_BtnLab = "Y_BtnLab";
    public static string Y_Desc = "Y_Desc";
    public static string Y_Tit = "Y_Tit";
    public static string Y_InputField = "Y_InputField";
    public static string Y_InputFieldLab = "Y_InputFieldLab";

    /// <summary>
    /// The Yb_ block spells the slider title and value as Yb_SliderTit and Yb_SliderValueLab,
    /// unlike AAa_Tit and AAa_ValueLab. Its remaining slider tails match the AAa_ set.
    /// </summary>
    public static string Yb_CreateChest = "Yb_CreateChest";
    public static string Yb_Tit = "Yb_Tit";
    public static string Yb_Icon = "Yb_Icon";
    public static string Yb_InputField = "Yb_InputField";
    public static string Yb_InputFieldLab = "Yb_InputFieldLab";
    public static string Yb_Slider = "Yb_Slider";
    public static string Yb_SliderTit = "Yb_SliderTit";
    public static string Yb_SliderValueLab = "Yb_SliderValueLab";
    public static string Yb_Background = "Yb_Background";
    public static string Yb_FillArea = "Yb_FillArea";
    public static string Yb_Fill = "Yb_Fill";
    public static string Yb_HandleSlideArea = "Yb_HandleSlideArea";
    public static string Yb_Handle = "Yb_Handle";
    public static string Yb_Desc = "Yb_Desc";
    /// <summary>
    /// Yb_CostLab pairs with Yb_CostImagePlus, in the same order as T_CostTxt and T_CostImagePlus.
    /// </summary>
    public static string Yb_CostLab = "Yb_CostLab";
    public static string Yb_CostImagePlus = "Yb_CostImagePlus";
    public static string Yb_Btn = "Yb_Btn";
    public static string Yb_BtnLab = "Yb_BtnLab";
    /// <summary>
    /// Three toggles, numbered 0 to 2, each have Icon and Lab fields with the same number, for
    /// example Yb_ToggleIcon2 and Yb_ToggleLab2.
    /// </summary>
    public static string Yb_Toggle0 = "Yb_Toggle0";
    public static string Yb_ToggleIcon0 = "Yb_ToggleIcon0";
    public static string Yb_ToggleLab0 = "Yb_ToggleLab0";
    public static string Yb_Toggle1 = "Yb_Toggle1";
    public static string Yb_ToggleIcon1 = "Yb_ToggleIcon1";
    public static string Yb_ToggleLab1 = "Yb_ToggleLab1";
    public static string Yb_Toggle2 = "Yb_Toggle2";
    public static string Yb_ToggleIcon2 = "Yb_ToggleIcon2";
    public static string Yb_ToggleLab2 = "Yb_ToggleLab2";


    /// <summary>
    /// Y_Tip is the last field in the Chest region and sits outside both sub-blocks.
    /// </summary>
    public static string Y_Tip = "Y_Tip";
    #endregion
    #region Toast
    /// <summary>
    /// The toast set is O_Toast, O_Pos and O_Lab. O_Pos shares its tail with C_Pos, Lc_Pos and
    /// P_Pos.
    /// </summary>
    public static string O_Toast = "O_Toast";
    public static string O_Pos = "O_Pos";
    public static string O_Lab = "O_Lab";
    #endregion
    #region Mask
    /// <summary>
    /// V_BlackMask is the only field in the Mask region.
    /// </summary>
    public static string V_BlackMask = "V_BlackMask";
    #endregion

    #region AC_EnterMinigameMask
    /// <summary>
    /// The AC_ block starts with AC_EnterMinigamePanelMask, while the region is titled
    /// AC_EnterMinigameMask. No field holds that region title as its value.
    /// </summary>
    public static string AC_EnterMinigamePanelMask = "AC_EnterMinigamePanelMask";
    public static string AC_EnterMinigamePanel = "AC_EnterMinigamePanel";
    public static string AC_Title = "AC_Title";
    public static string AC_CloseButton = "AC_CloseButton";
    public static string AC_ConfirmButton = "AC_ConfirmButton";
    public static string AC_ConfirmButtonTitle = "AC_ConfirmButtonTitle";
    public static string AC_ChangeButton = "AC_ChangeButton";
    public static string AC_ChangeButtonTitle = "AC_ChangeButtonTitle";
    /// <summary>
    /// AC_CostText pairs with AC_CostTextImagePlus. AC_ConfirmButton and AC_ChangeButton each have
    /// a Title field, not a Lab field.
    /// </summary>
    public static string AC_CostText = "AC_CostText";
    public static string AC_CostTextImagePlus = "AC_CostTextImagePlus";
    public static string AC_Mask = "AC_Mask";
    /// <summary>
    /// The ScrollPos fields are numbered 0 to 2. The GamaTypeText fields are numbered 0 to 1, so
    /// index 2 has a ScrollPos value but no GamaTypeText value.
    /// </summary>
    public static string AC_ScrollPos0 = "AC_ScrollPos0";
    public static string AC_ScrollPos1 = "AC_ScrollPos1";
    public static string AC_ScrollPos2 = "AC_ScrollPos2";
    /// <summary>
    /// These two values repeat their identifiers as spelled, so any text compared with them must
    /// use "Gama" to match.
    /// </summary>
    public static string AC_GamaTypeText0 = "AC_GamaTypeText0";
    public static string AC_GamaTypeText1 = "AC_GamaTypeText1";
    #endregion
    #region PlazaRoomInstallPanel
    //T_NickName=======Start
    public static string T_NickName = "T_NickName";
    /// <summary>
    /// The T_ block follows the T_NickName Start marker. T_CloseParent holds T_Close, and T_Confirm
    /// pairs with T_ConfirmLab.
    /// </summary>
    public static string T_NickNameBK = "T_NickNameBK";
    public static string T_NickNameCard = "T_NickNameCard";
    public static string T_CloseParent = "T_CloseParent";
    public static string T_Close = "T_Close";
    public static string T_Confirm = "T_Confirm";
    public static string T_ConfirmLab = "T_ConfirmLab";
    public static string T_Tit = "T_Tit";
    public static string T_InputField = "T_InputField";
    public static string T_InputLab = "T_InputLab";
    /// <summary>
    /// T_Random, T_CostTxt and T_CostImagePlus close the block. "Txt" here differs from the "Text"
    /// and "Lab" tails used elsewhere.
    /// </summary>
    public static string T_Random = "T_Random";
    public static string T_CostTxt = "T_CostTxt";
    public static string T_CostImagePlus = "T_CostImagePlus";
    //T_NickName=======End
    #endregion
    #region Plazaroom Member Panel
    //Canvas/AE_PlazaroomMemberPanel=======Start
    public static string AE_PlazaroomMemberPanelParent = "AE_PlazaroomMemberPanelParent";
    /// <summary>
    /// The AE_ block follows the Parent, Mask, Panel layout also used by AF_ and AH_. For example,
    /// AE_PlazaroomMemberPanelParent pairs with AE_PlazaroomMemberPanelMask.
    /// </summary>
    public static string AE_PlazaroomMemberPanelMask = "AE_PlazaroomMemberPanelMask";
    public static string AE_PlazaroomMemberPanel = "AE_PlazaroomMemberPanel";
    public static string AE_Frame = "AE_Frame";
    public static string AE_NicknameTitle = "AE_NicknameTitle";
    public static string AE_ContentTitle = "AE_ContentTitle";
    public static string AE_FriendFilterButton = "AE_FriendFilterButton";
    public static string AE_FriendFilterIcon = "AE_FriendFilterIcon";
    public static string AE_FriendFilterTitle = "AE_FriendFilterTitle";
    public static string AE_PanelTitle = "AE_PanelTitle";
    public static string AE_CloseButton = "AE_CloseButton";
    public static string AE_CloseButtonTitle = "AE_CloseButtonTitle";
    public static string AE_ScrollRect = "AE_ScrollRect";
    public static string AE_Grid = "AE_Grid";
    /// <summary>
    /// AE_FriendListButton and AE_FriendListImage follow the ScrollRect/Grid pair. The block has a
    /// Frame and two title fields, in the same order as the Ph_ and Q_ blocks.
    /// </summary>
    public static string AE_FriendListButton = "AE_FriendListButton";
    public static string AE_FriendListImage = "AE_FriendListImage";
    //Canvas/AE_PlazaroomMemberPanel=======End
    #endregion
    #region Plazaroom Visit Minigame Panel
    //Canvas/AD_CDMinigamePanel=======Start
    public static string AD_CDMinigameMask = "AD_CDMinigameMask";
    /// <summary>
    /// The AD_ block offers a Coin toggle and a Diamond toggle, each with Tick, Description,
    /// CostText and CostTextImagePlus fields. Coin declares its CostText before its Description and
    /// Diamond the reverse. The order does not affect the values.
    /// </summary>
    public static string AD_CDMinigamePanel = "AD_CDMinigamePanel";
    public static string AD_Title = "AD_Title";
    public static string AD_CoinToggle = "AD_CoinToggle";
    public static string AD_CoinTick = "AD_CoinTick";
    public static string AD_CoinCostText = "AD_CoinCostText";
    public static string AD_CoinCostTextImagePlus = "AD_CoinCostTextImagePlus";
    public static string AD_CoinDescription = "AD_CoinDescription";
    public static string AD_DiamondToggle = "AD_DiamondToggle";
    public static string AD_DiamondTick = "AD_DiamondTick";
    public static string AD_DiamondDescription = "AD_DiamondDescription";
    public static string AD_DiamondCostText = "AD_DiamondCostText";
    public static string AD_DiamondCostTextImagePlus = "AD_DiamondCostTextImagePlus";
    public static string AD_CloseButton = "AD_CloseButton";
    public static string AD_ConfirmButton = "AD_ConfirmButton";
    public static string AD_ConfirmButtonTitle = "AD_ConfirmButtonTitle";
    //Canvas/AD_CDMinigamePanel=======End
    #endregion
    #region Plazaroom Friend Panel
    //Canvas/AF_FriendPanel=======Start
    public static string AF_FriendPanelParent = "AF_FriendPanelParent";
    /// <summary>
    /// AF_FriendPanelMask and AF_FriendPanel follow AF_FriendPanelParent, matching the AE_ and AH_
    /// layout.
    /// </summary>
    public static string AF_FriendPanelMask = "AF_FriendPanelMask";
    public static string AF_FriendPanel = "AF_FriendPanel";
    public static string AF_Frame = "AF_Frame";
    public static string AF_NicknameTitle = "AF_NicknameTitle";
    public static string AF_ContentTitle = "AF_ContentTitle";
    public static string AF_NewMessageFlag = "AF_NewMessageFlag";
    public static string AF_NewMessageFlagText = "AF_NewMessageFlagText";
    /// <summary>
    /// AF_ApplicantButton is followed by AF_NewApplicantFlagImage, which puts "New" before
    /// "Applicant", and then the Icon and Title fields.
    /// </summary>
    public static string AF_ApplicantButton = "AF_ApplicantButton";
    public static string AF_NewApplicantFlagImage = "AF_NewApplicantFlagImage";
    public static string AF_ApplicantIcon = "AF_ApplicantIcon";
    public static string AF_ApplicantTitle = "AF_ApplicantTitle";
    public static string AF_PanelTitle = "AF_PanelTitle";
    /// <summary>
    /// The friend list and the applicant list each have a ScrollRect/Grid pair with the list word
    /// in the middle. AF_FriendGrid maps to AF_ApplicantGrid by changing that word.
    /// </summary>
    public static string AF_FriendScrollRect = "AF_FriendScrollRect";
    public static string AF_FriendGrid = "AF_FriendGrid";
    public static string AF_ApplicantScrollRect = "AF_ApplicantScrollRect";
    public static string AF_ApplicantGrid = "AF_ApplicantGrid";
    public static string AF_HorizontalGroup = "AF_HorizontalGroup";
    /// <summary>
    /// AF_HorizontalGroup holds AcceptAll and AddFriend, whose text fields end in "ButtonTitle" and
    /// "Title" respectively. AF_AddFriendButton is distinct from C_AddFriendButton.
    /// </summary>
    public static string AF_AcceptAllButton = "AF_AcceptAllButton";
    public static string AF_AcceptAllButtonTitle = "AF_AcceptAllButtonTitle";
    public static string AF_AddFriendButton = "AF_AddFriendButton";
    public static string AF_AddFriendTitle = "AF_AddFriendTitle";
    public static string AF_CloseButton = "AF_CloseButton";
    public static string AF_CloseButtonTitle = "AF_CloseButtonTitle";
    /// <summary>
    /// AF_FriendAmountText is declared last, after the close button, and ends the AF_ block.
    /// </summary>
    public static string AF_FriendAmountText = "AF_FriendAmountText";
    //Canvas/AF_FriendPanel=======End
    #endregion
    #region Plazaroom AddFriend Panel
    //Canvas/AG_AddFriendPanel=======Start
    public static string AG_AddFriendPanelMask = "AG_AddFriendPanelMask";
    /// <summary>
    /// The AG_ block has one input pair, AG_InputField and AG_InputFieldText, then Search, a tip
    /// field and a nickname field.
    /// </summary>
    public static string AG_AddFriendPanel = "AG_AddFriendPanel";
    public static string AG_Title = "AG_Title";
    public static string AG_InputField = "AG_InputField";
    public static string AG_InputFieldText = "AG_InputFieldText";
    public static string AG_SearchButton = "AG_SearchButton";
    public static string AG_SearchButtonTitle = "AG_SearchButtonTitle";
    public static string AG_TipText = "AG_TipText";
    public static string AG_NicknameText = "AG_NicknameText";
    /// <summary>
    /// AG_ChangeButton has an Underline field rather than a Title field. AG_ApplyButton has a Title
    /// field.
    /// </summary>
    public static string AG_ChangeButton = "AG_ChangeButton";
    public static string AG_ChangeButtonUnderline = "AG_ChangeButtonUnderline";
    public static string AG_CloseButton = "AG_CloseButton";
    public static string AG_ApplyButton = "AG_ApplyButton";
    public static string AG_ApplyButtonTitle = "AG_ApplyButtonTitle";
    //Canvas/AG_AddFriendPanel=======End
    #endregion
    #region Plazaroom Message Panel
    //Canvas/AH_MessagePanel=======Start
    public static string AH_MessagePanelParent = "AH_MessagePanelParent";
    /// <summary>
    /// The AH_ block adds AH_TimeTitle to the Frame, NicknameTitle and ContentTitle fields that the
    /// Ph_, Q_ and AE_ blocks share.
    /// </summary>
    public static string AH_MessagePanelMask = "AH_MessagePanelMask";
    public static string AH_MessagePanel = "AH_MessagePanel";
    public static string AH_Frame = "AH_Frame";
    public static string AH_NicknameTitle = "AH_NicknameTitle";
    public static string AH_ContentTitle = "AH_ContentTitle";
    public static string AH_TimeTitle = "AH_TimeTitle";
    public static string AH_PanelTitle = "AH_PanelTitle";
    public static string AH_CloseButton = "AH_CloseButton";
    public static string AH_CloseButtonTitle = "AH_CloseButtonTitle";
    public static string AH_ScrollRect = "AH_ScrollRect";
    public static string AH_Grid = "AH_Grid";
    /// <summary>
    /// The input set nests AH_InputField, AH_PlaceholderTitle and AH_InputText under
    /// AH_InputFieldParent. The send button has a Title field.
    /// </summary>
    public static string AH_InputFieldParent = "AH_InputFieldParent";
    public static string AH_InputField = "AH_InputField";
    public static string AH_PlaceholderTitle = "AH_PlaceholderTitle";
    public static string AH_InputText = "AH_InputText";
    public static string AH_SendMessageButton = "AH_SendMessageButton";
    public static string AH_SendMessageButtonTitle = "AH_SendMessageButtonTitle";
    /// <summary>
    /// AH_LoadingTitle follows the send button and closes the message block before the End marker.
    /// </summary>
    public static string AH_LoadingTitle = "AH_LoadingTitle";
    //Canvas/AH_MessagePanel=======End
    #endregion
    #region Sign Panel
    //B_SignIn0=======Start
    public static string B_SignIn0 = "B_SignIn0";
    /// <summary>
    /// B_SignIn follows B_SignIn0, and Bb_SignIn repeats the word under the Bb_ sub-prefix. All
    /// three are distinct values.
    /// </summary>
    public static string B_SignIn = "B_SignIn";
    public static string Bb_SignIn = "Bb_SignIn";
    public static string Bb_Get = "Bb_Get";
    public static string Bb_GetLab = "Bb_GetLab";
    public static string Bb_Title = "Bb_Title";
    public static string Bb_Grid = "Bb_Grid";
    public static string Bb_Rotate = "Bb_Rotate";
    public static string Bb_Info = "Bb_Info";
    /// <summary>
    /// The icon fields are Bb_IconB, Bb_IconA and Bb_IconA0, with InfoLabB and InfoLabA partners.
    /// Only A has a "0" variant.
    /// </summary>
    public static string Bb_IconB = "Bb_IconB";
    public static string Bb_InfoLabB = "Bb_InfoLabB";
    public static string Bb_IconA = "Bb_IconA";
    public static string Bb_IconA0 = "Bb_IconA0";
    public static string Bb_InfoLabA = "Bb_InfoLabA";
    public static string Bb_Confirm = "Bb_Confirm";
    public static string Bb_ConfirmLab = "Bb_ConfirmLab";
    //B_SignIn0=======End
    //Ba_Diamond_Toast=======Start
    public static string Ba_Notice0 = "Ba_Notice0";
    /// <summary>
    /// Ba_Notice follows Ba_Notice0 under the Ba_Diamond_Toast marker. No field holds that marker
    /// text.
    /// </summary>
    public static string Ba_Notice = "Ba_Notice";
    public static string Ba_Confirm = "Ba_Confirm";
    public static string Ba_ConfirmLab = "Ba_ConfirmLab";
    public static string Ba_Lab = "Ba_Lab";
    /// <summary>
    /// Ba_Lab and Ba_Lab2 exist, but no Ba_Lab1. Ba_Group holds Ba_Icon and Ba_IconLab.
    /// </summary>
    public static string Ba_Lab2 = "Ba_Lab2";
    public static string Ba_Group = "Ba_Group";
    public static string Ba_Icon = "Ba_Icon";
    public static string Ba_IconLab = "Ba_IconLab";
    //Ba_Diamond_Toast=======End
    //Bc_Lottery=========Start
    public static string Bc_Lottery = "Bc_Lottery";
    /// <summary>
    /// Three lottery items, numbered 1 to 3, each hold two BK fields, one Btn, three Icon fields,
    /// one Lab and one Back field. Within each item the item number comes first and the slot
    /// second: item 2 has Bc_LotteryBK21, Bc_LotteryBK22 and Bc_LotteryIcon21 to Bc_LotteryIcon23.
    /// </summary>
    public static string Bc_LotteryItem1 = "Bc_LotteryItem1";
    public static string Bc_LotteryBK11 = "Bc_LotteryBK11";
    public static string Bc_LotteryBK12 = "Bc_LotteryBK12";
    public static string Bc_LotteryBtn1 = "Bc_LotteryBtn1";
    public static string Bc_LotteryIcon11 = "Bc_LotteryIcon11";
    public static string Bc_LotteryIcon12 = "Bc_LotteryIcon12";
    public static string Bc_LotteryIcon13 = "Bc_LotteryIcon13";
    public static string Bc_LotteryLab1 = "Bc_LotteryLab1";
    public static string Bc_LotteryBack1 = "Bc_LotteryBack1";
    public static string Bc_LotteryItem2 = "Bc_LotteryItem2";
    public static string Bc_LotteryBK21 = "Bc_LotteryBK21";
    public static string Bc_LotteryBK22 = "Bc_LotteryBK22";
    public static string Bc_LotteryBtn2 = "Bc_LotteryBtn2";
    public static string Bc_LotteryIcon21 = "Bc_LotteryIcon21";
    public static string Bc_LotteryIcon22 = "Bc_LotteryIcon22";
    public static string Bc_LotteryIcon23 = "Bc_LotteryIcon23";
    public static string Bc_LotteryLab2 = "Bc_LotteryLab2";
    public static string Bc_LotteryBack2 = "Bc_LotteryBack2";
    public static string Bc_LotteryItem3 = "Bc_LotteryItem3";
    public static string Bc_LotteryBK31 = "Bc_LotteryBK31";
    public static string Bc_LotteryBK32 = "Bc_LotteryBK32";
    public static string Bc_LotteryBtn3 = "Bc_LotteryBtn3";
    public static string Bc_LotteryIcon31 = "Bc_LotteryIcon31";
    public static string Bc_LotteryIcon32 = "Bc_LotteryIcon32";
    public static string Bc_LotteryIcon33 = "Bc_LotteryIcon33";
    public static string Bc_LotteryLab3 = "Bc_LotteryLab3";
    public static string Bc_LotteryBack3 = "Bc_LotteryBack3";
    /// <summary>
    /// Bc_Lab, Bc_Confirm and Bc_ConfirmLab follow the three items and carry no item number.
    /// </summary>
    public static string Bc_Lab = "Bc_Lab";
    public static string Bc_Confirm = "Bc_Confirm";
    public static string Bc_ConfirmLab = "Bc_ConfirmLab";
    //Bc_Lottery=========End
    //Bd_Mail===========Start
    public static string Bd_Mail = "Bd_Mail";
    /// <summary>
    /// Bd_Mail and Bd_Mail0 open the mail set, then Bd_Text, Bd_Get/Bd_GetLab, Bd_Title,
    /// Bd_ScrollRect and Bd_Grid.
    /// </summary>
    public static string Bd_Mail0 = "Bd_Mail0";
    public static string Bd_Text = "Bd_Text";
    public static string Bd_Get = "Bd_Get";
    public static string Bd_GetLab = "Bd_GetLab";
    public static string Bd_Title = "Bd_Title";
    public static string Bd_ScrollRect = "Bd_ScrollRect";
    public static string Bd_Grid = "Bd_Grid";
    //Bd_Mail===========End
    #endregion

    #region Tutorial
    public static string N_Tutorial = "N_Tutorial";
    /// <summary>
    /// The N_ block sets N_Mask, an arrow and arrow icon, a BK/Lab pair, N_Button, and
    /// Confirm/ConfirmLab under N_Tutorial.
    /// </summary>
    public static string N_Mask = "N_Mask";
    public static string N_Arrow = "N_Arrow";
    public static string N_ArrowIcon = "N_ArrowIcon";
    public static string N_LabBK = "N_LabBK";
    public static string N_Lab = "N_Lab";
    public static string N_Button = "N_Button";
    public static string N_Confirm = "N_Confirm";
    public static string N_ConfirmLab = "N_ConfirmLab";
    /// <summary>
    /// N_FormerPlayerButton and its Text field end the tutorial region.
    /// </summary>
    public static string N_FormerPlayerButton = "N_FormerPlayerButton";
    public static string N_FormerPlayerButtonText = "N_FormerPlayerButtonText";

    #endregion
    #region RechargeGiftCanvas
    /// <summary>
    /// The AB_ block has AB_PanelBK, a Confirm/ConfirmText pair, AB_RotateIcon, a Title and a
    /// Description.
    /// </summary>
    public static string AB_RechargeGiftPanel = "AB_RechargeGiftPanel";
    public static string AB_PanelBK = "AB_PanelBK";
    public static string AB_Confirm = "AB_Confirm";
    public static string AB_ConfirmText = "AB_ConfirmText";
    public static string AB_RotateIcon = "AB_RotateIcon";
    public static string AB_Title = "AB_Title";
    public static string AB_Description = "AB_Description";
    public static string AB_AwardImages = "AB_AwardImages";
    /// <summary>
    /// AB_AwardImages groups three numbered fields, 0 to 2. AB_FlowerAwardImage stands outside that
    /// numbering.
    /// </summary>
    public static string AB_AwardImage0 = "AB_AwardImage0";
    public static string AB_AwardImage1 = "AB_AwardImage1";
    public static string AB_AwardImage2 = "AB_AwardImage2";
    public static string AB_FlowerAwardImage = "AB_FlowerAwardImage";
    #endregion
    #region Notify


    /// <summary>
    /// K_Bubble and K_Bubble0 open the K_ block, followed by K_Tit, K_VGroup, K_Icon and K_Lab.
    /// </summary>
    public static string K_Bubble = "K_Bubble";
    public static string K_Bubble0 = "K_Bubble0";
    public static string K_Tit = "K_Tit";
    public static string K_VGroup = "K_VGroup";
    public static string K_Icon = "K_Icon";
    public static string K_Lab = "K_Lab";
    public static string K_Lab2 = "K_Lab2";
    public static string K_ImagePlus2 = "K_ImagePlus2";

    /// <summary>
    /// The K_ labs are K_Lab, K_Lab1, K_Lab2 and K_Lab3, declared in the order Lab, Lab2, Lab1,
    /// Lab3. ImagePlus exists only for 1 and 2, so "K_ImagePlus3" matches no value.
    /// </summary>
    public static string K_Lab1 = "K_Lab1";
    public static string K_ImagePlus1 = "K_ImagePlus1";
    public static string K_Lab3 = "K_Lab3";
    /// <summary>
    /// K_LinkButton is followed by K_NotifyLab and K_NotifyImagePlus, which pair the same way as
    /// the numbered Lab/ImagePlus fields.
    /// </summary>
    public static string K_LinkButton = "K_LinkButton";
    public static string K_NotifyLab = "K_NotifyLab";
    public static string K_NotifyImagePlus = "K_NotifyImagePlus";
    /// <summary>
    /// K_HGroup precedes Confirm and Cancel, each with a Lab field, the same layout used by AM_ and
    /// AI_.
    /// </summary>
    public static string K_HGroup = "K_HGroup";
    public static string K_Confirm = "K_Confirm";
    public static string K_ConfirmLab = "K_ConfirmLab";
    public static string K_Cancel = "K_Cancel";
    public static string K_CancelLab = "K_CancelLab";
    #endregion

    #region AI_AlertPanel

    /// <summary>
    /// The AI_ block puts AI_BK, AI_Tit and AI_Grid under AI_AlertPanel.
    /// </summary>
    public static string AI_AlertPanel = "AI_AlertPanel";

    public static string AI_BK = "AI_BK";
    public static string AI_Tit = "AI_Tit";
    public static string AI_Grid = "AI_Grid";
    /// <summary>
    /// AI_HGroup holds Confirm/ConfirmLab and Cancel/CancelLab, the same tails as the AM_ and K_
    /// button rows.
    /// </summary>
    public static string AI_HGroup = "AI_HGroup";
    public static string AI_Confirm = "AI_Confirm";
    public static string AI_ConfirmLab = "AI_ConfirmLab";
    public static string AI_Cancel = "AI_Cancel";
    public static string AI_CancelLab = "AI_CancelLab";
    #endregion
    #region HUD  

    /// <summary>
    /// A_HudParent is the only field in the HUD region. Its tail matches D_HudParent and
    /// W_HudParent.
    /// </summary>
    public static string A_HudParent = "A_HudParent";

    #endregion
    #region Loading Panel

    /// <summary>
    /// The U_ block sets U_Parent, U_DebugLab and U_VGroup under U_LoadingPanel.
    /// </summary>
    public static string U_LoadingPanel = "U_LoadingPanel";

    public static string U_Parent = "U_Parent";
    public static string U_DebugLab = "U_DebugLab";
    public static string U_VGroup = "U_VGroup";
    /// <summary>
    /// U_WarningTitle and U_WarningText form one pair. U_Group holds U_Icon and U_Lab.
    /// </summary>
    public static string U_WarningTitle = "U_WarningTitle";
    public static string U_WarningText = "U_WarningText";
    public static string U_Group = "U_Group";
    public static string U_Icon = "U_Icon";
    public static string U_Lab = "U_Lab";

    #endregion
    #region Update

    /// <summary>
    /// The AJ_ block has four fields under AJ_UpdatePanel: bg, Title, Content and Progress.
    /// </summary>
    public static string AJ_UpdatePanel = "AJ_UpdatePanel";

    /// <summary>
    /// AJ_bg is written in lower case. Comparisons are case-sensitive, so "AJ_Bg" or "AJ_BG" do not
    /// match it, unlike AL_Bg in the AL_ block.
    /// </summary>
    public static string AJ_bg = "AJ_bg";
    public static string AJ_Title = "AJ_Title";
    public static string AJ_Content = "AJ_Content";
    /// <summary>
    /// AJ_Progress is the last field in the class. No later field follows it.
    /// </summary>
    public static string AJ_Progress = "AJ_Progress";

    #endregion
}
