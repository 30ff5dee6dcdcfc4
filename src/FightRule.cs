using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗规则: the rolls and damage of every fight. Each side is read as its role_attribute_def values
/// (ids 1-35, as role_def's columns): the hero through Hero.GetHeroAttrib, pets through pet_def
/// (PetData), monsters through monster_def / monster_riddle_def (Monster), the home's buildings
/// through DefendBuildModule and BuildGenerate. Rates are out of 10000.
/// Round fights (FightEventPanel) number the sides 1 hero, 2 the hero's pet, 3 the monster.
/// </summary>
public class FightRule : MonoBehaviour
{
	/// <summary>
	/// 一回合的出手顺序: the hero, the pet while it can fight, the monster unless it never attacks
	/// (monster_ai_type 0); the fastest (attribute 14) first, ties in that order.
	/// </summary>
	public static List<int> FightOrder(MonsterInfo Minfo)
	{
		List<int> order = new List<int>();
		order.Add(1);
		if (PetCanFight())
		{
			order.Add(2);
		}
		if (Minfo.IsBoss || CSV.monster_def.Get(Minfo.ID).monster_ai_type != 0)
		{
			order.Add(3);
		}
		Dictionary<int, float> speed = new Dictionary<int, float>();
		for (int i = 0; i < order.Count; i++)
		{
			speed[order[i]] = GetUnitAttrib(order[i], Minfo)[14];
		}
		order.Sort((a, b) => speed[a] != speed[b] ? speed[b].CompareTo(speed[a]) : a.CompareTo(b));
		return order;
	}

	/// <summary>
	/// 一次出手: FightUnit attacks (the monster picks the hero or a fighting pet at random) and the
	/// result goes to CallBack as fourteen "key=value" fields split by '|', in this order: attacker,
	/// defender, hit, crit, damage, strike back, its crit, its damage, double hit, its crit, its
	/// damage, strike back on the double hit, its crit, its damage. Nothing is applied here; the
	/// panel takes the damage off as it shows each blow. A side that would already be down makes
	/// no further blow: a defender killed by the hit does not strike back, and so on.
	/// </summary>
	public static void FightProcess(int FightUnit, MonsterInfo Minfo, EvenResultDelegate CallBack)
	{
		int DefendUnit = 3;
		if (FightUnit == 3)
		{
			DefendUnit = 1;
			if (PetCanFight() && UnityEngine.Random.Range(0, 2) == 1)
			{
				DefendUnit = 2;
			}
		}
		float[] att = GetUnitAttrib(FightUnit, Minfo);
		float[] def = GetUnitAttrib(DefendUnit, Minfo);
		float attHp = GetUnitHp(FightUnit, Minfo);
		float defHp = GetUnitHp(DefendUnit, Minfo);

		bool isAccuracy = Roll(att[15]);
		bool isCrit = false;
		int damage = 0;
		if (isAccuracy)
		{
			damage = Strike(att, def, 1f, out isCrit);
			defHp -= damage;
		}
		// A defender still standing may strike back, after a hit or a miss alike.
		bool isStrikeBack = false;
		bool isStrikeBackCrit = false;
		int backDamage = 0;
		if (defHp > 0 && Roll(def[20]))
		{
			isStrikeBack = true;
			backDamage = Strike(def, att, def[21], out isStrikeBackCrit);
			attHp -= backDamage;
		}
		// A second blow follows only a hit, while both still stand.
		bool isDoubleHit = false;
		bool isDoubleHitCrit = false;
		int doubleDamage = 0;
		bool isDoubleStrikeBack = false;
		bool isDoubleStrikeBackCrit = false;
		int doubleBackDamage = 0;
		if (isAccuracy && defHp > 0 && attHp > 0 && Roll(att[17]))
		{
			isDoubleHit = true;
			doubleDamage = Strike(att, def, att[18], out isDoubleHitCrit);
			defHp -= doubleDamage;
			if (defHp > 0 && Roll(def[20]))
			{
				isDoubleStrikeBack = true;
				doubleBackDamage = Strike(def, att, def[21], out isDoubleStrikeBackCrit);
			}
		}
		CallBack(string.Format("攻击方={0}|防御方={1}|命中={2}|暴击={3}|伤害={4}|反击={5}|反击暴击={6}|反击伤害={7}|连击={8}|连击暴击={9}|连击伤害={10}|连击反击={11}|连击反击暴击={12}|连击反击伤害={13}",
			FightUnit, DefendUnit, isAccuracy, isCrit, damage, isStrikeBack, isStrikeBackCrit, backDamage,
			isDoubleHit, isDoubleHitCrit, doubleDamage, isDoubleStrikeBack, isDoubleStrikeBackCrit, doubleBackDamage));
	}

	/// <summary>
	/// 怪物对英雄的伤害 in the other events (gathering, digging...): 0 on a miss.
	/// </summary>
	public static float MonsterVsHeroDamge(MonsterInfo Minfo)
	{
		float[] att = GetUnitAttrib(3, Minfo);
		if (!Roll(att[15]))
		{
			return 0;
		}
		bool isCrit;
		return Strike(att, GetUnitAttrib(1, Minfo), 1f, out isCrit);
	}

	/// <summary>
	/// 英雄在其它事件中的进度: the hero's attack times the level the event asks for (event types 2, 3
	/// and 4 use attributes 26, 27 and 28, the logging, digging and gathering levels), less the
	/// target's defence; at least 1. The hero does not miss here.
	/// </summary>
	public static float HeroOtherEventDamage(int EventID)
	{
		CSV.instance_event_def eventDef = CSV.instance_event_def.Get(EventID);
		float level = 1;
		if (eventDef.event_type >= 2 && eventDef.event_type <= 4)
		{
			level = Hero.GetHeroAttrib(24 + eventDef.event_type);
		}
		float defence = Monster.GetMonsterAttrib(Monster.CreateMonster(eventDef.event_target), 9);
		return Math.Max(1, (int)(Hero.GetHeroAttrib(4) * level - defence));
	}

	#region 家园入侵
	// Each returns "命中=..|暴击=..|伤害=.." (damage 0 on a miss); the caller scales the damage by
	// the attacker's attribute 34 and takes it off the defender.

	public static string DefendBuildVsMonsterAtt(MonsterInfo minfo, DefenseBuild dBuild)
	{
		return HomeAtt(GetDefendBuildAttrib(dBuild), GetUnitAttrib(3, minfo));
	}

	public static string FunctionBuildVsMonsterAtt(FunctionBuild FBuild, MonsterInfo minfo)
	{
		return HomeAtt(GetFunctionBuildAttrib(FBuild), GetUnitAttrib(3, minfo));
	}

	public static string HomePetVsMonsterAtt(MonsterInfo minfo, Pet pet)
	{
		return HomeAtt(GetPetAttrib(pet), GetUnitAttrib(3, minfo));
	}

	public static string MonsterVsDefendBuildAtt(MonsterInfo Minfo, DefenseBuild dBuild)
	{
		return HomeAtt(GetUnitAttrib(3, Minfo), GetDefendBuildAttrib(dBuild));
	}

	public static string MonsterVsFunctionBuildAtt(MonsterInfo Minfo, FunctionBuild FBuild)
	{
		return HomeAtt(GetUnitAttrib(3, Minfo), GetFunctionBuildAttrib(FBuild));
	}

	public static string MonsterVsHomePetAtt(MonsterInfo Minfo, Pet pet)
	{
		return HomeAtt(GetUnitAttrib(3, Minfo), GetPetAttrib(pet));
	}

	static string HomeAtt(float[] att, float[] def)
	{
		bool isHit = Roll(att[15]);
		bool isCrit = false;
		int damage = 0;
		if (isHit)
		{
			damage = Strike(att, def, 1f, out isCrit);
		}
		return string.Format("命中={0}|暴击={1}|伤害={2}", isHit, isCrit, damage);
	}
	#endregion

	/// <summary>
	/// One blow: each of the five attacks (4-8) less its defence (9-13), all defence ignored on a
	/// break (22); times crit power (24) on a crit (23 less the defender's toughness 25); times Power;
	/// halved when the defender blocks (19); less the defender's shield (16); at least 1.
	/// </summary>
	static int Strike(float[] att, float[] def, float Power, out bool isCrit)
	{
		bool isBreak = Roll(att[22]);
		float damage = 0;
		for (int i = 0; i < 5; i++)
		{
			damage += Math.Max(0, att[4 + i] - (isBreak ? 0 : def[9 + i]));
		}
		isCrit = Roll(att[23] - def[25]);
		if (isCrit)
		{
			damage *= att[24];
		}
		damage *= Power;
		if (Roll(def[19]))
		{
			damage *= 0.5f;
		}
		damage -= def[16];
		return Math.Max(1, (int)damage);
	}

	static bool Roll(float Rate)
	{
		return UnityEngine.Random.Range(0, 10000) < Rate;
	}

	static bool PetCanFight()
	{
		Pet pet = PlayerData.Me.GetHero().pet;
		return pet != null && pet.ID != 0 && pet.FoodValue > 0 && pet.Hp > 0;
	}

	static float GetUnitHp(int Unit, MonsterInfo Minfo)
	{
		if (Unit == 1)
		{
			return (float)PlayerData.Me.GetHero().Hp;
		}
		if (Unit == 2)
		{
			return PlayerData.Me.GetHero().pet.Hp;
		}
		return Minfo.Hp;
	}

	static float[] GetUnitAttrib(int Unit, MonsterInfo Minfo)
	{
		if (Unit == 1)
		{
			return ReadAttrib(i => Hero.GetHeroAttrib(i));
		}
		if (Unit == 2)
		{
			return GetPetAttrib(PlayerData.Me.GetHero().pet);
		}
		return ReadAttrib(i => Monster.GetMonsterAttrib(Minfo, i));
	}

	static float[] GetPetAttrib(Pet pet)
	{
		return ReadAttrib(i => PetData.GetBaseAttrib(pet.ID, i));
	}

	static float[] GetDefendBuildAttrib(DefenseBuild dBuild)
	{
		return ReadAttrib(i => DefendBuildModule.GetDefendBuildAttrib(dBuild.ID, i));
	}

	static float[] GetFunctionBuildAttrib(FunctionBuild FBuild)
	{
		return ReadAttrib(i => BuildGenerate.GetBuildAttrib(FBuild, i));
	}

	// Indexed by role_attribute_def id 1-35; slot 0 is unused.
	static float[] ReadAttrib(Func<int, float> GetAttrib)
	{
		float[] attrib = new float[36];
		for (int i = 1; i < 36; i++)
		{
			attrib[i] = GetAttrib(i);
		}
		return attrib;
	}
}
