/*
 * Sets up a play session, either resuming a saved game or creating a new one, by initialising game
 * systems and opening UI panels through LoadPanel. ContinueGame starts the clock, prunes destroyed
 * defenses and opens panels according to the hero's map. CreateGame seeds races, tasks, buildings,
 * weather, invasions, shops and starting items before opening the home and guide panels. Both
 * paths call InitAduio and InitPurchaseDrop, and PurchaseDrop grants a single drop on request.
 * Most state lives in PlayerData.Me and is changed in place.
 */
using UnityEngine;
using CSV;
using System.Collections.Generic;

public class EnterGameModule : MonoBehaviour {

    /// <summary>
    /// 继续游戏入口
    /// </summary>
    public static void ContinueGame()
    {
        HeroInfo hero = PlayerData.Me.GetHero();

        // The clock is started first, then destroyed defense builds are pruned from the saved
        // list.
        TimeSchedule.Me.TimeStartRun();
        ClearUseLessData();

        LoadPanel.AddPanel("MainPanel");
        // Map 100 opens the world map, map 1000 the home, and any other id a scene map. Only the
        // home path keeps the sleep flag, reopening the sleep panel at the saved bed when it is
        // set.
        if (hero.MoveState.MapID == 100)
        {
            LoadPanel.AddPanel("WorldMapPanel");

            //若是剧情状态
            if (hero.MoveState.state == PlayerState.ChapterScenario)
            {
                LoadPanel.AddPanel("ChapterScenarioPanel");
                // The scenario panel resumes at the chapter after the last opened one, e.g.
                // NowOpenChapterID 3 opens chapter 4.
                ChapterScenarioPanel.Me.Init(PlayerData.Me.GetHero().NowOpenChapterID + 1);
            }
            hero.heroState.IsSleep = false;
        }
        else if (hero.MoveState.MapID == 1000)
        {
            LoadPanel.AddPanel("HomePanel");
            if (hero.heroState.IsSleep)
            {
                LoadPanel.AddPanel("SleepPanel");
                SleepPanel.Me.Init(BuildGenerate.GetFunctionBuild(hero.heroState.bedID));
            }
        }
        else
        {
            LoadPanel.AddPanel("SceneMapPanel");
            hero.heroState.IsSleep = false;
        }
        InitAduio();
        InitPurchaseDrop();
        // A GuideID up to 35 resumes the start guide and 100 to 113 resumes the home guide; values
        // between or above those ranges open no guide.
        int GuideID = PlayerData.Me.GetexplorationSchedule().GuideID;
        //大地图指引
        if (GuideID <= 35)
        {
            LoadPanel.AddPanel("GuidePanel");
            GuidePanel.Me.InitStartGuideID();
        }
        else if(GuideID >= 100 && GuideID <= 113)
        {
            LoadPanel.AddPanel("GuidePanel");
            GuidePanel.Me.InitHomeGuideID();
        }
    }

    /// <summary>
    /// 清除无用数据
    /// </summary>
    static void ClearUseLessData()
    {
        //清除防卫建筑无用的列表数据
        List<DefenseBuild> DefendList = PlayerData.Me.GetDefenseBuildList();
        // After RemoveAt, the next element shifts into index i, so i is stepped back to test it
        // too; e.g. Hp values [0, 0, 5] end as [5].
        for (int i = 0; i < DefendList.Count; i++)
        {
            if (DefendList[i].Hp <= 0)
            {
                DefendList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 新建游戏处理
    /// </summary>
    public static void CreateGame()
    {
        //种族模型列表分配
        Monster.MonsterGrow();

        //初始化支线任务字典
        InitTaskDic();

        //初始化功能建筑集合
        BuildGenerate.InitFunctionBuild();
        
        //初始化季节
        WeatherMoudle.InitSeason();
        //更新当前天气
        WeatherMoudle.UpdateWeather();
        //更新内部温度
        WeatherMoudle.GetTempIn();
        //更新外部温度
        WeatherMoudle.GetTempOut();
        //更新满月时间
        WeatherMoudle.FullMoonTime();
        //初始化入侵事件
        HomeInvasionModule.InitInvasion();
        TimeSchedule.Me.TimeStartRun();

        PlayerTipsModule.InitSummonMaterialNum();
        PlayerTipsModule.UpdateTurtlesInfo();

        InitExplorationSchedule();
        //初始化主界面、家园界面
        LoadPanel.AddPanel("MainPanel");
        LoadPanel.AddPanel("HomePanel");
        // GuidePanel.Me is used right after its panel is added, as in ContinueGame.
        LoadPanel.AddPanel("GuidePanel");
        GuidePanel.Me.InitStartGuideID();

        //初始化商店列表
        ShopModule.InitShopInfo();
        InitAduio();
        InitPurchaseDrop();
        //初始化成就
        InitAchievementReward();
        //开始物资
        InitialSupplies(PlayerData.Me.GetHero().ID);
    }
    /// <summary>
    /// 初始物资
    /// </summary>
    public static void InitialSupplies(int HeroID)
    {
        //角色初始物资
        role_start_data rsdData = role_start_data.Get(HeroID);

        // item_type, item_id and item_num are parallel arrays read by the same index. A type of 0
        // marks an empty slot and is skipped.
        for (int i = 0; i < rsdData.item_type.Length; i++)
        {
            if (rsdData.item_type[i] != 0)
            {
                DropModule.AddDropProp(rsdData.item_type[i], rsdData.item_id[i], rsdData.item_num[i]);
            }
        }
    }

    /// <summary>
    /// 给支线任务赋初值（要保存到关卡所属数据中）
    /// </summary>
    public static void InitTaskDic()
    {
        Dictionary<string, TaskbarNature> TaskbarDic = PlayerData.Me.GetTaskbarDic();

        // Adds a TaskbarNature for each achievement_role_function id not yet in the dictionary,
        // keyed by the id as a string. Existing entries are left untouched.
        foreach (var data in achievement_role_function.ms_table)
        {
            if (!TaskbarDic.ContainsKey(data.Value.id + ""))
            {
                TaskbarNature taskbarNature1 = new TaskbarNature();
                taskbarNature1.TaskbarID = data.Value.id;
                TaskbarDic[data.Value.id + ""] = taskbarNature1;
            }
        }
    }

    /// <summary>
    /// 初始化地图部件
    /// </summary>
    public static void InitMapWidget()
    {
        Dictionary<string, Dictionary<string, MapWidgetNature>> MapWidgetDic = new Dictionary<string, Dictionary<string, MapWidgetNature>>();
        // Groups map parts by instance id and then by part id, both as string keys. For example, a
        // part with instance_id 7 and id 42 lands at ["7"]["42"] with its x and y, and a repeated
        // part id keeps the first.
        foreach (var MapWidget in part_respond_event_def.ms_table)
        {
            if (!MapWidgetDic.ContainsKey(MapWidget.Value.instance_id + ""))
            {
                MapWidgetDic[MapWidget.Value.instance_id + ""] = new Dictionary<string, MapWidgetNature>();
            }

            if (!MapWidgetDic[MapWidget.Value.instance_id + ""].ContainsKey(MapWidget.Value.id + ""))
            {
                MapWidgetNature MapWidgetData = new MapWidgetNature();
                MapWidgetData.ID = MapWidget.Value.id;
                MapWidgetData.x = MapWidget.Value.instance_position_x;
                MapWidgetData.y = MapWidget.Value.instance_position_y;
                MapWidgetDic[MapWidget.Value.instance_id + ""][MapWidget.Value.id + ""] = MapWidgetData;
            }
        }

    }
    /// <summary>
    /// 初始化天文部件的数据
    /// </summary>
    public static void InitExplorationSchedule()
    {
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();

        List<int> InitData = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
        // Random.Range with ints excludes its max, so the hour is 1 to 23. Hours above 12 are
        // folded onto the 12-mark dial, e.g. 17 removes mark 5.
        int hourIndex = UnityEngine.Random.Range(1, 24);
        if (hourIndex <= 12)
        {
            InitData.Remove(hourIndex);
        }
        else
        {
            InitData.Remove(hourIndex - 12);
        }
        // The minute mark is drawn from the 11 marks left and removed, and the second mark from
        // the 10 after that, so the three hands never share a mark. Marks 7 and 3 give 35 minutes
        // and 15 seconds.
        int minuteIndex = InitData[UnityEngine.Random.Range(0, InitData.Count)];
        InitData.Remove(minuteIndex);

        int secondIndex = InitData[UnityEngine.Random.Range(0, InitData.Count)];

        exploration.PocketWatch_Hour = hourIndex;
        exploration.PocketWatch_Minutes = minuteIndex * 5;
        exploration.PocketWatch_Seconds = secondIndex * 5;
        // The int range gives 8 to 14.
        exploration.Sunshine_Hour = UnityEngine.Random.Range(8, 15);
    }
    /// <summary>
    /// 初始化音效
    /// </summary>
    static void InitAduio()
    {
        //设置天气MP3
        WorldBaseInfo wordInfo = PlayerData.Me.GetWorldInfo();
        // Background music is set first, then the weather track chosen by the saved WeatherID.
        AudioPanel.Me.SetBGAudio("BG");
        AudioPanel.Me.SetWeatherAudio(wordInfo.WeatherID);
        AudioPanel.Me.InitWeatherSound();
    }
    /// <summary>
    /// 根据道具功能ID添加道具
    /// </summary>
    static void InitPurchaseDrop()
    {
        GameProperty Gdata = PlayerData.Me.GetGProperty();
        // Grants each configured initial drop that has not been granted yet, treating both lists
        // as multisets: each entry already granted cancels one configured occurrence.
        if (Gdata.functionAccess.InitialDropIDList.Count > 0)
        {
            List<int> InitialDropIDList = PlayerData.Me.GetInitialPurchaseDrop();
            // A copy is consumed so that cancelled matches don't alter the saved list, which only
            // grows. For example, configured [5, 5, 7] with granted [5] grants the second 5 and
            // the 7, leaving granted as [5, 5, 7].
            List<int> CopyInitialDropIDList = new List<int>();
            for (int i = 0; i < InitialDropIDList.Count; i++)
            {
                CopyInitialDropIDList.Add(InitialDropIDList[i]);
            }
            for (int i = 0; i < Gdata.functionAccess.InitialDropIDList.Count; i++)
            {
                int RowDropID = Gdata.functionAccess.InitialDropIDList[i];
                if (CopyInitialDropIDList.Contains(RowDropID))
                {
                    CopyInitialDropIDList.Remove(RowDropID);
                }
                else
                {
                    List<string> DropInfo = DropModule.AnalysisDrop(RowDropID);
                    if (DropInfo != null)
                    {
                        for (int j = 0; j < DropInfo.Count; j++)
                        {
                            // Each drop entry holds three '|'-separated key=value parts, read in
                            // order as type, id and count; a part without '=' throws.
                            string[] PropertyData = DropInfo[j].Split('|');
                            int type = int.Parse(PropertyData[0].Split('=')[1]);
                            int id = int.Parse(PropertyData[1].Split('=')[1]);
                            int num = int.Parse(PropertyData[2].Split('=')[1]);
                            // Entries of type 200 are not added here.
                            if (type != 200)
                            {
                                DropModule.AddDropProp(type, id, num);
                            }
                        }
                    }
                    // The id is recorded as granted even when AnalysisDrop returned null.
                    InitialDropIDList.Add(RowDropID);
                }
            }
        }
        
    }
    /// <summary>
    /// 购买初始赠送道具
    /// </summary>
    public static void PurchaseDrop(int DropID)
    {
        // Grants only while the clock runs or before the game has started; otherwise the call does
        // nothing and the id isn't recorded.
        if (TimeSchedule.Me.GetTimeIsRun() || !PlayerData.Me.GetIsStartGame())
        {
            List<int> PurchaseDropIDList = PlayerData.Me.GetInitialPurchaseDrop();
            List<string> FinalDropInfo = DropModule.AnalysisDrop(DropID);
            if (FinalDropInfo != null)
            {
                // Unlike InitPurchaseDrop, the whole parsed list goes to AddDropProp with no type
                // filter here.
                DropModule.AddDropProp(FinalDropInfo);
            }
            PurchaseDropIDList.Add(DropID);
        }

    }
    //初始化成就人物增益(天数则在总计数中进行统计)

    /// <summary>
    /// 初始化成就人物增益
    /// </summary>
    static void InitAchievementReward()
    {      
        HeroInfo hero = PlayerData.Me.GetHero();
        GameAchievement GAchievementData = PlayerData.Me.GetGAchievement();

        // Counts whole days between the start time built below and the time from
        // TimeFormat.GetBeijingTime, e.g. 1641600000 s gives day 19000. Cumulative therefore rises
        // at most once per such day.
        System.DateTime currentTime = TimeFormat.GetBeijingTime();
        System.DateTime begTime = new System.DateTime(1970, 1, 1);
        System.TimeSpan span = new System.TimeSpan(currentTime.Ticks - begTime.Ticks);
        int dayNum = (int)(span.TotalSeconds / 86400);
        if (dayNum > GAchievementData.LastStartDay)
        {
            GAchievementData.Cumulative++;
            GAchievementData.LastStartDay = dayNum;
        }

        // Each row's type picks the stat compared with para_1: 1 for survival days, 2 for opened
        // chapters, 3 for kills and 4 for game starts. A matched row adds its attribute bonuses
        // and grants its items, and other types are ignored.
        foreach (var dataDic in achievement_start_game_def.ms_table)
        {
            
            //开局天数
            if (dataDic.Value.type == 1 && GAchievementData.SurvivalDays >= dataDic.Value.para_1)
            {
                for (int i = 0; i < dataDic.Value.change_attribute_id.Length; i++)
                {
                    // change_attribute_id and change_attribute_value are parallel arrays. Bonuses
                    // are stored as strings keyed by attribute id and summed onto any existing
                    // value, e.g. "3" plus 2 becomes "5".
                    int AttributeID = dataDic.Value.change_attribute_id[i];
                    int AttributeValue = dataDic.Value.change_attribute_value[i];

                    if (!hero.AchievementAddAttrib.ContainsKey(AttributeID + ""))
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (AttributeValue) + "";
                    }
                    else
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (float.Parse(hero.AchievementAddAttrib[AttributeID + ""]) + (AttributeValue)) + "";
                    }
                }
                //发放道具
                for (int i = 0; i < dataDic.Value.award_type.Length; i++)
                {
                    // award_type, award_id and award_num are read by the same index.
                    DropModule.AddDropProp(dataDic.Value.award_type[i], dataDic.Value.award_id[i], dataDic.Value.award_num[i]);
                }
            }
            //打开章节数
           else if (dataDic.Value.type == 2 && GAchievementData.OpenChapterNum >= dataDic.Value.para_1)
            {
                for (int i = 0; i < dataDic.Value.change_attribute_id.Length; i++)
                {
                    int AttributeID = dataDic.Value.change_attribute_id[i];
                    int AttributeValue = dataDic.Value.change_attribute_value[i];

                    if (!hero.AchievementAddAttrib.ContainsKey(AttributeID + ""))
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (AttributeValue) + "";
                    }
                    else
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (float.Parse(hero.AchievementAddAttrib[AttributeID + ""]) + (AttributeValue)) + "";
                    }
                }
                //发放道具
                for (int i = 0; i < dataDic.Value.award_type.Length; i++)
                {
                    DropModule.AddDropProp(dataDic.Value.award_type[i], dataDic.Value.award_id[i], dataDic.Value.award_num[i]);
                }

            }
            //杀怪数
            else if (dataDic.Value.type == 3 && GAchievementData.KillAnimal >= dataDic.Value.para_1)
            {
                for (int i = 0; i < dataDic.Value.change_attribute_id.Length; i++)
                {
                    int AttributeID = dataDic.Value.change_attribute_id[i];
                    int AttributeValue = dataDic.Value.change_attribute_value[i];

                    if (!hero.AchievementAddAttrib.ContainsKey(AttributeID + ""))
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (AttributeValue) + "";
                    }
                    else
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (float.Parse(hero.AchievementAddAttrib[AttributeID + ""]) + (AttributeValue)) + "";
                    }
                }
                //发放道具
                for (int i = 0; i < dataDic.Value.award_type.Length; i++)
                {
                    DropModule.AddDropProp(dataDic.Value.award_type[i], dataDic.Value.award_id[i], dataDic.Value.award_num[i]);
                }
            }
            //开始游戏次数
            else if (dataDic.Value.type == 4 && GAchievementData.Cumulative >= dataDic.Value.para_1)
            {
                for (int i = 0; i < dataDic.Value.change_attribute_id.Length; i++)
                {
                    int AttributeID = dataDic.Value.change_attribute_id[i];
                    int AttributeValue = dataDic.Value.change_attribute_value[i];

                    if (!hero.AchievementAddAttrib.ContainsKey(AttributeID + ""))
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (AttributeValue) + "";
                    }
                    else
                    {
                        hero.AchievementAddAttrib[AttributeID + ""] = (float.Parse(hero.AchievementAddAttrib[AttributeID + ""]) + (AttributeValue)) + "";
                    }
                }
                //发放道具
                for (int i = 0; i < dataDic.Value.award_type.Length; i++)
                {
                    DropModule.AddDropProp(dataDic.Value.award_type[i], dataDic.Value.award_id[i], dataDic.Value.award_num[i]);
                }
            }
        }
    }
}
