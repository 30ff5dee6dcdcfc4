/*
 * Runs a turn-based fight between the hero, an optional pet and one monster or boss inside a Unity
 * UI panel, showing sprites, HP bars, a scrolling battle log, gear and pet status and a reward
 * strip. Init or StartFight prepares the scene and, one second later, Fight takes the next unit
 * code from FightOrder (1 hero, 2 pet, 3 monster) and hands it to FightRule.FightProcess, whose
 * result string FightCallBack parses into the shared fields. Those fields drive a chain of
 * animation callbacks and half-second coroutines: attack, hit or miss, optional counter, optional
 * second hit and its counter, then return to place. Wait_GoToStartPostion_CallBack then applies
 * gear wear or pet food cost and either ends the fight through FightWin or FightFail or calls
 * Fight again. Repeated fights against the same event race are counted by FightTimes and MaxTimes.
 */
using CSV;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The live instance is exposed through Me. Awake must run before Init because it caches the child
/// transforms that every other method uses.
/// </summary>
public class FightEventPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened panel is the one Me returns.
	/// </summary>
	private static FightEventPanel ms_me;

	/// <summary>
	/// Current opponent. StartFight replaces it for each repeat fight, and most steps below read
	/// it.
	/// </summary>
	private MonsterInfo Minfo;

	private HeroInfo hero;

	private SkinInfo ThisSkinInfo;

	private GameProperty GProperty;

	private ScrollRect FightDescScroll;

	private Transform HeroItemTrans;

	private Transform PetItemTrans;

	private Transform MonsterTrans;

	private Transform EquipInfo;

	private Transform RewardTrans;

	private Text FightDesc;

	private Text TitleText;

	/// <summary>
	/// Event that opened the fight. 0 or less means no event, and event_happen_type 2 switches on
	/// race counting, repeat fights and auto battle.
	/// </summary>
	private int NowEventID;

	private int RoundNum;

	/// <summary>
	/// True from Init or StartFight until FightWin or FightFail. SetBtn and OnClickRet both key off
	/// it.
	/// </summary>
	private bool IsFight;

	private bool PetIsFight;

	/// <summary>
	/// Raw '|' pieces of the last FightProcess result. The fields below hold the parsed values of
	/// the current action and stay valid until the next FightCallBack overwrites them.
	/// </summary>
	private string[] FightResult;

	private int FightUnit;

	private int DefendUnit;

	private bool isAccuracy;

	private bool isCrit;

	private int FightDamage;

	private bool isStrikeBack;

	private bool isStrikeBackCrit;

	private int BackDamage;

	private bool isDoubleHit;

	private bool isDoubleHitCrit;

	private int DoubleDamage;

	private bool isDoubleStrikeBack;

	private bool isDoubleStrikeBackCrit;

	private int DoubleBackDamage;

	private List<string> DropInfoList;

	/// <summary>
	/// Queue of unit codes for the current round. Fight consumes it from the front and draws a new
	/// round when it is empty.
	/// </summary>
	private List<int> FightOrder = new List<int>();

	/// <summary>
	/// Fights still to run in a repeat batch, counted down in FightWin. It starts at 1, so a single
	/// event fight drops it to 0, which AutomaticBattleCallBack requires before it accepts a new
	/// batch.
	/// </summary>
	private int FightTimes = 1;

	/// <summary>
	/// Batch size. When above 1, the state label shows FightTimes/MaxTimes.
	/// </summary>
	private int MaxTimes = 1;

	/// <summary>
	/// Six battle-log lines for the current action: 0 attack, 1 defender reaction, 2 hit damage, 3
	/// counter, 4 second hit, 5 counter to the second hit. Unused slots keep "0", but each slot is
	/// read only when its flag is set.
	/// </summary>
	private string[] ResultAnalysis = new string[]
	{
		"0",
		"0",
		"0",
		"0",
		"0",
		"0"
	};

	public static FightEventPanel Me
	{
		get
		{
			return FightEventPanel.ms_me;
		}
	}

	/// <summary>
	/// Registers the instance and caches child objects by fixed hierarchy paths. Renaming a child
	/// in the prefab breaks the matching lookup here.
	/// </summary>
	private void Awake()
	{
		FightEventPanel.ms_me = this;
		this.FightDesc = base.transform.FindChild("Scroll View/Viewport/Content/Text").GetComponent<Text>();
		this.FightDescScroll = base.transform.FindChild("Scroll View").GetComponent<ScrollRect>();
		this.HeroItemTrans = base.transform.FindChild("FightScene/Hero");
		this.PetItemTrans = base.transform.FindChild("FightScene/Pet");
		this.MonsterTrans = base.transform.FindChild("FightScene/Monster");
		this.TitleText = base.transform.FindChild("Title").GetComponent<Text>();
		this.EquipInfo = base.transform.FindChild("EquipInfo");
		this.RewardTrans = base.transform.FindChild("Reward");
		this.ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
	}

	/// <summary>
	/// Rebuilds the status texts: children 1-4 for EquipArray slots 0-3, child 5 for the kill count
	/// and child 6 for the pet. It is called after every action, so durability and food changes
	/// show at once.
	/// </summary>
	private void SetEquipInfo()
	{
		this.EquipInfo.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(591);
		// The slot count is fixed at four, so EquipArray must have at least that many entries.
		for (int i = 0; i < 4; i++)
		{
			string text = string.Empty;
			if (this.hero.EquipArray[i] != null && this.hero.EquipArray[i].ID != 0)
			{
				equipment_def equipment_def = equipment_def.Get(this.hero.EquipArray[i].ID);
				text = DescFormat.GetDesc(equipment_def.equip_name);
				int abrasion = equipment_def.abrasion;
				// Durability is shown as a percentage only for gear that wears, e.g. Durable 45 of
				// abrasion 60 gives 45/60*100 = "75.0"%. Gear with zero increase_abrasion loses
				// nothing in EquipWear or ArmorWear, so a fixed label replaces the number.
				if (equipment_def.increase_abrasion > 0)
				{
					text = string.Concat(new string[]
					{
						text,
						DescFormat.GetWorldStockDesc(49),
						(this.hero.EquipArray[i].Durable * 1f / abrasion * 100f).ToString("f1"),
						"%",
						DescFormat.GetWorldStockDesc(50)
					});
				}
				else
				{
					text = string.Concat(new string[]
					{
						text,
						DescFormat.GetWorldStockDesc(49),
						DescFormat.GetWorldStockDesc(381),
						DescFormat.GetWorldStockDesc(50)
					});
				}
			}
			else
			{
				// Empty slot: the label comes from consecutive description IDs offset by the slot
				// index, followed by a fixed empty-state label.
				text = DescFormat.GetWorldStockDesc(56 + i);
				text = string.Concat(new string[]
				{
					text,
					DescFormat.GetWorldStockDesc(49),
					DescFormat.GetWorldStockDesc(147),
					DescFormat.GetWorldStockDesc(50)
				});
			}
			this.EquipInfo.FindChild(string.Empty + (i + 1)).GetComponent<Text>().text = text;
		}
		// For race events the line shows remaining and maximum race members. Otherwise it shows
		// 1/1 during a fight and 0/1 after it.
		if (this.NowEventID > 0 && instance_event_def.Get(this.NowEventID).event_happen_type == 2)
		{
			RaceModelInfo raceModelInfo = PlayerData.Me.GetRaceDic()[string.Empty + this.Minfo.ID].RaceModelList[this.Minfo.ModleIndex];
			string text2 = string.Concat(new object[]
			{
				DescFormat.GetWorldStockDesc(146),
				DescFormat.GetWorldStockDesc(45),
				raceModelInfo.Num,
				"/",
				raceModelInfo.MaxNum
			});
			this.EquipInfo.FindChild("5").GetComponent<Text>().text = text2;
		}
		else if (this.IsFight)
		{
			this.EquipInfo.FindChild("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "1/1";
		}
		else
		{
			this.EquipInfo.FindChild("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "0/1";
		}
		string text3 = string.Empty;
		if (this.hero.pet != null && this.hero.pet.ID != 0)
		{
			// Food is shown as a percentage of the pet's food_load, e.g. FoodValue 30 of 120 gives
			// "25.0"%.
			int food_load = pet_def.Get(this.hero.pet.ID).food_load;
			text3 = text3 + DescFormat.GetDesc(pet_def.Get(this.hero.pet.ID).pet_name) + DescFormat.GetWorldStockDesc(49) + (this.hero.pet.FoodValue * 1f / food_load * 100f).ToString("f1") + "%" + DescFormat.GetWorldStockDesc(50);
		}
		else
		{
			text3 += string.Concat(new string[]
			{
				DescFormat.GetWorldStockDesc(63),
				DescFormat.GetWorldStockDesc(49),
				DescFormat.GetWorldStockDesc(147),
				DescFormat.GetWorldStockDesc(50)
			});
		}
		this.EquipInfo.FindChild("6").GetComponent<Text>().text = text3;
	}

	/// <summary>
	/// Picks which buttons show for three panel states: hero dead, fight in progress, and fight
	/// over with the hero alive. It must be called again after IsFight, FightTimes, MaxTimes or
	/// hero HP change.
	/// </summary>
	private void SetBtn()
	{
		base.transform.FindChild("Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(148);
		base.transform.FindChild("Finish/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(149);
		// During a batch the label adds the remaining count. FightTimes counts down, so the first
		// of five fights shows 5/5 and the third shows 3/5.
		if (this.MaxTimes > 1)
		{
			base.transform.FindChild("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(150) + DescFormat.GetWorldStockDesc(49) + this.FightTimes + "/" + this.MaxTimes + DescFormat.GetWorldStockDesc(50);
		}
		else
		{
			base.transform.FindChild("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(150);
		}
		base.transform.FindChild("Fail/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(106);
		base.transform.FindChild("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(152);
		// Hero HP is compared as a double, and exactly 0 counts as dead.
		if (this.hero.Hp > 0.0)
		{
			base.transform.FindChild("Fail").gameObject.SetActive(false);
			if (this.IsFight)
			{
				base.transform.FindChild("Ret").gameObject.SetActive(false);
				base.transform.FindChild("AutomaticBattle").gameObject.SetActive(false);
				base.transform.FindChild("Finish").gameObject.SetActive(true);
				base.transform.FindChild("FightState").gameObject.SetActive(true);
				base.transform.FindChild("Fight").gameObject.SetActive(false);
			}
			else
			{
				base.transform.FindChild("Ret").gameObject.SetActive(true);
				base.transform.FindChild("Finish").gameObject.SetActive(false);
				base.transform.FindChild("FightState").gameObject.SetActive(false);
				// Repeat fight and auto battle are offered only for race events.
				if (this.NowEventID > 0 && instance_event_def.Get(this.NowEventID).event_happen_type == 2)
				{
					base.transform.FindChild("AutomaticBattle").gameObject.SetActive(true);
					base.transform.FindChild("Fight").gameObject.SetActive(true);
				}
				else
				{
					base.transform.FindChild("AutomaticBattle").gameObject.SetActive(false);
					base.transform.FindChild("Fight").gameObject.SetActive(false);
				}
			}
		}
		else
		{
			base.transform.FindChild("Ret").gameObject.SetActive(false);
			base.transform.FindChild("Fail").gameObject.SetActive(true);
			base.transform.FindChild("Finish").gameObject.SetActive(false);
			base.transform.FindChild("FightState").gameObject.SetActive(false);
			base.transform.FindChild("Fight").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Loads the sprites for hero, monster and pet and places the HP bars. Each Hp child is given
	/// the same scale as its parent, so when a unit is mirrored the bar's net scale stays positive
	/// and it is not drawn backwards.
	/// </summary>
	private void InitUnitImage(MonsterInfo mInfo)
	{
		// Skin ID 0 means the default body. Otherwise the sprite key is the skin ID and hero ID
		// joined by a dash, e.g. 3 and 12 give "3-12".
		if (this.ThisSkinInfo.HeroSkinID == 0)
		{
			this.HeroItemTrans.GetComponent<Image>().sprite = LoadSprite.GetRoleBody(this.hero.ID);
		}
		else
		{
			this.HeroItemTrans.GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(string.Concat(new object[]
			{
				this.ThisSkinInfo.HeroSkinID,
				"-",
				this.hero.ID
			}));
		}
		this.HeroItemTrans.GetComponent<Image>().SetNativeSize();
		if (!mInfo.IsBoss)
		{
			this.MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetRoundMonsterPicture(string.Empty + monster_def.Get(mInfo.ID).res_id);
			// Regular monsters are mirrored when res_id is 11000 or more. The pet below uses the
			// opposite test and is mirrored when its res_id is under 11000.
			if (monster_def.Get(mInfo.ID).res_id >= 11000)
			{
				this.MonsterTrans.localScale = new Vector3(-1f, 1f, 1f);
				this.MonsterTrans.FindChild("Hp").localScale = new Vector3(-1f, 1f, 1f);
			}
			else
			{
				this.MonsterTrans.localScale = new Vector3(1f, 1f, 1f);
				this.MonsterTrans.FindChild("Hp").localScale = new Vector3(1f, 1f, 1f);
			}
		}
		else
		{
			this.MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetBossPicture(monster_riddle_def.Get(mInfo.ID).res_id);
		}
		this.MonsterTrans.GetComponent<Image>().SetNativeSize();
		// Regular monsters take their HP bar height from the table. Bosses place the bar 10 units
		// above half the sprite height, e.g. a texture rect 300 high gives y = 160, so the boss
		// sprite must be assigned before this step.
		if (!mInfo.IsBoss)
		{
			this.MonsterTrans.FindChild("Hp").localPosition = new Vector3(0f, (float)monster_def.Get(mInfo.ID).event_hp_bar_y);
		}
		else
		{
			this.MonsterTrans.FindChild("Hp").localPosition = new Vector3(0f, this.MonsterTrans.GetComponent<Image>().sprite.textureRect.height / 2f + 10f);
		}
		// With no pet, the pet object keeps its previous sprite, and ShowPet decides whether it is
		// visible.
		if (this.hero.pet != null && this.hero.pet.ID != 0)
		{
			this.PetItemTrans.GetComponent<Image>().sprite = LoadSprite.GetRoundMonsterPicture(string.Empty + pet_def.Get(this.hero.pet.ID).res_id);
			this.PetItemTrans.GetComponent<Image>().SetNativeSize();
			this.PetItemTrans.FindChild("Hp").localPosition = new Vector3(0f, (float)pet_def.Get(this.hero.pet.ID).event_hp_bar_y);
			if (pet_def.Get(this.hero.pet.ID).res_id < 11000)
			{
				this.PetItemTrans.localScale = new Vector3(-1f, 1f, 1f);
				this.PetItemTrans.FindChild("Hp").localScale = new Vector3(-1f, 1f, 1f);
			}
			else
			{
				this.PetItemTrans.localScale = new Vector3(1f, 1f, 1f);
				this.PetItemTrans.FindChild("Hp").localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Entry point for a fight opened from outside. It caches hero and game properties before the
	/// helpers that read them, sets the opponent and resets the panel. It then schedules the first
	/// Fight one second later through Invoke, which finds the method by its name string.
	/// </summary>
	public void Init(int EventID, MonsterInfo mInfo)
	{
		this.hero = PlayerData.Me.GetHero();
		this.GProperty = PlayerData.Me.GetGProperty();
		// The pet starts each fight at full HP.
		this.ResetPetHp();
		AudioPanel.Me.SetEventBGAudio("Fight");
		this.RewardTrans.gameObject.SetActive(false);
		this.NowEventID = EventID;
		this.Minfo = mInfo;
		base.transform.FindChild("Round").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(15), 1);
		this.InitUnitImage(mInfo);
		this.TitleText.text = DescFormat.GetWorldStockDesc(17);
		this.SetEquipInfo();
		// Draws the first round's order before Fight runs.
		this.SetFightOrget();
		this.FightDesc.text = string.Empty;
		this.IsFight = true;
		this.ShowPet();
		this.SetBtn();
		base.Invoke("Fight", 1f);
	}

	/// <summary>
	/// Restores the pet to MaxHp when a pet is equipped (ID not 0).
	/// </summary>
	private void ResetPetHp()
	{
		if (this.hero.pet.ID != 0)
		{
			this.hero.pet.Hp = this.hero.pet.MaxHp;
		}
	}

	/// <summary>
	/// Starts another fight against the same race member. It clears per-fight state and creates a
	/// fresh MonsterInfo for the same ID and model index. RoundNum is set to 0 so that
	/// SetFightOrget brings it to round 1.
	/// </summary>
	private void StartFight(int MonsterID, int ModleIndex)
	{
		this.PetIsFight = false;
		this.ResetPetHp();
		this.ShowPet();
		this.InitUnitImage(this.Minfo);
		this.RoundNum = 0;
		this.RewardTrans.gameObject.SetActive(false);
		this.Minfo = Monster.CreateMonster(MonsterID, ModleIndex, false);
		this.SetFightOrget();
		this.FightDesc.text = string.Empty;
		this.IsFight = true;
		this.SetBtn();
		// Restores the log height that FightWin shrank to 240 while the reward strip was shown.
		this.FightDescScroll.viewport.sizeDelta = new Vector2(460f, 340f);
		base.StartCoroutine(this.UpdateFightDescScroll());
		base.Invoke("Fight", 1f);
	}

	/// <summary>
	/// The pet is shown only when one is equipped and it still has food. Update drives its HP bar
	/// only while it is active.
	/// </summary>
	private void ShowPet()
	{
		if (this.hero.pet.ID == 0 || this.hero.pet.FoodValue <= 0)
		{
			this.PetItemTrans.gameObject.SetActive(false);
		}
		else
		{
			this.PetItemTrans.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Each call starts a new round: the counter goes up and FightRule supplies a fresh attack
	/// order for the current opponent.
	/// </summary>
	private void SetFightOrget()
	{
		this.RoundNum++;
		this.FightOrder = FightRule.FightOrder(this.Minfo);
	}

	/// <summary>
	/// Runs one turn. An empty queue means the round is over, so a new order is drawn first. A pet
	/// turn is dropped while the pet has no HP and the next entry is tried at once, e.g. order
	/// [2,1,3] with a dead pet acts as [1,3]. The front entry goes to FightProcess and is then
	/// removed, so the next call sees the following unit.
	/// </summary>
	private void Fight()
	{
		if (this.FightOrder.Count == 0)
		{
			this.SetFightOrget();
		}
		if (this.FightOrder[0] == 2 && this.hero.pet.Hp <= 0)
		{
			this.FightOrder.RemoveAt(0);
			this.Fight();
		}
		else
		{
			base.transform.FindChild("Round").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(15), this.RoundNum);
			FightRule.FightProcess(this.FightOrder[0], this.Minfo, new EvenResultDelegate(this.FightCallBack));
			this.FightOrder.RemoveAt(0);
		}
	}

	/// <summary>
	/// Maps unit codes to the animation component: 1 is the hero, 2 the pet, and any other value
	/// the monster.
	/// </summary>
	private HeroActionAnimation GetHeroActionAnimation(int ActionFightUnit)
	{
		if (ActionFightUnit == 1)
		{
			return this.HeroItemTrans.GetComponent<HeroActionAnimation>();
		}
		if (ActionFightUnit == 2)
		{
			return this.PetItemTrans.GetComponent<HeroActionAnimation>();
		}
		return this.MonsterTrans.GetComponent<HeroActionAnimation>();
	}

	/// <summary>
	/// Display name for a unit code, used in the log lines. It falls back to an empty string when
	/// the pet or monster definition is missing or the code is unknown.
	/// </summary>
	private string GetFightName(int FightUnit)
	{
		if (FightUnit == 1)
		{
			return DescFormat.GetWorldStockDesc(16);
		}
		if (FightUnit == 2)
		{
			int iD = PlayerData.Me.GetHero().pet.ID;
			if (pet_def.Get(iD) != null)
			{
				return DescFormat.GetDesc(pet_def.Get(iD).pet_name);
			}
		}
		else if (FightUnit == 3)
		{
			if (!this.Minfo.IsBoss)
			{
				if (monster_def.Get(this.Minfo.ID) != null)
				{
					return DescFormat.GetDesc(monster_def.Get(this.Minfo.ID).monster_name);
				}
			}
			else if (monster_riddle_def.Get(this.Minfo.ID) != null)
			{
				return DescFormat.GetDesc(monster_riddle_def.Get(this.Minfo.ID).monster_name);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Applies damage to the unit with the given code. For the hero, outer injury is also changed
	/// by the damage divided by game parameter 3 and truncated to int, e.g. 25 damage with a
	/// parameter of 10 gives 2. A pet brought to 0 HP or below costs food through ReduceFoodForDie.
	/// </summary>
	private void ChangeUnitHp(int TargetUnit, int Damage)
	{
		if (TargetUnit == 1)
		{
			Hero.ChangeHeroHp(-Damage);
			Hero.ChangeHeroOuterInjury((int)(Damage / CSV.game_para.Get(3).para));
		}
		else if (TargetUnit == 2)
		{
			PetData.ChangePetHp(PlayerData.Me.GetHero().pet, -Damage);
			if (PlayerData.Me.GetHero().pet.Hp <= 0)
			{
				PetData.ReduceFoodForDie();
			}
		}
		else if (TargetUnit == 3)
		{
			Monster.ChangeMonsterHp(this.Minfo, -Damage);
		}
	}

	/// <summary>
	/// Returns HP as a fraction of maximum for the HP sliders, e.g. 30 of 120 gives 0.25. Hero
	/// maximum HP comes from hero attribute 1, and a missing pet returns 0.
	/// </summary>
	public float GetHpVaule(int TargetUnit)
	{
		float result = 0f;
		if (TargetUnit == 1)
		{
			result = (float)this.hero.Hp * 1f / Hero.GetHeroAttrib(1);
		}
		else if (TargetUnit == 2)
		{
			if (this.hero.pet.ID != 0)
			{
				result = (float)this.hero.pet.Hp * 1f / (float)this.hero.pet.MaxHp;
			}
		}
		else if (TargetUnit == 3)
		{
			result = (float)this.Minfo.Hp * 1f / (float)this.Minfo.MaxHp;
		}
		return result;
	}

	/// <summary>
	/// Parses the action result from FightRule. The string needs at least 14 '|' fields, each in
	/// key=value form, read by position: attacker, defender, hit, crit, damage, counter, counter
	/// crit, counter damage, second hit, its crit, its damage, counter to it, that counter's crit
	/// and its damage. Only the text after '=' is used, and int.Parse or bool.Parse throws on a
	/// malformed value.
	/// </summary>
	private void FightCallBack(string info)
	{
		this.FightResult = info.Split(new char[]
		{
			'|'
		});
		this.FightUnit = int.Parse(this.FightResult[0].Split(new char[]
		{
			'='
		})[1]);
		this.DefendUnit = int.Parse(this.FightResult[1].Split(new char[]
		{
			'='
		})[1]);
		this.isAccuracy = bool.Parse(this.FightResult[2].Split(new char[]
		{
			'='
		})[1]);
		this.isCrit = bool.Parse(this.FightResult[3].Split(new char[]
		{
			'='
		})[1]);
		this.FightDamage = int.Parse(this.FightResult[4].Split(new char[]
		{
			'='
		})[1]);
		this.isStrikeBack = bool.Parse(this.FightResult[5].Split(new char[]
		{
			'='
		})[1]);
		this.isStrikeBackCrit = bool.Parse(this.FightResult[6].Split(new char[]
		{
			'='
		})[1]);
		this.BackDamage = int.Parse(this.FightResult[7].Split(new char[]
		{
			'='
		})[1]);
		this.isDoubleHit = bool.Parse(this.FightResult[8].Split(new char[]
		{
			'='
		})[1]);
		this.isDoubleHitCrit = bool.Parse(this.FightResult[9].Split(new char[]
		{
			'='
		})[1]);
		this.DoubleDamage = int.Parse(this.FightResult[10].Split(new char[]
		{
			'='
		})[1]);
		this.isDoubleStrikeBack = bool.Parse(this.FightResult[11].Split(new char[]
		{
			'='
		})[1]);
		this.isDoubleStrikeBackCrit = bool.Parse(this.FightResult[12].Split(new char[]
		{
			'='
		})[1]);
		this.DoubleBackDamage = int.Parse(this.FightResult[13].Split(new char[]
		{
			'='
		})[1]);
		// The attacker starts moving before the log lines are built. Its completion callback,
		// Action_Att_CallBack, reads ResultAnalysis and the parsed flags.
		this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.GoToFightPosition, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_Att_CallBack), this.isAccuracy);
		// A fresh array for each action, so lines from the previous action cannot carry over into
		// this one.
		this.ResultAnalysis = new string[]
		{
			"0",
			"0",
			"0",
			"0",
			"0",
			"0"
		};
		this.ResultAnalysis[0] = EventActionDesc.GetActionDesc(this.FightUnit, this.Minfo.ID, this.NowEventID, 1);
		string fightName = this.GetFightName(this.FightUnit);
		string fightName2 = this.GetFightName(this.DefendUnit);
		if (this.FightUnit == 2)
		{
			this.PetIsFight = true;
		}
		// On a miss only the defender's reaction line is prepared, and slot 2 stays unused.
		if (this.isAccuracy)
		{
			this.ResultAnalysis[1] = EventActionDesc.GetActionDesc(this.DefendUnit, this.Minfo.ID, this.NowEventID, 2);
			if (this.isCrit)
			{
				this.ResultAnalysis[2] = string.Format(DescFormat.GetWorldStockDesc(7), fightName2, "<color=#ab0e0e>" + this.FightDamage + "</color>");
			}
			else
			{
				this.ResultAnalysis[2] = string.Format(DescFormat.GetWorldStockDesc(6), fightName2, "<color=#ab0e0e>" + this.FightDamage + "</color>");
			}
		}
		else
		{
			this.ResultAnalysis[1] = EventActionDesc.GetActionDesc(this.DefendUnit, this.Minfo.ID, this.NowEventID, 3);
		}
		// Counter lines put the defender first and the attacker second, the reverse of the order
		// used for hits.
		if (this.isStrikeBack)
		{
			if (this.isStrikeBackCrit)
			{
				this.ResultAnalysis[3] = string.Format(DescFormat.GetWorldStockDesc(9), new object[]
				{
					fightName2,
					fightName,
					"<color=#ab0e0e>" + this.BackDamage + "</color>"
				});
			}
			else
			{
				this.ResultAnalysis[3] = string.Format(DescFormat.GetWorldStockDesc(8), new object[]
				{
					fightName2,
					fightName,
					"<color=#ab0e0e>" + this.BackDamage + "</color>"
				});
			}
		}
		// Lines for a counter to the second hit are prepared only when a second hit happens.
		if (this.isDoubleHit)
		{
			if (this.isDoubleHitCrit)
			{
				this.ResultAnalysis[4] = string.Format(DescFormat.GetWorldStockDesc(11), new object[]
				{
					fightName,
					fightName2,
					"<color=#ab0e0e>" + this.DoubleDamage + "</color>"
				});
			}
			else
			{
				this.ResultAnalysis[4] = string.Format(DescFormat.GetWorldStockDesc(10), new object[]
				{
					fightName,
					fightName2,
					"<color=#ab0e0e>" + this.DoubleDamage + "</color>"
				});
			}
			if (this.isDoubleStrikeBack)
			{
				if (this.isDoubleStrikeBackCrit)
				{
					this.ResultAnalysis[5] = string.Format(DescFormat.GetWorldStockDesc(9), new object[]
					{
						fightName2,
						fightName,
						"<color=#ab0e0e>" + this.DoubleBackDamage + "</color>"
					});
				}
				else
				{
					this.ResultAnalysis[5] = string.Format(DescFormat.GetWorldStockDesc(8), new object[]
					{
						fightName2,
						fightName,
						"<color=#ab0e0e>" + this.DoubleBackDamage + "</color>"
					});
				}
			}
		}
	}

	/// <summary>
	/// Runs when the attacker reaches the target and writes the attack and reaction lines. On a hit
	/// it applies damage, floats the damage text and starts the half-second wait. On a miss it
	/// plays the defender's Miss animation, whose callback starts the same wait.
	/// </summary>
	private void Action_Att_CallBack()
	{
		string text = string.Empty;
		// The first line of an empty log gets no leading newline.
		if (this.FightDesc.text == string.Empty)
		{
			this.FightDesc.text += this.ResultAnalysis[0];
		}
		else
		{
			Text text2 = this.FightDesc;
			text2.text = text2.text + "\n" + this.ResultAnalysis[0];
		}
		Text text3 = this.FightDesc;
		text3.text = text3.text + "\n" + this.ResultAnalysis[1];
		if (this.isAccuracy)
		{
			// HP changes only here and in the later counter and second-hit callbacks, so the bars
			// move in step with the animations.
			this.Action_BeInjured(this.DefendUnit);
			this.ChangeUnitHp(this.DefendUnit, this.FightDamage);
			Text text4 = this.FightDesc;
			text4.text = text4.text + "\n" + this.ResultAnalysis[2];
			if (this.isCrit)
			{
				text = string.Format(DescFormat.GetWorldStockDesc(3), "<color=#ab0e0e>" + this.FightDamage + "</color>");
			}
			else
			{
				text = string.Format(DescFormat.GetWorldStockDesc(2), "<color=#ab0e0e>" + this.FightDamage + "</color>");
			}
			this.GetHeroActionAnimation(this.DefendUnit).AddDamegeText(text);
			base.StartCoroutine(this.UpdateFightDescScroll());
			base.StartCoroutine(this.Wait_Att_CallBack());
		}
		else
		{
			this.GetHeroActionAnimation(this.DefendUnit).SetActionState(FightState.Miss, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_Miss_CallBack), true);
			text = DescFormat.GetWorldStockDesc(1);
			this.GetHeroActionAnimation(this.DefendUnit).AddDamegeText(text);
			base.StartCoroutine(this.UpdateFightDescScroll());
		}
	}

	/// <summary>
	/// Plays the attack sound for a unit: monsters and pets by their table size value, the hero by
	/// hero ID.
	/// </summary>
	public void AttAudio(int unitID)
	{
		if (unitID == 3)
		{
			if (!this.Minfo.IsBoss)
			{
				AudioPanel.Me.SetMonsterAtt(string.Empty + monster_def.Get(this.Minfo.ID).size);
			}
			else
			{
				AudioPanel.Me.SetMonsterAtt(string.Empty + monster_riddle_def.Get(this.Minfo.ID).size);
			}
		}
		else if (unitID == 2)
		{
			AudioPanel.Me.SetPetAtt(string.Empty + pet_def.Get(this.hero.pet.ID).size);
		}
		else
		{
			AudioPanel.Me.SetPlayerAtt(string.Empty + this.hero.ID);
		}
	}

	/// <summary>
	/// Plays the hurt sound, chosen the same way as in AttAudio, then the BeInjure animation with
	/// no callback. The sequence continues from the caller's own coroutine.
	/// </summary>
	private void Action_BeInjured(int unitID)
	{
		if (unitID == 3)
		{
			if (!this.Minfo.IsBoss)
			{
				AudioPanel.Me.SetMonsterInjure(string.Empty + monster_def.Get(this.Minfo.ID).size);
			}
			else
			{
				AudioPanel.Me.SetMonsterInjure(string.Empty + monster_riddle_def.Get(this.Minfo.ID).size);
			}
		}
		else if (unitID == 2)
		{
			AudioPanel.Me.SetPetInjure(string.Empty + pet_def.Get(this.hero.pet.ID).size);
		}
		else
		{
			AudioPanel.Me.SetPlayerInjure(string.Empty + this.hero.ID);
		}
		this.GetHeroActionAnimation(unitID).SetActionState(FightState.BeInjure, unitID, this.Minfo.ID, null, true);
	}

	/// <summary>
	/// A miss proceeds to the same wait as a hit.
	/// </summary>
	private void Action_Miss_CallBack()
	{
		base.StartCoroutine(this.Wait_Att_CallBack());
	}

	/// <summary>
	/// After half a second, decides the next step. On a hit, a counter comes before any second hit,
	/// and with neither the attacker returns. On a miss, only a counter or the return can follow
	/// here. The defender's dead sprite is applied after the next animation has been started.
	/// </summary>
	private IEnumerator Wait_Att_CallBack()
	{
		yield return new WaitForSeconds(0.5f);
		if (this.isAccuracy)
		{
			if (this.isStrikeBack)
			{
				this.GetHeroActionAnimation(this.DefendUnit).SetActionState(FightState.Att, this.FightUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_BeInjured_CallBack), true);
			}
			else if (this.isDoubleHit)
			{
				this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.Att, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_DoubleAtt_CallBack), true);
			}
			else
			{
				this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.GoToStartPostion, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_GoToStartPostion_CallBack), true);
			}
		}
		else if (this.isStrikeBack)
		{
			this.GetHeroActionAnimation(this.DefendUnit).SetActionState(FightState.Att, this.FightUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_BeInjured_CallBack), true);
		}
		else
		{
			this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.GoToStartPostion, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_GoToStartPostion_CallBack), true);
		}
		this.ShowDeadState(this.DefendUnit);
	}

	/// <summary>
	/// The defender's counter lands: the attacker takes BackDamage, the defender shows the counter
	/// label and the attacker the damage text. A half-second wait follows.
	/// </summary>
	private void Action_BeInjured_CallBack()
	{
		this.Action_BeInjured(this.FightUnit);
		this.ChangeUnitHp(this.FightUnit, this.BackDamage);
		Text text = this.FightDesc;
		text.text = text.text + "\n" + this.ResultAnalysis[3];
		this.GetHeroActionAnimation(this.DefendUnit).AddDamegeText(DescFormat.GetWorldStockDesc(4));
		string text2 = string.Empty;
		if (this.isStrikeBackCrit)
		{
			text2 = string.Format(DescFormat.GetWorldStockDesc(3), "<color=#ab0e0e>" + this.BackDamage + "</color>");
		}
		else
		{
			text2 = string.Format(DescFormat.GetWorldStockDesc(2), "<color=#ab0e0e>" + this.BackDamage + "</color>");
		}
		this.GetHeroActionAnimation(this.FightUnit).AddDamegeText(text2);
		base.StartCoroutine(this.UpdateFightDescScroll());
		base.StartCoroutine(this.Wait_BeInjured_CallBack());
	}

	/// <summary>
	/// After a counter a second hit can still follow; otherwise the attacker returns.
	/// </summary>
	private IEnumerator Wait_BeInjured_CallBack()
	{
		yield return new WaitForSeconds(0.5f);
		if (this.isDoubleHit)
		{
			this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.Att, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_DoubleAtt_CallBack), true);
		}
		else
		{
			this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.GoToStartPostion, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_GoToStartPostion_CallBack), true);
		}
	}

	/// <summary>
	/// The second hit lands on the defender for DoubleDamage. It mirrors the first hit, with the
	/// attacker showing the second-hit label.
	/// </summary>
	private void Action_DoubleAtt_CallBack()
	{
		this.Action_BeInjured(this.DefendUnit);
		this.ChangeUnitHp(this.DefendUnit, this.DoubleDamage);
		Text text = this.FightDesc;
		text.text = text.text + "\n" + this.ResultAnalysis[4];
		this.GetHeroActionAnimation(this.FightUnit).AddDamegeText(DescFormat.GetWorldStockDesc(5));
		string text2 = string.Empty;
		if (this.isDoubleHitCrit)
		{
			text2 = string.Format(DescFormat.GetWorldStockDesc(3), "<color=#ab0e0e>" + this.DoubleDamage + "</color>");
		}
		else
		{
			text2 = string.Format(DescFormat.GetWorldStockDesc(2), "<color=#ab0e0e>" + this.DoubleDamage + "</color>");
		}
		this.GetHeroActionAnimation(this.DefendUnit).AddDamegeText(text2);
		base.StartCoroutine(this.UpdateFightDescScroll());
		base.StartCoroutine(this.Wait_DoubleAtt_CallBack());
	}

	/// <summary>
	/// Either a counter to the second hit or the return follows. The defender's dead sprite updates
	/// as in Wait_Att_CallBack.
	/// </summary>
	private IEnumerator Wait_DoubleAtt_CallBack()
	{
		yield return new WaitForSeconds(0.5f);
		if (this.isDoubleStrikeBack)
		{
			this.GetHeroActionAnimation(this.DefendUnit).SetActionState(FightState.Att, this.FightUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_DoubleBeInjured_CallBack), true);
		}
		else
		{
			this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.GoToStartPostion, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_GoToStartPostion_CallBack), true);
		}
		this.ShowDeadState(this.DefendUnit);
	}

	/// <summary>
	/// Counter to the second hit: the attacker takes DoubleBackDamage, and the return is the only
	/// step after it.
	/// </summary>
	private void Action_DoubleBeInjured_CallBack()
	{
		this.Action_BeInjured(this.FightUnit);
		this.ChangeUnitHp(this.FightUnit, this.DoubleBackDamage);
		Text text = this.FightDesc;
		text.text = text.text + "\n" + this.ResultAnalysis[5];
		this.GetHeroActionAnimation(this.DefendUnit).AddDamegeText(DescFormat.GetWorldStockDesc(4));
		string text2 = string.Empty;
		if (this.isDoubleStrikeBackCrit)
		{
			text2 = string.Format(DescFormat.GetWorldStockDesc(3), "<color=#ab0e0e>" + this.DoubleBackDamage + "</color>");
		}
		else
		{
			text2 = string.Format(DescFormat.GetWorldStockDesc(2), "<color=#ab0e0e>" + this.DoubleBackDamage + "</color>");
		}
		this.GetHeroActionAnimation(this.FightUnit).AddDamegeText(text2);
		base.StartCoroutine(this.UpdateFightDescScroll());
		base.StartCoroutine(this.Wait_DoubleBeInjured_CallBack());
	}

	private IEnumerator Wait_DoubleBeInjured_CallBack()
	{
		yield return new WaitForSeconds(0.5f);
		this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.GoToStartPostion, this.DefendUnit, this.Minfo.ID, new FightActiveCallbackDelegate(this.Action_GoToStartPostion_CallBack), true);
	}

	/// <summary>
	/// Ends the action sequence. It starts the final wait, shows the attacker dead if a counter
	/// killed it, and appends one red HP summary line: monster, then pet only when equipped and
	/// fed, then hero. The colour tag opened at the start is closed after the hero part, so both
	/// branches stay balanced.
	/// </summary>
	private void Action_GoToStartPostion_CallBack()
	{
		base.StartCoroutine(this.Wait_GoToStartPostion_CallBack());
		this.ShowDeadState(this.FightUnit);
		Text text = this.FightDesc;
		text.text = text.text + "\n<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(12), this.Minfo.Hp);
		if (PlayerData.Me.GetHero().pet.ID != 0 && PlayerData.Me.GetHero().pet.FoodValue > 0)
		{
			Text text2 = this.FightDesc;
			text2.text = text2.text + "    " + string.Format(DescFormat.GetWorldStockDesc(13), PlayerData.Me.GetHero().pet.Hp);
		}
		Text text3 = this.FightDesc;
		text3.text = text3.text + "    " + string.Format(DescFormat.GetWorldStockDesc(14), PlayerData.Me.GetHero().Hp) + "</color>";
		base.StartCoroutine(this.UpdateFightDescScroll());
	}

	/// <summary>
	/// Wears EquipArray slots 0 and 1 after the hero attacks. Random.Range with ints excludes the
	/// upper bound, so the roll is 1-9999, and wear is skipped when the roll is below Dexterity.
	/// For example, Dexterity 2500 skips on 2499 of 9999 rolls, about 25%. A skip shows the Hint
	/// text.
	/// </summary>
	private void EquipWear()
	{
		bool flag = true;
		if (UnityEngine.Random.Range(1, 10000) < this.GProperty.functionAccess.Dexterity)
		{
			flag = false;
			this.EquipInfo.FindChild("Hint").gameObject.SetActive(true);
		}
		if (flag)
		{
			for (int i = 0; i < 2; i++)
			{
				if (this.hero.EquipArray[i] != null && this.hero.EquipArray[i].ID != 0)
				{
					this.hero.EquipArray[i].Durable -= equipment_def.Get(this.hero.EquipArray[i].ID).increase_abrasion;
					// Worn-out gear is removed by zeroing its ID, which SetEquipInfo then shows as
					// an empty slot.
					if (this.hero.EquipArray[i].Durable <= 0)
					{
						this.hero.EquipArray[i].ID = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same roll and rules as EquipWear, applied to slots 2 and 3 when the monster attacks the
	/// hero.
	/// </summary>
	private void ArmorWear()
	{
		bool flag = true;
		if (UnityEngine.Random.Range(1, 10000) < this.GProperty.functionAccess.Dexterity)
		{
			flag = false;
			this.EquipInfo.FindChild("Hint").gameObject.SetActive(true);
		}
		if (flag)
		{
			for (int i = 2; i < 4; i++)
			{
				if (this.hero.EquipArray[i] != null && this.hero.EquipArray[i].ID != 0)
				{
					this.hero.EquipArray[i].Durable -= equipment_def.Get(this.hero.EquipArray[i].ID).increase_abrasion;
					if (this.hero.EquipArray[i].Durable <= 0)
					{
						this.hero.EquipArray[i].ID = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Half a second after the return, resets the attacker's animation, applies the cost of the
	/// action, refreshes the status texts and decides the outcome. Monster death is checked before
	/// hero death, so if both reach 0 HP in one action the fight counts as won.
	/// </summary>
	private IEnumerator Wait_GoToStartPostion_CallBack()
	{
		yield return new WaitForSeconds(0.5f);
		this.GetHeroActionAnimation(this.FightUnit).SetActionState(FightState.None, this.DefendUnit, this.Minfo.ID, null, true);
		// A hero attack wears slots 0-1, a pet attack costs food, and a monster attack on the hero
		// wears slots 2-3. A monster attack on the pet costs nothing here.
		if (this.FightUnit == 1)
		{
			this.EquipWear();
		}
		else if (this.FightUnit == 2)
		{
			PetData.ReduceFoodForFight();
		}
		else if (this.DefendUnit == 1)
		{
			this.ArmorWear();
		}
		this.SetEquipInfo();
		if (this.Minfo.Hp <= 0)
		{
			this.FightWin();
		}
		else if (this.hero.Hp <= 0.0)
		{
			this.FightFail();
		}
		else
		{
			this.Fight();
		}
	}

	/// <summary>
	/// Waits one frame so the log's layout reflects the appended text, then scrolls to the bottom,
	/// which is 0 for verticalNormalizedPosition.
	/// </summary>
	private IEnumerator UpdateFightDescScroll()
	{
		yield return null;
		this.FightDescScroll.verticalNormalizedPosition = 0f;
	}

	/// <summary>
	/// Logs the win, raises KillAnimal and submits it, and shrinks the log to make room for the
	/// reward strip. It then grants rewards and clears the order queue so the next fight starts on
	/// a new round.
	/// </summary>
	private void FightWin()
	{
		Text text = this.FightDesc;
		text.text = text.text + "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(552) + "</color>";
		PlayerData.Me.GetGAchievement().KillAnimal++;
		LeaderboardMoudle.SubmitKillAnimalScore(PlayerData.Me.GetGAchievement().KillAnimal);
		this.FightDescScroll.viewport.sizeDelta = new Vector2(this.FightDescScroll.viewport.sizeDelta.x, 240f);
		base.StartCoroutine(this.UpdateFightDescScroll());
		// Race events mark the member as killed and pass the event before the rewards are read.
		if (this.NowEventID > 0 && instance_event_def.Get(this.NowEventID).event_happen_type == 2)
		{
			Monster.KillMonster(this.Minfo.ID, this.Minfo.ModleIndex);
			ScenePassModule.EventPass(this.NowEventID);
		}
		this.InitReward();
		this.FightOrder.Clear();
		if (this.NowEventID > 0 && instance_event_def.Get(this.NowEventID).event_happen_type == 2)
		{
			// Counts down the batch, and the next fight also needs the hero alive and race members
			// left. With FightTimes 3, wins leave 2 and 1 and continue, and the third leaves 0 and
			// stops. A value already at 0, as after OnClickContinue, becomes -1 and is reset to 0
			// in the else branch.
			this.FightTimes--;
			if (this.FightTimes > 0 && this.hero.Hp > 0.0)
			{
				if (PlayerData.Me.GetRaceDic()[string.Empty + this.Minfo.ID].RaceModelList[this.Minfo.ModleIndex].Num > 0)
				{
					base.StartCoroutine(this.WaitContinue());
				}
				else
				{
					this.IsFight = false;
					this.SetBtn();
				}
			}
			else
			{
				this.FightTimes = 0;
				this.IsFight = false;
				this.SetBtn();
			}
		}
		else
		{
			// Outside race events, a boss is recorded once in KillBossID and the taskbar is
			// updated. IDs 1001 to 1010 also trigger an extra taskbar update.
			if (this.Minfo.IsBoss)
			{
				if (!PlayerData.Me.GetexplorationSchedule().KillBossID.Contains(this.Minfo.ID))
				{
					PlayerData.Me.GetexplorationSchedule().KillBossID.Add(this.Minfo.ID);
					TaskbarModule.UpdateTaskbarState_Type6();
					if (this.Minfo.ID >= 1001 && this.Minfo.ID <= 1010)
					{
						TaskbarModule.UpdateTaskbarState_Type104_109(107);
					}
				}
				// TurtlesIndex must be a valid index into TurtlesList.
				if (this.Minfo.IsTurtles)
				{
					PlayerData.Me.GetexplorationSchedule().TurtlesList[this.Minfo.TurtlesIndex].Turtles_IsDead = true;
				}
			}
			this.IsFight = false;
			this.SetBtn();
		}
		this.SetEquipInfo();
	}

	/// <summary>
	/// One-second pause before the next fight of a batch.
	/// </summary>
	private IEnumerator WaitContinue()
	{
		yield return new WaitForSeconds(1f);
		this.StartFight(this.Minfo.ID, this.Minfo.ModleIndex);
	}

	/// <summary>
	/// Shows and grants the drop. The drop ID comes from the boss table for bosses, from the event
	/// for event fights, and from the monster table otherwise.
	/// </summary>
	private void InitReward()
	{
		this.RewardTrans.gameObject.SetActive(true);
		this.RewardTrans.FindChild("Text").GetComponent<Text>().text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(151) + "</color>";
		int num;
		if (this.Minfo.IsBoss)
		{
			num = monster_riddle_def.Get(this.Minfo.ID).drop_id;
		}
		else if (this.NowEventID != 0)
		{
			num = instance_event_def.Get(this.NowEventID).drop_id;
		}
		else
		{
			num = monster_def.Get(this.Minfo.ID).animal_attack_drop_id;
		}
		// Each drop entry is read by position as id, backpack type and count, each the value after
		// '=' in its '|' field.
		this.DropInfoList = DropModule.AnalysisDrop(num);
		if (this.DropInfoList != null)
		{
			for (int i = 0; i < this.DropInfoList.Count; i++)
			{
				this.RewardTrans.FindChild(string.Empty + (i + 1)).gameObject.SetActive(true);
				string[] array = this.DropInfoList[i].Split(new char[]
				{
					'|'
				});
				int num2 = int.Parse(array[0].Split(new char[]
				{
					'='
				})[1]);
				int backpackType = int.Parse(array[1].Split(new char[]
				{
					'='
				})[1]);
				int num3 = int.Parse(array[2].Split(new char[]
				{
					'='
				})[1]);
				this.RewardTrans.FindChild(string.Empty + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(num2, backpackType);
				this.RewardTrans.FindChild(string.Empty + (i + 1) + "/Text").GetComponent<Text>().text = string.Empty + num3;
			}
			// Slots beyond the drop count, up to 5, are hidden so an earlier reward does not stay
			// visible.
			for (int j = this.DropInfoList.Count; j < 5; j++)
			{
				this.RewardTrans.FindChild(string.Empty + (j + 1)).gameObject.SetActive(false);
			}
			// Items are added to the player only after the strip is filled.
			DropModule.AddDropProp(this.DropInfoList);
		}
	}

	/// <summary>
	/// Writes the defeat lines, records which monster or boss killed the hero, and switches the
	/// panel to its ended state with the Fail button.
	/// </summary>
	private void FightFail()
	{
		this.SetEquipInfo();
		Text text = this.FightDesc;
		text.text = text.text + "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(22);
		Text text2 = this.FightDesc;
		text2.text = text2.text + "\n" + DescFormat.GetWorldStockDesc(23) + "</color>\n";
		this.hero.DeadInfo.MonsterID = this.Minfo.ID;
		this.hero.DeadInfo.IsBoss = this.Minfo.IsBoss;
		base.StartCoroutine(this.UpdateFightDescScroll());
		this.IsFight = false;
		this.SetBtn();
	}

	/// <summary>
	/// Swaps a unit's sprite for the shared dead image once its HP is 0 or less. The sprite stays
	/// until InitUnitImage runs again.
	/// </summary>
	private void ShowDeadState(int UnitType)
	{
		if (UnitType == 1)
		{
			if (this.hero.Hp <= 0.0)
			{
				this.HeroItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("DeadImage");
				this.HeroItemTrans.GetComponent<Image>().SetNativeSize();
			}
		}
		else if (UnitType == 2)
		{
			if (this.hero.pet.Hp <= 0)
			{
				this.PetItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("DeadImage");
				this.PetItemTrans.GetComponent<Image>().SetNativeSize();
			}
		}
		else if (UnitType == 3 && this.Minfo.Hp <= 0)
		{
			this.MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("DeadImage");
			this.MonsterTrans.GetComponent<Image>().SetNativeSize();
		}
	}

	/// <summary>
	/// Opens the end panel for the current event.
	/// </summary>
	public void OnClickEndActon()
	{
		LoadPanel.AddPanel("EndFightPanel");
		EndFightPanel.Me.Init(this.NowEventID);
	}

	public void OnClickFightFail()
	{
		LoadPanel.AddPanel("DeadPanel");
		LoadPanel.ClosePanel(base.name);
	}

	/// <summary>
	/// Reward slot names are 1-based numbers, e.g. "3" reads DropInfoList[2], parsed the same way
	/// as in InitReward.
	/// </summary>
	public void OnClickRewardIcon(GameObject btn)
	{
		int index = int.Parse(btn.name) - 1;
		LoadPanel.AddPanel("PropInfoPanel");
		string[] array = this.DropInfoList[index].Split(new char[]
		{
			'|'
		});
		int num = int.Parse(array[0].Split(new char[]
		{
			'='
		})[1]);
		int backpackType = int.Parse(array[1].Split(new char[]
		{
			'='
		})[1]);
		int num2 = int.Parse(array[2].Split(new char[]
		{
			'='
		})[1]);
		PropInfoPanel.Me.Init(num, backpackType, num2, false, null, null, false);
	}

	/// <summary>
	/// Runs one more fight against the race, and MaxTimes 1 keeps the state label without a
	/// counter. It is refused with a hint when no race members remain.
	/// </summary>
	public void OnClickContinue()
	{
		this.MaxTimes = 1;
		if (PlayerData.Me.GetRaceDic()[string.Empty + this.Minfo.ID].RaceModelList[this.Minfo.ModleIndex].Num > 0)
		{
			this.StartFight(this.Minfo.ID, this.Minfo.ModleIndex);
		}
		else
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(353));
		}
	}

	/// <summary>
	/// Opens the auto battle panel with the current race model, which reports the chosen count back
	/// through AutomaticBattleCallBack.
	/// </summary>
	public void OnClickAutomaticBattle()
	{
		if (PlayerData.Me.GetRaceDic()[string.Empty + this.Minfo.ID].RaceModelList[this.Minfo.ModleIndex].Num > 0)
		{
			LoadPanel.AddPanel("AutomaticBattlePanel");
			AutomaticBattlePanel.Me.Init(this.NowEventID, PlayerData.Me.GetRaceDic()[string.Empty + this.Minfo.ID].RaceModelList[this.Minfo.ModleIndex], new AutomaticBattleDelegate(this.AutomaticBattleCallBack));
		}
		else
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(667));
		}
	}

	/// <summary>
	/// Starts a batch of num fights only when no batch is running (FightTimes 0 or less). A call
	/// during a batch is ignored.
	/// </summary>
	private void AutomaticBattleCallBack(int num)
	{
		if (this.FightTimes <= 0)
		{
			this.FightTimes = num;
			this.MaxTimes = num;
			if (PlayerData.Me.GetRaceDic()[string.Empty + this.Minfo.ID].RaceModelList[this.Minfo.ModleIndex].Num > 0)
			{
				this.StartFight(this.Minfo.ID, this.Minfo.ModleIndex);
			}
		}
	}

	/// <summary>
	/// Closing is allowed only once the fight is over. Boss 1000 additionally shows a tips panel.
	/// </summary>
	public void OnClickRet()
	{
		if (!this.IsFight)
		{
			LoadPanel.ClosePanel(base.name);
			if (this.Minfo.IsBoss)
			{
				if (this.Minfo.ID == 1000)
				{
					LoadPanel.AddPanel("PlayTipsPanel");
					PlayTipsPanel.Me.Init(DescFormat.GetWorldStockDesc(272), DescFormat.GetWorldStockDesc(273) + "\n" + DescFormat.GetWorldStockDesc(274));
				}
			}
		}
	}

	/// <summary>
	/// Refreshes every visible unit's HP bar each frame from current HP, so damage applied in the
	/// callbacks shows without extra calls.
	/// </summary>
	private void Update()
	{
		if (this.HeroItemTrans.gameObject.activeSelf)
		{
			this.GetHeroActionAnimation(1).UpdaterHpSlider(this.GetHpVaule(1));
		}
		if (this.PetItemTrans.gameObject.activeSelf)
		{
			this.GetHeroActionAnimation(2).UpdaterHpSlider(this.GetHpVaule(2));
		}
		if (this.MonsterTrans.gameObject.activeSelf)
		{
			this.GetHeroActionAnimation(3).UpdaterHpSlider(this.GetHpVaule(3));
		}
	}
}
