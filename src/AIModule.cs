/*
 * Static helpers for a home invasion: they pick a monster's target from its attack-priority table,
 * and pick the nearest monster for a defence building or pet. They also plan grid paths with A*,
 * route an attack to the right FightRule call, and look up UI widgets. Target selection yields a
 * type code and a list index. MonsterAtt and GetTargetTrans split types the same way: up to 7
 * means the function-building list, 12 the pet list, anything else the defence-building list. So
 * an index is only meaningful against the list its type selects. All distances go through
 * GetSceneInfo.GetDistance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

public class AIModule: MonoBehaviour 
{
	/// <summary>
	/// 怪物寻找攻击目标的方法 
	/// </summary>
	/// <returns></returns>
	public static string MonsterFindAttTarget(MonsterInfo mInfo)
	{
		// Both stay -1 when the monster has no attack_days row, so the result then reads type -1
		// and index -1.
		int findTargetType = -1;
		int findTargetIndex = -1;

		 
		CSV.animal_attack_days_content AttF = CSV.animal_attack_days_content.Get(mInfo.TabID);
		// 目标类型 
		//  0随机选择第三方资源
		//	1能吃到的食物数量
		//	2能获得的金钱数量
		//	3厨房
		//	4卫生间
		//	5商店
		//	6铁炉
		//	7功能建筑
		//	8第一顺位随机建筑
		//	9第二顺位随机建筑
		//	10第三顺位随机建筑
		//	11第四顺位随机建筑
		//	12宠物
		//	13普通防御建筑
		//	14瞭望台
		//	15弹射炮塔
		//	16瞬间攻击建筑
		if (AttF != null)
		{
			// Entries are tried in order and the first one that yields a building wins. For
			// example, [3, 0] looks for device type 3 first and, failing that, searches 0 as type
			// 7. If nothing is found, the loop ends with the last tried type and index -1.
			int [] MonsterWashDay = AttF.monster_attack_seq;
			//循环监测怪物的攻击优先级
			for (int i=0;i<MonsterWashDay.Length;i++)
			{
				// 空位置不找
				findTargetType = MonsterWashDay[i];
				
				// Zero or negative entries fall to the else branch and are searched as type 7.
				if (MonsterWashDay[i] > 0)
				{
					findTargetIndex = FindFunctionBuildTarget(mInfo, MonsterWashDay[i]);
				}
				else
				{
					//随机选择第三方资源的时候目前也是攻击功能建筑
					
					findTargetType = 7;
					findTargetIndex = FindFunctionBuildTarget(mInfo, 7);
				}
				// 怪物攻击，找到目标就返回,类型未找到能找到就循环未找到攻击随机选择第三方类型循环
				if (findTargetIndex >= 0)
				{
					break;
				}
			}
		}
		// Callers read the two numbers back by splitting on '|' and '=', so the keys and
		// separators must stay as they are.
		return string.Format("攻击目标类型={0}|攻击目标下标={1}",findTargetType,findTargetIndex);
	}

	/// <summary>
	/// 在功能建筑寻找怪物
	/// 	怪物 找到具体的建筑返回建筑
	/// </summary>
	/// <param name="minfo">Minfo.</param>
	/// <param name="TargetType">Target type.</param>
	static int FindFunctionBuildTarget(MonsterInfo minfo, int TargetType)
	{
		// The returned index points into this list, which MonsterAtt and GetTargetTrans index
		// again, so the list order must not change between the search and the attack.
		List<FunctionBuild> functionList = PlayerData.Me.GetFuncionBuildList();
		// Large starting value so the first qualifying building replaces it; later ones replace it
		// only when strictly closer, so ties keep the earlier index.
		float sqrDistance = 100000000f;
		int targetIndex = -1;
		
		for (int i=0;i<functionList.Count;i++)
		{
			// A building whose ID has no device definition is logged and skipped.
			CSV.device_def device = CSV.device_def.Get(functionList[i].ID);
			if (device != null)
			{
				//寻找可拆除耐久大于0的功能建筑，且目标类型对应
				if (functionList[i].Durable >0 && functionList[i].IsBuild && device.device_type == TargetType)
				{
					// Distance is measured to the attack position stored on the device definition,
					// not to the placed building's own coordinates.
					float distance = GetSceneInfo.GetDistance(new Vector2(minfo.x,minfo.y), new Vector2(device.animal_attack_position_x, device.animal_attack_position_y));
					if (distance < sqrDistance)
					{
						sqrDistance = distance;
						targetIndex  = i;
					}
				}
			}
			else
			{
				//建筑ID在数据库未找到
				Log.Error("建筑ID不存在");
			}
		}
		return targetIndex;
	}
	
	//防御塔寻找怪物
	public static int BuildFindMonster(DefenseBuild DBuid, List<MonsterInfo> MonsterList)
	{
		// Range comes from home_attack_vision and is compared with the raw distance between the
		// building's and the monster's x/y values.
		CSV.building_def building_D = CSV.building_def.Get(DBuid.ID);
		float sqrDistance = 100000000f;
		int targetIndex = -1;
		for (int i = 0; i < MonsterList.Count ; i++)
		{
			// Monsters at 0 HP or below are skipped; -1 comes back when none is alive and in
			// range.
			if (MonsterList[i].Hp > 0)
			{
				Vector2 vector_DBuid = new Vector2(DBuid.x, DBuid.y);
				Vector2 Vector_Monster = new Vector2(MonsterList[i].x, MonsterList[i].y);
				float distance = GetSceneInfo.GetDistance(Vector_Monster, vector_DBuid);
				
				if (distance <= building_D.home_attack_vision && distance < sqrDistance)
				{
					sqrDistance = distance;
					targetIndex  = i;
				}
			}
		}
		return targetIndex;	
	}


	
	//宠物寻找怪物
	public static int PetFindMonster(Pet petInfo, List<MonsterInfo> MonsterList)
	{
		// Unlike defence buildings, pets have no range limit: the nearest living monster anywhere
		// is chosen.
		float sqrDistance = 100000000f;
		int targetIndex = -1;
		for (int i = 0; i < MonsterList.Count; i++)
		{
			if (MonsterList[i].Hp > 0)
			{
				Vector2 vector_Pet = new Vector2(petInfo.x, petInfo.y);
				Vector2 vector_Monster = new Vector2(MonsterList[i].x, MonsterList[i].y);

				float distance = GetSceneInfo.GetDistance(vector_Monster, vector_Pet);
				
				if (distance < sqrDistance)
				{
					sqrDistance = distance;
					targetIndex  = i;
				}
			}
		}
		return targetIndex;	
	}

	 //A*寻路方法，参数1起始点，参数2终点，参数3寻路完成回调，IsHaveMonster是否判断怪物，true是
	public static void GetWay(Point StartPoint, Point Destination, FindWayResluteDelegate FindWayCallBack, bool IsHaveMonster = false)
	{
		// Point here is System.Drawing.Point, which compares by X and Y, so the Remove calls below
		// match cells by value.
		List<Point> ChangeArray = MapLatticeData.GetObstaclesAtHome();
		
		// Start and destination are taken out of the obstacles so the planner can begin and end on
		// them; Remove drops only the first matching entry.
		ChangeArray.Remove(Destination);
		ChangeArray.Remove(new Point(StartPoint.X,StartPoint.Y));
		
		// Grid rows come from GetMapCheckY and columns from GetMapCheckX.
		AStarRoutePlanner routePlanner = new AStarRoutePlanner(
			MapLatticeData.GetMapCheckY().Length, //source bitmap height
			MapLatticeData.GetMapCheckX().Length, //source bitmap width
			new SimpleCostGetter());
		routePlanner.Initialize(ChangeArray);
		IList<Point> Path = routePlanner.Plan(
			StartPoint,
			Destination);
		//寻路是否成功，false否
    	bool isfind = false;
		// isfind stays false when the obstacle-aware plan fails. A second plan with no obstacles
		// then fills Path, so the callback may get a route through blocked cells together with
		// false, or null if that plan fails too.
		if (Path != null)
		{
			isfind = true;
		}
		else
		{
			AStarRoutePlanner routePlanner1 = new AStarRoutePlanner(
				MapLatticeData.GetMapCheckY().Length, //source bitmap height
				MapLatticeData.GetMapCheckX().Length, //source bitmap width
				new SimpleCostGetter());
			routePlanner1.Initialize(new List<Point>());
			
			Path = routePlanner1.Plan(
				StartPoint,
				Destination);
		}

		if (FindWayCallBack != null)
		{
			//否是否找到done完成调用delegate回调
			FindWayCallBack(Path, isfind);
		}
			
		
	}
	
	//A*寻路方法，参数1起始点，参数2终点，参数3寻路完成回调，IsHaveMonster是否判断怪物，true是
	public static void GetNewWay(Point StartPoint, Point Destination, FindWayResluteDelegate FindWayCallBack, bool IsHaveMonster = false)
	{
		List<Point> ChangeArray = MapLatticeData.GetObstaclesAtHome();
		// Monster cells count as obstacles only when requested. There is no obstacle-free retry
		// here, so Path may be null.
		if(IsHaveMonster)
		{
			ChangeArray.AddRange(MapLatticeData.GetMonsterObstacles());
		}
		
		ChangeArray.Remove(Destination);
		ChangeArray.Remove(new Point(StartPoint.X,StartPoint.Y));
		
		AStarRoutePlanner routePlanner = new AStarRoutePlanner(
			MapLatticeData.GetMapCheckY().Length, //source bitmap height
			MapLatticeData.GetMapCheckX().Length, //source bitmap width
			new SimpleCostGetter());
		routePlanner.Initialize(ChangeArray);
		IList<Point> Path = routePlanner.Plan(
			StartPoint,
			Destination);

		if (FindWayCallBack != null)// 否是否找到done完成调用delegate回调
		{
			// Reports true only when Path holds a route.
			FindWayCallBack(Path, Path != null);
		}
	}


	//怪物和功能建筑战斗方法
	public static string MonsterAtt(int DefendUnitType, int DefendIndex,MonsterInfo Minfo)
	{
		//功能建筑
		if(DefendUnitType <= 7 )
		{
			// Every type up to 7 resolves against the function-building list, 12 against home pets
			// and all others against defence buildings, matching GetTargetTrans.
			List<FunctionBuild> FBuildList = PlayerData.Me.GetFuncionBuildList();
			return FightRule.MonsterVsFunctionBuildAtt(Minfo, FBuildList[DefendIndex]);
		}
		//宠物
		else if(DefendUnitType == 12)
		{
			List<Pet> HomePetList = PlayerData.Me.GetHomePet();
			return FightRule.MonsterVsHomePetAtt(Minfo, HomePetList[DefendIndex]);
		}
		else
		{
			List<DefenseBuild> DefendBuildList = PlayerData.Me.GetDefenseBuildList();
			return FightRule.MonsterVsDefendBuildAtt(Minfo, DefendBuildList[DefendIndex]);
		}
	}


	/// <summary>
	/// These three wrappers only forward to FightRule. DefendBuildAI reads the DefendBuildAtt text
	/// as three key=value fields joined by '|': hit, critical hit and damage.
	/// </summary>
	public static string DefendBuildAtt(DefenseBuild dBuild,MonsterInfo minfo)
	{
		return FightRule.DefendBuildVsMonsterAtt(minfo, dBuild);
	}

	public static string FunctionBuildAtt(FunctionBuild FBuild,MonsterInfo minfo)
	{
		return FightRule.FunctionBuildVsMonsterAtt(FBuild,minfo);
	}

	public static string PetAtt(Pet pet,MonsterInfo minfo)
	{
		return FightRule.HomePetVsMonsterAtt(minfo,pet);
	}

	public static Transform GetTargetTrans(int TargetType, int TargetIndex)
	{
		// Target widgets are InvasionList children named by index plus a list suffix; for example,
		// index 2 of type 12 is '2_Pet'.
		Transform HomePanelTran = LoadPanel.GetPanelTrans("HomePanel");
		
//		功能建筑   请选定目标FunctionBuild
//			防御建筑   请选定目标DefendBuild
//			宠物       请选定目标Pet
		Transform WidgetTran;
		if (TargetType <= 7)
		{
			WidgetTran = HomePanelTran.FindChild("Image/InvasionList/" + TargetIndex + "_FunctionBuild");
			if (WidgetTran != null)
			{return WidgetTran;}
		}
		else if (TargetType == 12)
		{
			WidgetTran = HomePanelTran.FindChild("Image/InvasionList/" + TargetIndex + "_Pet");
			if (WidgetTran != null)
			{return WidgetTran;}
		}
		else 
		{
			WidgetTran = HomePanelTran.FindChild("Image/InvasionList/" + TargetIndex + "_DefendBuild");
			if (WidgetTran != null)
			{return WidgetTran;}
		}
		return null;
	}

	public static Transform GetMonsterTrans(int TargetIndex)
	{
		Transform HomePanelTran = LoadPanel.GetPanelTrans("HomePanel");	
		
		// Monster widgets are named by the bare list index with no suffix, so monster 2 is
		// 'InvasionList/2'.
		Transform WidgetTran = HomePanelTran.FindChild("Image/InvasionList/" + TargetIndex);
			
		if (WidgetTran != null)
		{
			return WidgetTran;
		}
		return null;
	}
}
