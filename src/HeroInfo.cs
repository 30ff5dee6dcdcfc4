using System.Collections.Generic;
using LitJson;

#region 主角信息
/// <summary>
///     The hero of the current save: role, life values, equipment, pet, position and states.
///     Hero.CreateHero fills the role's values for a new game; the rest starts as below.
/// </summary>
public class HeroInfo
{
    /// <summary>
    ///     角色表ID(role_def)
    /// </summary>
    public int ID;

    /// <summary>
    ///     角色名
    /// </summary>
    public string Name = string.Empty;

    /// <summary>
    ///     当前生命值
    /// </summary>
    public double Hp;

    /// <summary>
    ///     当前体力值
    /// </summary>
    public double Vigor;

    /// <summary>
    ///     当前饱食度
    /// </summary>
    public double Food;

    /// <summary>
    ///     内伤值
    /// </summary>
    public int inner_injury;

    /// <summary>
    ///     外伤值
    /// </summary>
    public int outer_injury;

    /// <summary>
    ///     金币
    /// </summary>
    public int Gold;

    /// <summary>
    ///     天赋积分
    /// </summary>
    public int TalentPoint;

    /// <summary>
    ///     当前已开启的章节ID(默认开启第一章)
    /// </summary>
    public int NowOpenChapterID = 1;

    /// <summary>
    ///     交互事件已过的时间, counted off a chapter's opening time (ChapterOpenPanel reads it / 100)
    /// </summary>
    public int EventValue;

    /// <summary>
    ///     正在购买限时礼包, which keeps an expired limited offer open until the purchase ends
    /// </summary>
    public bool IsBuyLimitShop;

    /// <summary>
    ///     装备栏, seven slots, slot = equipment_def.equip_type - 1; ID 0 is an empty slot
    /// </summary>
    public PropInfo[] EquipArray = new PropInfo[7];

    /// <summary>
    ///     携带的宠物, ID 0 when none is taken along
    /// </summary>
    public Pet pet = new Pet();

    /// <summary>
    ///     移动状态
    /// </summary>
    public HeroMoveState MoveState = new HeroMoveState();

    /// <summary>
    ///     睡眠及妖精球状态
    /// </summary>
    public HeroState heroState = new HeroState();

    /// <summary>
    ///     死亡信息
    /// </summary>
    public HeroDeadInfo DeadInfo = new HeroDeadInfo();

    /// <summary>
    ///     生命属性状态(role_attribute_buff表ID)
    /// </summary>
    public LifeAttribState lifeAttribState = new LifeAttribState();

    /// <summary>
    ///     Buff字典, keyed by the buff id as a string
    /// </summary>
    public Dictionary<string, BuffInfo> BuffDic = new Dictionary<string, BuffInfo>();

    /// <summary>
    ///     成就增加的属性, attribute id to the summed bonus, both as strings
    /// </summary>
    public Dictionary<string, string> AchievementAddAttrib = new Dictionary<string, string>();

    /// <summary>
    /// Empty slots hold a PropInfo with ID 0, as callers read a slot's ID without a null check.
    /// </summary>
    public HeroInfo()
    {
        for (int i = 0; i < EquipArray.Length; i++)
        {
            EquipArray[i] = new PropInfo();
        }
    }

    /// <summary>
    /// Nested objects are written as objects, EquipArray as an array in slot order and the two
    /// dictionaries as objects keyed by their string keys, so JsonMapper.ToObject reads them back.
    /// </summary>
    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["ID"] = ID;
        json["Name"] = Name;
        json["Hp"] = Hp;
        json["Vigor"] = Vigor;
        json["Food"] = Food;
        json["inner_injury"] = inner_injury;
        json["outer_injury"] = outer_injury;
        json["Gold"] = Gold;
        json["TalentPoint"] = TalentPoint;
        json["NowOpenChapterID"] = NowOpenChapterID;
        json["EventValue"] = EventValue;
        json["IsBuyLimitShop"] = IsBuyLimitShop;

        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (PropInfo value in EquipArray)
        {
            if (value == null)
            {
                jd.Add(null);
                continue;
            }
            LitJson.JsonData jd2 = new LitJson.JsonData();
            jd2.SetJsonType(JsonType.Object);
            value.Save(jd2);
            jd.Add(jd2);
        }
        json["EquipArray"] = jd;

        if (pet == null)
        {
            json["pet"] = null;
        }
        else
        {
            jd = new LitJson.JsonData();
            jd.SetJsonType(JsonType.Object);
            pet.Save(jd);
            json["pet"] = jd;
        }

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        MoveState.Save(jd);
        json["MoveState"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        heroState.Save(jd);
        json["heroState"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        DeadInfo.Save(jd);
        json["DeadInfo"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        lifeAttribState.Save(jd);
        json["lifeAttribState"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        foreach (KeyValuePair<string, BuffInfo> kv in BuffDic)
        {
            LitJson.JsonData jd2 = new LitJson.JsonData();
            jd2.SetJsonType(JsonType.Object);
            kv.Value.Save(jd2);
            jd[kv.Key] = jd2;
        }
        json["BuffDic"] = jd;

        jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        foreach (KeyValuePair<string, string> kv in AchievementAddAttrib)
        {
            jd[kv.Key] = kv.Value;
        }
        json["AchievementAddAttrib"] = jd;
    }
}
#endregion

#region 主角移动状态
/// <summary>
///     Where the hero is and where it is going. Place ids: a positive id is an instance_def row
///     (100 the world map, 1000 home), -1 to -10 the puzzle spots and below that the negated
///     monster_riddle_def id (see GetSceneInfo.GetPosition).
/// </summary>
public class HeroMoveState
{
    /// <summary>
    ///     当前所在地图ID; a new game starts at home
    /// </summary>
    public int MapID = 1000;

    /// <summary>
    ///     大地图上出发(所在)地点ID
    /// </summary>
    public int StartPlaceID = 1000;

    /// <summary>
    ///     大地图上目的地点ID
    /// </summary>
    public int DestinationID = 1000;

    /// <summary>
    ///     是否正在大地图上移动
    /// </summary>
    public bool IsMoving;

    /// <summary>
    ///     本次移动是否已检测过第1次移动事件
    /// </summary>
    public bool IsDetectionMoveEvent_1;

    /// <summary>
    ///     本次移动是否已检测过第2次移动事件
    /// </summary>
    public bool IsDetectionMoveEvent_2;

    /// <summary>
    ///     本次移动是否已检测过第3次移动事件
    /// </summary>
    public bool IsDetectionMoveEvent_3;

    /// <summary>
    ///     大地图上的坐标x; home's coordinates in instance_def are (0, 0)
    /// </summary>
    public string Position_x = "0";

    /// <summary>
    ///     大地图上的坐标y
    /// </summary>
    public string Position_y = "0";

    /// <summary>
    ///     玩家业务状态
    /// </summary>
    public PlayerState state = PlayerState.None;

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["MapID"] = MapID;
        json["StartPlaceID"] = StartPlaceID;
        json["DestinationID"] = DestinationID;
        json["IsMoving"] = IsMoving;
        json["IsDetectionMoveEvent_1"] = IsDetectionMoveEvent_1;
        json["IsDetectionMoveEvent_2"] = IsDetectionMoveEvent_2;
        json["IsDetectionMoveEvent_3"] = IsDetectionMoveEvent_3;
        json["Position_x"] = Position_x;
        json["Position_y"] = Position_y;
        json["state"] = (int)state;
    }
}
#endregion

#region 主角状态
/// <summary>
///     Sleep in a home bed and the elf ball being thrown in a scene. Times are world-time seconds
///     stored as strings; durations are in hours.
/// </summary>
public class HeroState
{
    /// <summary>
    ///     是否正在睡眠
    /// </summary>
    public bool IsSleep;

    /// <summary>
    ///     睡眠使用的床(device_def表ID)
    /// </summary>
    public int bedID;

    /// <summary>
    ///     睡眠开始的时间，世界时间戳
    /// </summary>
    public string SleepStartTime = "0";

    /// <summary>
    ///     睡眠结束的时间，世界时间戳
    /// </summary>
    public string SleepEndTime = "0";

    /// <summary>
    ///     睡眠持续时间（单位：小时）
    /// </summary>
    public int SleepContinueTime;

    /// <summary>
    ///     睡眠冷却时间（单位：小时）
    /// </summary>
    public int SleepCDTime;

    /// <summary>
    ///     是否正在使用妖精球
    /// </summary>
    public bool IsUseElfball;

    /// <summary>
    ///     使用的妖精球道具类型
    /// </summary>
    public int ElfballType;

    /// <summary>
    ///     使用的妖精球道具ID(item_auxiliary_def)
    /// </summary>
    public int ElfballID;

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["IsSleep"] = IsSleep;
        json["bedID"] = bedID;
        json["SleepStartTime"] = SleepStartTime;
        json["SleepEndTime"] = SleepEndTime;
        json["SleepContinueTime"] = SleepContinueTime;
        json["SleepCDTime"] = SleepCDTime;
        json["IsUseElfball"] = IsUseElfball;
        json["ElfballType"] = ElfballType;
        json["ElfballID"] = ElfballID;
    }
}
#endregion

#region 主角死亡信息
/// <summary>
///     What killed the hero and the max-Hp loss from reviving.
/// </summary>
public class HeroDeadInfo
{
    /// <summary>
    ///     击杀主角的怪物ID, 0 when the hero is not dead
    /// </summary>
    public int MonsterID;

    /// <summary>
    ///     击杀主角的是否为Boss(monster_riddle_def), otherwise a monster_def row
    /// </summary>
    public bool IsBoss;

    /// <summary>
    ///     复活扣除的生命上限
    /// </summary>
    public int DeleteHp;

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["MonsterID"] = MonsterID;
        json["IsBoss"] = IsBoss;
        json["DeleteHp"] = DeleteHp;
    }
}
#endregion

#region 主角生命属性状态
/// <summary>
///     The hero's current life states, each a role_attribute_buff id; 0 is no such state.
///     A new hero is energetic (1) and full (6).
/// </summary>
public class LifeAttribState
{
    /// <summary>
    ///     体力状态
    /// </summary>
    public int VigorState = 1;

    /// <summary>
    ///     饱食状态
    /// </summary>
    public int FoodState = 6;

    /// <summary>
    ///     内伤状态
    /// </summary>
    public int Inner_injuryState;

    /// <summary>
    ///     外伤状态
    /// </summary>
    public int Outer_injuryState;

    /// <summary>
    ///     高温状态
    /// </summary>
    public int HightTempState;

    /// <summary>
    ///     低温状态
    /// </summary>
    public int DownTempState;

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["VigorState"] = VigorState;
        json["FoodState"] = FoodState;
        json["Inner_injuryState"] = Inner_injuryState;
        json["Outer_injuryState"] = Outer_injuryState;
        json["HightTempState"] = HightTempState;
        json["DownTempState"] = DownTempState;
    }
}
#endregion
