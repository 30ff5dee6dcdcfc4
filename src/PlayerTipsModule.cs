using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 大地图玩法提示: the per-save state of the river puzzles, the altar's sacrifice counts and the
/// four turtles by the bridge. Reads altar_def 1 (material_num_min/max), toraton_def 1-4 (the
/// turtles' colours and talk) and monster_riddle_def 1001-1010 (the turtles that can be fought).
/// </summary>
public class PlayerTipsModule : MonoBehaviour {

    /// <summary>
    /// 初始化祭坛献祭材料数量: picked once per game between the altar's bounds for each position.
    /// </summary>
    public static void InitSummonMaterialNum()
    {
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();
        CSV.altar_def Info = CSV.altar_def.Get(1);

        ePlan.SummonMaterial_1_num = GetSummonMaterialNum(Info, 0);
        ePlan.SummonMaterial_2_num = GetSummonMaterialNum(Info, 1);
        ePlan.SummonMaterial_3_num = GetSummonMaterialNum(Info, 2);
        ePlan.SummonMaterial_4_num = GetSummonMaterialNum(Info, 3);
        ePlan.SummonMaterial_5_num = GetSummonMaterialNum(Info, 4);
    }

    // Both bounds are inclusive; a position without bounds needs none of its material.
    static int GetSummonMaterialNum(CSV.altar_def Info, int Index)
    {
        if (Index >= Info.material_num_min.Length || Index >= Info.material_num_max.Length)
        {
            return 0;
        }
        return Random.Range(Info.material_num_min[Index], Info.material_num_max[Index] + 1);
    }

    /// <summary>
    /// 更新海龟信息: run at a new game and every day. Each of the four turtles comes back alive
    /// as a turtle picked from monster_riddle_def, with a new colour (its gift, an index into
    /// toraton_def.drop_tips) and a new line of talk (an index into speak_tips).
    /// </summary>
    public static void UpdateTurtlesInfo()
    {
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        // Turtle bosses are monster_riddle_def 1001 to 1010, as the fight's turtle task counts them.
        List<int> TurtlesIDList = new List<int>();
        foreach (KeyValuePair<int, CSV.monster_riddle_def> pair in CSV.monster_riddle_def.ms_table)
        {
            if (pair.Key >= 1001 && pair.Key <= 1010)
            {
                TurtlesIDList.Add(pair.Key);
            }
        }

        // The world map shows four turtles, places -6 to -9, toraton_def rows 1 to 4.
        for (int i = 0; i < 4; i++)
        {
            if (ePlan.TurtlesList.Count <= i)
            {
                ePlan.TurtlesList.Add(new TurtlesInfo());
            }
            TurtlesInfo TInfo = ePlan.TurtlesList[i];
            CSV.toraton_def Def = CSV.toraton_def.Get(i + 1);

            TInfo.Turtles_IsDead = false;
            TInfo.Turtles_ID = TurtlesIDList.Count > 0 ? TurtlesIDList[Random.Range(0, TurtlesIDList.Count)] : 0;
            // Base colours are 1 to 5 (red, yellow, green, blue, purple), drop_tips is in that order.
            TInfo.Turtles_ColorIndex = Def.toraton_base_color.Length > 0 ? Def.toraton_base_color[Random.Range(0, Def.toraton_base_color.Length)] - 1 : 0;
            TInfo.Turtles_TalkIndex = Random.Range(0, Def.speak_tips.Length);
        }
    }
}
