using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宠物数据: pets made from pet_def, their base attributes (role_attribute_def ids read from pet_def's
/// columns), health and food. The pets are the hero's own (HeroInfo.pet), the pet house and the
/// home pets of PlayerData.
/// </summary>
public class PetData : MonoBehaviour
{
	/// <summary>
	/// 创建宠物: full health and a full stomach; null when pet_def has no such row.
	/// </summary>
	public static Pet CreatPet(int PetID)
	{
		CSV.pet_def def = CSV.pet_def.Get(PetID);
		if (def == null)
		{
			return null;
		}
		Pet pet = new Pet();
		pet.ID = PetID;
		pet.MaxHp = (int)GetBaseAttrib(PetID, 1);
		pet.Hp = pet.MaxHp;
		pet.FoodValue = def.food_load;
		return pet;
	}

	/// <summary>
	/// 喂养宠物: one feed item (pet_def.feed_item, taken by the caller) fills the pet up to food_load.
	/// </summary>
	public static void FeedPet(Pet pet)
	{
		CSV.pet_def def = CSV.pet_def.Get(pet.ID);
		if (def != null)
		{
			pet.FoodValue = def.food_load;
		}
	}

	/// <summary>
	/// 宠物基础属性, by role_attribute_def id; ids that pet_def has no column for are 0.
	/// </summary>
	public static float GetBaseAttrib(int PetID, int AttribID)
	{
		CSV.pet_def def = CSV.pet_def.Get(PetID);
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
	/// 拥有的宠物数量: the hero's pet, the pet house and the home pets, held against the hero's pet limit.
	/// </summary>
	public static int GetPetNum()
	{
		int num = PlayerData.Me.GetPetHouse().Count + PlayerData.Me.GetHomePet().Count;
		Pet pet = PlayerData.Me.GetHero().pet;
		if (pet != null && pet.ID != 0)
		{
			num++;
		}
		return num;
	}

	/// <summary>
	/// 改变宠物生命, kept between 0 and MaxHp.
	/// </summary>
	public static void ChangePetHp(Pet pet, int ChangeNum)
	{
		pet.Hp = Math.Max(0, Math.Min(pet.Hp + ChangeNum, pet.MaxHp));
	}

	/// <summary>
	/// 每日消耗食物: every pet the player keeps eats pet_def.day_food_cost a day.
	/// </summary>
	public static void ReduceFoodForDay()
	{
		List<Pet> pets = new List<Pet>();
		pets.Add(PlayerData.Me.GetHero().pet);
		pets.AddRange(PlayerData.Me.GetPetHouse());
		pets.AddRange(PlayerData.Me.GetHomePet());
		for (int i = 0; i < pets.Count; i++)
		{
			CSV.pet_def def = GetKeptPetDef(pets[i]);
			if (def != null)
			{
				ReduceFood(pets[i], def.day_food_cost);
			}
		}
	}

	/// <summary>
	/// 战斗死亡消耗食物: the hero's pet fell in a fight.
	/// </summary>
	public static void ReduceFoodForDie()
	{
		Pet pet = PlayerData.Me.GetHero().pet;
		CSV.pet_def def = GetKeptPetDef(pet);
		if (def != null)
		{
			ReduceFood(pet, def.die_food_cost);
		}
	}

	/// <summary>
	/// 战斗消耗食物: the hero's pet made one attack in a fight.
	/// </summary>
	public static void ReduceFoodForFight()
	{
		Pet pet = PlayerData.Me.GetHero().pet;
		CSV.pet_def def = GetKeptPetDef(pet);
		if (def != null)
		{
			ReduceFood(pet, def.fight_food_cost);
		}
	}

	// A Pet with ID 0 is an empty slot (the hero without a pet).
	static CSV.pet_def GetKeptPetDef(Pet pet)
	{
		if (pet == null || pet.ID == 0)
		{
			return null;
		}
		return CSV.pet_def.Get(pet.ID);
	}

	static void ReduceFood(Pet pet, int Cost)
	{
		pet.FoodValue = Math.Max(0, pet.FoodValue - Cost);
	}
}
