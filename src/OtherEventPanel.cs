/*
 * Runs a wild-creature event panel that fights, catches or picks a creature and shows a battle
 * log, equipment wear and drops. Init loads the event and calls StartFight. For event type 5 it
 * goes straight to PickingUp. For other types it builds a turn queue and calls Fight, which plays
 * an animation whose callback deals damage and then waits half a second to choose FightWin,
 * FightFail, FightInterrupt or another Fight. Minfo, FightUnit/DefendUnit, IsFight,
 * FightTimes/MaxTimes and DropInfoList are shared by every step. In guide mode, GuideRewardPending
 * postpones creature removal and drops until the guide button or OnClickContinue calls
 * GiveGuideReward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// 攻击野生物
/// </summary>
public class OtherEventPanel : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so Me returns the panel most recently awakened, or null before any has been.
    /// </summary>
    private static OtherEventPanel ms_me;
    public static OtherEventPanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// Holds the creature instance that StartFight creates; HP changes, the win test and the
    /// race-count lookups all read it.
    /// </summary>
    private MonsterInfo Minfo;  //怪物信息
    private HeroInfo hero;          //玩家信息
    private GameProperty GProperty;//游戏信息
    private ScrollRect FightDescScroll;  //战斗日志滚动条
    private ExplorationSchedule ThisExplorationSchedule;//当前事件信息

    private Transform MonsterTrans; //怪物
    private Transform EquipInfo;    //检测装备的特殊消耗
    private Transform RewardTrans;  //掉落信息

    private Text FightDesc; //战斗日志
    private Text TitleText;

    private int NowEventID; //事件ID
    private int RoundNum;   //回合数
    /// <summary>
    /// Takes the value 1 or 3; 1 plays the OtherEventHeroAtt animation and uses hero damage, 3
    /// plays OtherEventMonsterAtt and uses monster damage.
    /// </summary>
    private int FightUnit;  //发起攻击的战斗单位
    /// <summary>
    /// Always the opposite of FightUnit, so 3 when the hero side attacks and 1 when the creature
    /// does; ChangeUnitHp applies damage to it.
    /// </summary>
    private int DefendUnit;  //防御回合的战斗单位

    /// <summary>
    /// True from StartFight until a win without repeats, a loss or an interrupt; while it is true
    /// OnClickRet will not close the panel and SetBtn shows the in-fight buttons.
    /// </summary>
    private bool IsFight; //是否战斗
    /// <summary>
    /// Queue of attacker units for the current round; Fight removes the head each turn and rebuilds
    /// the queue when it is empty.
    /// </summary>
    private List<int> FightOrder = new List<int>(); //战斗顺序

    /// <summary>
    /// Number of wins still to run in this batch; FightWin decrements it and continues only while
    /// it stays above 0.
    /// </summary>
    private int FightTimes = 1;  //战斗次数
    /// <summary>
    /// Total batch size set by automatic battle; above 1, SetBtn shows FightTimes/MaxTimes and
    /// type-5 picks are delayed. OnClickContinue resets it to 1.
    /// </summary>
    private int MaxTimes = 1;  //最大战斗次数

    Button Guide_15;

    Text SpecialNeedsText;  //特殊道具消耗

    /// <summary>
    /// Parsed drop entries from the latest win; the reward icons, the click handler and
    /// GiveGuideReward all read this same list.
    /// </summary>
    List<string> DropInfoList;//掉落的道具信息

    /// <summary>
    /// Set when a guide-mode win left the creature removal and the drops to the guide button.
    /// </summary>
    private bool GuideRewardPending; //指导模式下待移除怪物及发放掉落

    
    //故事/遭遇/探索收集 生物
    void Awake()
    {
        // Registers this instance as the singleton before the child lookups, which resolve fixed
        // child paths that must exist in the panel prefab.
        ms_me = this;
        FightDesc = transform.FindChild("Scroll View/Viewport/Content/Text").GetComponent<Text>();
        FightDescScroll = transform.FindChild("Scroll View").GetComponent<ScrollRect>();
        SpecialNeedsText = transform.FindChild("SpecialNeeds").GetComponent<Text>();
        MonsterTrans = transform.FindChild("OtherEventScene/Monster");
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        EquipInfo = transform.FindChild("EquipInfo");
        RewardTrans = transform.FindChild("Reward");
        Guide_15 = transform.FindChild("Guide_15").GetComponent<Button>();
        // The guide button first reports its position to the guide panel and then grants whatever
        // the guide-mode win held back.
        Guide_15.onClick.AddListener(() => {
            GuidePanel.Me.OnClickGuide(Guide_15.transform.position);
            GiveGuideReward();
        });
    }

    /// <summary>
    /// Removes the creature and grants the drops that a guide-mode win left pending.
    /// </summary>
    void GiveGuideReward()
    {
        // Clearing the flag first keeps OnClickContinue from granting the same reward again after
        // the guide button has done so.
        GuideRewardPending = false;
        // Performs the removal and event pass that FightWin skipped in guide mode, then refreshes
        // the counters before adding the drops InitReward held back.
        Monster.KillMonster(Minfo.ID, Minfo.ModleIndex);
        ScenePassModule.EventPass(NowEventID);
        SetEquipInfo();
        DropModule.AddDropProp(DropInfoList);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int EventID, MonsterInfo mInfo)
    {
        // Only the event ID and the creature ID/model index are used from the arguments;
        // StartFight builds a fresh creature from them, so the passed mInfo is not kept.
        AudioPanel.Me.SetEventBGAudio("Collect");
        CSV.instance_event_def Idef = CSV.instance_event_def.Get(EventID);
        NowEventID = EventID;
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();
        GProperty = PlayerData.Me.GetGProperty();
        transform.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetEventBG(CSV.instance_event_def.Get(NowEventID).event_type);
        // Type 5 keeps whatever image the prefab already has; every other type swaps in the common
        // sprite named "Event_" plus the type number.
        if (Idef.event_type != 5)
        {
            transform.FindChild("OtherEventScene/Monster/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("Event_" + Idef.event_type);
            transform.FindChild("OtherEventScene/Monster/Image").GetComponent<Image>().SetNativeSize();
        }
        // Type 2 sets the image at x = 114, and every other type, including 5, sets it at x = 104.
        if (Idef.event_type == 2)
        {//摘取事件，左对准
            transform.FindChild("OtherEventScene/Monster/Image").localPosition = new Vector3(114, 0, 0);
        }
        else 
        {//右对准
            transform.FindChild("OtherEventScene/Monster/Image").localPosition = new Vector3(104, 0, 0);
        }
        RewardTrans.gameObject.SetActive(false);
        TitleText.text = DescFormat.GetDesc(CSV.instance_event_def.Get(NowEventID).event_type_desc);
        MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(string.Empty + CSV.monster_def.Get(mInfo.ID).res_id);//设置怪物图片
        MonsterTrans.GetComponent<Image>().SetNativeSize();
        // Clearing the log lets PickingUp and Action_Att_CallBack skip the leading newline on
        // their first entry.
        FightDesc.text = string.Empty;
        StartFight(mInfo.ID, mInfo.ModleIndex);
    }
    /// <summary>
    /// 获取指导位置
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        // Maps a guide step to the button it points at: 12 to Fight, 13 and 20 to Ret, and 19 to
        // the guide button, but only while the reward block is showing.
        Transform gameObj = null;
        if (GuideID == 12)
        {
            gameObj = transform.FindChild("Fight");
        }
        else if (GuideID == 13 || GuideID == 20)
        {
            gameObj = transform.FindChild("Ret");
        }
        else if (GuideID == 19 && RewardTrans.gameObject.activeSelf)
        {
            gameObj = Guide_15.transform;
        }

        if (gameObj != null && gameObj.gameObject.activeSelf)
        {
            return gameObj.position;
        }
        // When no target matched or the target is hidden, a fixed fallback point is returned
        // instead of null.
        return new Vector3(-20000f, -1000f);
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    private void StartFight(int MonsterID, int ModleIndex)
    {
        // Hides the previous result and creates a fresh creature instance, so every repeat in a
        // batch starts from full creature state.
        RewardTrans.gameObject.SetActive(false);
        Minfo = Monster.CreateMonster(MonsterID, ModleIndex, false);
        MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(string.Empty + CSV.monster_def.Get(Minfo.ID).res_id);//设置怪物图片
        MonsterTrans.GetComponent<Image>().SetNativeSize();
        // Type 5 skips turns and damage entirely and resolves at once through PickingUp and
        // FightWin.
        if (CSV.instance_event_def.Get(NowEventID).event_type == 5)
        {
            IsFight = true;
            SetBtn();
            SetEquipInfo();
            // During a batch each repeat waits 0.5 s, so the log and counters visibly change
            // between picks; a single pick resolves in the same frame.
            if (MaxTimes > 1)
            {
                Invoke("PickingUp", 0.5f);
            }
            else 
            {
                PickingUp();
            }
        }
        else
        {//摘取/捕获/攻击
            IsFight = true;
            SetBtn();
            SetEquipInfo();
            // Builds the first round's queue, which also increments RoundNum; Fight then starts
            // after a one-second delay.
            SetFightOrget();
            FightDesc.text = string.Empty;
            Invoke("Fight", 1);
        }
    }

    /// <summary>
    /// Called every frame from Update, so the guide button tracks whether GuidePanel is open.
    /// </summary>
    void ShowGuide()
    {
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            Guide_15.gameObject.SetActive(true);
        }
        else
        {
            Guide_15.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取指定类型的装备
    /// </summary>
    private PropInfo GetEquipInfo()
    {
        // Types 2, 3 and 4 map to equipment slots 4, 5 and 6. Any other type, type 5 included,
        // reads slot 0; callers test event_type != 5 first so that short-circuit skips the slot-0
        // entry's ID for type 5.
        CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
        int index = 0;
        if (Idef.event_type == 2)
        {//手
            index = 4;
        }
        else if (Idef.event_type == 3)
        {//网
            index = 5;
        }
        else if (Idef.event_type == 4)
        {//瓶
            index = 6;
        }

        return hero.EquipArray[index];
    }

    /// <summary>
    /// 设置特殊条件描述
    /// </summary>
    void SetSpecialNeedsText()
    {
        // Only creature 20001 has an extra requirement: equipment 10001 in slot 2, shown with its
        // remaining durability as a percentage.
        if (Minfo.ID == 20001)
        {//野猪
            CSV.equipment_def equipdef = CSV.equipment_def.Get(10001);
            SpecialNeedsText.text = DescFormat.GetWorldStockDesc(657) + DescFormat.GetDesc(equipdef.equip_name);
            if (hero.EquipArray[2] != null && hero.EquipArray[2].ID == equipdef.id)
            {
                // Durability over the definition's abrasion, e.g. Durable 30 of abrasion 40 gives
                // 0.75, shown as "75.0%".
                float v = (hero.EquipArray[2].Durable * 1f / equipdef.abrasion);
                SpecialNeedsText.text += DescFormat.GetWorldStockDesc(49) + (v * 100).ToString("F1") + "%" + DescFormat.GetWorldStockDesc(50);
            }
            else
            {
                SpecialNeedsText.text += DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(658) + DescFormat.GetWorldStockDesc(50);
            }
        }
        else
        {
            SpecialNeedsText.text = string.Empty;
        }
    }

    /// <summary>
    /// 设置装备信息
    /// </summary>
    void SetEquipInfo()
    {
        CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
        EquipInfo.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(591);

        // Type 5 shows only the race's remaining count Num/MaxNum in label 3; the other types show
        // the tool slot in label 1 and a count in label 2 or 5.
        if (Idef.event_type == 5)
        {
            EquipInfo.FindChild("1").GetComponent<Text>().text = string.Empty;
            EquipInfo.FindChild("2").GetComponent<Text>().text = string.Empty;

            RaceModelInfo info = PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex];
            string t2 = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + info.Num + "/" + info.MaxNum;
            EquipInfo.FindChild("3").GetComponent<Text>().text = t2;
        }
        else
        {
            EquipInfo.FindChild("3").GetComponent<Text>().text = string.Empty;

            // Same type-to-slot mapping as GetEquipInfo; for other types index stays 0.
            int index = 0;
            if (Idef.event_type == 2)
            {
                index = 4;
            }
            else if (Idef.event_type == 3)
            {
                index = 5;
            }
            else if (Idef.event_type == 4)
            {
                index = 6;
            }

            string Arms_1 = string.Empty;
            // An empty slot is either null or has ID 0, because wear sets ID to 0 when durability
            // runs out.
            if (hero.EquipArray[index] != null && hero.EquipArray[index].ID != 0)
            {
                CSV.equipment_def def = CSV.equipment_def.Get(hero.EquipArray[index].ID);
                Arms_1 = DescFormat.GetDesc(def.equip_name);
                int u = def.abrasion;  //初始耐久度为装备耐久度上限
                // Durability is shown as a percentage only when the tool wears down, e.g. Durable
                // 45 of abrasion 60 gives "75.0%"; tools with no wear show text entry 381 instead.
                if (def.increase_abrasion > 0)
                {
                    Arms_1 += DescFormat.GetWorldStockDesc(49) + (hero.EquipArray[index].Durable * 1f / u * 100f).ToString("f1") + "%" + DescFormat.GetWorldStockDesc(50);
                }
                else
                {
                    Arms_1 += DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(381) + DescFormat.GetWorldStockDesc(50);
                }
            }
            else
            {
                // With no tool equipped the slot name comes from entry 56 + index, so slot 4 reads
                // entry 60, slot 5 entry 61 and slot 6 entry 62.
                Arms_1 = DescFormat.GetWorldStockDesc(56 + index);
                Arms_1 += DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(147) + DescFormat.GetWorldStockDesc(50);
            }

            EquipInfo.FindChild("1").GetComponent<Text>().text = Arms_1;
            // Events with happen type 2 show the race's remaining count; otherwise label 5 shows
            // 1/1 while a fight runs and 0/1 when idle.
            if (NowEventID > 0 && CSV.instance_event_def.Get(NowEventID).event_happen_type == 2)
            {
                RaceModelInfo info = PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex];
                string t3 = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + info.Num + "/" + info.MaxNum;
                EquipInfo.FindChild("2").GetComponent<Text>().text = t3;
            }
            else if (IsFight)
            {
                EquipInfo.FindChild("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "1/1";
            }
            else
            {
                EquipInfo.FindChild("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "0/1";
            }
        }
        // Always finishes by refreshing the creature-20001 requirement line, so every equipment
        // refresh also updates it.
        SetSpecialNeedsText();
    }


    /// <summary>
    /// 计算攻击野猪时师父可能损耗的道具
    /// </summary>
    void SpecialNeedsWear()
    {
        // Runs after each creature turn and wears only the slot-2 item, and only when it is
        // equipment 10001 and the creature is 20001.
        if (Minfo.ID == 20001 && hero.EquipArray[2] != null && hero.EquipArray[2].ID == 10001)
        {
            bool IsWear = true;
            // Unity's integer Random.Range excludes its upper bound, so it yields 1 to 9999. With
            // Dexterity 500, the values 1 to 499 skip wear, a chance of about 5%, and the Hint
            // label is shown.
            if (UnityEngine.Random.Range(1, 10000) < GProperty.functionAccess.Dexterity)
            {
                IsWear = false;
                EquipInfo.FindChild("Hint").gameObject.SetActive(true);
            }

            if (IsWear)
            {
                CSV.equipment_def equipdef = CSV.equipment_def.Get(10001);
                // Durability drops by the definition's increase_abrasion; at 0 or below the slot
                // keeps its object but its ID becomes 0, which the rest of the panel treats as
                // empty.
                hero.EquipArray[2].Durable -= equipdef.increase_abrasion;
                if (hero.EquipArray[2].Durable <= 0)
                {//耐久度为0，对象变为空
                    hero.EquipArray[2].ID = 0;
                }
            }
        }
    }
    /// <summary>
    /// 捕捉道具消耗
    /// </summary>
    void EquipWear()
    {
        // Same dexterity roll as SpecialNeedsWear, made after each hero turn, but here it wears
        // the event's tool slot.
        bool IsWear = true;
        if (UnityEngine.Random.Range(1, 10000) < GProperty.functionAccess.Dexterity)
        {
            IsWear = false;
            EquipInfo.FindChild("Hint").gameObject.SetActive(true);
        }

        if (IsWear)
        {
            CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
            int index = -1;
            if (Idef.event_type == 2)
            {//手
                index = 4;
            }
            else if (Idef.event_type == 3)
            {//网
                index = 5;
            }
            else if (Idef.event_type == 4)
            {//瓶
                index = 6;
            }
            // index stays -1 for event types without a tool slot, and the index > 0 test then
            // skips wear for them.
            if (index > 0 && hero.EquipArray[index] != null && hero.EquipArray[index].ID != 0)
            {
                hero.EquipArray[index].Durable -= CSV.equipment_def.Get(hero.EquipArray[index].ID).increase_abrasion;
                if (hero.EquipArray[index].Durable <= 0)
                {//耐久度为0，对象变为空
                    hero.EquipArray[index].ID = 0;
                }
            }
        }
        // Runs whether or not wear happened; WaitAction_Att_CallBack refreshes the labels again
        // right after.
        SetEquipInfo();
    }

    /// <summary>
    /// 按钮设置
    /// </summary>
    private void SetBtn()
    {
        CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
        // Label texts come from entries offset by the event type: Fight uses 538 + type and Finish
        // uses 553 + type − 2, so type 2 reads entries 540 and 553.
        transform.FindChild("Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(538 + Idef.event_type);
        transform.FindChild("Finish/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(553 + Idef.event_type - 2);
        transform.FindChild("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(150);
        transform.FindChild("Fail/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(106);
        transform.FindChild("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(152);

        if (Idef.event_type == 2)
        {
            transform.FindChild("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(159);
            transform.FindChild("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(155);
        }
        else if (Idef.event_type == 3)
        {
            transform.FindChild("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(160);
            transform.FindChild("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(156);
        }
        else if (Idef.event_type == 4)
        {
            transform.FindChild("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(161);
            transform.FindChild("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(157);
        }
        else if (Idef.event_type == 5)
        {
            transform.FindChild("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(162);
            transform.FindChild("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(158);
        }

        // During a batch the status gets the progress FightTimes/MaxTimes wrapped in entries 49
        // and 50, e.g. second of three shows 2/3.
        if (MaxTimes > 1)
        {
            Text t = transform.FindChild("FightState/Text").GetComponent<Text>();
            t.text += DescFormat.GetWorldStockDesc(49) + FightTimes + "/" + MaxTimes + DescFormat.GetWorldStockDesc(50);
        }
        // Button states: a living hero in a fight sees only Finish and the status; a living idle
        // hero sees Ret, plus Fight and AutomaticBattle for happen type 2; a hero at 0 HP or below
        // sees Fail instead of Ret and the fight buttons.
        if (hero.Hp > 0)
        {
            transform.FindChild("Fail").gameObject.SetActive(false);
            if (IsFight)
            {
                transform.FindChild("Ret").gameObject.SetActive(false);
                transform.FindChild("AutomaticBattle").gameObject.SetActive(false);
                transform.FindChild("Finish").gameObject.SetActive(true);
                transform.FindChild("FightState").gameObject.SetActive(true);
                transform.FindChild("Fight").gameObject.SetActive(false);
            }
            else
            {
                transform.FindChild("Ret").gameObject.SetActive(true);
                transform.FindChild("Finish").gameObject.SetActive(false);
                transform.FindChild("FightState").gameObject.SetActive(false);

                if (NowEventID > 0 && CSV.instance_event_def.Get(NowEventID).event_happen_type == 2)//摘取/捕获 事件
                {
                    transform.FindChild("AutomaticBattle").gameObject.SetActive(true);
                    transform.FindChild("Fight").gameObject.SetActive(true);
                }
                else
                {
                    transform.FindChild("AutomaticBattle").gameObject.SetActive(false);
                    transform.FindChild("Fight").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            transform.FindChild("Ret").gameObject.SetActive(false);
            transform.FindChild("Fail").gameObject.SetActive(true);
            transform.FindChild("Finish").gameObject.SetActive(false);
            transform.FindChild("FightState").gameObject.SetActive(false);
            transform.FindChild("Fight").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置战斗的顺序
    /// </summary>
    private void SetFightOrget()
    {
        // A creature with AI type 0 never attacks, so the queue is [1]; any other AI type gives
        // [1, 3], the hero side first and then the creature.
        RoundNum++;
        FightOrder.Clear();
        CSV.monster_def mdef = CSV.monster_def.Get(Minfo.ID);
        if (mdef.monster_ai_type == 0)
        {
            FightOrder.Add(1);
        }
        else
        {
            FightOrder.Add(1);
            FightOrder.Add(3);
        }
    }

    /// <summary>
    /// 战斗过程
    /// </summary>
    private void Fight()
    {
        // Uses the taller 373 log height while turns run; FightWin and FightInterrupt return it to
        // 273 when the reward block appears.
        FightDescScroll.viewport.sizeDelta = new Vector2(FightDescScroll.viewport.sizeDelta.x, 373);
        StartCoroutine(UpdateFightDescScroll());

        // Rebuilds the queue at the start of each round, e.g. with [1, 3] the hero attacks, then
        // the creature, then a new round begins with the hero.
        if (FightOrder.Count == 0)
        {//重新分配攻击顺序
            SetFightOrget();
            SetEquipInfo();
        }
        //获取本回合攻击方的战斗单位
        if (FightOrder[0] == 1)
        {
            FightUnit = 1;
            DefendUnit = 3;
        }
        else
        {
            FightUnit = 3;
            DefendUnit = 1;
        }
        FightOrder.RemoveAt(0);

        if (FightUnit == 1)
        {
            // Both branches animate the creature object; the animation later calls
            // Action_Att_CallBack, which continues the turn.
            MonsterTrans.GetComponent<HeroActionAnimation>().SetActionState(FightState.OtherEventHeroAtt, DefendUnit, Minfo.ID, Action_Att_CallBack, true);
        }
        else
        {
            MonsterTrans.GetComponent<HeroActionAnimation>().SetActionState(FightState.OtherEventMonsterAtt, DefendUnit, Minfo.ID, Action_Att_CallBack, true);
        }
    }

    /// <summary>
    /// 摘取事件
    /// </summary>
    private void PickingUp()
    {
        // t1 and t2 are the action lines for units 1 and 3, taken from the same description table
        // the turn-based fights use.
        string t1, t2;
        t1 = EventActionDesc.GetActionDesc(1, Minfo.ID, NowEventID, 1);
        t2 = EventActionDesc.GetActionDesc(3, Minfo.ID, NowEventID, 1);
        if (FightDesc.text == string.Empty)
        {
            // The newline goes before the pair only when the log already has text, so the log
            // never starts with a blank line.
            FightDesc.text += t1 + "\n" + t2;
        }
        else
        {
            FightDesc.text += "\n" + t1 + "\n" + t2;
        }


        // A pick has no damage phase and always ends in a win.
        FightWin();
    }

    /// <summary>
    /// Only unit 3 returns an animator; Update passes 3 to drive the creature HP bar.
    /// </summary>
    HeroActionAnimation GetHeroActionAnimation(int ActionFightUnit)
    {
        if (ActionFightUnit == 1)
        {
            return null;
        }
        else if (ActionFightUnit == 2)
        {
            return null;
        }
        else
        {
            return MonsterTrans.GetComponent<HeroActionAnimation>();
        }
    }

    /// <summary>
    /// Returns the display name used in the damage line, or an empty string when the unit is
    /// unknown or its definition is missing.
    /// </summary>
    string GetFightName(int FightUnit)
    {
        if (FightUnit == 1)
        {//妖精
            return DescFormat.GetWorldStockDesc(16);
        }
        else if (FightUnit == 2)
        {
            int id = PlayerData.Me.GetHero().pet.ID;
            if (CSV.pet_def.Get(id) != null)
            {
                return DescFormat.GetDesc(CSV.pet_def.Get(id).pet_name);
            }
        }
        else if (FightUnit == 3)
        {
            if (CSV.monster_def.Get(Minfo.ID) != null)
            {
                return DescFormat.GetDesc(CSV.monster_def.Get(Minfo.ID).monster_name);
            }
        }
        return string.Empty;
    }

    void ChangeUnitHp(int TargetUnit, int Damage)
    {
        if (TargetUnit == 1)
        {
            Hero.ChangeHeroHp(-Damage);
            // The hero also takes an outer injury equal to the damage divided by game parameter 3,
            // cast to an int.
            Hero.ChangeHeroOuterInjury((int)(Damage / CSV.game_para.Get(3).para));
        }
        else if (TargetUnit == 2)
        {
            PetData.ChangePetHp(PlayerData.Me.GetHero().pet, -Damage);
        }
        else if (TargetUnit == 3)
        {
            Monster.ChangeMonsterHp(Minfo, -Damage);
        }
    }

    /// <summary>
    /// Returns current over maximum HP as a fraction for the HP bar, e.g. creature HP 30 of 120
    /// gives 0.25. It is 0 for an unknown unit or when no pet is equipped.
    /// </summary>
    public float GetHpVaule(int TargetUnit)
    {
        float value = 0;
        if (TargetUnit == 1)
        {//师父
            value = ((float)hero.Hp * 1.0f / Hero.GetHeroAttrib(1));
        }
        else if (TargetUnit == 2)
        {//妖精
            if (hero.pet.ID != 0)
                value = (hero.pet.Hp * 1.0f / hero.pet.MaxHp);
        }
        else if (TargetUnit == 3)
        {//怪物
            value = (Minfo.Hp * 1.0f / Minfo.MaxHp);
        }


        return value;
    }
    /// <summary>
    /// 攻击结束的回调
    /// </summary>
    private void Action_Att_CallBack()
    {
        // Runs when the attack animation ends. It writes the attacker's and defender's log lines,
        // applies one hit, appends both HP readouts and hands the outcome check to
        // WaitAction_Att_CallBack.
        int EventType = CSV.instance_event_def.Get(NowEventID).event_type;

        if (FightUnit == 1)
        {
            AudioPanel.Me.SetMonsterAudio(string.Empty + EventType);
        }
        //动态战斗日志
        string t1 = EventActionDesc.GetActionDesc(FightUnit, Minfo.ID, NowEventID, 1);
        if (FightDesc.text == string.Empty)
        {
            FightDesc.text += t1;
        }
        else
        {
            FightDesc.text += "\n" + t1;
        }
        FightDesc.text += "\n" + EventActionDesc.GetActionDesc(DefendUnit, Minfo.ID, NowEventID, 2);

        //本次攻击的伤害量
        float damge;
        // Only creature hits get a damage line naming the defender; hero hits are shown only
        // through the creature's HP percentage.
        if (FightUnit == 1)
        {
            damge = FightRule.HeroOtherEventDamage(NowEventID);
        }
        else
        {
            damge = FightRule.MonsterVsHeroDamge(Minfo);
            FightDesc.text += "\n" + string.Format(DescFormat.GetWorldStockDesc(6), GetFightName(DefendUnit), (int)damge);
        }
        ChangeUnitHp(DefendUnit, (int)damge);
        // Clamps HP for display only, e.g. HP -5 of 120 shows 0.00% while Minfo.Hp stays negative
        // for the win test.
        int leftHp = Minfo.Hp;
        if (leftHp < 0)
        {
            leftHp = 0;
        }
        // Type 3 uses percentage template 557 and every other type uses 608; both are formatted
        // with two decimals, e.g. HP 30 of 120 gives "25.00%".
        if (EventType == 3)
        {
            FightDesc.text += "\n<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(557), (leftHp * 1.0f / Minfo.MaxHp * 100).ToString("F2") + "%");
        }
        else
        {
            FightDesc.text += "\n<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(608), (leftHp * 1.0f / Minfo.MaxHp * 100).ToString("F2") + "%");
        }
        // This line closes the red color tag opened on the HP line above.
        FightDesc.text += "    " + string.Format(DescFormat.GetWorldStockDesc(14), PlayerData.Me.GetHero().Hp) + "</color>";
        StartCoroutine(UpdateFightDescScroll());

        StartCoroutine(WaitAction_Att_CallBack());
    }

    IEnumerator WaitAction_Att_CallBack()
    {
        // The half-second pause lets the player read the log before the next turn or the result.
        yield return new WaitForSeconds(0.5f);

        if (FightUnit == 1)
        {//攻击方为师父时
            EquipWear();
        }
        else
        {//为怪物时
            SpecialNeedsWear();
        }

        SetEquipInfo();
        CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
        PropInfo EquipProp = GetEquipInfo();

        // Order matters: a creature at 0 HP wins even if the hero also fell, and a missing tool
        // stops the fight only when both sides still stand.
        if (Minfo.Hp <= 0)
        {
            FightWin();
        }
        else if (hero.Hp <= 0)
        {
            FightFail();
        }
        else if (Idef.event_type != 5 && EquipProp.ID == 0)
        {
            FightInterrupt();
        }
        else
        {
            Fight();
        }
    }


    /// <summary>
    /// Waits one frame so the UI lays out the new text before scrolling; a normalized position of 0
    /// is the bottom of the log.
    /// </summary>
    IEnumerator UpdateFightDescScroll()
    {
        yield return null;
        FightDescScroll.verticalNormalizedPosition = 0;
    }

    /// <summary>
    /// Ends a fight that ran out of tools: there are no drops and all five reward slots are hidden.
    /// FightTimes is set to 0 so a pending batch does not resume.
    /// </summary>
    private void FightInterrupt()
    {
        FightDesc.text += "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(626) + "</color>";
        FightDescScroll.viewport.sizeDelta = new Vector2(FightDescScroll.viewport.sizeDelta.x, 273);
        StartCoroutine(UpdateFightDescScroll());

        RewardTrans.gameObject.SetActive(true);
        RewardTrans.FindChild("Text").GetComponent<Text>().text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(151) + "</color>";

        for (int i = 0; i < 5; i++)
        {
            RewardTrans.FindChild((i + 1) + "").gameObject.SetActive(false);
        }
        RewardTrans.FindChild("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(627);

        FightTimes = 0;
        IsFight = false;
        SetBtn();
    }


    /// <summary>
    /// 战斗获胜者
    /// </summary>
    private void FightWin()
    {
        CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
        PropInfo EquipProp = GetEquipInfo();

        // In a win with no tool left, FightTimes is forced to 1 so the decrement below ends the
        // batch at 0.
        FightDesc.text += "\n<color=#ab0e0e>" + EventActionDesc.GetActionDesc(1, Minfo.ID, NowEventID, 4) + "</color>";
        if (Idef.event_type != 5 && EquipProp.ID == 0)
        {
            FightDesc.text += "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(626) + "</color>";
            FightTimes = 1;
        }
        FightDescScroll.viewport.sizeDelta = new Vector2(FightDescScroll.viewport.sizeDelta.x, 273);
        StartCoroutine(UpdateFightDescScroll());

        // Sets creature HP to exactly 0, so the HP bar shows empty even after an overkill or a
        // pick.
        Minfo.Hp = 0;

        // The creature is removed and the event is passed right away except in guide mode at guide
        // step 12 or 19, where GuideRewardPending hands this job to GiveGuideReward.
        if (!LoadPanel.PanelIsActive("GuidePanel") || (ThisExplorationSchedule.GuideID != 12 && ThisExplorationSchedule.GuideID != 19))
        {//非指导模式
            if (NowEventID > 0 && CSV.instance_event_def.Get(NowEventID).event_happen_type == 2) //摘取/捕获 事件,移除怪物
            {
                Monster.KillMonster(Minfo.ID, Minfo.ModleIndex);
                ScenePassModule.EventPass(NowEventID);
            }
        }
        else
        {
            GuideRewardPending = true;
        }

        //初始化奖励
        InitReward();

        SetEquipInfo();
        // Example: an automatic batch of 3 leaves 2 after the first win, so WaitContinue starts
        // another fight; after the third win it reaches 0 and the panel goes idle.
        FightTimes--;
        if (FightTimes > 0 && hero.Hp > 0)
        {
            StartCoroutine(WaitContinue());
        }
        else
        {
            IsFight = false;
            SetBtn();
        }

    }

    IEnumerator WaitContinue()
    {
        yield return new WaitForSeconds(1);
        // A batch stops early once the race's remaining count Num reaches 0.
        if (PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
        {
            StartFight(Minfo.ID, Minfo.ModleIndex);
        }
        else
        {
            IsFight = false;
            SetBtn();
        }
    }


    /// <summary>
    /// 初始化掉落信息
    /// </summary>
    void InitReward()
    {
        RewardTrans.gameObject.SetActive(true);
        CSV.instance_event_def IDEF = CSV.instance_event_def.Get(NowEventID);
        RewardTrans.FindChild("Text").GetComponent<Text>().text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(151) + "</color>";

        // Each entry has three '|' separated fields, each written as name=value, and the code
        // reads the value after '=' in order; e.g. "a=2|b=1001|c=3" gives type 2, id 1001 and
        // count 3.
        DropInfoList = DropModule.AnalysisDrop(IDEF.drop_id);

        if (DropInfoList != null)
        {//掉落不为空时
            for (int i = 0; i < DropInfoList.Count; i++)
            {
                // Slots are named "1" to "5", so entry i goes to slot i + 1, and slots after the
                // last entry are hidden.
                RewardTrans.FindChild((i + 1) + "").gameObject.SetActive(true);
                string[] dropInfo = DropInfoList[i].Split('|');
                int type = int.Parse(dropInfo[0].Split('=')[1]);
                int id = int.Parse(dropInfo[1].Split('=')[1]);
                int num = int.Parse(dropInfo[2].Split('=')[1]);

                RewardTrans.FindChild((i + 1) + "").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
                RewardTrans.FindChild((i + 1) + "/Text").GetComponent<Text>().text = num + "";
            }
            for (int i = DropInfoList.Count; i < 5; i++)
            {
                RewardTrans.FindChild((i + 1) + "").gameObject.SetActive(false);
            }


            // Drops are added to the inventory now except in the same guide case as FightWin;
            // GiveGuideReward adds the held list later.
            if (!LoadPanel.PanelIsActive("GuidePanel") || (ThisExplorationSchedule.GuideID != 12 && ThisExplorationSchedule.GuideID != 19))
            {
                DropModule.AddDropProp(DropInfoList);
            }
            RewardTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            RewardTrans.FindChild("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(627);
        }
    }

    /// <summary>
    /// 战斗失败
    /// </summary>
    private void FightFail()
    {
        FightDesc.text += "\n<color=#ab0e0e>" + EventActionDesc.GetActionDesc(1, Minfo.ID, NowEventID, 5);
        FightDesc.text += "\n" + DescFormat.GetWorldStockDesc(23) + "</color>\n";//战斗失败
        // Records which creature defeated the hero, and whether it was a boss, for the death panel
        // that OnClickFightFail opens.
        hero.DeadInfo.MonsterID = Minfo.ID;
        hero.DeadInfo.IsBoss = Minfo.IsBoss;
        StartCoroutine(UpdateFightDescScroll());
        IsFight = false;
        SetBtn();
    }

    public void OnClickEndActon()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("EndFightPanel");
            EndFightPanel.Me.Init(NowEventID);
        }
    }

    public void OnClickFightFail()
    {
        LoadPanel.AddPanel("DeadPanel");
    }

    /// <summary>
    /// 显示道具点击信息
    /// </summary>
    public void OnClickRewardIcon(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // The icon's object name "1" to "5" gives the list index 0 to 4, in the same order
            // InitReward filled them.
            int num = int.Parse(btn.name) - 1;
            LoadPanel.AddPanel("PropInfoPanel");
            string[] dropInfo = DropInfoList[num].Split('|');
            int type = int.Parse(dropInfo[0].Split('=')[1]);
            int id = int.Parse(dropInfo[1].Split('=')[1]);
            int prop = int.Parse(dropInfo[2].Split('=')[1]);
            PropInfoPanel.Me.Init(type, id, prop, false, null, null, false);
        }
    }


    public void OnClickContinue()
    {
        // Resets MaxTimes before the click check, so even an ignored click ends batch display
        // mode.
        MaxTimes = 1;
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Any reward held back in guide mode is granted before the next fight starts, so a new
            // win cannot overwrite DropInfoList first.
            if (LoadPanel.PanelIsActive("GuidePanel") && GuideRewardPending)
            {
                GiveGuideReward();
            }

            if (PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
            {
                CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
                PropInfo EquipProp = GetEquipInfo();

                // A tool event with an empty tool slot shows hint 626 and starts no fight.
                if (Idef.event_type != 5 && EquipProp.ID == 0)
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(626));
                    return;
                }
                StartFight(Minfo.ID, Minfo.ModleIndex);
            }
            else
            {//资源耗尽
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(353));
            }
        }
    }

    public void OnClickAutomaticBattle()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            if (PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
            {
                LoadPanel.AddPanel("AutomaticBattlePanel");
                // Passes the race entry and this panel's callback; the automatic battle panel
                // reports the chosen count back through AutomaticBattleCallBack.
                AutomaticBattlePanel.Me.Init(NowEventID, PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex], AutomaticBattleCallBack);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(667));
            }
        }
    }

    void AutomaticBattleCallBack(int num)
    {
        // A count of 0 or less is still stored in FightTimes but starts nothing; a positive count
        // becomes the batch size and starts the first fight if any creatures remain.
        FightTimes = num;
        if (FightTimes > 0)
        {
            MaxTimes = num;
            if (PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
            {
                StartFight(Minfo.ID, Minfo.ModleIndex);
            }
        }
    }


    public void OnClickRet()
    {
        // Closing is blocked while a fight is running, which also covers a batch still waiting
        // between wins.
        if (ListenMouseClick.Me.GetButtonIsCanClick() && !IsFight)
        {
            LoadPanel.ClosePanel(transform.name);
        }
    }


    void Update()
    {
        ShowGuide();
        if (MonsterTrans.gameObject.activeSelf)
        {
            // The creature HP bar is refreshed each frame while the creature object is active.
            GetHeroActionAnimation(3).UpdaterHpSlider(GetHpVaule(3));
        }
    }
}
