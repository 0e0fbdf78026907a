/// <summary>
/// Achievement counters. Any code that stores these by ordinal breaks if members are reordered.
/// </summary>
public enum AchieveType
{
    TotalVisitPerson,   //总共拜访
    AllElfLevel,        //全部精灵等级
    GardenLevel,        //自己的等级
    PlayADsAmt,         //看广告
    UseSkillAmt,        //使用技能
    SignAmt,            //签到
    CloseAmt,           //关闭窗口
    ShareAmt,           //分享
    UnlockFlowerAmt,    //生成花树
    PlayMinigameAmt,    //玩小游戏

    TotalCoin,	        //总共金币
    TotalFlowerAwardCoin,		//花树总收获金币
    CurrentCoin,	    //当前金币
    TotalSpendDiamond,  //花钻总共消费

    CreateRoomAmt,      //创建房间
    CreateChestAmt,     //创建宝箱
    CreateLuckyChestAmt,          //创建幸运宝箱
    CreateGuessColorChestAmt,     //创建猜颜色宝箱
    CreateGuessNumberChestAmt,    //创建猜数字宝箱
    GetChestAwardAmt            //领取宝箱
}
