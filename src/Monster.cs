using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物模块: the creatures met in fights (monster_def; bosses and turtles in monster_riddle_def) and the
/// wild races of the scene maps, kept in PlayerData's race dictionary (keyed by the monster id as a
/// string). monster_grow gives each race its size, its groups on the map (model_position_x/y), its
/// daily breeding and dying by season and its revival time.
/// </summary>
public class Monster : MonoBehaviour
{
	/// <summary>
	/// 创建怪物: a fighter at full health. IsBoss reads monster_riddle_def instead of monster_def;
	/// ModleIndex is the race group it belongs to on the scene map.
	/// </summary>
	public static MonsterInfo CreateMonster(int MonsterID, int ModleIndex = 0, bool IsBoss = false)
	{
		MonsterInfo mInfo = new MonsterInfo();
		mInfo.ID = MonsterID;
		mInfo.ModleIndex = ModleIndex;
		mInfo.IsBoss = IsBoss;
		mInfo.MaxHp = (int)GetMonsterAttrib(mInfo, 1);
		mInfo.Hp = mInfo.MaxHp;
		return mInfo;
	}

	/// <summary>
	/// 怪物属性, by role_attribute_def id; ids its table has no column for are 0.
	/// </summary>
	public static float GetMonsterAttrib(MonsterInfo mInfo, int AttribID)
	{
		if (mInfo.IsBoss)
		{
			CSV.monster_riddle_def boss = CSV.monster_riddle_def.Get(mInfo.ID);
			if (boss == null)
			{
				return 0;
			}
			switch (AttribID)
			{
				case 1: return boss.hp;
				case 4: return boss.harm;
				case 9: return boss.harm_defend;
				case 14: return boss.attack_speed;
				case 15: return boss.accuracy;
				case 17: return boss.double_hit_rand;
				case 18: return boss.double_hit_power;
				case 19: return boss.block_rand;
				case 20: return boss.strike_back_rand;
				case 21: return boss.strike_back_power;
				case 22: return boss.defeat_rand;
				case 23: return boss.crit_rand;
				case 24: return boss.crit_power;
				case 25: return boss.toughness_rand;
			}
			return 0;
		}
		CSV.monster_def def = CSV.monster_def.Get(mInfo.ID);
		if (def == null)
		{
			return 0;
		}
		switch (AttribID)
		{
			case 1: return def.hp;
			case 4: return def.harm;
			case 9: return def.harm_defend;
			case 14: return def.attack_speed;
			case 15: return def.accuracy;
			case 17: return def.double_hit_rand;
			case 18: return def.double_hit_power;
			case 19: return def.block_rand;
			case 20: return def.strike_back_rand;
			case 21: return def.strike_back_power;
			case 22: return def.defeat_rand;
			case 23: return def.crit_rand;
			case 24: return def.crit_power;
			case 25: return def.toughness_rand;
			case 29: return def.move_speed;
			case 34: return def.home_attack_para;
			case 35: return def.home_attack_vision;
		}
		return 0;
	}

	/// <summary>
	/// 改变怪物生命. Only the top is capped: callers test Hp &lt;= 0 and show a negative Hp as 0.
	/// </summary>
	public static void ChangeMonsterHp(MonsterInfo mInfo, int ChangeNum)
	{
		mInfo.Hp = Math.Min(mInfo.Hp + ChangeNum, mInfo.MaxHp);
	}

	/// <summary>
	/// 击杀怪物: one creature fewer in group ModleIndex of race ID.
	/// </summary>
	public static void KillMonster(int ID, int ModleIndex)
	{
		RaceInfo race;
		if (!PlayerData.Me.GetRaceDic().TryGetValue(string.Empty + ID, out race))
		{
			return;
		}
		if (ModleIndex >= 0 && ModleIndex < race.RaceModelList.Count && race.RaceModelList[ModleIndex].Num > 0)
		{
			race.RaceModelList[ModleIndex].Num--;
		}
		ResetRaceNum(ID);
	}

	/// <summary>
	/// 种族数量 of race ID; 0 when the race has no entry.
	/// </summary>
	public static int GetRaceNum(int ID)
	{
		RaceInfo race;
		if (PlayerData.Me.GetRaceDic().TryGetValue(string.Empty + ID, out race))
		{
			return race.Num;
		}
		return 0;
	}

	/// <summary>
	/// 重算种族数量: the race's count is the sum of its groups (captures lower both apart). The world
	/// time at which it dies out is kept in DeadTime ("0" while it lives) for its revival.
	/// </summary>
	public static void ResetRaceNum(int ID)
	{
		RaceInfo race;
		if (!PlayerData.Me.GetRaceDic().TryGetValue(string.Empty + ID, out race))
		{
			return;
		}
		int num = 0;
		for (int i = 0; i < race.RaceModelList.Count; i++)
		{
			num += race.RaceModelList[i].Num;
		}
		if (num <= 0 && (race.Num > 0 || race.DeadTime == "0"))
		{
			race.DeadTime = PlayerData.Me.GetWorldInfo().WorldTime;
		}
		race.Num = num;
	}

	/// <summary>
	/// 种族复活: race ID at its full size (monster_grow.max_unit_num) again; makes the race when it has
	/// no entry yet.
	/// </summary>
	public static void AddRace(int ID)
	{
		CSV.monster_grow grow = CSV.monster_grow.Get(ID);
		if (grow == null)
		{
			return;
		}
		Dictionary<string, RaceInfo> raceDic = PlayerData.Me.GetRaceDic();
		RaceInfo race;
		if (!raceDic.TryGetValue(string.Empty + ID, out race))
		{
			race = new RaceInfo();
			race.ID = ID;
			raceDic[string.Empty + ID] = race;
		}
		// One group per position; the race's size is shared out, the first groups taking the rest.
		int groupNum = Math.Max(1, Math.Min(grow.model_position_x.Length, grow.model_position_y.Length));
		race.RaceModelList = new List<RaceModelInfo>();
		for (int i = 0; i < groupNum; i++)
		{
			RaceModelInfo model = new RaceModelInfo();
			if (i < grow.model_position_x.Length && i < grow.model_position_y.Length)
			{
				model.x = grow.model_position_x[i];
				model.y = grow.model_position_y[i];
			}
			model.MaxNum = grow.max_unit_num / groupNum + (i < grow.max_unit_num % groupNum ? 1 : 0);
			model.Num = model.MaxNum;
			race.RaceModelList.Add(model);
		}
		race.Num = grow.max_unit_num;
		race.DeadTime = "0";
	}

	/// <summary>
	/// 种族复活检查 (every tick): a race that died out comes back full once monster_grow.renew days
	/// have passed; renew 0 means it comes back only through AddRace.
	/// </summary>
	public static void MonsterReLive()
	{
		Dictionary<string, RaceInfo> raceDic = PlayerData.Me.GetRaceDic();
		long worldTime = long.Parse(PlayerData.Me.GetWorldInfo().WorldTime);
		List<string> keys = new List<string>(raceDic.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			RaceInfo race = raceDic[keys[i]];
			CSV.monster_grow grow = CSV.monster_grow.Get(race.ID);
			if (grow == null || grow.renew <= 0)
			{
				continue;
			}
			ResetRaceNum(race.ID);
			if (race.Num <= 0 && worldTime - long.Parse(race.DeadTime) >= grow.renew * 3600L * 24)
			{
				AddRace(race.ID);
			}
		}
	}

	/// <summary>
	/// 种族生长 (a new game and every day): races missing from the dictionary are made full; living
	/// races change by (breed - die) / 10000 of their count, both rates scaled by the season (as
	/// RaceInfoPanel shows it). The fraction of a creature is born or dies by chance.
	/// </summary>
	public static void MonsterGrow()
	{
		Dictionary<string, RaceInfo> raceDic = PlayerData.Me.GetRaceDic();
		foreach (KeyValuePair<int, CSV.monster_grow> pair in CSV.monster_grow.ms_table)
		{
			CSV.monster_grow grow = pair.Value;
			if (!raceDic.ContainsKey(string.Empty + grow.id))
			{
				AddRace(grow.id);
				continue;
			}
			RaceInfo race = raceDic[string.Empty + grow.id];
			ResetRaceNum(grow.id);
			// A race that died out waits for MonsterReLive.
			if (race.Num <= 0)
			{
				continue;
			}
			int season = PlayerData.Me.GetWorldInfo().SeasonID - 51;
			float breed = grow.breed_probability * GetSeasonPara(grow.breed_season_para, season);
			float die = grow.die_probability * GetSeasonPara(grow.die_season_para, season);
			float change = (breed - die) / 10000f * race.Num;
			int addNum = (int)change;
			if (UnityEngine.Random.value < Math.Abs(change - addNum))
			{
				addNum += Math.Sign(change);
			}
			// Births fill the groups in order up to their size; deaths empty them from the last.
			for (int i = 0; i < race.RaceModelList.Count && addNum > 0; i++)
			{
				RaceModelInfo model = race.RaceModelList[i];
				int n = Math.Min(addNum, model.MaxNum - model.Num);
				if (n > 0)
				{
					model.Num += n;
					addNum -= n;
				}
			}
			for (int i = race.RaceModelList.Count - 1; i >= 0 && addNum < 0; i--)
			{
				RaceModelInfo model = race.RaceModelList[i];
				int n = Math.Min(-addNum, model.Num);
				model.Num -= n;
				addNum += n;
			}
			ResetRaceNum(grow.id);
		}
	}

	// Season ids start at 51; a missing entry leaves the rate as it is.
	static float GetSeasonPara(float[] paras, int index)
	{
		if (index >= 0 && index < paras.Length)
		{
			return paras[index];
		}
		return 1f;
	}
}
