using UnityEngine;

/// <summary>
/// Attributes of a home defence (building_def) by role_attribute_def id: 1 is its hp, 35 its
/// home_attack_vision, the rest its attribute_id / attribute_value lists; what it lacks is 0.
/// </summary>
public class DefendBuildModule : MonoBehaviour {

    /// <summary>
    /// 防御建筑属性
    /// </summary>
    public static float GetDefendBuildAttrib(int BuildID, int AttribID)
    {
        CSV.building_def BuildDef = CSV.building_def.Get(BuildID);
        if (BuildDef == null)
        {
            return 0;
        }
        if (AttribID == 1)
        {
            return BuildDef.hp;
        }
        if (AttribID == 35)
        {
            return BuildDef.home_attack_vision;
        }
        float Value = 0;
        for (int i = 0; i < BuildDef.attribute_id.Length && i < BuildDef.attribute_value.Length; i++)
        {
            if (BuildDef.attribute_id[i] == AttribID)
            {
                Value += BuildDef.attribute_value[i];
            }
        }
        return Value;
    }
}
