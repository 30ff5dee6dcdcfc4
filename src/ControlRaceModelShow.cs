/*
 * Drives one race marker on the world map, rebuilding its labels, capture marker and visible
 * models every frame. Start takes the event and monster ids from the object's name and caches the
 * monster_grow row and the hero. Update then refreshes the race data, toggles the capture marker,
 * and shows or hides child objects depending on whether the linked event may be displayed.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;
using System.Collections.Generic;
using System;

/// <summary>
/// 在世界地图中显示种族模型的控制脚本
/// </summary>
public class ControlRaceModelShow : MonoBehaviour {

	private monster_grow MGrow;
    
    //当前类型对象
    private RaceInfo race;
    //主角对象
    private HeroInfo hero;

    //种族类型所属事件ID
    private int EventID;
    //种族怪物ID
    private int MonsterID;

    //种族模型列表
    private List<RaceModelInfo> RaceModelList = new List<RaceModelInfo>();

	// Use this for initialization
	void Start () {

        // The object name must look like "eventId_monsterId", e.g. "12_305" gives EventID 12 and
        // MonsterID 305; any other shape throws here.
        EventID = int.Parse(this.transform.name.Split('_')[0]);
        MonsterID = int.Parse(this.transform.name.Split('_')[1]);

        MGrow = monster_grow.Get(MonsterID);

        hero = PlayerData.Me.GetHero();
	}

    /// <summary>
    /// 更新种族信息
    /// </summary>
    void UpdateBornInfo()
    {
        // The race dictionary is keyed by the grow row id as a string, so a missing key throws,
        // and MGrow must already be set by Start.
        race = PlayerData.Me.GetRaceDic()[MGrow.id + ""];
       Monster.ResetRaceNum(MGrow.id);
        
        RaceModelList = race.RaceModelList;

        Text Name = this.transform.FindChild("Image/Name").GetComponent<Text>();
        Text ReLiveTime = this.transform.FindChild("Image/ReLiveTime").GetComponent<Text>();

        if (race.Num > 0)
        {
            Name.text = "";
            ReLiveTime.text = "";
        }
        else
        {
            Name.text = DescFormat.GetDesc(MGrow.monster_name);
            ReLiveTime.text = DescFormat.GetWorldStockDesc(368);
            if (MGrow.renew > 0)
            {
                // Remaining revive time in seconds is renew days times 86400 minus the time since
                // death. For example, renew 2 with 50000 s elapsed gives 172800 - 50000 = 122800,
                // and the result is clamped at 0 once overdue.
                float time = (MGrow.renew * 3600 * 24) - ((long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) - long.Parse(race.DeadTime)));
                if (time < 0) time = 0;
				ReLiveTime.text = ReLiveTime.text +" "+ TimeFormat.GetTimeFormat_2((long)time, "日时分", "");
            }
        }
    }

    /// <summary>
    /// 事件是否是否可以显示出来
    /// </summary>
    bool IsCanShow()
    {
        instance_event_def EvtData = instance_event_def.Get(EventID);
        //若该点为探索过，且当前种族显示条件满足，才让显示，否者不显示
        if (EvtData != null && EventDispCondition.EventIsDisp(EvtData) )
        {          
            return true;
        }
        return false;
    }

    /// <summary>
    /// 捕捉控制
    /// </summary>
    void ShowCapture()
    {
        if (hero.heroState.IsUseElfball)
        {
            // The capture marker shows only when the elfball in use targets this exact monster id
            // through its type_para1.
            int CaptureID = (int)item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
            if (CaptureID == this.MonsterID)
            {
                if (!this.transform.FindChild("Image/Capture").gameObject.activeSelf)
                {
                    this.transform.FindChild("Image/Capture").gameObject.SetActive(true);
                }
            }
            else
            {
                if (this.transform.FindChild("Image/Capture").gameObject.activeSelf)
                {
                    this.transform.FindChild("Image/Capture").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (this.transform.FindChild("Image/Capture").gameObject.activeSelf)
            {
                this.transform.FindChild("Image/Capture").gameObject.SetActive(false);
            }
        }
    }

	// Update is called once per frame
	void Update () {

        UpdateBornInfo();
        ShowCapture();
       
        //若能显示的话
        bool IsShow = IsCanShow();
        if (IsShow)
        {

            this.transform.FindChild("Image").gameObject.SetActive(true);
            
            // Children named "0", "1", ... match RaceModelList indices, and each is shown only
            // while its model count is positive.
            for (int i = 0; i < RaceModelList.Count; i++)
            {
                if (RaceModelList[i].Num <= 0)
                {
                    this.transform.FindChild(i +"").gameObject.SetActive(false);
                }
                else
                {
                    this.transform.FindChild(i + "").gameObject.SetActive(true);
                }
            }
        }
        else
        { 
            // When the event can't be shown, every child, including Image, is turned off.
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
	}
}
