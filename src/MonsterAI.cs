using System;
using System.Collections.Generic;
using System.Drawing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one raider on the home map during an invasion: takes its target through AIModule (the
/// home's buildings in the order of its raid's monster_attack_seq), walks there a grid cell per
/// MoveSpeed seconds, strikes once per AttSpeed seconds while the target is within its reach
/// (attribute 35) and is removed at 0 Hp. A raider walled off from its target goes for the nearest
/// standing defence building (traps aside) instead.
/// </summary>
public class MonsterAI : MonoBehaviour
{
    // AIModule's code for a plain defence building (any code above 7 but 12 is one).
    const int DefendBuildTarget = 13;

    private ActionState UnitState;
    private MonsterInfo ThisMonster;
    private HomeInvasionInfo homeInvasion;
    private ExplorationSchedule ThisExplorationSchedule;
    private Transform DamageHintTrans;
    private Transform DamageListTrans;
    private IList<Point> route;
    private int routeIndex;
    private Point Destination;
    private int TargetType = -1;
    private int TargetIndex = -1;
    private float MoveSpeed = 1;
    private float AttSpeed = 1;
    private float MoveST;
    private float AttST;
    private float LastFindWayTime;
    private bool IsDead;

    #region 初始
    // Damage texts may come from a tower before this raider's first Start.
    void Awake()
    {
        DamageHintTrans = transform.FindChild("Damage");
        DamageListTrans = transform.FindChild("DamageList");
    }

    void Start()
    {
        homeInvasion = PlayerData.Me.GethomeInvasion();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        // HomePanel names each raider's item by its index in the invasion monster list.
        ThisMonster = PlayerData.Me.GetHomeInvasionMonster()[int.Parse(transform.name)];

        // The same speeds as the pets': seconds between blows and seconds per grid step.
        AttSpeed = CSV.game_para.Get(4).para + CSV.game_para.Get(5).para / Mathf.Pow(Monster.GetMonsterAttrib(ThisMonster, 14), CSV.game_para.Get(6).para);
        float moveAttrib = Monster.GetMonsterAttrib(ThisMonster, 29);
        MoveSpeed = moveAttrib > 0 ? 40 / moveAttrib * CSV.game_para.Get(8).para : 0;
    }
    #endregion

    #region 寻找目标、寻路
    void FindTarget()
    {
        UnitState = ActionState.none;
        route = null;
        string result = AIModule.MonsterFindAttTarget(ThisMonster);
        TargetType = int.Parse(result.Split('|')[0].Split('=')[1]);
        TargetIndex = int.Parse(result.Split('|')[1].Split('=')[1]);
        if (TargetIndex < 0)
        {
            return;
        }
        Destination = GetTargetBox();
        LastFindWayTime = Time.time;
        Point start = new Point(ThisMonster.x, ThisMonster.y);
        // On the main thread, unlike the pets, so that a run repeats. Other raiders block only
        // while there is a way round them.
        AIModule.GetNewWay(start, Destination, FindWayCallBack, true);
        if (route == null)
        {
            AIModule.GetNewWay(start, Destination, FindWayCallBack, false);
        }
        if (route == null)
        {
            int wallIndex = FindNearestDefendBuild();
            if (wallIndex >= 0)
            {
                TargetType = DefendBuildTarget;
                TargetIndex = wallIndex;
                Destination = GetTargetBox();
                AIModule.GetNewWay(start, Destination, FindWayCallBack, false);
            }
        }
    }

    private void FindWayCallBack(IList<Point> FindRoute, bool IsThrough)
    {
        route = FindRoute;
        routeIndex = 0;
        // The route starts on the raider's own cell.
        if (route != null && route.Count > 0 && route[0] == new Point(ThisMonster.x, ThisMonster.y))
        {
            routeIndex = 1;
        }
    }

    // Traps are walked over, so only the other standing defence buildings can wall a raider off.
    int FindNearestDefendBuild()
    {
        List<DefenseBuild> buildList = PlayerData.Me.GetDefenseBuildList();
        float minDistance = 100000000f;
        int index = -1;
        for (int i = 0; i < buildList.Count; i++)
        {
            if (buildList[i].Hp > 0 && CSV.building_def.Get(buildList[i].ID).building_type != 4)
            {
                float distance = GetSceneInfo.GetDistance(new Vector2(ThisMonster.x, ThisMonster.y), new Vector2(buildList[i].x, buildList[i].y));
                if (distance < minDistance)
                {
                    minDistance = distance;
                    index = i;
                }
            }
        }
        return index;
    }

    // The cell a raider makes for: a function building's animal_attack_position, a pet's cell, or
    // the cell of a defence building's footprint nearest to the raider (its other cells block).
    Point GetTargetBox()
    {
        if (TargetType <= 7)
        {
            CSV.device_def device = CSV.device_def.Get(PlayerData.Me.GetFuncionBuildList()[TargetIndex].ID);
            return new Point(device.animal_attack_position_x, device.animal_attack_position_y);
        }
        if (TargetType == 12)
        {
            Pet pet = PlayerData.Me.GetHomePet()[TargetIndex];
            return new Point(pet.x, pet.y);
        }
        DefenseBuild build = PlayerData.Me.GetDefenseBuildList()[TargetIndex];
        CSV.building_def def = CSV.building_def.Get(build.ID);
        int x = Math.Max(build.x, Math.Min(ThisMonster.x, build.x + def.operation_scope_x - 1));
        int y = Math.Max(build.y, Math.Min(ThisMonster.y, build.y + def.operation_scope_y - 1));
        return new Point(x, y);
    }

    bool TargetIsStanding()
    {
        if (TargetIndex < 0)
        {
            return false;
        }
        if (TargetType <= 7)
        {
            List<FunctionBuild> functionList = PlayerData.Me.GetFuncionBuildList();
            return TargetIndex < functionList.Count && functionList[TargetIndex].IsBuild && functionList[TargetIndex].Durable > 0;
        }
        if (TargetType == 12)
        {
            List<Pet> petList = PlayerData.Me.GetHomePet();
            return TargetIndex < petList.Count && petList[TargetIndex].Hp > 0;
        }
        List<DefenseBuild> buildList = PlayerData.Me.GetDefenseBuildList();
        return TargetIndex < buildList.Count && buildList[TargetIndex].Hp > 0;
    }

    bool TargetInReach()
    {
        Point box = GetTargetBox();
        float distance = GetSceneInfo.GetDistance(new Vector2(ThisMonster.x, ThisMonster.y), new Vector2(box.X, box.Y));
        return distance <= Monster.GetMonsterAttrib(ThisMonster, 35);
    }
    #endregion

    #region 移动攻击
    void Move()
    {
        if (Time.time - MoveST <= MoveSpeed)
        {
            return;
        }
        MoveST = Time.time;
        if (!TargetIsStanding())
        {
            FindTarget();
            return;
        }
        if (TargetInReach())
        {
            UnitState = ActionState.Fight;
            return;
        }
        // A raider that cannot walk waits for something to come within reach.
        if (MoveSpeed <= 0)
        {
            return;
        }
        // A pet walks about: the way to it is planned again when it has left the old goal.
        bool targetMoved = TargetType == 12 && GetTargetBox() != Destination && Time.time - LastFindWayTime > MoveSpeed * 3;
        if (route == null || routeIndex >= route.Count || targetMoved)
        {
            FindTarget();
            return;
        }
        Point next = route[routeIndex];
        // Another raider stands on the next cell (the goal cell may be shared).
        if (next != Destination && MapLatticeData.GetMonsterObstacles().Contains(next))
        {
            FindTarget();
            return;
        }
        ThisMonster.x = next.X;
        ThisMonster.y = next.Y;
        routeIndex++;
        if (TargetInReach())
        {
            UnitState = ActionState.Fight;
        }
    }

    void Att()
    {
        if (Time.time - AttST > AttSpeed)
        {
            if (TargetIsStanding() && TargetInReach())
            {
                AttDamge();
            }
            else
            {
                // Move looks for the next target.
                UnitState = ActionState.none;
            }
            AttST = Time.time;
        }
    }

    void AttDamge()
    {
        string result = AIModule.MonsterAtt(TargetType, TargetIndex, ThisMonster);
        bool isHit = bool.Parse(result.Split('|')[0].Split('=')[1]);
        bool isCrit = bool.Parse(result.Split('|')[1].Split('=')[1]);
        int damage = (int)(int.Parse(result.Split('|')[2].Split('=')[1]) * Monster.GetMonsterAttrib(ThisMonster, 34));

        string damageHint = string.Empty;
        if (isHit)
        {
            damageHint = isCrit ? damage + DescFormat.GetWorldStockDesc(547) : string.Empty + damage;
        }
        else
        {
            damageHint = string.Format(DescFormat.GetWorldStockDesc(1), damage);
        }

        InvasionActionAnimation lunge = transform.FindChild("Image").GetComponent<InvasionActionAnimation>();
        if (lunge != null)
        {
            lunge.SetActionState(FightState.Att, 0, null);
        }

        Transform targetTrans = AIModule.GetTargetTrans(TargetType, TargetIndex);
        if (TargetType <= 7)
        {
            PlayerData.Me.GetFuncionBuildList()[TargetIndex].Durable -= damage;
            if (targetTrans != null)
            {
                targetTrans.GetComponent<FunctionBuildAI>().DamageText(damageHint);
            }
        }
        else if (TargetType == 12)
        {
            PetData.ChangePetHp(PlayerData.Me.GetHomePet()[TargetIndex], -damage);
            if (targetTrans != null)
            {
                targetTrans.GetComponent<PetAI>().DamageText(damageHint);
            }
        }
        else
        {
            PlayerData.Me.GetDefenseBuildList()[TargetIndex].Hp -= damage;
            if (targetTrans != null)
            {
                targetTrans.GetComponent<DefendBuildAI>().DamageText(damageHint);
            }
        }
    }
    #endregion

    #region 伤害文字
    public void DamageText(string DamageHint)
    {
        Transform hint = Instantiate(DamageHintTrans);
        hint.gameObject.SetActive(true);
        hint.SetParent(DamageListTrans);
        hint.localScale = Vector2.one;
        hint.localPosition = transform.FindChild("Image").localPosition;
        hint.GetComponent<Text>().text = DamageHint;
    }
    #endregion

    #region 更新
    void UpdateHp()
    {
        transform.FindChild("Hp/Image").GetComponent<UnityEngine.UI.Image>().fillAmount = ThisMonster.Hp * 1f / ThisMonster.MaxHp;
        transform.FindChild("Hp").gameObject.SetActive(homeInvasion.InvasionIsHappen);
        if (ThisMonster.Hp <= 0 && !IsDead)
        {
            Destroy(gameObject);
            IsDead = true;
        }
    }

    void Update()
    {
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            // Raiders stand still while the guide points at one of them (step 111), as the towers do,
            // and while a round fight with one of them is open.
            if (!(LoadPanel.PanelIsActive("GuidePanel") && ThisExplorationSchedule.GuideID == 111)
                && !HomePanel.Me.GetIsOpenRoundModule() && homeInvasion.InvasionIsHappen && ThisMonster.Hp > 0)
            {
                if (UnitState == ActionState.Fight)
                {
                    Att();
                }
                else
                {
                    Move();
                }
                transform.localPosition = MapLatticeData.BoxToPosition(new Vector2(ThisMonster.x, ThisMonster.y));
            }
            UpdateHp();
        }
    }
    #endregion
}
