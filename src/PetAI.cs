/*
 * Drives one home pet during a home invasion: it picks a monster, gets a grid path on a
 * thread-pool thread, steps along it at a timed interval and attacks once in range. Update runs
 * Move or Att according to UnitState, which FindTarget sets to thinking, FindWayCallBack sets to
 * none, AttDamge sets to Fight and a failed attack search sets back to none. The pet's position
 * lives in its grid x and y, which Update turns into a local position every frame. Damage is taken
 * straight off the monsters in the list shared through PlayerData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using UnityEngine;
using UnityEngine.UI;

public class PetAI : MonoBehaviour
{
    private ActionState UnitState;
    private Point Destination;
    private Pet ThisPet;
    private IList<Point> route;
    private int routeIndex;
    private bool IsCanGoToDestination;
    /// <summary>
    /// MoveSpeed and AttSpeed act as intervals in seconds between two steps and between two
    /// attacks, not as rates; MoveST and AttST hold the time of the last step and the last attack.
    /// </summary>
    private float MoveSpeed = 1;
    private float AttSpeed = 1;
    private float MoveST;
    private float AttST;
    private float LastFindWayTime;
    /// <summary>
    /// -1 means no target has been found yet; otherwise it indexes MonsterList.
    /// </summary>
    private int TargetIndex = -1;
    private List<Pet> HomePet;
    private List<MonsterInfo> MonsterList;
    private List<Point> obstaclePoints = new List<Point>();
    private Transform DamageHintTrans;
    private Transform DamageListTrans;
    private HomeInvasionInfo homeInvasion;
    private bool IsDead;

    #region 初始
    void Start()
    {
        DamageHintTrans = transform.FindChild("Damage");
        DamageListTrans = transform.FindChild("DamageList");
        HomePet = PlayerData.Me.GetHomePet();
        homeInvasion = PlayerData.Me.GethomeInvasion();
        MonsterList = PlayerData.Me.GetHomeInvasionMonster();
        // The pet's index is the part of the object name before the first underscore, so an object
        // named "3_pet" drives HomePet[3].
        ThisPet = HomePet[int.Parse(transform.name.Split('_')[0])];

        // A larger attribute 14 gives a shorter attack interval, which can never fall below game
        // parameter 4 as long as parameter 5 is positive.
        AttSpeed = CSV.game_para.Get(4).para + CSV.game_para.Get(5).para / Mathf.Pow(PetData.GetBaseAttrib(ThisPet.ID, 14), CSV.game_para.Get(6).para);
        // A larger attribute 29 gives a shorter step interval; with attribute 20 and parameter 8
        // equal to 0.5, the pet moves one cell per second.
        MoveSpeed = 40 / PetData.GetBaseAttrib(ThisPet.ID, 29) * CSV.game_para.Get(8).para;

        Invoke("FindTarget", 0.5f);
    }
    #endregion
    #region 寻找目标、寻路
    void FindTarget()
    {
        //索敌
        TargetIndex = AIModule.PetFindMonster(ThisPet, MonsterList);
        // While thinking, Update neither moves nor attacks; the path callback resets the state to
        // none, and with no target found the search runs again half a second later.
        UnitState = ActionState.thinking;
        if (TargetIndex >= 0)
        {
            // Destination is a snapshot of where the monster stood, which Move later compares with
            // the monster's current cell.
            Destination = new Point(MonsterList[TargetIndex].x, MonsterList[TargetIndex].y);
            LastFindWayTime = Time.time;
            FindWayThread();
        }
        else
        {
            Invoke("FindTarget", 0.5f);
        }
    }
    private void FindWay(object state)
    {
        AIModule.GetWay(new Point(ThisPet.x, ThisPet.y), Destination, FindWayCallBack, false);
    }
    /// <summary>
    /// Replaces the old route and restarts it at index 0; setting the state to none is what lets
    /// Update start calling Move again.
    /// </summary>
    private void FindWayCallBack(IList<Point> FindRoute, bool IsThroung)
    {
        routeIndex = 0;
        route = FindRoute;
        IsCanGoToDestination = IsThroung;
        UnitState = ActionState.none;
    }

    private void FindWayThread()
    {
        // FindWay runs on a pool thread, so Update keeps skipping Move and Att until the path
        // result comes back.
        System.Threading.ThreadPool.QueueUserWorkItem(FindWay);
    }
    #endregion

    #region 移动攻击
    void Move()
    {
        if (MoveSpeed > 0)
        {
            // Steps are timed from MoveST, so each call advances at most one point along the
            // route.
            if ((Time.time - MoveST > MoveSpeed) && UnitState != ActionState.Fight)
            {
                if (route != null)
                {
                    if (routeIndex < route.Count)
                    {
                        // A point listed in obstaclePoints is only stepped onto if it is the
                        // destination; otherwise the path is searched again.
                        if (!obstaclePoints.Contains(route[routeIndex]) || (route[routeIndex] == Destination))
                        {
                            ThisPet.x = route[routeIndex].X;
                            ThisPet.y = route[routeIndex].Y;

                            // The path is searched again only if the monster has left its cell and
                            // more than three step intervals have passed since the last search,
                            // which keeps a moving target from triggering a new search on every
                            // step.
                            if (Destination != new Point(MonsterList[TargetIndex].x, MonsterList[TargetIndex].y) && Time.time - LastFindWayTime > MoveSpeed * 3)
                            {
                                FindTarget();
                            }
                            else if (IsCanGoToDestination)
                            {
                                //到达攻击范围  则攻击
                                double distance = GetSceneInfo.GetDistance(new Vector2(ThisPet.x, ThisPet.y), new Vector2(MonsterList[TargetIndex].x, MonsterList[TargetIndex].y));
                                if (distance < PetData.GetBaseAttrib(ThisPet.ID, PetAttrib.吸收范围))
                                {
                                    if (CSV.pet_def.Get(ThisPet.ID).home_attack_type == 2)
                                    {//单体攻击
                                        AttDamge(TargetIndex);
                                    }
                                    else
                                    {
                                        FindAttTarget();
                                    }
                                }
                            }
                            else
                            {//无法到达目标地点  重新索敌攻击
                                FindAttTarget();
                            }
                            // Advancing and stamping MoveST after every step keeps one cell per
                            // interval even when an attack was started on this step.
                            routeIndex += 1;
                            MoveST = Time.time;
                        }
                        else
                        {
                            FindTarget();
                            MoveST = Time.time;
                        }
                    }
                    else
                    {//移动完成  重新索敌
                        FindTarget();
                        MoveST = Time.time;
                    }
                }
            }
        }
        else//不能移动宠物 则攻击在攻击范围内的目标
        {
            // Pets with a step interval of zero or less never walk and instead attack anything in
            // reach on each frame.
            if (ThisPet.Hp > 0)
            {
                FindAttTarget();
            }
        }
    }
    //选择敌人攻击
    void FindAttTarget()
    {
        CSV.pet_def pet_def = CSV.pet_def.Get(ThisPet.ID);
        if (pet_def.home_attack_type == 2)
        {
            FindAttTarget_1();
        }
        else if(pet_def.home_attack_type == 3)
        {
            FindAttTarget_2();
        }
    }
    void FindAttTarget_1()
    {
        CSV.pet_def pet_def = CSV.pet_def.Get(ThisPet.ID);

        // A large starting distance makes the first living monster within vision win; the strict
        // comparison keeps the earlier monster on a tie.
        float Distance_temp = 100000000;
        int j = -1;
        for (int i = 0; i < MonsterList.Count; i++)
        {
            if (MonsterList[i].Hp > 0)
            {
                double distance = GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x, MonsterList[i].y), new Vector2(ThisPet.x, ThisPet.y));
                if (distance <= pet_def.home_attack_vision && distance < Distance_temp)
                {
                    Distance_temp = (float)distance;
                    j = i;
                }
            }
        }
        if (j >= 0)
        {
            AttDamge(j);
        }
        else
        {
            // With nothing in vision, the route is dropped and the state reset so a fresh search
            // picks a new target.
            UnitState = ActionState.none;
            if (route != null)
            {
                route.Clear();
            }
            FindTarget();
        }
    }

    void FindAttTarget_2()
    {
        CSV.pet_def pet_def = CSV.pet_def.Get(ThisPet.ID);
        List<int> IntList = new List<int>();
        for (int i = 0; i < MonsterList.Count; i++)
        {
            if (MonsterList[i].Hp > 0)
            {
                double distance = GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x, MonsterList[i].y), new Vector2(ThisPet.x, ThisPet.y));
                if (distance <= pet_def.home_attack_vision)
                {
                    IntList.Add(i);
                }
            }
        }
        if (IntList.Count > 0)
        {
            // Type 3 hits every living monster within vision once in the same call.
            for (int i = 0; i < IntList.Count; i++)
            {
                AttDamge(IntList[i]);
            }
        }
        else
        {
            UnitState = ActionState.none;
            if (route != null)
            {
                route.Clear();
            }
            FindTarget();
        }
    }
    //攻击
    private void AttDamge(int AttTargetIndex)
    {
        UnitState = ActionState.Fight;

        string tempDamage = AIModule.PetAtt(ThisPet, MonsterList[AttTargetIndex]);
        // The result string is read as fields split by '|', each as key=value; the first two
        // values are parsed as booleans and the third as an integer.
        bool IsDead = bool.Parse(tempDamage.Split('|')[0].Split('=')[1]);
        bool IsBao = bool.Parse(tempDamage.Split('|')[1].Split('=')[1]);
        // The integer is scaled by the attack attribute and truncated, so a value of 3 with an
        // attack of 1.5 gives 4.
        int Damage = (int)((int.Parse(tempDamage.Split('|')[2].Split('=')[1])) * PetData.GetBaseAttrib(ThisPet.ID, PetAttrib.攻击力));
        // Hit points may fall below zero; other checks treat zero or less as dead.
        MonsterList[AttTargetIndex].Hp -= Damage;

        string DamageHint = string.Empty;
        // With the first flag false, the damage is put into description 1; with both flags true,
        // description 547 is added after the number.
        if (IsDead)
        {
            if (IsBao)
            {
                DamageHint = Damage + DescFormat.GetWorldStockDesc(547);
            }
            else
            {
                DamageHint = string.Empty + Damage;
            }
        }
        else
        {
            DamageHint = string.Format(DescFormat.GetWorldStockDesc(1), Damage);
        }

        Transform tempTrans = AIModule.GetMonsterTrans(AttTargetIndex);
        if (tempTrans != null)
        {
            tempTrans.GetComponent<MonsterAI>().DamageText(DamageHint);
        }
    }

    private void Att()
    {
        // Attacks are timed from AttST, which is only reset after an attack or search has run.
        if (Time.time - AttST > AttSpeed)
        {
            if (IsCanGoToDestination)
            {
                if (CSV.pet_def.Get(ThisPet.ID).home_attack_type == 2)
                {
                    double distance = GetSceneInfo.GetDistance(new Vector2(ThisPet.x, ThisPet.y), new Vector2(MonsterList[TargetIndex].x, MonsterList[TargetIndex].y));
                    // A single-target pet keeps striking the same monster while it lives and stays
                    // within range; otherwise it goes back to searching.
                    if (MonsterList[TargetIndex].Hp > 0 && distance < PetData.GetBaseAttrib(ThisPet.ID, PetAttrib.吸收范围))
                    {
                        AttDamge(TargetIndex);
                    }
                    else
                    {
                        FindTarget();
                    }
                }
                else
                {
                    FindAttTarget();
                }
            }
            else
            {
                FindAttTarget();
            }
            AttST = Time.time;
        }
    }
    #endregion
    #region 伤害文字
    public void DamageText(string DamageHint)
    {
        Vector3 temppos = new Vector3(-1, -1);
        if (DamageListTrans.childCount > 0)
        {
            temppos = DamageListTrans.GetChild(DamageListTrans.childCount - 1).localPosition;
        }
        // Each hint is a fresh copy of the hidden Damage child, turned on and placed at the pet's
        // centre.
        Transform TState = Instantiate(DamageHintTrans);
        TState.gameObject.SetActive(true);
        TState.SetParent(transform);
        TState.localScale = Vector2.one;
        TState.localPosition = transform.FindChild("Image").localPosition;
        TState.GetComponent<Text>().text = DamageHint;
        TState.localPosition = new Vector3(0, 0);
    }
    #endregion
    #region 更新
    void UpdateHp()
    {
        // Multiplying by 1f makes the fill ratio a floating-point division.
        transform.FindChild("Hp/Image").GetComponent<UnityEngine.UI.Image>().fillAmount = (ThisPet.Hp * 1f / ThisPet.MaxHp);
        // The IsDead flag keeps Destroy from being called again on later frames, since Destroy
        // takes effect only after the current frame.
        if (ThisPet.Hp <= 0 && IsDead == false)
        {
            Destroy(gameObject);
            IsDead = true;
        }
        // The health bar is shown only while an invasion is happening.
        if (homeInvasion.InvasionIsHappen)
        {
            transform.FindChild("Hp").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("Hp").gameObject.SetActive(false);
        }
    }
    void Update()
    {
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            // While the round module is open the pet neither acts nor moves, but its health bar
            // still updates.
            if (HomePanel.Me.GetIsOpenRoundModule() == false)
            {
                if (homeInvasion.InvasionIsHappen && ThisPet.Hp > 0)
                {
                    if (UnitState != ActionState.thinking)
                    {
                        if (UnitState != ActionState.Fight)
                        {
                            Move();
                        }
                        else
                        {
                            Att();
                        }
                    }
                    // Syncing the transform on every frame applies the grid moves made by Move.
                    transform.localPosition = MapLatticeData.BoxToPosition(new Vector2(ThisPet.x, ThisPet.y));
                }
            }
            UpdateHp();
        }
    }
    #endregion
}
