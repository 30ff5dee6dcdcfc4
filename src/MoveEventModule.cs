using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 移动事件: rolls the travel events met on the world map. Reads instance_event_def (travel
/// events have event_happen_type 1 and belong to the scene travelled to) and game_para 15 (the
/// chance that an event happens at one checkpoint of a leg).
/// </summary>
public class MoveEventModule : MonoBehaviour {

    /// <summary>
    /// 获取移动事件ID: an event on the way to DestinationID, or 0 when none happens.
    /// </summary>
    public static int GetMoveEventID(int DestinationID)
    {
        List<int> EventIDList = new List<int>();
        foreach (KeyValuePair<int, CSV.instance_event_def> pair in CSV.instance_event_def.ms_table)
        {
            if (pair.Value.event_happen_type == 1 && pair.Value.instance_id == DestinationID
                && EventDispCondition.EventIsDisp(pair.Value))
            {
                EventIDList.Add(pair.Value.id);
            }
        }
        if (EventIDList.Count == 0)
        {
            return 0;
        }

        // PlayerMove rolls up to three times per leg, so this is the chance per checkpoint.
        if (Random.value >= CSV.game_para.Get(15).para)
        {
            return 0;
        }
        return EventIDList[Random.Range(0, EventIDList.Count)];
    }
}
