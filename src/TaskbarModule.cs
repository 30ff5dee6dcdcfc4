/*
 * Tracks task completion in the player's taskbar dictionary, keyed by the task ID as a string, and
 * turns finished chapters into scores. Each UpdateTaskbarState method scans the
 * achievement_role_function table for rows of one achievement type whose condition now holds and
 * moves them to finished. TaskEffect then refreshes the main panel's red hint and runs
 * GetTaskIntegral. A FinishState of 1 counts as unfinished and 2 as finished, while 3 or above is
 * what TaskTipsGetRewardProgress requires; most checks treat a missing entry like state 1.
 * Chapters are rows of achievement_role_def whose include_function_id lists their task IDs, and
 * the query methods read progress per chapter from that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskbarModule : MonoBehaviour {
    //刷新红点信号与计算任务是否触发
    static void TaskEffect() {
        if (LoadPanel.PanelIsActive("MainPanel")) {
            MainPanel.Me.SetRedHint();
        }

        GetTaskIntegral();
    }

    //更新任务状态
    public static void UpdateTaskbarState_Type1(int BuildID) {
        // Type 1 rows finish when their type_para1 equals BuildID; most of the other update
        // methods test the exploration schedule instead.
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            if (pair.Value.achievement_type == 1 && pair.Value.type_para1 == BuildID) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type2() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            // Type 2 rows finish once their type_para1 is among the passed scene IDs. Every call
            // re-checks all rows, but only entries that are missing or at state 1 change.
            if (pair.Value.achievement_type == 2 && ePlan.PassSceneID.Contains(pair.Value.type_para1)) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type3(int propType, int propID, int propNum) {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            // Types 3 and 5 are counters: rows match on type_para2 and type_para3, propNum is
            // added to FinishNum, and the row finishes once FinishNum reaches type_para4. For
            // example, with type_para4 10, FinishNum 7 and propNum 5, the total becomes 12, so a
            // state-1 entry moves to 2.
            if (pair.Value.achievement_type == 3 && pair.Value.type_para2 == propType && pair.Value.type_para3 == propID) {
                int TaskID = pair.Value.id;

                // An entry is created on the first matching update, keyed by the task ID as a
                // string.
                if (taskbar.ContainsKey(string.Empty + TaskID)) {
                    taskbar[string.Empty + TaskID].FinishNum += propNum;
                }
                else {
                    TaskbarNature tBar = new TaskbarNature();
                    tBar.TaskbarID = TaskID;
                    // A new entry starts at propNum, like type 5. With FinishState left at its
                    // default it is only finished here if that default is 1.
                    tBar.FinishNum = propNum;
                    taskbar[string.Empty + TaskID] = tBar;
                }

                // Only state 1 is promoted, so progress keeps adding up on entries already at 2 or
                // above without changing their state.
                if (taskbar[string.Empty + TaskID].FinishState == 1 && taskbar[string.Empty + TaskID].FinishNum >= pair.Value.type_para4) {
                    taskbar[string.Empty + TaskID].FinishState = 2;
                }
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type4() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            if (pair.Value.achievement_type == 4 && ePlan.PassEventID.Contains(pair.Value.type_para1)) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type5(int propType, int propID, int propNum) {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            // Same counting as type 3, for achievement type 5 rows.
            if (pair.Value.achievement_type == 5 && pair.Value.type_para2 == propType && pair.Value.type_para3 == propID) {
                int TaskID = pair.Value.id;

                if (taskbar.ContainsKey(string.Empty + TaskID)) {
                    taskbar[string.Empty + TaskID].FinishNum += propNum;
                }
                else {
                    TaskbarNature tBar = new TaskbarNature();
                    tBar.TaskbarID = TaskID;
                    tBar.FinishNum = propNum;
                    taskbar[string.Empty + TaskID] = tBar;
                }

                if (taskbar[string.Empty + TaskID].FinishState == 1 && taskbar[string.Empty + TaskID].FinishNum >= pair.Value.type_para4) {
                    taskbar[string.Empty + TaskID].FinishState = 2;
                }
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type6() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            // Type 6 matches type_para1 against the IDs of killed bosses.
            if (pair.Value.achievement_type == 6 && ePlan.KillBossID.Contains(pair.Value.type_para1)) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type100() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            // Types 100 to 103 and 110 depend only on schedule flags; when the flags hold, every
            // row of that type finishes in one call.
            if (pair.Value.achievement_type == 100 && ePlan.IsShowButterfly) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type101() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            if (pair.Value.achievement_type == 101 && ePlan.IsViewTrackerResult) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type102() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            if (pair.Value.achievement_type == 102 && ePlan.IsFinishLocking_1 && ePlan.IsFinishLocking_2) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type103() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            if (pair.Value.achievement_type == 103 && ePlan.IsActivateDigitalDesk_1 && ePlan.IsActivateDigitalDesk_2 && ePlan.IsActivateDigitalDesk_3) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type104_109(int TaskType) {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            // Marks every row of the given type finished with no further check, so the caller
            // decides when the type's condition is met; any TaskType value is accepted.
            if (pair.Value.achievement_type == TaskType) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    public static void UpdateTaskbarState_Type110() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> pair in CSV.achievement_role_function.ms_table) {
            if (pair.Value.achievement_type == 110 && ePlan.Prop_1_IsLock && ePlan.Prop_2_IsLock && ePlan.Prop_3_IsLock) {
                SetTaskFinshState(pair.Value.id);
            }
        }

        TaskEffect();
    }

    static void SetTaskFinshState(int TaskID) {
        // Moves a task to state 2 only from state 1 or from having no entry. Entries already at 2
        // or higher keep their state, so repeated updates never lower it.
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();

        if (!taskbar.ContainsKey(string.Empty + TaskID) || taskbar[string.Empty + TaskID].FinishState == 1) {
            if (taskbar.ContainsKey(string.Empty + TaskID)) {
                taskbar[string.Empty + TaskID].FinishState = 2;

                //完成第一次点击僵尸进入下一阶段
                if (TaskID == 4) {//点击僵尸
                    // Task 4 opens EvaluatePanel only here, when an existing state-1 entry
                    // finishes. A task 4 with no entry is created directly at state 2 by the else
                    // branch and opens nothing.
                    LoadPanel.AddPanel("EvaluatePanel");
                }
            }
            else {
                TaskbarNature tBar = new TaskbarNature();
                tBar.TaskbarID = TaskID;
                tBar.FinishState = 2;
                taskbar[string.Empty + TaskID] = tBar;
            }
        }
    }

    //开放的小Tips
    public static int GetOpenTips() {
        // Returns the ID of the first chapter, in the table's enumeration order, that still has a
        // task missing or at state 1. Returns 0 once every listed task is past state 1; a chapter
        // with an empty list is never returned.
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        int OpenTips = 0;

        foreach (KeyValuePair<int, CSV.achievement_role_def> pair in CSV.achievement_role_def.ms_table) {
            for (int k = 0; k < pair.Value.include_function_id.Length; k++) {
                if (!taskbar.ContainsKey(string.Empty + pair.Value.include_function_id[k]) || taskbar[string.Empty + pair.Value.include_function_id[k]].FinishState == 1) {
                    return pair.Value.id;
                }
            }
        }

        return OpenTips;
    }

    //任务进度是否完成
    public static bool TaskTipsIsFinish(int tipsID) {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        CSV.achievement_role_def csv = CSV.achievement_role_def.Get(tipsID);

        // An unknown chapter ID returns true because the loop is skipped; any state other than 1
        // counts as done here.
        if (csv != null) {
            for (int k = 0; k < csv.include_function_id.Length; k++) {
                if (!taskbar.ContainsKey(string.Empty + csv.include_function_id[k]) || taskbar[string.Empty + csv.include_function_id[k]].FinishState == 1) {
                    return false;
                }
            }
        }

        return true;
    }

    //任务完成进度
    public static string TaskTipsFinshProgress(int tipsID) {
        int AllTaskNum = 0;
        int OpenTaskNum = 0;
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        CSV.achievement_role_def csv = CSV.achievement_role_def.Get(tipsID);

        // Counts tasks that have an entry with a state above 1. For example, 5 listed tasks with 3
        // at state 2 or higher give "3/5"; an unknown chapter gives "0/0".
        if (csv != null) {
            for (int k = 0; k < csv.include_function_id.Length; k++) {
                AllTaskNum++;
                if (taskbar.ContainsKey(string.Empty + csv.include_function_id[k])) {
                    if (taskbar[string.Empty + csv.include_function_id[k]].FinishState > 1) {
                        OpenTaskNum++;
                    }
                }
            }
        }

        return OpenTaskNum + "/" + AllTaskNum;
    }

    //章节奖励进度
    public static bool TaskTipsGetRewardProgress(int tipsID) {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        CSV.achievement_role_def csv = CSV.achievement_role_def.Get(tipsID);

        // True only when every listed task has an entry at state 3 or above. A missing entry or a
        // lower state returns false, while an unknown chapter returns true.
        if (csv != null) {
            for (int k = 0; k < csv.include_function_id.Length; k++) {
                if (taskbar.ContainsKey(string.Empty + csv.include_function_id[k])) {
                    if (taskbar[string.Empty + csv.include_function_id[k]].FinishState < 3) {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
        }

        return true;
    }

    //任务完成
    public static bool IsHaveFinishTask() {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        // GetOpenTips returns 0 when no chapter has unfinished tasks, and the table's row count is
        // then used as the last chapter ID to scan.
        int OpenTips = GetOpenTips();
        if (OpenTips == 0) {
            OpenTips = CSV.achievement_role_def.ms_table.Count;
        }

        // Scans chapters 1 up to the open chapter by ID, so it relies on chapter IDs being
        // consecutive from 1. When every chapter is done, it scans all chapters.
        for (int i = 1; i <= OpenTips; i++) {
            CSV.achievement_role_def csv = CSV.achievement_role_def.Get(i);
            if (csv != null) {
                for (int j = 0; j < csv.include_function_id.Length; j++) {
                    if (taskbar.ContainsKey(string.Empty + csv.include_function_id[j])) {
                        // True as soon as any task in those chapters is at exactly state 2.
                        if (taskbar[string.Empty + csv.include_function_id[j]].FinishState == 2) {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    //任务完成
    public static bool IsHaveFinishTask(int TipsID) {
        Dictionary<string, TaskbarNature> taskbar = PlayerData.Me.GetTaskbarDic();
        CSV.achievement_role_def csv = CSV.achievement_role_def.Get(TipsID);

        // Same check for a single chapter; an unknown chapter returns false.
        if (csv != null) {
            for (int j = 0; j < csv.include_function_id.Length; j++) {
                if (taskbar.ContainsKey(string.Empty + csv.include_function_id[j])) {
                    if (taskbar[string.Empty + csv.include_function_id[j]].FinishState == 2) {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //获取任务积分
    static void GetTaskIntegral() {
        HomeInvasionInfo hIvInfo = PlayerData.Me.GethomeInvasion();
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();
        GameAchievement gAch = PlayerData.Me.GetGAchievement();

        // Only the first of the four chapter score slots still at 0 is considered, and only if
        // that chapter is finished; once all four are nonzero, nothing happens. A score that
        // truncates to 0 leaves its slot at 0, so the same chapter is picked again on a later
        // call.
        int FinishTipsID = 0;

        if (ePlan.TaskTips1Integral == 0) {
            FinishTipsID = 1;
        }
        else if (ePlan.TaskTips2Integral == 0) {
            FinishTipsID = 2;
        }
        else if (ePlan.TaskTips3Integral == 0) {
            FinishTipsID = 3;
        }
        else if (ePlan.TaskTips4Integral == 0) {
            FinishTipsID = 4;
        }

        if (FinishTipsID != 0 && TaskTipsIsFinish(FinishTipsID)) {
            CSV.animal_attack_def csv = CSV.animal_attack_def.Get(1);
            // Seconds since the previous chapter was scored, taken from the stored world times.
            long EndTime = long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) - long.Parse(hIvInfo.LastTipsEndTime);
            long MaxTime = 0;
            float[] HappenPara;
            if (FinishTipsID == 1) {
                MaxTime = csv.first_happen_time;
                HappenPara = csv.first_happen_para;
            }
            else if (FinishTipsID == 2) {
                MaxTime = csv.second_happen_time;
                HappenPara = csv.second_happen_para;
            }
            else if (FinishTipsID == 3) {
                MaxTime = csv.third_happen_time;
                HappenPara = csv.third_happen_para;
            }
            else {
                MaxTime = csv.forth_happen_time;
                HappenPara = csv.forth_happen_para;
            }

            float AddInter = 0;
            // The chapter's allowance in hours is turned into seconds, plus the leftover seconds
            // carried over from the previous chapter: 2 hours with 600 left over gives a MaxTime
            // of 7800.
            MaxTime = MaxTime * 3600 + long.Parse(hIvInfo.LastBequeathTime);

            // Within the allowance, the score is HappenPara[0] plus HappenPara[1] per unused
            // second, so an EndTime of 6000 against 7800 gives HappenPara[0] + 1800 *
            // HappenPara[1]. Past the allowance, the score is HappenPara[2] plus HappenPara[3]
            // scaled by MaxTime / (MaxTime + EndTime), a factor that shrinks toward 0 as the
            // overrun grows.
            if (EndTime <= MaxTime) {
                AddInter = HappenPara[0] + HappenPara[1] * (MaxTime - EndTime);
            }
            else {
                AddInter = HappenPara[2] + HappenPara[3] * ((MaxTime * 1.0f) / (MaxTime + EndTime));
            }

            // The float score is truncated toward zero when it is stored.
            if (FinishTipsID == 1) {
                ePlan.TaskTips1Integral = (int)AddInter;
            }
            else if (FinishTipsID == 2) {
                ePlan.TaskTips2Integral = (int)AddInter;
            }
            else if (FinishTipsID == 3) {
                ePlan.TaskTips3Integral = (int)AddInter;
            }
            else {
                ePlan.TaskTips4Integral = (int)AddInter;
            }

            LoadPanel.AddPanel("TaskChallengePanel");
            TaskChallengePanel.Me.Init(FinishTipsID);

            // Stored after the panel has read the old ones, so the next chapter's time counts from this moment.
            hIvInfo.LastTipsEndTime = PlayerData.Me.GetWorldInfo().WorldTime;
            // Unused seconds carry into the next chapter's allowance (1800 in the example above);
            // an overrun carries nothing.
            hIvInfo.LastBequeathTime = string.Empty + (EndTime <= MaxTime ? MaxTime - EndTime : 0);
        }
    }

    //获取当前积分
    public static int GetNowIntegral(int TipsID) {
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();
        // Any TipsID other than 1, 2 or 3 returns the fourth slot.
        if (TipsID == 1) {
            return ePlan.TaskTips1Integral;
        }
        else if (TipsID == 2) {
            return ePlan.TaskTips2Integral;
        }
        else if (TipsID == 3) {
            return ePlan.TaskTips3Integral;
        }
        return ePlan.TaskTips4Integral;
    }

    //获取任务前的积分
    public static int GetOldIntegral(int TipsID) {
        GameAchievement gAch = PlayerData.Me.GetGAchievement();

        // Reads the same four slots from the achievement record instead of the exploration
        // schedule, with the same fallback to slot 4.
        if (TipsID == 1) {
            return gAch.TaskTips1Integral;
        }
        else if (TipsID == 2) {
            return gAch.TaskTips2Integral;
        }
        else if (TipsID == 3) {
            return gAch.TaskTips3Integral;
        }
        return gAch.TaskTips4Integral;
    }
}
