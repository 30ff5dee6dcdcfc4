/*
 * Drives one placed function building during a home invasion: it reads the shared player data once
 * in Start, then each frame updates the durability bar and ruins sprite and, for device type 7,
 * attacks invasion monsters. Monster HP changes go straight into the list held by PlayerData,
 * which other code reads when judging the invasion's outcome. Damage text is handed to the
 * target's MonsterAI, and DamageText lets other code spawn floating text over this building.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;
using UnityEngine.UI;

public class FunctionBuildAI : MonoBehaviour {
	float AttSpeed = 1.0f;
	List<FunctionBuild> FunctionBuildList;
	FunctionBuild ThisFunctionBuild;
	Transform DamageHintTrans;
	Transform DamageListTrans;
	HomeInvasionInfo homeInvasion;
	device_def DeviceDef;
	HeroInfo hero;
	List<MonsterInfo> MonsterList;
	ExplorationSchedule ThisExplorationSchedule;
	float AttST;
	bool IsDead=false;
	Transform HpSlider;
	void Start () {
		DamageHintTrans=transform.FindChild("Damage");
		DamageListTrans=transform.FindChild("DamageList");
		HpSlider=transform.FindChild("Hp/Image");
		FunctionBuildList=PlayerData.Me.GetFuncionBuildList();
		homeInvasion=PlayerData.Me.GethomeInvasion();
		MonsterList=PlayerData.Me.GetHomeInvasionMonster();
		// The building's index comes from the object name's prefix before the first underscore, so
		// "3_x" selects FunctionBuildList[3].
		ThisFunctionBuild=FunctionBuildList[int.Parse(transform.name.Split('_')[0])];
		DeviceDef=device_def.Get(ThisFunctionBuild.ID);
		hero=PlayerData.Me.GetHero();
		ThisExplorationSchedule=PlayerData.Me.GetexplorationSchedule();
		// The attack interval is para4 + para5 / attrib14^para6; with para4=0.5, para5=2,
		// attrib14=4 and para6=0.5 it is 0.5+2/2 = 1.5 seconds.
		AttSpeed=game_para.Get(4).para+game_para.Get(5).para/Mathf.Pow(BuildGenerate.GetBuildAttrib(ThisFunctionBuild,14),game_para.Get(6).para);
	}
	void FindAttTarget (){
		// AttST starts at 0, so the first attack waits until Time.time exceeds AttSpeed.
		if(Time.time-AttST>AttSpeed){
			role_def thisroledef=role_def.Get(hero.ID);
			if(thisroledef.home_attack_type==2)
				FindAttTarget_1 ();
			else if(thisroledef.home_attack_type==3)
				FindAttTarget_2 ();
			// The timer restarts even when the hero's attack type is neither 2 nor 3, so no attack
			// happens then.
			AttST=Time.time;
		}
	}
	void FindAttTarget_1 (){
		// Picks the single living monster nearest to the device, counting only those within
		// attribute 35 as range.
		float MinDistance=100000000;
		int TargetIndex=-1;
		for(int i=0;i<MonsterList.Count;i++){
			if(MonsterList[i].Hp>0){
				float distance=GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x,MonsterList[i].y),new Vector2(DeviceDef.device_position_x,DeviceDef.device_position_y));
				if(distance<=BuildGenerate.GetBuildAttrib(ThisFunctionBuild,35)&&distance<MinDistance){
					MinDistance=distance;
					TargetIndex=i;
				}
			}
		}
		if(TargetIndex>=0)
			AttDamge (TargetIndex);
	}
	/// <summary>
	/// Hits every living monster within attribute 35 range in the same tick.
	/// </summary>
	void FindAttTarget_2 (){
		List<int> Indexlist=new List<int>();
		for(int i=0;i<MonsterList.Count;i++){
			if(MonsterList[i].Hp>0){
				float distance=GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x,MonsterList[i].y),new Vector2(DeviceDef.device_position_x,DeviceDef.device_position_y));
				if(distance<=BuildGenerate.GetBuildAttrib(ThisFunctionBuild,35))
					Indexlist.Add(i);
			}
		}
		if(Indexlist.Count>0){
			for(int i=0;i<Indexlist.Count;i++){
				AttDamge (Indexlist[i]);
			}
		}
	}
	void AttDamge (int AttTargetIndex){
		string hintStr=AIModule.FunctionBuildAtt(ThisFunctionBuild,MonsterList[AttTargetIndex]);
		// The hint string holds three "key=value" fields split by '|': reduced-crit flag, crit
		// flag and base damage, for example "a=True|b=False|c=40".
		bool isReduceCrit=bool.Parse(hintStr.Split('|')[0].Split('=')[1]);
		bool isCrit=bool.Parse(hintStr.Split('|')[1].Split('=')[1]);
		// The base damage is scaled by attribute 34 and truncated; with base 40 and attribute 1.5
		// the monster loses 60 HP.
		int finalDamage=(int)(int.Parse(hintStr.Split('|')[2].Split('=')[1])*BuildGenerate.GetBuildAttrib(ThisFunctionBuild,34));
		MonsterList[AttTargetIndex].Hp-=finalDamage;
		string DamageHint=string.Empty;
		// With the reduced-crit flag, the text is the number alone or the number plus text 547 on
		// a crit; otherwise the number is inserted into format text 1.
		if(isReduceCrit){
			if(isCrit)
				DamageHint=finalDamage+DescFormat.GetWorldStockDesc(547);
			else
				DamageHint=string.Empty+finalDamage;
		}else
			DamageHint=string.Format(DescFormat.GetWorldStockDesc(1),finalDamage);
		Transform tran=AIModule.GetMonsterTrans(AttTargetIndex);
		if(tran!=null)
			tran.GetComponent<MonsterAI>().DamageText(DamageHint);
	}
	public void DamageText(string DamageHint){
		// Clones the hidden "Damage" template into DamageList at the position of the "Image"
		// child.
		Vector3 Pos=new Vector3(-1,-1);
		if(DamageListTrans.childCount>0)
			Pos=DamageListTrans.GetChild(DamageListTrans.childCount-1).localPosition;
		Transform newTrans=Instantiate(DamageHintTrans)as Transform;
		newTrans.gameObject.SetActive(true);
		newTrans.SetParent(DamageListTrans);
		newTrans.localScale=Vector2.one;
		newTrans.localPosition=transform.FindChild("Image").localPosition;
		newTrans.GetComponent<Text>().text=DamageHint;
	}
	void UpdateHp (){
		if(homeInvasion.InvasionIsHappen){
			if(ThisFunctionBuild.IsBuild){
				if(!HpSlider.parent.gameObject.activeSelf)
					HpSlider.parent.gameObject.SetActive(true);
 			}else
				HpSlider.parent.gameObject.SetActive(false);
			// Type-7 devices take their maximum durability from attribute 1, others from
			// base_abrasion.
			if(DeviceDef.device_type!=7)
				transform.FindChild("Hp/Image").GetComponent<Image>().fillAmount=ThisFunctionBuild.Durable*1.0f/DeviceDef.base_abrasion;
			else
				transform.FindChild("Hp/Image").GetComponent<Image>().fillAmount=ThisFunctionBuild.Durable*1.0f/BuildGenerate.GetBuildAttrib(ThisFunctionBuild,1);
			// IsDead keeps the ruins sprite from being reloaded every frame once durability hits
			// zero.
			if(ThisFunctionBuild.Durable<=0&&!IsDead){
				transform.FindChild("Image").GetComponent<Image>().sprite=LoadSprite.GetDevice("BuildRuins");
				transform.FindChild("Image").GetComponent<Image>().SetNativeSize();
				IsDead=true;
				HpSlider.parent.gameObject.SetActive(false);
			}
		}else if(HpSlider.parent.gameObject.activeSelf)
			HpSlider.parent.gameObject.SetActive(false);
		// Restores the device's own sprite when durability becomes positive again while the ruins
		// sprite is still shown.
		if(ThisFunctionBuild.Durable>0&&transform.FindChild("Image").GetComponent<Image>().sprite.name=="BuildRuins"){
			transform.FindChild("Image").GetComponent<Image>().sprite=LoadSprite.GetDevice(string.Empty+DeviceDef.res_id);
			transform.FindChild("Image").GetComponent<Image>().SetNativeSize();
			IsDead=false;
		}
		// Negative durability is clamped to zero after the bar and sprite have been updated.
		if(ThisFunctionBuild.Durable<0)
			ThisFunctionBuild.Durable=0;
	}
	void Update () {
		if(!TimeSchedule.Me.GetIsTimeOut()){
			// The per-frame work is skipped while the guide panel is open at guide step 111.
			if(!LoadPanel.PanelIsActive("GuidePanel")||ThisExplorationSchedule.GuideID!=111){
				UpdateHp ();
				if(DeviceDef.device_type==7&&!HomePanel.Me.GetIsOpenRoundModule()){
					if(ThisFunctionBuild.Durable>0)
						FindAttTarget ();
				}
			}
		}
	
	}
}
