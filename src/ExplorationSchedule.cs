using System.Collections.Generic;
using LitJson;

#region 探索进度
/// <summary>
///     Exploration progress of the current save: guide steps, passed scenes and events, killed
///     bosses, the world-map puzzles (energy locks, data console, bridge, turtles, altar, tracker,
///     butterfly, hidden props) and the task tips. Times are world-time seconds stored as strings.
/// </summary>
public class ExplorationSchedule
{
    /// <summary>
    ///     引导步骤ID: 1 to 35 the start guide, 100 to 113 the home guide
    /// </summary>
    public int GuideID = 1;

    /// <summary>
    ///     已通关的场景ID
    /// </summary>
    public List<int> PassSceneID = new List<int>();

    /// <summary>
    ///     已通过的事件ID
    /// </summary>
    public List<int> PassEventID = new List<int>();

    /// <summary>
    ///     进入过的场景ID
    /// </summary>
    public List<int> IntoSceneID = new List<int>();

    /// <summary>
    ///     已击杀的Boss ID(monster_riddle_def)
    /// </summary>
    public List<int> KillBossID = new List<int>();

    /// <summary>
    ///     成就界面上次点击的阶段ID(achievement_role_def)
    /// </summary>
    public int ClickTaskTips = 1;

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
    ///     上次领取分享奖励的周数(1970年起的整周数)
    /// </summary>
    public string GetShareTime = "0";

    /// <summary>
    ///     是否已领取评价奖励
    /// </summary>
    public bool IsGetEvaluateReward;

    /// <summary>
    ///     能量锁1是否已锁定
    /// </summary>
    public bool IsFinishLocking_1;

    /// <summary>
    ///     能量锁2是否已锁定
    /// </summary>
    public bool IsFinishLocking_2;

    /// <summary>
    ///     怀表的时针(1到23)
    /// </summary>
    public int PocketWatch_Hour;

    /// <summary>
    ///     怀表的分针
    /// </summary>
    public int PocketWatch_Minutes;

    /// <summary>
    ///     怀表的秒针
    /// </summary>
    public int PocketWatch_Seconds;

    /// <summary>
    ///     数字台1是否已激活
    /// </summary>
    public bool IsActivateDigitalDesk_1;

    /// <summary>
    ///     数字台2是否已激活
    /// </summary>
    public bool IsActivateDigitalDesk_2;

    /// <summary>
    ///     数字台3是否已激活
    /// </summary>
    public bool IsActivateDigitalDesk_3;

    /// <summary>
    ///     数字台1放入的数量
    /// </summary>
    public int DigitalDesk_1_num;

    /// <summary>
    ///     数字台2放入的数量
    /// </summary>
    public int DigitalDesk_2_num;

    /// <summary>
    ///     数字台3放入的数量
    /// </summary>
    public int DigitalDesk_3_num;

    /// <summary>
    ///     阳光的时刻(8到14点)
    /// </summary>
    public int Sunshine_Hour;

    /// <summary>
    ///     收集阳光的时刻, -1 when no sunlight is collected
    /// </summary>
    public int CollectSunshine_Hour = -1;

    /// <summary>
    ///     是否正在驱散迷雾
    /// </summary>
    public bool IsDisperse;

    /// <summary>
    ///     驱散迷雾开始的时间，世界时间戳
    /// </summary>
    public string DisperseStartTime = "0";

    /// <summary>
    ///     驱散迷雾持续时间（单位：小时）
    /// </summary>
    public int DisperseContinueTime;

    /// <summary>
    ///     吊桥等级
    /// </summary>
    public int BridgeLv;

    /// <summary>
    ///     吊桥最大等级
    /// </summary>
    public int MaxBridgeLv = 3;

    /// <summary>
    ///     海龟信息, four entries for the places -6 to -9
    /// </summary>
    public List<TurtlesInfo> TurtlesList = new List<TurtlesInfo>();

    /// <summary>
    ///     召唤祭坛位置1到5所需材料的数量
    /// </summary>
    public int SummonMaterial_1_num;

    public int SummonMaterial_2_num;

    public int SummonMaterial_3_num;

    public int SummonMaterial_4_num;

    public int SummonMaterial_5_num;

    /// <summary>
    ///     是否已召唤变异蜥蜴人头领
    /// </summary>
    public bool IsSummoningMutantLizardMan;

    /// <summary>
    ///     蜥蜴人是否已出现, once both energy locks are done
    /// </summary>
    public bool LizardManIsShow;

    /// <summary>
    ///     取样器是否已放入样本
    /// </summary>
    public bool IsPutInTracker;

    /// <summary>
    ///     放入取样器的时间，世界时间戳
    /// </summary>
    public string PutInTrackerTime = "0";

    /// <summary>
    ///     是否已查看取样结果
    /// </summary>
    public bool IsViewTrackerResult;

    /// <summary>
    ///     蝴蝶是否已出现
    /// </summary>
    public bool IsShowButterfly;

    /// <summary>
    ///     蝴蝶出现的进度, a percentage as a numeric string
    /// </summary>
    public string ButterflyShowPara = "0";

    /// <summary>
    ///     是否已搜索石台, which ends the world-map puzzles
    /// </summary>
    public bool IsSearchStone;

    /// <summary>
    ///     石台是否已出现, once all three hidden props are locked
    /// </summary>
    public bool StonePlatformIsShow;

    /// <summary>
    ///     隐藏元素1是否已用石头锁定
    /// </summary>
    public bool Prop_1_IsLock;

    /// <summary>
    ///     隐藏元素2是否已用石头锁定
    /// </summary>
    public bool Prop_2_IsLock;

    /// <summary>
    ///     隐藏元素3是否已用石头锁定
    /// </summary>
    public bool Prop_3_IsLock;

    /// <summary>
    ///     The IsClick flags are set once the matching world-map element has been clicked; until
    ///     then it flickers.
    /// </summary>
    public bool IsClickBoss_1000;

    public bool IsClickBoss_1011;

    public bool IsClickDataConsole;

    public bool IsClickAltars;

    public bool IsClickStone;

    public bool IsClickBridge;

    /// <summary>
    /// Lists of ints are written as JSON arrays and TurtlesList as an array of objects, each
    /// present even when empty.
    /// </summary>
    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["GuideID"] = GuideID;
        json["PassSceneID"] = IntArray(PassSceneID);
        json["PassEventID"] = IntArray(PassEventID);
        json["IntoSceneID"] = IntArray(IntoSceneID);
        json["KillBossID"] = IntArray(KillBossID);
        json["ClickTaskTips"] = ClickTaskTips;
        json["TaskTips1Integral"] = TaskTips1Integral;
        json["TaskTips2Integral"] = TaskTips2Integral;
        json["TaskTips3Integral"] = TaskTips3Integral;
        json["TaskTips4Integral"] = TaskTips4Integral;
        json["GetShareTime"] = GetShareTime;
        json["IsGetEvaluateReward"] = IsGetEvaluateReward;
        json["IsFinishLocking_1"] = IsFinishLocking_1;
        json["IsFinishLocking_2"] = IsFinishLocking_2;
        json["PocketWatch_Hour"] = PocketWatch_Hour;
        json["PocketWatch_Minutes"] = PocketWatch_Minutes;
        json["PocketWatch_Seconds"] = PocketWatch_Seconds;
        json["IsActivateDigitalDesk_1"] = IsActivateDigitalDesk_1;
        json["IsActivateDigitalDesk_2"] = IsActivateDigitalDesk_2;
        json["IsActivateDigitalDesk_3"] = IsActivateDigitalDesk_3;
        json["DigitalDesk_1_num"] = DigitalDesk_1_num;
        json["DigitalDesk_2_num"] = DigitalDesk_2_num;
        json["DigitalDesk_3_num"] = DigitalDesk_3_num;
        json["Sunshine_Hour"] = Sunshine_Hour;
        json["CollectSunshine_Hour"] = CollectSunshine_Hour;
        json["IsDisperse"] = IsDisperse;
        json["DisperseStartTime"] = DisperseStartTime;
        json["DisperseContinueTime"] = DisperseContinueTime;
        json["BridgeLv"] = BridgeLv;
        json["MaxBridgeLv"] = MaxBridgeLv;

        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (TurtlesInfo value in TurtlesList)
        {
            LitJson.JsonData jd2 = new LitJson.JsonData();
            jd2.SetJsonType(JsonType.Object);
            value.Save(jd2);

            jd.Add(jd2);
        }
        json["TurtlesList"] = jd;

        json["SummonMaterial_1_num"] = SummonMaterial_1_num;
        json["SummonMaterial_2_num"] = SummonMaterial_2_num;
        json["SummonMaterial_3_num"] = SummonMaterial_3_num;
        json["SummonMaterial_4_num"] = SummonMaterial_4_num;
        json["SummonMaterial_5_num"] = SummonMaterial_5_num;
        json["IsSummoningMutantLizardMan"] = IsSummoningMutantLizardMan;
        json["LizardManIsShow"] = LizardManIsShow;
        json["IsPutInTracker"] = IsPutInTracker;
        json["PutInTrackerTime"] = PutInTrackerTime;
        json["IsViewTrackerResult"] = IsViewTrackerResult;
        json["IsShowButterfly"] = IsShowButterfly;
        json["ButterflyShowPara"] = ButterflyShowPara;
        json["IsSearchStone"] = IsSearchStone;
        json["StonePlatformIsShow"] = StonePlatformIsShow;
        json["Prop_1_IsLock"] = Prop_1_IsLock;
        json["Prop_2_IsLock"] = Prop_2_IsLock;
        json["Prop_3_IsLock"] = Prop_3_IsLock;
        json["IsClickBoss_1000"] = IsClickBoss_1000;
        json["IsClickBoss_1011"] = IsClickBoss_1011;
        json["IsClickDataConsole"] = IsClickDataConsole;
        json["IsClickAltars"] = IsClickAltars;
        json["IsClickStone"] = IsClickStone;
        json["IsClickBridge"] = IsClickBridge;
    }

    static LitJson.JsonData IntArray(List<int> list)
    {
        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in list)
        {
            jd.Add(value);
        }
        return jd;
    }
}
#endregion
