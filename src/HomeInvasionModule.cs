/*
 * Schedules home invasions, fills the shared invasion monster list, resolves each invasion as a
 * win or loss and removes backpack items after a loss. All state sits in the HomeInvasionInfo from
 * PlayerData. UpdateHomeInvasion checks it against the world time and, after every outcome, calls
 * InitInvasion to schedule the next invasion. InitInvasion sets the timing and content ID, then
 * CreateInvasionMonster builds the monsters for that ID.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CSV;

public class HomeInvasionModule : MonoBehaviour {
	public static void InitInvasion (){
		HomeInvasionInfo invasionInfo=PlayerData.Me.GethomeInvasion();
		WorldBaseInfo worldInfo=PlayerData.Me.GetWorldInfo();
		animal_attack_def def=animal_attack_def.Get(1);
		// The first invasion happens at an absolute time of first_happen_time*3600 with WarnTime
		// -1. Invasions two to four add their hours to the current world time, using content rows
		// 100 to 103.
		if(invasionInfo.InvasionTimes==0){
			invasionInfo.CDTime=def.first_happen_time;
			invasionInfo.NextHappenTime=string.Empty+def.first_happen_time*3600;
			invasionInfo.WarnTime=-1;
			invasionInfo.ContentTabID=animal_attack_days.Get(100).monster_seq[0];
		}else if(invasionInfo.InvasionTimes==1){
			invasionInfo.CDTime=def.second_happen_time;
			invasionInfo.NextHappenTime=string.Empty+(long.Parse(worldInfo.WorldTime)+invasionInfo.CDTime*3600);
			invasionInfo.WarnTime=def.animal_warn_time;
			invasionInfo.ContentTabID=animal_attack_days.Get(101).monster_seq[0];
		}else if(invasionInfo.InvasionTimes==2){
			invasionInfo.CDTime=def.third_happen_time;
			invasionInfo.NextHappenTime=string.Empty+(long.Parse(worldInfo.WorldTime)+invasionInfo.CDTime*3600);
			invasionInfo.WarnTime=def.animal_warn_time;
			invasionInfo.ContentTabID=animal_attack_days.Get(102).monster_seq[0];
		}else if(invasionInfo.InvasionTimes==3){
			invasionInfo.CDTime=def.forth_happen_time;
			invasionInfo.NextHappenTime=string.Empty+(long.Parse(worldInfo.WorldTime)+invasionInfo.CDTime*3600);
			invasionInfo.WarnTime=def.animal_warn_time;
			invasionInfo.ContentTabID=animal_attack_days.Get(103).monster_seq[0];
		}else{
			// The int overload of Random.Range excludes its upper bound, so the +1 lets the result
			// reach animal_attack_time_max.
			invasionInfo.CDTime=UnityEngine.Random.Range(def.animal_attack_time_min,def.animal_attack_time_max+1);
			invasionInfo.NextHappenTime=string.Empty+(long.Parse(worldInfo.WorldTime)+invasionInfo.CDTime*3600);
			invasionInfo.WarnTime=def.animal_warn_time;
			invasionInfo.ContentTabID=GetInvasionID ();
		}
		// The counter goes up only after selection, so a count of 0 picks the first schedule.
		invasionInfo.InvasionTimes++;
		invasionInfo.InvasionIsHappen=false;
		invasionInfo.IsWarn=false;
		CreateInvasionMonster (invasionInfo.ContentTabID);
	}
	static int GetInvasionID (){
		HomeInvasionInfo hInfo=PlayerData.Me.GethomeInvasion();
		int ID=0;
		if(hInfo.WarnTime>0){
			// NextHappenTime in seconds is turned into whole days, so 259200 gives day 3.
			long TotalDay=long.Parse(PlayerData.Me.GethomeInvasion().NextHappenTime)/3600/24;
			// Every matching row rolls its own pick, so a later matching row overwrites an earlier
			// ID. If no row matches, the ID stays 0.
			foreach(KeyValuePair<int,animal_attack_days> pair in animal_attack_days.ms_table) {
				if(TotalDay>=pair.Value.days_min){
					if(TotalDay<pair.Value.days_max||pair.Value.days_max==-1){
						// Weighted pick over 10000: with weights 3000 and 7000, a roll of 4500
						// misses the first, drops to 1500 and lands on the second.
						int Rand=UnityEngine.Random.Range(0,10000);
						for(int i=0;i<pair.Value.monster_seq.Length;i++){
							if(Rand<pair.Value.monster_rand[i]){
								ID=pair.Value.monster_seq[i];
								break;
							}else
								Rand-=pair.Value.monster_rand[i];
						}
					}
				}
			}	
		}else
			ID=animal_attack_days.Get(100).monster_seq[0];
		return ID;
	}
	static void CreateInvasionMonster (int InvasionID){
		animal_attack_days_content def=animal_attack_days_content.Get(InvasionID);
		// An unknown ID leaves the existing monster list untouched.
		if(def!=null){
			HomeInvasionInfo hInfo=PlayerData.Me.GethomeInvasion();
			int n=UnityEngine.Random.Range(def.monster_num_min,def.monster_num_max+1);
			hInfo.MonsterNum=n;
			hInfo.ContinueTime=def.monster_attack_defeat_time;
			List<MonsterInfo> list=PlayerData.Me.GetHomeInvasionMonster();
			list.Clear();
			for(int i=0;i<n;i++){
				MonsterInfo mInfo=Monster.CreateMonster(def.monster_id,0,false);
				CSV.animal_attack_def animaldef=animal_attack_def.Get(1);
				int Rand=UnityEngine.Random.Range(0,animaldef.animal_attack_position_x.Length);
				// x and y share one random index so they form a listed spawn point; with no
				// warning time every monster starts at (34,7).
				if(hInfo.WarnTime>0){
					mInfo.x=animaldef.animal_attack_position_x[Rand];
					mInfo.y=animaldef.animal_attack_position_y[Rand];
				}else{
					mInfo.x=34;
					mInfo.y=07;
				}
				mInfo.TabID=InvasionID;
				list.Add(mInfo);
			}
			// A boss is added after the n regular monsters and always uses a random spawn point.
			if(def.boss_id!=0){
				MonsterInfo mInfo=Monster.CreateMonster(def.boss_id,0,false);
				CSV.animal_attack_def animaldef=animal_attack_def.Get(1);
				int Rand=UnityEngine.Random.Range(0,animaldef.animal_attack_position_x.Length);
				mInfo.x=animaldef.animal_attack_position_x[Rand];
				mInfo.y=animaldef.animal_attack_position_y[Rand];
				mInfo.TabID=InvasionID;
				list.Add(mInfo);
			}
		}
	}
	static bool PropIsCanLoss (int propType,int PropID){
		bool isCanLoss=true;
		item_type_def ItemDef=item_type_def.Get(propType);
		// is_intrude[0] of -1 protects every item of the type and 0 protects none. Otherwise the
		// array lists the protected IDs.
		if(ItemDef.is_intrude[0]==-1)
			isCanLoss=false;
		else if(ItemDef.is_intrude[0]==0)
			isCanLoss=true;
		else{
			for(int m=0;m<ItemDef.is_intrude.Length;m++){
				if(ItemDef.is_intrude[m]==PropID){
					isCanLoss=false;
					break;
				}
			}
		}
		return isCanLoss;
	}
	public static string PropLoss (float para){
		HomeInvasionInfo hInfo=PlayerData.Me.GethomeInvasion();
		CSV.animal_attack_days_content def=animal_attack_days_content.Get(hInfo.ContentTabID);
		List<PropInfo> Proplist=PlayerData.Me.GetbackpackInfo().PropList;
		int LossCount=0;
		string LossHint=string.Empty;
		for(int i=0;i<Proplist.Count;i++){
			if(PropIsCanLoss(Proplist[i].Type,Proplist[i].ID)){
				// The roll is 1 to 9999, so the item is lost when the roll is under
				// animal_attack_lost_rand.
				if(UnityEngine.Random.Range(1,10000)<def.animal_attack_lost_rand){
					// For 100 items with para 0.2 and lost_para 0.5, the loss falls between 20 and
					// 40, truncated to an int.
					int LossNum=(int)UnityEngine.Random.Range(Proplist[i].Num*(1-para)*def.animal_attack_lost_para*0.5f,Proplist[i].Num*(1-para)*def.animal_attack_lost_para);
					if(LossNum>0){
						LossCount++;
						Proplist[i].Num-=LossNum;
						if(LossHint!=string.Empty)
							LossHint+="   ";
						LossHint+=PropModule.GetPropName(Proplist[i].Type,Proplist[i].ID)+"*"+LossNum;
						if(Proplist[i].Num<=0)
						{
							Proplist.RemoveAt(i);
							// Stepping back one index makes the loop visit the item that moved
							// into the removed slot.
							i--;
						}
					}
					// Only losses greater than zero count toward animal_attack_lost_limit.
					if(LossCount>=def.animal_attack_lost_limit)
						break;
				}
			}
		}
		if(LossHint==string.Empty)
			LossHint=DescFormat.GetWorldStockDesc(251);//无损失
		return LossHint;
	}
	public static void UpdateHomeInvasion (){
		HomeInvasionInfo hInfo=PlayerData.Me.GethomeInvasion();
		WorldBaseInfo worldInfo=PlayerData.Me.GetWorldInfo();
		// Before the invasion starts, the path depends on whether HomePanel is open. Once it has
		// started, the timeout, the type-7 building's durability and the monsters' HP decide the
		// outcome.
		if(!hInfo.InvasionIsHappen){
			if(LoadPanel.PanelIsActive("HomePanel")){
				if(long.Parse(worldInfo.WorldTime)>long.Parse(hInfo.NextHappenTime)){
					if(LoadPanel.PanelIsActive("SleepPanel")){
						LoadPanel.ClosePanel("SleepPanel");
						PlayerData.Me.GetHero().heroState.IsSleep=false;
					}
					// Resets the type-7 building to full durability from attribute 1 before the
					// fight opens.
					if(hInfo.WarnTime>0){
						FunctionBuild fb=BuildGenerate.GetFunctionBuildByType(7);
						fb.Durable=(int)BuildGenerate.GetBuildAttrib(fb,1);
						BuildGenerate.RetSetBuidAttrib(fb);
						HomePanel.Me.OpenInvasion();
						hInfo.HappenTime=worldInfo.WorldTime;
						hInfo.InvasionIsHappen=true;
						if(!hInfo.IsWarn){
							LoadPanel.AddPanel("WarningPanel");
							hInfo.IsWarn=true;
						}
					}else if(PlayerData.Me.GetexplorationSchedule().GuideID<100&&!LoadPanel.PanelIsActive("GuidePanel")){
						LoadPanel.ClearPanel();
						if(HomeBuildPlacePanel.Me!=null)
							HomeBuildPlacePanel.Me.CloseBtn();
						PlayerData.Me.GetexplorationSchedule().GuideID=100;
						LoadPanel.AddPanel("GuidePanel");
						GuidePanel.Me.InitHomeGuideID ();
						DropModule.AddDropProp(302,2200,1);
					}
				}
			}else{
				// IsWarn makes the warning panel appear only once per invasion.
				if(long.Parse(worldInfo.WorldTime)>long.Parse(hInfo.NextHappenTime)&&!hInfo.IsWarn){
					LoadPanel.AddPanel("WarningPanel");
					hInfo.IsWarn=true;
				}
				if(hInfo.WarnTime>0&&long.Parse(worldInfo.WorldTime)>long.Parse(hInfo.NextHappenTime)+hInfo.WarnTime*3600){//入侵还没开始，HomePanel没开，直接算入侵失败
					for(int i=2;i<=7;i++){
						FunctionBuild fb=BuildGenerate.GetFunctionBuildByType(i);//构造破损
						if(fb!=null)
							fb.Durable=0;
					}
					LoadPanel.AddPanel("HomeInvasionHintPanel");
					HomeInvasionHintPanel.Me.InitFail ();
					InitInvasion ();
				}
			}
		}else{
			// ContinueTime is multiplied by 3600 before it is added to HappenTime, giving the
			// fight's deadline.
			if(long.Parse(worldInfo.WorldTime)>long.Parse(hInfo.HappenTime)+hInfo.ContinueTime*3600){
				LoadPanel.AddPanel("HomeInvasionHintPanel");
				HomeInvasionHintPanel.Me.InitFail ();
				HomePanel.Me.CloseInvasion();
				InitInvasion ();
			}else{
				FunctionBuild fb=BuildGenerate.GetFunctionBuildByType(7);
				if(fb.Durable<=0){
					LoadPanel.AddPanel("HomeInvasionHintPanel");
					HomeInvasionHintPanel.Me.InitFail ();
					HomePanel.Me.CloseInvasion();
					InitInvasion ();
				}else{
					bool IsWin=true;
					List<MonsterInfo> Monsterlist=PlayerData.Me.GetHomeInvasionMonster();
					// Victory needs every monster at 0 HP or less, so an empty list counts as a
					// win.
					for(int m=0;m<Monsterlist.Count;m++){
						if(Monsterlist[m].Hp>0){
							IsWin=false;
							break;
						}
					}
					if(IsWin){
						LoadPanel.AddPanel("HomeInvasionHintPanel");
						HomeInvasionHintPanel.Me.InitWin ();
						HomePanel.Me.CloseInvasion();
						InitInvasion ();
					}
				}

			}
		}
	}
}
