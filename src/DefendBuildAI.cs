/*
 * Drives one defence building's widget on the home panel: each frame it updates the HP bar and,
 * during an invasion, fires at monsters once per attack interval. Start binds the widget to its
 * DefenseBuild by the number before '_' in the GameObject name, and caches the shared monster list
 * and UI templates. Attack type 2 hits the nearest monster in range and type 3 hits every monster
 * in range. Buildings of building_type 3 launch a BulletMove projectile instead of dealing damage
 * here. Damage from FightRule is written straight into the shared MonsterInfo list.
 */
using UnityEngine;
using System.Collections.Generic;


public class DefendBuildAI : MonoBehaviour 
{
	List<DefenseBuild> DefendBuildList;
	List<MonsterInfo> MonsterList;
	DefenseBuild ThisDefendBuild;
	ExplorationSchedule ThisExplorationSchedule;
	
	Transform DamageHintTrans;
	Transform DamageListTrans;
	
	Transform BulletItem;
	Transform BulletListTrans;
	
	Transform HpSlider;
	
	float AttST;
	/// <summary>
	/// Seconds between attacks; Start recomputes it from game_para rows 4 to 6 and building
	/// attribute 14.
	/// </summary>
	float AttSpeed = 1f;//随着功能建筑等级提高,防御塔的攻速也会提高

	HomeInvasionInfo homeInvasion;
	bool IsDead;
	// Use this for initialization
	void Start () 
	{
		Transform HomePanelTran = LoadPanel.GetPanelTrans("HomePanel");
		
		BulletItem = HomePanelTran.FindChild("Image/BulletItem");
		BulletListTrans = HomePanelTran.FindChild("Image/BulletList");

		DamageHintTrans = transform.FindChild("Damage");
		DamageListTrans = transform.FindChild("DamageList");
		
		DefendBuildList = PlayerData.Me.GetDefenseBuildList();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		
		HpSlider = transform.FindChild("Hp/Image");
		
		MonsterList = PlayerData.Me.GetHomeInvasionMonster();

		// A widget named '3_DefendBuild' binds to element 3 of the defence-building list; a name
		// without a leading integer makes int.Parse throw.
		ThisDefendBuild = DefendBuildList[int.Parse(transform.name.Split('_')[0])];

		homeInvasion = PlayerData.Me.GethomeInvasion();
		// 攻速计算
		AttSpeed = CSV.game_para.Get(4).para + CSV.game_para.Get(5).para / Mathf.Pow(DefendBuildModule.GetDefendBuildAttrib(ThisDefendBuild.ID, 14), CSV.game_para.Get(6).para);
	
	}
	
	void FindAttTarget()
	{
		// AttST holds the time of the last attack. It starts at 0, so the first attack waits until
		// Time.time exceeds AttSpeed.
		if (Time.time - AttST > AttSpeed)
		{
			CSV.building_def BuildingDef = CSV.building_def.Get(ThisDefendBuild.ID);
			// Other attack types fire nothing, but AttST is still reset below, so the check only
			// repeats every AttSpeed seconds.
			if (BuildingDef.home_attack_type == 2)  // 弹射炮塔纯命中算法
			{
				FindAttTarget_1();
			}
			else if (BuildingDef.home_attack_type == 3) // 瞬间攻击纯命中范围算法
			{
				FindAttTarget_2();
			}
			AttST = Time.time;
		}
	}
	/// <summary>
	/// 火卫塔的攻击（弹射炮塔）
	/// 	距离计算方式，当前位置和目标位置
	/// </summary>
	void FindAttTarget_1()
	{
		CSV.building_def BuildingDef = CSV.building_def.Get(ThisDefendBuild.ID);
		float sqrDistance = 100000000f;
		int targetIndex = -1;
		//怪物列表有这就给它攻击一下
		for (int i = 0; i < MonsterList.Count; i++)
		{
			if (MonsterList[i].Hp > 0)
			{
				// Both positions are converted from grid cells to panel positions and shifted
				// toward the sprite's centre by half its width and height minus 20 units.
				Vector2 Pos_Build = MapLatticeData.BoxToPosition(new Vector2((float)ThisDefendBuild.x,(float)ThisDefendBuild.y));
				Sprite spt_Build = LoadSprite.GetBuildElement(""+CSV.building_def.Get(ThisDefendBuild.ID).res_id);
				Pos_Build = new Vector2(Pos_Build.x + spt_Build.rect.width / 2 - 20f, Pos_Build.y + spt_Build.rect.height / 2 - 20f);

				Vector2 Pos_Monster = MapLatticeData.BoxToPosition(new Vector2((float)MonsterList[i].x,(float)MonsterList[i].y));
				
				Sprite spt_Monster = LoadSprite.GetUnitPicture(""+CSV.monster_def.Get(MonsterList[i].ID).res_id);
				Pos_Monster = new Vector2(Pos_Monster.x + spt_Monster.rect.width / 2 - 20f, Pos_Monster.y + spt_Monster.rect.height / 2 - 20f);
				
				float distance = GetSceneInfo.GetDistance(Pos_Monster, Pos_Build);
				
				// Range is home_attack_vision times 40 panel units, so vision 3 reaches 120. Among
				// monsters in range the nearest wins, and ties keep the earlier index.
				if (distance <= BuildingDef.home_attack_vision * 40 && distance < sqrDistance)
				{
					sqrDistance = distance;
					targetIndex  = i;
				}
			}
		}
		if (targetIndex >= 0)
		{
			AttDamge(targetIndex);
		}
	}

	//箭塔的攻击（瞬闪攻击）
	void FindAttTarget_2()
	{
		CSV.building_def BuildingDef = CSV.building_def.Get(ThisDefendBuild.ID);
		List<int> targetIndexList = new List<int>();
		for (int i = 0; i < MonsterList.Count; i++)
		{
			if (MonsterList[i].Hp > 0)
			{
				Vector2 Pos_Build = MapLatticeData.BoxToPosition(new Vector2((float)ThisDefendBuild.x,(float)ThisDefendBuild.y));
				Sprite spt_Build = LoadSprite.GetBuildElement(""+CSV.building_def.Get(ThisDefendBuild.ID).res_id);
				Pos_Build = new Vector2(Pos_Build.x + spt_Build.rect.width / 2 - 20f, Pos_Build.y + spt_Build.rect.height / 2 - 20f);
				
				
				Vector2 Pos_Monster = MapLatticeData.BoxToPosition(new Vector2((float)MonsterList[i].x,(float)MonsterList[i].y));
				
				Sprite spt_Monster = LoadSprite.GetUnitPicture(""+CSV.monster_def.Get(MonsterList[i].ID).res_id);
				Pos_Monster = new Vector2(Pos_Monster.x + spt_Monster.rect.width / 2 - 20f, Pos_Monster.y + spt_Monster.rect.height / 2 - 20f);
				
				float distance = GetSceneInfo.GetDistance(Pos_Monster, Pos_Build);
				
				// No nearest choice here: every living monster within range is hit in the same
				// tick.
				if (distance <= BuildingDef.home_attack_vision * 40 )
				{
					targetIndexList.Add(i);
				}
			}
		}
		if (targetIndexList.Count > 0)
		{
			for (int i = 0; i < targetIndexList.Count; i++)
			{
				AttDamge(targetIndexList[i]);
			}
		}
	}
	
	//防御建筑攻击方法
	void AttDamge(int AttTargetIndex)
	{
		// Resets the cooldown here as well, so it also holds when this is reached from either
		// search.
		AttST = Time.time;


		CSV.building_def BuildingDef = CSV.building_def.Get(ThisDefendBuild.ID);

		// building_type 3 fires a projectile instead; every other type deals damage immediately.
		if (BuildingDef.building_type != 3  )
		{
			string Rseult = AIModule.DefendBuildAtt(ThisDefendBuild,MonsterList[AttTargetIndex]);
			
			// The FightRule text is read as three 'key=value' fields joined by '|': hit flag,
			// critical flag and damage. Any other layout makes these Parse calls throw.
			bool IsHit = bool.Parse(Rseult.Split('|')[0].Split('=')[1]);
			
			bool IsCriticalHit = bool.Parse(Rseult.Split('|')[1].Split('=')[1]);
			
			// Damage is scaled by building attribute 34 and truncated; for example, 10 times 1.5
			// gives 15.
			int Damge = (int)((int.Parse(Rseult.Split('|')[2].Split('=')[1])) * DefendBuildModule.GetDefendBuildAttrib(ThisDefendBuild.ID, 34));

			// Hp drops by Damge whether or not the hit flag is set; the flag only chooses the hint
			// text below.
			MonsterList[AttTargetIndex].Hp -= Damge;
			
			string DamageHint = string.Empty;
			if(IsHit)
			{
				if(IsCriticalHit)
				{
					// Critical hits append text 547 to the number, while misses use text 1 as a
					// format string with the damage as {0}.
					DamageHint = Damge + DescFormat.GetWorldStockDesc(547);
				}
				else
				{
					DamageHint = Damge+"";
				}
			}
			else
			{
				DamageHint = string.Format(DescFormat.GetWorldStockDesc(1),Damge);
			}

			// The hint is shown on the monster's own widget, found by its list index; nothing is
			// shown if that widget is missing.
			Transform MonsterTran = AIModule.GetMonsterTrans(AttTargetIndex);
			if (MonsterTran != null)
			{
				MonsterTran.GetComponent<MonsterAI>().DamageText(DamageHint); //命中文本显示路线
			}
			
		}
		else 
		{	
			InitBullet(AttTargetIndex);
		}
	}

	public void DamageText(string DamageHint)
	{
		Vector3 NewVector = new Vector3(-1,-1);
		if (DamageListTrans.childCount >0)
		{
			NewVector = DamageListTrans.GetChild(DamageListTrans.childCount - 1).localPosition;
		}

		// Each call clones the 'Damage' child, activates the copy and places it at the 'Image'
		// child's position, so hints pile up as new children of this widget.
		Transform NewHint = Transform.Instantiate(DamageHintTrans);
		NewHint.gameObject.SetActive(true);
		NewHint.SetParent(transform);
		NewHint.localScale = Vector2.one;
		NewHint.localPosition = transform.FindChild("Image").localPosition;
		NewHint.GetComponent<UnityEngine.UI.Text>().text = DamageHint;
	}

	void UpdateHp()
	{
		if (homeInvasion.InvasionIsHappen)
		{
			if (!HpSlider.parent.gameObject.activeSelf)
			{
				HpSlider.parent.gameObject.SetActive(true);
			}
			// Multiplying by 1.0f avoids integer division: Hp 30 of MaxHp 40 gives 0.75, not 0.
			HpSlider.GetComponent<UnityEngine.UI.Image>().fillAmount = ThisDefendBuild.Hp * 1.0f / ThisDefendBuild.MaxHp;
			if (ThisDefendBuild.Hp <= 0)
			{
				// IsDead stops DestroyObject from being called again on later frames before the
				// object is actually removed.
				if (!IsDead)
				{
					DestroyObject(gameObject);
					IsDead = true;
				}
			}

			
		}
		else
		{
			// Outside an invasion the bar is hidden, but a building at 0 HP is still removed.
			if (HpSlider.parent.gameObject.activeSelf)
			{
				HpSlider.parent.gameObject.SetActive(false);
			}
			if (ThisDefendBuild.Hp <= 0)
			{
				if (!IsDead)
				{
					DestroyObject(gameObject);
					IsDead = true;
				}
			}
		}
	}
	
	void InitBullet(int AttTargetIndex)
	{
		Transform MonsterTran = AIModule.GetMonsterTrans(AttTargetIndex);
		if (MonsterTran != null)
		{
			// The bullet is a copy of the panel's BulletItem template under BulletList, starting
			// at this building's image and given both ends to BulletMove. Nothing fires if the
			// monster widget is missing.
			Transform BulletTrans = Transform.Instantiate(BulletItem);
			BulletTrans.gameObject.SetActive(true);
			BulletTrans.name = "bullet";
			BulletTrans.SetParent(BulletListTrans);
			BulletTrans.localScale = Vector3.one;
			
			Sprite tempSprite = transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite;
			BulletTrans.position = transform.FindChild("Image").position;
			
			BulletTrans.GetComponent<BulletMove>().Init(transform, 2, MonsterTran);
		}
	}
	
	void Update()
	{
		// Nothing runs while the time schedule reports a timeout, or while the guide panel is open
		// at guide step 111.
		if (!TimeSchedule.Me.GetIsTimeOut())
		{
			if (!(LoadPanel.PanelIsActive("GuidePanel") &&ThisExplorationSchedule.GuideID == 111))
			{
				// HP is refreshed on every running frame. Attacking also needs an active invasion,
				// the round module closed and HP above 0.
				UpdateHp();
				//打桥时停止工作打完桥立刻继续工作
				if (homeInvasion.InvasionIsHappen && (!HomePanel.Me.GetIsOpenRoundModule()) && ThisDefendBuild.Hp > 0)
				{
					FindAttTarget();
				}
			}
		}

	}
}
