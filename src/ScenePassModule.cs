using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 场景通关: records a won scene event and passes its scene once the scene's conditions are met.
/// Reads instance_event_def (the event's scene) and instance_def (mark_event, the events a scene
/// needs); writes ExplorationSchedule.PassEventID and PassSceneID, which the scene list, the pass
/// condition hints, EventDispCondition and the chapter opening read.
/// </summary>
public class ScenePassModule : MonoBehaviour {

    /// <summary>
    /// 事件通过
    /// </summary>
    public static void EventPass(int EventID)
    {
        CSV.instance_event_def EventDef = CSV.instance_event_def.Get(EventID);
        if (EventDef == null)
        {
            return;
        }
        ExplorationSchedule ePlan = PlayerData.Me.GetexplorationSchedule();

        // Callers pass an event after every creature won from it, so a repeat adds nothing.
        if (!ePlan.PassEventID.Contains(EventID))
        {
            ePlan.PassEventID.Add(EventID);
            TaskbarModule.UpdateTaskbarState_Type4();
        }

        CSV.instance_def SceneDef = CSV.instance_def.Get(EventDef.instance_id);
        if (SceneDef != null && !ePlan.PassSceneID.Contains(SceneDef.id) && SceneIsPass(SceneDef, ePlan.PassEventID))
        {
            ePlan.PassSceneID.Add(SceneDef.id);
            TaskbarModule.UpdateTaskbarState_Type2();
        }
    }

    /// <summary>
    /// A first mark_event of 0 is a scene with no special condition (the hint panels show its
    /// first description alone); such a scene passes with its first passed event. Otherwise every
    /// listed event must be passed.
    /// </summary>
    static bool SceneIsPass(CSV.instance_def SceneDef, List<int> PassEventID)
    {
        if (SceneDef.mark_event.Length == 0 || SceneDef.mark_event[0] == 0)
        {
            return true;
        }
        for (int i = 0; i < SceneDef.mark_event.Length; i++)
        {
            if (!PassEventID.Contains(SceneDef.mark_event[i]))
            {
                return false;
            }
        }
        return true;
    }
}
