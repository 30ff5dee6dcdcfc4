using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 主角: the hero's attributes, life values (HP, vigor, satiety, injuries) and their states, gold,
/// and travel on the world map. An attribute (a role_attribute_def id, 36 the pet limit) is the
/// role's role_def column plus the equipment worn (PropModule.GetEquipAttrib over equipment_def),
/// the bonuses kept in HeroInfo.AchievementAddAttrib (achievements, talent skills, map parts), the
/// skin worn (system_mall_role_skin_def) and the talents owned (system_mall_talent_def). Every game
/// hour role_attribute_relation changes the life values by season, weather, day or night and sleep;
/// the life states are role_attribute_buff rows, kept as buffs so BuffModule applies them, with
/// thresholds from game_para 21-28. Map parts used up come back after part_respond_event_def's
/// renew_time.
/// </summary>
public class Hero : MonoBehaviour
{
    //角色选择
    /// <summary>
    /// 创建主角: the chosen role with its full HP, vigor and satiety, in a new game's state.
    /// </summary>
    public static void CreateHero(int RoleID, string Name)
    {
        PlayerData.Me.NewGameData();
        HeroInfo hero = PlayerData.Me.GetHero();
        hero.ID = RoleID;
        hero.Name = Name;
        hero.Hp = GetHeroAttrib(1);
        hero.Vigor = GetHeroAttrib(2);
        hero.Food = GetHeroAttrib(3);
        hero.inner_injury = 0;
        hero.outer_injury = 0;
        GetVigorState();
        GetFoodState();
        GetInterInjureState();
        GetOutInjureState();
    }

    #region 移动
    /// <summary>
    /// 设置玩家业务状态
    /// </summary>
    public static void SetPlayerState(PlayerState State)
    {
        PlayerData.Me.GetHero().MoveState.state = State;
    }

    /// <summary>
    /// 设置移动目的地: sets off from where the hero stands (StartPlaceID) towards a place id (see
    /// GetSceneInfo.GetPosition); PlayerMove walks there and rolls the leg's three move events anew.
    /// </summary>
    public static void SetMoveDestination(int DestinationID)
    {
        HeroMoveState MoveState = PlayerData.Me.GetHero().MoveState;
        MoveState.DestinationID = DestinationID;
        MoveState.IsDetectionMoveEvent_1 = false;
        MoveState.IsDetectionMoveEvent_2 = false;
        MoveState.IsDetectionMoveEvent_3 = false;
        MoveState.IsMoving = true;
    }

    /// <summary>
    /// 继续移动: after a panel that stopped the hero closes (a move event, a fight, revival), the
    /// walk goes on if the hero was still on the way across the world map. The life states are
    /// worked out again, as DeadPanel's revival sets the life values and injuries by hand.
    /// </summary>
    public static void SetMoveState()
    {
        InitLiftAttrrib();
        HeroMoveState MoveState = PlayerData.Me.GetHero().MoveState;
        if (MoveState.MapID == 100 && MoveState.StartPlaceID != MoveState.DestinationID)
        {
            MoveState.IsMoving = true;
        }
    }

    /// <summary>
    /// 到达目的地: the destination becomes the place the hero stands at.
    /// </summary>
    public static void PlayerIsArrive()
    {
        HeroMoveState MoveState = PlayerData.Me.GetHero().MoveState;
        MoveState.IsMoving = false;
        MoveState.StartPlaceID = MoveState.DestinationID;
    }
    #endregion

    #region 属性
    /// <summary>
    /// 主角属性: the role's value with every bonus; HP less what revivals took (DeadInfo.DeleteHp).
    /// </summary>
    public static float GetHeroAttrib(int AttribID)
    {
        float Value = GetAttrib(AttribID);
        if (AttribID == 1)
        {
            Value -= PlayerData.Me.GetHero().DeadInfo.DeleteHp;
        }
        return Value;
    }

    /// <summary>
    /// 生命上限: HP with every bonus, before revivals took any.
    /// </summary>
    public static float GetHeroMaxHp()
    {
        return GetAttrib(1);
    }

    /// <summary>
    /// 角色基础属性: a role's own value from role_def, 0 for an id it has no column for.
    /// </summary>
    public static float GetRoleBaseAttrib(int RoleID, int AttribID)
    {
        CSV.role_def Role = CSV.role_def.Get(RoleID);
        if (Role == null)
        {
            return 0;
        }
        switch (AttribID)
        {
            case 1: return Role.hp;
            case 2: return Role.vigor;
            case 3: return Role.food;
            case 4: return Role.harm;
            case 5: return Role.fire;
            case 6: return Role.thunder;
            case 7: return Role.poison;
            case 8: return Role.acid;
            case 9: return Role.harm_defend;
            case 10: return Role.fire_defend;
            case 11: return Role.thunder_defend;
            case 12: return Role.poison_defend;
            case 13: return Role.acid_defend;
            case 14: return Role.attack_speed;
            case 15: return Role.accuracy;
            case 16: return Role.shield;
            case 17: return Role.double_hit_rand;
            case 18: return Role.double_hit_power;
            case 19: return Role.block_rand;
            case 20: return Role.strike_back_rand;
            case 21: return Role.strike_back_power;
            case 22: return Role.defeat_rand;
            case 23: return Role.crit_rand;
            case 24: return Role.crit_power;
            case 25: return Role.toughness_rand;
            case 26: return Role.log_level;
            case 27: return Role.dig_level;
            case 28: return Role.collect_level;
            case 29: return Role.move_speed;
            case 30: return Role.rain_resis;
            case 31: return Role.temp_resis;
            case 32: return Role.inner_injury;
            case 33: return Role.outer_injury;
            case 34: return Role.home_attack_para;
            case 35: return Role.home_attack_vision;
            case 36: return Role.partner_num_limit;
        }
        return 0;
    }

    static float GetAttrib(int AttribID)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        GameProperty GProperty = PlayerData.Me.GetGProperty();
        float Value = GetRoleBaseAttrib(hero.ID, AttribID);

        for (int i = 0; i < hero.EquipArray.Length; i++)
        {
            if (hero.EquipArray[i] != null && hero.EquipArray[i].ID != 0)
            {
                Value += PropModule.GetEquipAttrib(hero.EquipArray[i].ID, AttribID);
            }
        }

        string Key = AttribID + "";
        if (hero.AchievementAddAttrib.ContainsKey(Key))
        {
            Value += float.Parse(hero.AchievementAddAttrib[Key]);
        }

        int SkinID = PlayerData.Me.GetTHisSkinInfo().HeroSkinID;
        if (SkinID != 0)
        {
            CSV.system_mall_role_skin_def Skin = CSV.system_mall_role_skin_def.Get(SkinID);
            if (Skin != null)
            {
                Value += SumChange(Skin.change_attribute_id, Skin.change_attribute_value, AttribID);
            }
        }

        // Talents bought in the shop belong to every game, like the rest of GameProperty.
        for (int i = 0; i < GProperty.TalentList.Count; i++)
        {
            CSV.system_mall_talent_def Talent = CSV.system_mall_talent_def.Get(GProperty.TalentList[i]);
            if (Talent != null)
            {
                Value += SumChange(Talent.change_attribute_id, Talent.change_attribute_value, AttribID);
            }
        }

        // 宠物上限 bought as a function raises the pet limit.
        if (AttribID == 36)
        {
            Value += GProperty.functionAccess.PetHouseLimit;
        }
        return Value;
    }

    static float SumChange(int[] IDs, int[] Values, int AttribID)
    {
        float Value = 0;
        for (int i = 0; i < IDs.Length && i < Values.Length; i++)
        {
            if (IDs[i] == AttribID)
            {
                Value += Values[i];
            }
        }
        return Value;
    }

    /// <summary>
    /// 改变属性: a lasting change of an attribute (talent skills, map parts, attribute drops), kept
    /// with the achievement bonuses. A lower HP, vigor or satiety limit cuts the current value.
    /// </summary>
    public static void ChangeAttrib(int AttribID, float Value)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        string Key = AttribID + "";
        if (hero.AchievementAddAttrib.ContainsKey(Key))
        {
            hero.AchievementAddAttrib[Key] = (float.Parse(hero.AchievementAddAttrib[Key]) + Value) + "";
        }
        else
        {
            hero.AchievementAddAttrib[Key] = Value + "";
        }

        if (AttribID == 1)
        {
            ChangeHeroHp(0);
        }
        else if (AttribID == 2)
        {
            ChangeHeroVigor(0);
        }
        else if (AttribID == 3)
        {
            ChangeHeroFood(0);
        }
    }
    #endregion

    #region 生命属性
    /// <summary>
    /// 当前饱食
    /// </summary>
    public static float GetHeroFood()
    {
        return (float)PlayerData.Me.GetHero().Food;
    }

    /// <summary>
    /// 当前体力
    /// </summary>
    public static float GetHeroVigor()
    {
        return (float)PlayerData.Me.GetHero().Vigor;
    }

    /// <summary>
    /// 改变生命, kept between 0 and the HP limit; at 0 TimeSchedule opens the dead panel.
    /// </summary>
    public static void ChangeHeroHp(float Value)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        double Old = hero.Hp;
        hero.Hp = Clamp(hero.Hp + Value, GetHeroAttrib(1));
        if (hero.Hp != Old && LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Hp();
        }
    }

    /// <summary>
    /// 改变体力, kept between 0 and the vigor limit.
    /// </summary>
    public static void ChangeHeroVigor(float Value)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        double Old = hero.Vigor;
        hero.Vigor = Clamp(hero.Vigor + Value, GetHeroAttrib(2));
        if (hero.Vigor != Old && LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Vigor();
        }
        GetVigorState();
    }

    /// <summary>
    /// 改变饱食, kept between 0 and the satiety limit.
    /// </summary>
    public static void ChangeHeroFood(float Value)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        double Old = hero.Food;
        hero.Food = Clamp(hero.Food + Value, GetHeroAttrib(3));
        if (hero.Food != Old && LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Food();
        }
        GetFoodState();
    }

    /// <summary>
    /// 改变内伤, never below 0.
    /// </summary>
    public static void ChangeHeroInnerInjury(int Value)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        hero.inner_injury = System.Math.Max(0, hero.inner_injury + Value);
        GetInterInjureState();
    }

    /// <summary>
    /// 改变外伤, never below 0.
    /// </summary>
    public static void ChangeHeroOuterInjury(int Value)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        hero.outer_injury = System.Math.Max(0, hero.outer_injury + Value);
        GetOutInjureState();
    }

    /// <summary>
    /// 改变金币, never below 0.
    /// </summary>
    public static void ChangeGold(int Num)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        hero.Gold = System.Math.Max(0, hero.Gold + Num);
    }

    static double Clamp(double Value, float Max)
    {
        if (Value > Max)
        {
            Value = Max;
        }
        if (Value < 0)
        {
            Value = 0;
        }
        return Value;
    }

    /// <summary>
    /// 初始化生命属性: after the limits may have changed (season, weather, equipment, a new map),
    /// cuts the life values to their limits and works out every life state again.
    /// </summary>
    public static void InitLiftAttrrib()
    {
        ChangeHeroHp(0);
        ChangeHeroVigor(0);
        ChangeHeroFood(0);
        GetInterInjureState();
        GetOutInjureState();
        GetTemState();
        if (LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.InitBuffHint();
        }
    }

    /// <summary>
    /// 环境影响(每小时): each of the role's role_attribute_relation rows changes its life value by
    /// the sum of the columns of the season, the weather, day or night and waking or sleeping;
    /// sleep gains grow with the bed and the bought sleep bonus, as SleepPanel shows them.
    /// </summary>
    public static void EnvironmentEffectForUpdate()
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        CSV.role_def Role = CSV.role_def.Get(hero.ID);
        if (Role == null)
        {
            return;
        }
        WorldBaseInfo WorldInfo = PlayerData.Me.GetWorldInfo();

        float SleepPara = 1f;
        if (hero.heroState.IsSleep)
        {
            SleepPara += (float)PlayerData.Me.GetGProperty().functionAccess.SleepPara;
            if (hero.heroState.bedID != 0)
            {
                CSV.device_def Bed = CSV.device_def.Get(hero.heroState.bedID);
                if (Bed != null)
                {
                    SleepPara += Bed.device_para;
                }
            }
        }

        foreach (KeyValuePair<int, CSV.role_attribute_relation> kv in CSV.role_attribute_relation.ms_table)
        {
            CSV.role_attribute_relation Relation = kv.Value;
            if (Relation.attri_rela_id != Role.attri_rela_id)
            {
                continue;
            }
            float Value = HourChange(GetSeasonColumn(Relation, WorldInfo.SeasonID))
                        + HourChange(GetWeatherColumn(Relation, WorldInfo.WeatherID))
                        + HourChange(WorldInfo.TimeInterval == 1 ? Relation.day : Relation.night);
            if (hero.heroState.IsSleep)
            {
                Value += HourChange(Relation.sleep) * SleepPara;
            }
            else
            {
                Value += HourChange(Relation.wake);
            }
            if (Value == 0)
            {
                continue;
            }

            // attri_id as SleepPanel reads it: 1 HP, 2 vigor, 3 satiety, 4 inner and 5 outer injury.
            switch (Relation.attri_id)
            {
                case 1:
                    ChangeHeroHp(Value);
                    break;
                case 2:
                    ChangeHeroVigor(Value);
                    break;
                case 3:
                    ChangeHeroFood(Value);
                    break;
                case 4:
                    ChangeHeroInnerInjury((int)Value);
                    break;
                case 5:
                    ChangeHeroOuterInjury((int)Value);
                    break;
            }
        }
    }

    /// <summary>
    /// The change an hour is the second item, as SleepPanel reads sleep[1].
    /// </summary>
    static float HourChange(float[] Column)
    {
        if (Column == null || Column.Length < 2)
        {
            return 0;
        }
        return Column[1];
    }

    static float[] GetSeasonColumn(CSV.role_attribute_relation Relation, int SeasonID)
    {
        switch (SeasonID)
        {
            case 51: return Relation.spring;
            case 52: return Relation.summer;
            case 53: return Relation.autumn;
            case 54: return Relation.winter;
        }
        return null;
    }

    static float[] GetWeatherColumn(CSV.role_attribute_relation Relation, int WeatherID)
    {
        switch (WeatherID)
        {
            case 55: return Relation.sunshine;
            case 56: return Relation.rain;
            case 57: return Relation.cloud;
            case 58: return Relation.fog;
            case 59: return Relation.snow;
            case 60: return Relation.rainstorm;
        }
        return null;
    }

    /// <summary>
    /// 地图部件刷新(每小时): a used map part whose renew_time (hours) has passed since its use can
    /// be used again; renew_time 0 or less never comes back.
    /// </summary>
    public static void UpdateMapEffect()
    {
        long WorldTime = long.Parse(PlayerData.Me.GetWorldInfo().WorldTime);
        foreach (KeyValuePair<string, Dictionary<string, MapWidgetNature>> Map in PlayerData.Me.GetMapWidgetDic())
        {
            foreach (KeyValuePair<string, MapWidgetNature> Widget in Map.Value)
            {
                if (!Widget.Value.IsUse)
                {
                    continue;
                }
                CSV.part_respond_event_def WidgetDef = CSV.part_respond_event_def.Get(Widget.Value.ID);
                if (WidgetDef != null && WidgetDef.renew_time > 0
                    && WorldTime - long.Parse(Widget.Value.UseTime) >= WidgetDef.renew_time * 3600L)
                {
                    Widget.Value.IsUse = false;
                }
            }
        }
    }
    #endregion

    #region 生命状态
    /// <summary>
    /// 体力状态: 1 energetic, 2 tired below game_para 21 of the limit, 3 exhausted below game_para 22.
    /// </summary>
    public static void GetVigorState()
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        float Ratio = GetRatio(hero.Vigor, GetHeroAttrib(2));
        int State = 1;
        if (Ratio < CSV.game_para.Get(22).para)
        {
            State = 3;
        }
        else if (Ratio < CSV.game_para.Get(21).para)
        {
            State = 2;
        }
        SetLifeState(ref hero.lifeAttribState.VigorState, State);
    }

    /// <summary>
    /// 饱食状态: 6 full, 7 hungry below game_para 23 of the limit, 8 starving below game_para 24.
    /// </summary>
    public static void GetFoodState()
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        float Ratio = GetRatio(hero.Food, GetHeroAttrib(3));
        int State = 6;
        if (Ratio < CSV.game_para.Get(24).para)
        {
            State = 8;
        }
        else if (Ratio < CSV.game_para.Get(23).para)
        {
            State = 7;
        }
        SetLifeState(ref hero.lifeAttribState.FoodState, State);
    }

    /// <summary>
    /// 内伤状态: 21 while there is any inner injury.
    /// </summary>
    public static void GetInterInjureState()
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        SetLifeState(ref hero.lifeAttribState.Inner_injuryState, hero.inner_injury > 0 ? 21 : 0);
    }

    /// <summary>
    /// 外伤状态: 26 while there is any outer injury.
    /// </summary>
    public static void GetOutInjureState()
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        SetLifeState(ref hero.lifeAttribState.Outer_injuryState, hero.outer_injury > 0 ? 26 : 0);
    }

    /// <summary>
    /// 温度状态 from the temperature where the hero is (home or outside, as MainPanel shows it):
    /// 11 hot from game_para 25, 12 heatstroke from 26, 16 cold to 27, 17 frostbite to 28 degrees;
    /// 耐温 (attribute 31) widens the bearable band by as many degrees.
    /// </summary>
    public static void GetTemState()
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        WorldBaseInfo WorldInfo = PlayerData.Me.GetWorldInfo();
        float Temp = float.Parse(hero.MoveState.MapID == 1000 ? WorldInfo.Temperature_Home : WorldInfo.Temperature_Out);
        float Resist = GetHeroAttrib(31);

        int HightState = 0;
        if (Temp >= CSV.game_para.Get(26).para + Resist)
        {
            HightState = 12;
        }
        else if (Temp >= CSV.game_para.Get(25).para + Resist)
        {
            HightState = 11;
        }
        int DownState = 0;
        if (Temp <= CSV.game_para.Get(28).para - Resist)
        {
            DownState = 17;
        }
        else if (Temp <= CSV.game_para.Get(27).para - Resist)
        {
            DownState = 16;
        }
        SetLifeState(ref hero.lifeAttribState.HightTempState, HightState);
        SetLifeState(ref hero.lifeAttribState.DownTempState, DownState);
    }

    static float GetRatio(double Value, float Max)
    {
        if (Max <= 0)
        {
            return 0;
        }
        return (float)(Value / Max);
    }

    /// <summary>
    /// A state is also a buff in HeroInfo.BuffDic, so BuffModule takes its hourly toll and
    /// MainPanel shows its hint; the buff of the state left is taken off.
    /// </summary>
    static void SetLifeState(ref int State, int NewState)
    {
        if (State != NewState && State != 0)
        {
            BuffModule.DeleteBuff(State);
        }
        if (NewState != 0)
        {
            BuffModule.AddBuff(NewState);
        }
        State = NewState;
    }
    #endregion
}
