using System;
using System.Collections.Generic;
using LitJson;

#region 系统数据类

/// <summary>
/// Game-wide settings written to JSON by Save. Each field's key is its own name, so renaming a key
/// breaks loading of older saves.
/// </summary>
public class GameSystem
{
    /// <summary>
    /// 是否评价过游戏
    /// </summary>
    public bool IsHaveEvaluate = false;

    /// <summary>
    /// 玩家使用的语言类型
    /// </summary>
    public int language = 0;

    //玩家是否设置过语言
    public bool IsSetLanguage = false;

    /// <summary>
    /// 玩家是否第一次游戏
    /// </summary>
    public bool IsFirstGame = false;

    /// <summary>
    /// 玩家是否查看过协议
    /// </summary>
    public bool IsLookAgree = false;

    /// <summary>
    /// 玩家是否可以过剧情
    /// </summary>
    public bool IsCanPassStory = false;

    /// <summary>
    /// 玩家是否可以过引导
    /// </summary>
    public bool IsCanPassGuild = false;

    /// <summary>
    /// 背景音乐是否开启
    /// </summary>
    public bool IsOpenMusic = true;

    /// <summary>
    /// 音效是否开启
    /// </summary>
    public bool IsOpenSound = true;

    /// <summary>
    /// 背景音乐音量
    /// </summary>
    public string MusicVolume = "0.5";

    /// <summary>
    /// 音效音量
    /// </summary>
    public string SoundVolume = "0.5";

    /// <summary>
    /// bug已上传的时间
    /// </summary>
    public string BugUpTime = "0";

    /// <summary>
    /// bug已上传描述
    /// </summary>
    public string BugDesc = string.Empty;

    /// <summary>
    /// iCloud上次上传玩家ID
    /// </summary>
    public string iCloudID = string.Empty;

    /// <summary>
    /// iCloud上次的同步时间
    /// </summary>
    public string iCloudUpTime = string.Empty;

    /// <summary>
    /// 战役存档订单
    /// </summary>
    public string OrderForm = string.Empty;


    public void Save(LitJson.JsonData json)//存储成员变量
    {
        json["IsHaveEvaluate"] = IsHaveEvaluate;
        json["language"] = language;
        json["IsSetLanguage"] = IsSetLanguage;
        json["IsFirstGame"] = IsFirstGame;
        json["IsLookAgree"] = IsLookAgree;
        json["IsCanPassStory"] = IsCanPassStory;
        json["IsCanPassGuild"] = IsCanPassGuild;
        json["IsOpenMusic"] = IsOpenMusic;
        json["IsOpenSound"] = IsOpenSound;
        json["MusicVolume"] = MusicVolume;
        json["SoundVolume"] = SoundVolume;
        json["BugUpTime"] = BugUpTime;
        json["BugDesc"] = BugDesc;
        json["iCloudID"] = iCloudID;
        json["iCloudUpTime"] = iCloudUpTime;
        json["OrderForm"] = OrderForm;
    }

}

#endregion

#region 功能权限类
public class FunctionAccess
{

    /// <summary>
    ///     无损复活
    /// </summary>
    public bool NondestructiveResurrection = false;

    /// <summary>
    ///     宠物上限
    /// </summary>
    public int PetHouseLimit;

    /// <summary>
    ///     战斗状态的移动速度
    /// </summary>
    public double MoveSpeed;

    /// <summary>
    ///     初级铁匠铺
    /// </summary>
    public bool JuniorBlacksmith = false;

    /// <summary>
    ///     中级铁匠铺
    /// </summary>
    public bool SeniorBlacksmith = false;

    /// <summary>
    ///     大师级工匠
    /// </summary>
    public bool MasterCraftsman = false;

    /// <summary>
    ///     门口的东西
    /// </summary>
    public bool UnlockTurret = false;

    /// <summary>
    ///     制作小鸡
    /// </summary>
    public bool Chick = false;

    /// <summary>
    ///     猫宠讨厌
    /// </summary>
    public bool PetHate = false;

	/// <summary>
	///     睡眠效果
	/// </summary>
	public double SleepPara;

	/// <summary>
	///     水晶采矿
	/// </summary>
	public double CrystalPara;

	/// <summary>
	///     战士技艺
	/// </summary>
	public double MasterArts;

	/// <summary>
	///     医生技艺
	/// </summary>
	public double DrugArts;

	/// <summary>
	///     熟能生巧
	/// </summary>
	public bool Practice_makes_perfect;

	/// <summary>
	///     灵巧度
	/// </summary>
	public double Dexterity;

    /// <summary>
    /// 初始掉落
    /// </summary>
    public List<int> InitialDropIDList = new List<int>();

    /// <summary>
    /// InitialDropIDList is always written as a JSON array, even when empty, so readers can expect
    /// the key to be present.
    /// </summary>
    public void Save(LitJson.JsonData json)//存储成员变量
    {
        json["NondestructiveResurrection"] = NondestructiveResurrection;
        json["PetHouseLimit"] = PetHouseLimit;
        json["MoveSpeed"] = MoveSpeed;
        json["JuniorBlacksmith"] = JuniorBlacksmith;
        json["SeniorBlacksmith"] = SeniorBlacksmith;
        json["MasterCraftsman"] = MasterCraftsman;
        json["UnlockTurret"] = UnlockTurret;
        json["Chick"] = Chick;
        json["PetHate"] = PetHate;
        json["SleepPara"] = SleepPara;
        json["CrystalPara"] = CrystalPara;
        json["MasterArts"] = MasterArts;
        json["DrugArts"] = DrugArts;
        json["Practice_makes_perfect"] = Practice_makes_perfect;
        json["Dexterity"] = Dexterity;
        LitJson.JsonData _InitialDrop = new LitJson.JsonData();
        _InitialDrop.SetJsonType(JsonType.Array);
        foreach (var item in InitialDropIDList)
        {
            _InitialDrop.Add(item);
        }
        json["InitialDropIDList"] = _InitialDrop;
    }
 }

#endregion

#region 商店类

/// <summary>
///     商店信息
/// </summary>
public class ShoppingInformation
{
    /// <summary>
    ///     商店类型
    /// </summary>
    public int ShopType;

    /// <summary>
    ///     道具ID
    /// </summary>
    public int ShopID;

    /// <summary>
    ///     购买次数
    /// </summary>
    public int Num;

    public void Save(LitJson.JsonData json)//存储成员变量
    {
        json["ShopType"] = ShopType;
        json["ShopID"] = ShopID;
        json["Num"] = Num;
    }
}

#endregion

#region 拓展权限

/// <summary>
///     VIP信息
/// </summary>
public class VIPInfo
{
    /// <summary>
    ///     购买VIP
    /// </summary>
    public bool IsBuyVIP;

    /// <summary>
    ///     购买VIP的时间
    /// </summary>
    public string BuyVIPTime = string.Empty;


    public void Save(LitJson.JsonData json)//存储成员变量
    {
        json["IsBuyVIP"] = IsBuyVIP;
        json["BuyVIPTime"] = BuyVIPTime;
    }
}
#endregion

#region 游戏成就类
/// <summary>
///     游戏成就类
/// </summary>
public class GameAchievement
{
    /// <summary>
    ///     记录最大的生存时间
    /// </summary>
    public int Cumulative = 0;

    /// <summary>
    ///     最后一次启动游戏时间(int类型)
    /// </summary>
    public int LastStartDay;

    /// <summary>
    ///     生存天数
    /// </summary>
    public int SurvivalDays;

    /// <summary>
    ///     打死动物的数量
    /// </summary>
    public int KillAnimal;


    /// <summary>
    ///     制作道具的数量
    /// </summary>
    public int MakeProp;

    /// <summary>
    ///     已开启的章节数量(默认开启第一章)
    /// </summary>
    public int OpenChapterNum = 1;

    /// <summary>
    ///     新手任务提示1的积分
    /// </summary>
    public int TaskTips1Integral;

    /// <summary>
    ///     新手任务提示2的积分
    /// </summary>
    public int TaskTips2Integral;

    /// <summary>
    ///     新手任务提示3的积分
    /// </summary>
    public int TaskTips3Integral;

    /// <summary>
    ///     新手任务提示4的积分
    /// </summary>
    public int TaskTips4Integral;

    /// <summary>
    /// Key order differs from field order. Only the key names matter to JSON objects.
    /// </summary>
    public void Save(LitJson.JsonData json)//存储成员变量
    {
        json["Cumulative"] = Cumulative;
        json["LastStartDay"] = LastStartDay;
        json["SurvivalDays"] = SurvivalDays;
        json["OpenChapterNum"] = OpenChapterNum;
        json["KillAnimal"] = KillAnimal;
        json["MakeProp"] = MakeProp;
        json["TaskTips1Integral"] = TaskTips1Integral;
        json["TaskTips2Integral"] = TaskTips2Integral;
        json["TaskTips3Integral"] = TaskTips3Integral;
        json["TaskTips4Integral"] = TaskTips4Integral;
    }
}
#endregion

#region 游戏属性类
/// <summary>
///     游戏属性类
/// </summary>
public class GameProperty
{
    /// <summary>
    ///     钻石数量
    /// </summary>
    public int Diamond;

    /// <summary>
    ///     商店购买信息
    /// </summary>
    public List<ShoppingInformation> shopInfoList = new List<ShoppingInformation>();

    /// <summary>
    ///     功能权限类
    /// </summary>
    public FunctionAccess functionAccess = new FunctionAccess();

    /// <summary>
    ///     角色拥有列表
    /// </summary>
    public List<int> RoleList = new List<int>();

    /// <summary>
    ///     技能拥有列表
    /// </summary>
    public List<int> TalentList = new List<int>();

    /// <summary>
    ///     皮肤拥有列表
    /// </summary>
    public List<int> SkinList = new List<int>();

    /// <summary>
    ///     框类型拥有列表
    /// </summary>
    public List<int> HeadframeList = new List<int>();

    /// <summary>
    ///     家园皮肤购买列表
    /// </summary>
    public List<int> HomeSkinList = new List<int>();

    /// <summary>
    ///     家园饰品购买列表
    /// </summary>
    public List<int> HomeDecorateList = new List<int>();

    /// <summary>
    ///     购买的权限列表
    /// </summary>
    public List<int> BuyAccessList = new List<int>();

    /// <summary>
    ///     VIP权限类
    /// </summary>
    public VIPInfo Vip = new VIPInfo();

    /// <summary>
    /// Nested objects and lists are each written into a fresh JsonData with an explicit type. Empty
    /// lists then serialise as [] and not as null.
    /// </summary>
    public void Save(LitJson.JsonData json)//存储成员变量
    {
        json["Diamond"] = Diamond;

        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        functionAccess.Save(jd);
        json["functionAccess"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        Vip.Save(jd);
        json["Vip"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (ShoppingInformation value in shopInfoList)
        {
            LitJson.JsonData jd2 = new LitJson.JsonData();
            jd2.SetJsonType(JsonType.Object);
            value.Save(jd2);

            jd.Add(jd2);
        }
        json["shopInfoList"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in RoleList)
        {
            jd.Add(value);
        }
        json["RoleList"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in TalentList)
        {
            jd.Add(value);
        }
        json["TalentList"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in SkinList)
        {
            jd.Add(value);
        }
        json["SkinList"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in HeadframeList)
        {
            jd.Add(value);
        }
        json["HeadframeList"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in HomeSkinList)
        {
            jd.Add(value);
        }
        json["HomeSkinList"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in HomeDecorateList)
        {
            jd.Add(value);
        }
        json["HomeDecorateList"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in BuyAccessList)
        {
            jd.Add(value);
        }
        json["BuyAccessList"] = jd;

    }
}
#endregion

#region 存档类
/// <summary>
///     文件性质类
/// </summary>
public class FileNature
{
    /// <summary>
    ///     存档名
    /// </summary>
    public string Name;

    /// <summary>
    ///     保存的ID
    /// </summary>
    public int SaveID;

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["Name"] = Name;
        json["SaveID"] = SaveID;
    }
}
#endregion

#region 世界环境
/// <summary>
///     世界基础信息
/// </summary>
public class WorldBaseInfo
{
    /// <summary>
    ///     季节表ID
    /// </summary>
    public int SeasonID;

    /// <summary>
    ///     季节开始的时间
    /// </summary>
    public string SeasonStartTime = "0";

    /// <summary>
    ///     季节持续时间
    /// </summary>
    public int SeasonContinueTime;

    /// <summary>
    ///     天气表ID
    /// </summary>
    public int WeatherID;

    /// <summary>
    ///     天气开始的时间
    /// </summary>
    public string WeatherStartTime = "0";

    /// <summary>
    ///     天气持续时间
    /// </summary>
    public int WeatherContinueTime;

    /// <summary>
    ///     下次天气表ID
    /// </summary>
    public int NextWeatherID;

    /// <summary>
    ///     下次天气持续时间
    /// </summary>
    public int NextWeatherContinueTime;

    /// <summary>
    ///     世界时间
    /// </summary>
    public string WorldTime = "0";

    /// <summary>
    ///     家园当前温度
    /// </summary>
    public string Temperature_Home = "0";

    /// <summary>
    ///     野外当前温度
    /// </summary>
    public string Temperature_Out = "0";

    /// <summary>
    ///     游戏内时间流逝速度
    /// </summary>
    public int TimeSpeed = 200;

    /// <summary>
    ///     游戏内时间流逝的实际间隔时间(秒)
    /// </summary>
    public int TimeInterval;

    /// <summary>
    /// TimeSpeed is never written, so after loading it keeps its default of 200 whatever value it
    /// held before saving.
    /// </summary>
    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["SeasonID"] = SeasonID;
        json["SeasonStartTime"] = SeasonStartTime;
        json["SeasonContinueTime"] = SeasonContinueTime;
        json["WeatherID"] = WeatherID;
        json["WeatherStartTime"] = WeatherStartTime;
        json["WeatherContinueTime"] = WeatherContinueTime;
        json["NextWeatherID"] = NextWeatherID;
        json["NextWeatherContinueTime"] = NextWeatherContinueTime;
        json["WorldTime"] = WorldTime;
        json["Temperature_Home"] = Temperature_Home;
        json["Temperature_Out"] = Temperature_Out;
        json["TimeInterval"] = TimeInterval;
    }
}
#endregion

#region 家里入侵
/// <summary>
///     家园入侵信息
/// </summary>
public class HomeInvasionInfo
{
    /// <summary>
    ///     本世界中已入侵次数
    /// </summary>
    public int InvasionTimes;

    /// <summary>
    ///     家园入侵下一次发生的间隔时间（单位：秒）
    /// </summary>
    public int CDTime;

    /// <summary>
    ///     家园入侵下一次发生的时间（世界时间）
    /// </summary>
    public string NextHappenTime = "0";

    /// <summary>
    ///     家园入侵已预警
    /// </summary>
    public bool IsWarn;

    /// <summary>
    ///     家园入侵预警的时间（单位：秒）
    /// </summary>
    public int WarnTime;

    /// <summary>
    ///     家园入侵发生的时间，世界时间戳
    /// </summary>
    public string HappenTime = "0";

    /// <summary>
    ///     家园入侵后持续的时间（单位：秒）
    /// </summary>
    public int ContinueTime;

    /// <summary>
    ///     入侵对应的剧情id
    /// </summary>
    public int ContentTabID;

    /// <summary>
    ///     家园入侵怪物的数量
    /// </summary>
    public int MonsterNum;

    /// <summary>
    ///     家园入侵是否正在发生
    /// </summary>
    public bool InvasionIsHappen;


    /// <summary>
    ///     最后一次家园入侵提示结束的时间，世界时间戳
    /// </summary>
    public string LastTipsEndTime = "0";

    /// <summary>
    ///     最后一次家园入侵下次时间的继承时间，世界时间戳
    /// </summary>
    public string LastBequeathTime = "0";

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["InvasionTimes"] = InvasionTimes;
        json["CDTime"] = CDTime;
        json["NextHappenTime"] = NextHappenTime;
        json["IsWarn"] = IsWarn;
        json["WarnTime"] = WarnTime;
        json["HappenTime"] = HappenTime;
        json["ContinueTime"] = ContinueTime;
        json["ContentTabID"] = ContentTabID;
        json["MonsterNum"] = MonsterNum;
        json["InvasionIsHappen"] = InvasionIsHappen;
        json["LastTipsEndTime"] = LastTipsEndTime;
        json["LastBequeathTime"] = LastBequeathTime;
    }
}
#endregion

#region 背包
/// <summary>
///     背包
/// </summary>
public class Backpack
{
    /// <summary>
    ///     背包剩余重量
    /// </summary>
    public int Weight;

    /// <summary>
    ///     道具列表
    /// </summary>
    public List<PropInfo> PropList = new List<PropInfo>();

    /// <summary>
    /// Each PropInfo becomes one object in the PropList array, in list order.
    /// </summary>
    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["Weight"] = Weight;
        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (PropInfo value in PropList)
        {
            LitJson.JsonData jd2 = new LitJson.JsonData();
            jd2.SetJsonType(JsonType.Object);
            value.Save(jd2);

            jd.Add(jd2);
        }

        json["PropList"] = jd;
    }
}
#endregion

#region 道具
/// <summary>
///     道具信息
/// </summary>
public class PropInfo
{
    /// <summary>
    ///     当前总重量
    /// </summary>
    public int Weight;

    /// <summary>
    ///     道具表ID
    /// </summary>
    public int ID;

    /// <summary>
    ///     道具类型
    /// </summary>
    public int Type;

    /// <summary>
    ///     道具数量
    /// </summary>
    public int Num;

    /// <summary>
    ///     耐久
    /// </summary>
    public int Durable;

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["Weight"] = Weight;
        json["ID"] = ID;
        json["Type"] = Type;
        json["Num"] = Num;
        json["Durable"] = Durable;
    }
}
#endregion
