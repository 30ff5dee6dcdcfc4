/*
 * Keeps the hero's buffs in a dictionary keyed by the buff ID as a string. Each setup pass drains
 * hp, food and vigor from the buff table row every 3600 world seconds, until the buff's duration
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffModule : MonoBehaviour {

	public static void AddBuff(int BuffID)
	{
		HeroInfo Hero = PlayerData.Me.GetHero();
		// Adding an ID that is already present does nothing, so the first start time is kept.
		if(!Hero.BuffDic.ContainsKey(""+BuffID))
		{
			BuffInfo HBuff = new BuffInfo();
			HBuff.ID = BuffID;
			HBuff.StartTime = PlayerData.Me.GetWorldInfo().WorldTime;
			Hero.BuffDic[""+BuffID] = HBuff;
		}
	}

	public static void DeleteBuff(int BuffID)
	{
		HeroInfo Hero = PlayerData.Me.GetHero();
		if(Hero.BuffDic.ContainsKey("" + BuffID))
		{
			Hero.BuffDic.Remove(""+BuffID);
		}
	}

	public static void BuffSetUp()
	{
		HeroInfo HeroData = PlayerData.Me.GetHero();
		long CurrentTime = long.Parse(PlayerData.Me.GetWorldInfo().WorldTime);

		if(HeroData.BuffDic.Count > 0)
		{
			// The keys are copied first because DeleteBuff removes entries while the loop runs.
			List<string> BuffIDList = new List<string>(HeroData.BuffDic.Keys);
			foreach(string K in BuffIDList)
			{
				if(HeroData.BuffDic.ContainsKey(K))
				{
					BuffInfo Info = HeroData.BuffDic[K];
					// A duration of 0 means the buff never ends. For example, start 1000 with
					// duration 500 stays active up to 1499 and is removed at 1500.
					if(long.Parse(Info.ContinueTime) == 0 || (CurrentTime - long.Parse(Info.StartTime) < long.Parse(Info.ContinueTime)))
					{

						// With a last effect at 0, the drain fires first at 3601.
						if(CurrentTime - long.Parse(Info.LastEffectTime) > 3600)
						{
							CSV.role_attribute_buff RIRow = CSV.role_attribute_buff.Get(Info.ID);
							if(RIRow != null)
							{
								Hero.ChangeHeroHp(-RIRow.reduce_hp);
								Hero.ChangeHeroFood(-RIRow.reduce_food);
								Hero.ChangeHeroVigor(-RIRow.reduce_vigor);
								Info.LastEffectTime = ""+CurrentTime;
							}
						}

					}
					else
					{
						DeleteBuff(Info.ID);
					}
				}
			}

		}
	}

}
