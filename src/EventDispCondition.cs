/*
 * Decides whether scenes, events, widgets and record entries are shown by evaluating the display
 * conditions stored on their table rows. Each of the four public checks walks parallel arrays
 * (disp_condition plus para1 to para5) and hands one entry at a time to IsMeetCondition.
 * IsMeetCondition reads the player's current state through PlayerData and other game singletons. A
 * row's disp_condition_type of 2 combines its conditions with OR, and any other value combines
 * them with AND. ComparisonDate supplies the equal, less-than and greater-than tests used by the
 * numeric conditions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSV;

public class EventDispCondition : MonoBehaviour
{


    public static bool SceneIsDisp(CSV.instance_def Idef)
    {
        // The five para arrays are indexed with the same i as disp_condition, so each must hold at
        // least as many entries.
        for (int i = 0; i < Idef.disp_condition.Length; i++)
        {
            bool IsMeet = false;
            IsMeet = IsMeetCondition(Idef.disp_condition[i], Idef.disp_condition_para1[i], Idef.disp_condition_para2[i],
                                      Idef.disp_condition_para3[i], Idef.disp_condition_para4[i], Idef.disp_condition_para5[i]);

            // Type 2 stops at the first met condition (OR); otherwise the first unmet one ends the
            // check (AND). Example: with two conditions where only the second holds, type 2
            // returns true and any other type returns false.
            if (Idef.disp_condition_type == 2)
            {
                if (IsMeet)
                {
                    return true;
                }
            }
            else
            {
                if (!IsMeet)
                {
                    return false;
                }
            }
        }

        // This is reached only when no early return fired: for OR that means none held, and for
        // AND it means all held. An empty list therefore gives false for type 2 and true
        // otherwise.
        if (Idef.disp_condition_type == 2)
        {
            return false;
        }

        return true;
    }

    public static bool EventIsDisp(CSV.instance_event_def Idef)
    {
        // Same OR/AND evaluation as SceneIsDisp, applied to an event row.
        for (int i = 0; i < Idef.disp_condition.Length; i++)
        {
            bool IsMeet = false;
            IsMeet = IsMeetCondition(Idef.disp_condition[i], Idef.disp_condition_para1[i], Idef.disp_condition_para2[i],
                                     Idef.disp_condition_para3[i], Idef.disp_condition_para4[i], Idef.disp_condition_para5[i]);

            if (Idef.disp_condition_type == 2)
            {
                if (IsMeet)
                {
                    return true;
                }
            }
            else
            {
                if (!IsMeet)
                {
                    return false;
                }
            }
        }

        if (Idef.disp_condition_type == 2)
        {
            return false;
        }

        return true;
    }

    public static bool WidgetIsDisp(CSV.part_respond_event_def Idef)
    {
        // Same OR/AND evaluation, applied to a part_respond_event_def row.
        for (int i = 0; i < Idef.disp_condition.Length; i++)
        {
            bool IsMeet = false;
            IsMeet = IsMeetCondition(Idef.disp_condition[i], Idef.disp_condition_para1[i], Idef.disp_condition_para2[i],
                                     Idef.disp_condition_para3[i], Idef.disp_condition_para4[i], Idef.disp_condition_para5[i]);

            if (Idef.disp_condition_type == 2)
            {
                if (IsMeet)
                {
                    return true;
                }
            }
            else
            {
                if (!IsMeet)
                {
                    return false;
                }
            }
        }

        if (Idef.disp_condition_type == 2)
        {
            return false;
        }

        return true;
    }



    public static bool DebirsWidgetIsDisp(CSV.record_content_def Idef)
    {

        // Same OR/AND evaluation, applied to a record_content_def row.
        for (int i = 0; i < Idef.disp_condition.Length; i++)
        {
            bool IsMeet = false;
            IsMeet = IsMeetCondition(Idef.disp_condition[i], Idef.disp_condition_para1[i], Idef.disp_condition_para2[i],
                                     Idef.disp_condition_para3[i], Idef.disp_condition_para4[i], Idef.disp_condition_para5[i]);

            if (Idef.disp_condition_type == 2)
            {
                if (IsMeet)
                {
                    return true;
                }
            }
            else
            {
                if (!IsMeet)
                {
                    return false;
                }
            }
        }

        if (Idef.disp_condition_type == 2)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// 各种条件比较
    /// </summary>
    /// <param name="type">比较类型</param>
    private static bool ComparisonDate(float para1, float para2, float type)
    {
        // Type 1 tests exact float equality, 2 tests para1 < para2 and 3 tests para1 > para2; any
        // other type returns false.
        bool Result = false;
        if (type == 1)//等于
        {
            if (para1 == para2)
            {
                Result = true;
            }
        }
        else if (type == 2)//小于
        {
            if (para1 < para2)
            {
                Result = true;
            }
        }
        else if (type == 3)//大于
        {
            if (para1 > para2)
            {
                Result = true;
            }
        }
        return Result;
    }

    private static bool IsMeetCondition(int ConditionID, float Para1, float Para2, float Para3, float Para4, float Para5)
    {
        bool IsMeet = false;

        // Both lists are fetched on every call, whatever the condition, though only IDs 9 and 10
        // use them.
        List<int> mapIDList = PlayerData.Me.GetexplorationSchedule().PassSceneID;
        List<int> EventIDList = PlayerData.Me.GetexplorationSchedule().PassEventID;

        if (ConditionID == 1)//无条件
        {
            IsMeet = true;
        }
        else if (ConditionID == 2)//生物数量
        {
            // Para1 is the value passed to Monster.GetRaceNum, Para2 the comparison type and Para3
            // the threshold. Example: Para1 = 7, Para2 = 3, Para3 = 5 is met when GetRaceNum(7) is
            // greater than 5.
            if (ComparisonDate(Monster.GetRaceNum((int)Para1), Para3, Para2))
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 3)//英雄属性
        {

            // Same layout as condition 2: Para1 is passed to Hero.GetHeroAttrib, Para2 is the
            // comparison type and Para3 the value.
            if (ComparisonDate(Hero.GetHeroAttrib((int)Para1), Para3, Para2))
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 4)//季节
        {

            if (PlayerData.Me.GetWorldInfo().SeasonID == Para1)
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 5)//天气
        {
            if (PlayerData.Me.GetWorldInfo().WeatherID == Para1)
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 6)//小时
        {
            // WorldTime is a numeric string. It is formatted with '|' between fields, and the
            // second field is taken as the hour. The range is inclusive at both ends, so Para1 = 6
            // and Para2 = 18 accept hours 6 through 18.
            string time = TimeFormat.GetTimeFormat_1(long.Parse(PlayerData.Me.GetWorldInfo().WorldTime), "日时分", "|");
            string[] str = time.Split('|');
            int Hour = int.Parse(str[1]);
            if (Hour >= Para1 && Hour <= Para2)
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 7)//外部温度
        {
            // Temperature_Out is parsed from a string and must lie in the inclusive range Para1 to
            // Para2.
            float Temperature = float.Parse(PlayerData.Me.GetWorldInfo().Temperature_Out);
            if (Temperature >= Para1 && Temperature <= Para2)
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 8)//时辰
        {
            if (PlayerData.Me.GetWorldInfo().TimeInterval == Para1)
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 9)//当前订制场景
        {
            // For IDs 9, 10 and 13, Para1 is the ID to look for and Para2 picks the test: 1
            // requires it present and 2 requires it absent. Any other Para2 leaves the condition
            // unmet.
            if (Para2 == 1)//解锁
            {
                if (mapIDList.Contains((int)Para1))
                {
                    IsMeet = true;
                }
            }
            else if (Para2 == 2)//未解锁
            {
                if (!mapIDList.Contains((int)Para1))
                {
                    IsMeet = true;
                }
            }
        }
        else if (ConditionID == 10)//当前订制事件
        {
            if (Para2 == 1)//解锁
            {
                if (EventIDList.Contains((int)Para1))
                {
                    IsMeet = true;
                }
            }
            else if (Para2 == 2)//未解锁
            {
                if (!EventIDList.Contains((int)Para1))
                {
                    IsMeet = true;
                }
            }
        }
        else if (ConditionID == 11)//月圆
        {
            if (PlayerData.Me.GetFullMoon().state)
            {
                IsMeet = true;
            }
        }
        else if (ConditionID == 12)//指定任务
        {
            Dictionary<string, TaskbarNature> tbn = PlayerData.Me.GetTaskbarDic();
            if (Para2 == 1)
            {
                // The task dictionary is keyed by strings, so Para1 is turned into text; 1001
                // becomes "1001". Para2 = 1 needs the task present with FinishState 2, while Para2
                // = 2 accepts a missing task or one with FinishState 1.
                if (tbn.ContainsKey(string.Empty + Para1) && tbn[string.Empty + Para1].FinishState == 2)
                {
                    IsMeet = true;
                }
            }
            else if (Para2 == 2)
            {
                if (!tbn.ContainsKey(string.Empty + Para1) || tbn[string.Empty + Para1].FinishState == 1)
                {
                    IsMeet = true;
                }
            }
        }
        else if (ConditionID == 13)//技能树
        {
            if (Para2 == 1)
            {
                if (PlayerData.Me.GetTalentSkillList().Contains((int)Para1))
                {
                    IsMeet = true;
                }
            }
            else if (Para2 == 2)
            {
                if (!PlayerData.Me.GetTalentSkillList().Contains((int)Para1))
                {
                    IsMeet = true;
                }
            }
        }
        else if (ConditionID == 14)
        {
        }
        else if (ConditionID == 15)//逗留时间
        {
            // Stay time is compared like condition 2: Para2 is the comparison type and Para3 the
            // value.
            if (ComparisonDate(PlayerData.Me.GetStayTime(), Para3, Para2))
            {
                IsMeet = true;
            }

        }
        else if (ConditionID == 16)//追踪结果
        {
            if (PlayerData.Me.GetexplorationSchedule().IsViewTrackerResult)
            {
                IsMeet = true;
            }
        }



        // Para5 = 2 inverts the result of whichever condition was checked. An unrecognised
        // ConditionID, which stays false, therefore becomes true.
        if (Para5 == 2)//取反
        {
            if (IsMeet)
            {
                IsMeet = false;
            }
            else
            {
                IsMeet = true;
            }
        }

        return IsMeet;
    }

}
