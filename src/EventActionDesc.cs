/*
 * Picks an action-description row from the instance_event_desc table for whoever is acting (the
 * hero, the pet or a monster) and turns it into a randomly chosen line of text. GetActionDesc is
 * the entry point. It selects one of the lookup methods by FightUnit, then reads one of five text
 * arrays of the chosen row by DescType. The hero lookups first resolve the event's event_type, and
 * GetHeroActionID routes each type to its own method. Every lookup scans the whole table and
 * returns the id of the first matching row, or 0 when none matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CSV;

public class EventActionDesc : MonoBehaviour
{

    /// <summary>
    /// 获得英雄荆棘丛中---战斗动作获得方法
    /// </summary>
    public static int GetHeroFightActionID(int EventID)
    {
        // With EventID 0 no event row is read and type 1 is assumed, so a call without an event is
        // matched against the type 1 rows.
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def instance_event_def = instance_event_def.Get(EventID);
            EventType = instance_event_def.event_type;
        }
        HeroInfo hero = PlayerData.Me.GetHero();
        foreach (KeyValuePair<int, instance_event_desc> m in instance_event_desc.ms_table)
        {
            if (m.Value.target_type == 1 && m.Value.event_desc_id == EventType)
            {
                // Rows are checked in the order the table enumerates them. When equipment slot 0
                // is filled, the first row of the right type wins whatever its equipment value;
                // when the slot is empty, only a row whose equipment is 0 can be returned.
                if (hero.EquipArray[0] != null)
                {
                    return m.Value.id;
                }

                if (m.Value.equipment == 0)
                {
                    return m.Value.id;
                }

            }
        }
        return 0;
    }

    /// <summary>
    /// 获得英雄琼崖飞瀑---战斗动作获得方法
    /// </summary>
    public static int GetHeroFellActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def instance_event_def = instance_event_def.Get(EventID);
            EventType = instance_event_def.event_type;
        }
        HeroInfo hero = PlayerData.Me.GetHero();
        foreach (KeyValuePair<int, instance_event_desc> m in instance_event_desc.ms_table)
        {
            if (m.Value.target_type == 1 && m.Value.event_desc_id == EventType)
            {
                // Same rule as the fight lookup, but keyed on equipment slot 4.
                if (hero.EquipArray[4] != null)
                {
                    return m.Value.id;
                }

                if (m.Value.equipment == 0)
                {
                    return m.Value.id;
                }

            }
        }
        return 0;
    }

    /// <summary>
    /// 获得英雄沙海寻宝---战斗动作获得方法
    /// </summary>
    public static int GetHeroDigActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def instance_event_def = instance_event_def.Get(EventID);
            EventType = instance_event_def.event_type;
        }
        HeroInfo hero = PlayerData.Me.GetHero();
        foreach (KeyValuePair<int, instance_event_desc> m in instance_event_desc.ms_table)
        {
            if (m.Value.target_type == 1 && m.Value.event_desc_id == EventType)
            {
                // Same rule as the fight lookup, but keyed on equipment slot 5.
                if (hero.EquipArray[5] != null)
                {
                    return m.Value.id;
                }

                if (m.Value.equipment == 0)
                {
                    return m.Value.id;
                }

            }
        }
        return 0;
    }

    /// <summary>
    /// 获得英雄采集---战斗动作获得方法
    /// </summary>
    public static int GetHeroCollectActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def instance_event_def = instance_event_def.Get(EventID);
            EventType = instance_event_def.event_type;
        }
        HeroInfo hero = PlayerData.Me.GetHero();
        foreach (KeyValuePair<int, instance_event_desc> m in instance_event_desc.ms_table)
        {
            if (m.Value.target_type == 1 && m.Value.event_desc_id == EventType)
            {
                // Same rule as the fight lookup, but keyed on equipment slot 6.
                if (hero.EquipArray[6] != null)
                {
                    return m.Value.id;
                }

                if (m.Value.equipment == 0)
                {
                    return m.Value.id;
                }

            }
        }
        return 0;
    }

    /// <summary>
    /// 获得英雄拾取---战斗动作获得方法
    /// </summary>
    public static int GetHeroPickUpActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def instance_event_def = instance_event_def.Get(EventID);
            EventType = instance_event_def.event_type;
        }
        HeroInfo hero = PlayerData.Me.GetHero();
        foreach (KeyValuePair<int, instance_event_desc> m in instance_event_desc.ms_table)
        {
            // There is no equipment test here: the first hero row whose event_desc_id equals the
            // event type is returned.
            if (m.Value.target_type == 1 && m.Value.event_desc_id == EventType)
            {
                return m.Value.id;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获得英雄动作---战斗动作获得方法
    /// </summary>
    public static int GetHeroActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def instance_event_def = instance_event_def.Get(EventID);
            EventType = instance_event_def.event_type;
        }
        // Types outside 1 to 5 return 0, and each called method reads the event row again to get
        // the same type. Example: an event whose event_type is 3 goes to GetHeroDigActionID, which
        // looks for target_type 1 rows with event_desc_id 3 and checks slot 5.
        if (EventType == 1)
        {
            return GetHeroFightActionID(EventID);
        }
        else if (EventType == 2)
        {
            return GetHeroFellActionID(EventID);
        }
        else if (EventType == 3)
        {
            return GetHeroDigActionID(EventID);
        }
        else if (EventType == 4)
        {
            return GetHeroCollectActionID(EventID);
        }
        else if (EventType == 5)
        {
            return GetHeroPickUpActionID(EventID);
        }
        return 0;
    }

    /// <summary>
    /// 获得灯笼---战斗动作获得方法
    /// </summary>
    public static int GetPetFightActionID()
    {
        // Pet rows (target_type 2) are matched on action_target equal to the hero's pet ID, with
        // no event type involved.
        int PetID = PlayerData.Me.GetHero().pet.ID;
        foreach (KeyValuePair<int, instance_event_desc> m in instance_event_desc.ms_table)
        {
            if (m.Value.target_type == 2 && m.Value.action_target == PetID)
            {
                return m.Value.id;
            }
        }


        return 0;
    }

    /// <summary>
    /// 获得野外 所有物种---战斗动作获得方法
    /// </summary>
    public static int GetMonsterActionID(int EventID, int MonsterID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def instance_event_def = instance_event_def.Get(EventID);
            EventType = instance_event_def.event_type;
        }

        foreach (KeyValuePair<int, instance_event_desc> m in instance_event_desc.ms_table)
        {
            // Monster rows must meet all three tests: target_type 3, action_target equal to
            // MonsterID, and event_desc_id equal to the event type.
            if (m.Value.target_type == 3 && m.Value.action_target == MonsterID && m.Value.event_desc_id == EventType)
            {
                return m.Value.id;
            }

        }

        return 0;
    }

    //获得攻击描述内容
    public static string GetActionDesc(int FightUnit, int MonsterID, int EventID, int DescType)
    {

        // A FightUnit other than 1, 2 or 3 leaves ActionID at 0 before the table lookup.
        int ActionID = 0;

        if (FightUnit == 1)
        {
            ActionID = GetHeroActionID(EventID);
        }
        else if (FightUnit == 2)
        {
            ActionID = GetPetFightActionID();
        }
        else if (FightUnit == 3)
        {
            ActionID = GetMonsterActionID(EventID, MonsterID);
        }

        string Result = string.Empty;

        CSV.instance_event_desc Adef = CSV.instance_event_desc.Get(ActionID);

        // When no row is found for ActionID the result stays empty; a DescType outside 1 to 5 also
        // leaves it empty.
        if (Adef != null)
        {
            if (DescType == 1)
            {
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so for a
                // non-empty array the index stays inside it. A three-entry array yields 0, 1 or 2
                // with equal chance, and the chosen entry is passed through DescFormat.GetDesc to
                // produce the text.
                Result = DescFormat.GetDesc(Adef.attack_action[UnityEngine.Random.Range(0, Adef.attack_action.Length)]);
            }
            else if (DescType == 2)
            {
                Result = DescFormat.GetDesc(Adef.being_attacked_action[UnityEngine.Random.Range(0, Adef.being_attacked_action.Length)]);
            }
            else if (DescType == 3)
            {
                Result = DescFormat.GetDesc(Adef.dodge_action[UnityEngine.Random.Range(0, Adef.dodge_action.Length)]);
            }
            else if (DescType == 4)
            {
                Result = DescFormat.GetDesc(Adef.success_result_desc[UnityEngine.Random.Range(0, Adef.success_result_desc.Length)]);
            }
            else if (DescType == 5)
            {
                Result = DescFormat.GetDesc(Adef.fail_result_desc[UnityEngine.Random.Range(0, Adef.fail_result_desc.Length)]);
            }

        }
        return Result;
    }
}
