/*
 * Drives a world map screen whose content changes with exploration progress. Awake caches a static
 * instance, the player data objects and three child areas under MapElement. Start places the home
 * point and the puzzle elements from CSV rows, sets which elements flicker, and pins a sun element
 * near the canvas corner. Update calls InitMapElement every frame. That method chooses one of the
 * three areas from the killed-boss list and the stone-search flag and refreshes it, so fill
 * animations and tilt-driven sun rotation advance one step per frame. Click handlers ignore input
 * after a timeout, set click flags on the exploration schedule, refresh flicker, and open panels
 * through LoadPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 世界地图
/// </summary>
public class WorldMapPanel : MonoBehaviour
{

    #region 数据定义        ------------------------------------------>>

    /// <summary>
    /// Set to the most recently awakened instance in Awake and exposed through Me. It is never
    /// cleared here.
    /// </summary>
    private static WorldMapPanel ms_me;

    /// <summary>
    /// Cached from PlayerData in Awake. UpdateSunshine reads equipment slot 1 from it, and
    /// OpenChapter reads NowOpenChapterID.
    /// </summary>
    private HeroInfo hero;

    /// <summary>
    /// Progress flags read every frame by InitMapElement and its helpers. This class writes to it
    /// too: the click flags, LizardManIsShow, StonePlatformIsShow and the dispersal reset. Those
    /// writes change what later frames show.
    /// </summary>
    private ExplorationSchedule ThisExplorationSchedule;

    /// <summary>
    /// TimeInterval is compared against 0 and 1 to gate areas. WorldTime is a string parsed as a
    /// long in InitPlayTips_2.
    /// </summary>
    private WorldBaseInfo worldInfo;

    /// <summary>
    /// Cave area: the butterflies, two red points and boss 1000. Shown while neither boss 1000 nor
    /// boss 1011 is in KillBossID.
    /// </summary>
    private Transform PlayTips_1;

    /// <summary>
    /// River area: data console, bridge, four turtles, altar and boss 1011. Shown after boss 1000
    /// is killed and before boss 1011 is.
    /// </summary>
    private Transform PlayTips_2;

    /// <summary>
    /// Stone tablet area: the stone, three hidden elements with slider bars, and the sunshine beam.
    /// Shown after boss 1011 is killed.
    /// </summary>
    private Transform PlayTips_3;

    /// <summary>
    /// Keyed by id as a string. IsShowRedPoint looks up "10001".
    /// </summary>
    private Dictionary<string, RaceInfo> RaceDic;

    /// <summary>
    /// Canvas height taken from sizeDelta in Start. UpdateSunshine uses half of it to find the
    /// bottom edge of the screen.
    /// </summary>
    private float WindowHight;

    private float WindowWight;

    #endregion

    #region 属性            ------------------------------------------>>

    /// <summary>
    /// Returns whatever Awake last stored. It is null before any instance has awoken.
    /// </summary>
    public static WorldMapPanel Me
    {
        get { return ms_me; }
    }

    #endregion
    #region MonoBehavior    ------------------------------------------>>

    /// <summary>
    /// Runs before Start and before the first Update. Every field the per-frame code reads is
    /// filled here. PlayerHandPanel.Me must already exist, or the first call throws.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        PlayerHandPanel.Me.ShowIcon(true);
        hero = PlayerData.Me.GetHero();
        worldInfo = PlayerData.Me.GetWorldInfo();
        RaceDic = PlayerData.Me.GetRaceDic();   
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        // The three area lookups use fixed child paths. A renamed child leaves the field null, and
        // later member access throws.
        PlayTips_1 = transform.FindChild("MapElement/PlayTips_1");
        PlayTips_2 = transform.FindChild("MapElement/PlayTips_2");
        PlayTips_3 = transform.FindChild("MapElement/PlayTips_3");
    }


    /// <summary>
    /// Positions come first because the slider rotation in SetMapElementPositoin reads world
    /// positions that Init has just assigned. Flicker flags are applied after that, and then the
    /// sun is placed.
    /// </summary>
    void Start()
    {
        Init();

        SetMapElementFlicker();
        Hero.InitLiftAttrrib();//设置玩家的属性

        // The canvas RectTransform sizeDelta is treated as the window size. The sun is placed
        // relative to the top-right corner, which lies at half the width and half the height.
        WindowWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        WindowHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        Transform sun = PlayTips_3.FindChild("Sunshine");
        float sunpos = 0;
        // For device model strings containing any of these identifiers, the sun moves a further 50
        // units left.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            sunpos = 50;
        }
        // Example: with a 1334x750 canvas, x is 667 - 52 = 615, or 565 with the offset, and y is
        // 375 - 59 = 316.
        sun.localPosition = new Vector3(WindowWight / 2 - (52+ sunpos), WindowHight / 2 - 59);
    }

 
    #endregion
    #region 自定义方法      ------------------------------------------>>

    /// <summary>
    /// Home takes its coordinates from instance_def row 1000, the same id that OnClickHome passes
    /// to SceneInfoPanel.
    /// </summary>
    private void Init()
    {
        CSV.instance_def instancedef = CSV.instance_def.Get(1000);
        transform.FindChild("Home").localPosition = new Vector3(instancedef.coordinate_x, instancedef.coordinate_y);

        SetMapElementPositoin();
    }



    /// <summary>
    /// 引导位置
    /// </summary>
    /// <param name="GuideID">引导ID</param>
    /// <returns></returns>
    public Vector3 GetGuidePosition(int GuideID)
    {
        // Only guide ids 7 and 23 map to an element, Fog/1 and Home. The returned position is a
        // world position, not a local one.
        Transform trans = null;
        if (GuideID == 7)
        {
            trans = transform.FindChild("Fog/1");
        }
        else if (GuideID == 23)
        {
            trans = transform.FindChild("Home");
        }
       
        if (trans != null)
        {
            return trans.position;
        }

        // Unknown guide ids, and a child that is not found, both give this fixed fallback point.
        return new Vector3(-20000, -1000);
    }

    /// <summary>
    /// 设置地图元素位置
    /// </summary>
    private void SetMapElementPositoin()
    {
        //山洞点
        CSV.riddle_pattern_def riddlepatterndef = CSV.riddle_pattern_def.Get(1);
        // riddle_pattern_def row 1 holds the positions of the butterflies and both red points in
        // the cave area.
        PlayTips_1.FindChild("Butterflies").localPosition = new Vector3(riddlepatterndef.pattern_ratio_x, riddlepatterndef.pattern_ratio_y);
        PlayTips_1.FindChild("RetPoint_1").localPosition = new Vector3(riddlepatterndef.red_1_ratio_x, riddlepatterndef.red_1_ratio_y); ;
        PlayTips_1.FindChild("RetPoint_2").localPosition = new Vector3(riddlepatterndef.red_2_ratio_x, riddlepatterndef.red_2_ratio_y);

        // Each boss icon is a child named after its monster_riddle_def id. Row 1000 goes into the
        // cave area and row 1011 into the river area.
        CSV.monster_riddle_def monster_riddledef = CSV.monster_riddle_def.Get(1000);
        PlayTips_1.FindChild("1000").localPosition = new Vector3(monster_riddledef.instance_position_x, monster_riddledef.instance_position_y);
       
        monster_riddledef = CSV.monster_riddle_def.Get(1011);
        PlayTips_2.FindChild("1011").localPosition = new Vector3(monster_riddledef.instance_position_x, monster_riddledef.instance_position_y);


        //河水
        Transform DataConsole = PlayTips_2.FindChild("DataConsole");
        Transform Bridge = PlayTips_2.FindChild("Bridge");
        Transform Turtles = PlayTips_2.FindChild("Turtles");
        Transform Altars = PlayTips_2.FindChild("Altars");

        CSV.digital_operator_def digital_operator_def = CSV.digital_operator_def.Get(1);
        DataConsole.localPosition = new Vector3(digital_operator_def.x_radio,digital_operator_def.y_radio);

        CSV.bridge_def bridgedef = CSV.bridge_def.Get(1);
        Bridge.localPosition = new Vector3(bridgedef.x_radio,bridgedef.y_radio);

        // Turtle children named "1" to "4" take their positions from toraton_def rows 1 to 4.
        for (int i = 1; i <= 4; i++)
        {
            CSV.toraton_def toratondef = CSV.toraton_def.Get(i);
            Turtles.FindChild("" + i).localPosition = new Vector3(toratondef.x_radio, toratondef.y_radio);
        }

        CSV.altar_def altardef = CSV.altar_def.Get(1);
        Altars.localPosition = new Vector3(altardef.x_radio, altardef.y_radio);


        //石板区
        CSV.stone_table_def stonetabledef = CSV.stone_table_def.Get(1);
        // These copies of the stone and hidden-element positions are used only for the bar length
        // calculation further down.
        Vector3 pos_0 = new Vector3(stonetabledef.stone_table_ratio_x, stonetabledef.stone_table_ratio_y);
        Vector3 pos_1 = new Vector3(stonetabledef.position_1_x, stonetabledef.position_1_y);
        Vector3 pos_2 = new Vector3(stonetabledef.position_2_x, stonetabledef.position_2_y);
        Vector3 pos_3 = new Vector3(stonetabledef.position_3_x, stonetabledef.position_3_y);

        PlayTips_3.FindChild("Stone").localPosition = new Vector3(stonetabledef.stone_table_ratio_x, stonetabledef.stone_table_ratio_y);
        PlayTips_3.FindChild("HiddenElement/1").localPosition = new Vector3(stonetabledef.position_1_x, stonetabledef.position_1_y);
        PlayTips_3.FindChild("HiddenElement/2").localPosition = new Vector3(stonetabledef.position_2_x, stonetabledef.position_2_y);
        PlayTips_3.FindChild("HiddenElement/3").localPosition = new Vector3(stonetabledef.position_3_x, stonetabledef.position_3_y);

        // The value is stone minus slider, normalized, so each slider's x axis points from its
        // hidden element toward the stone. It uses world positions, which already reflect the
        // local positions set above.
        PlayTips_3.FindChild("HiddenElement/1/Slider").right = -(PlayTips_3.FindChild("HiddenElement/1/Slider").position- PlayTips_3.FindChild("Stone").position).normalized;
        PlayTips_3.FindChild("HiddenElement/2/Slider").right = -(PlayTips_3.FindChild("HiddenElement/2/Slider").position- PlayTips_3.FindChild("Stone").position).normalized;
        PlayTips_3.FindChild("HiddenElement/3/Slider").right = -(PlayTips_3.FindChild("HiddenElement/3/Slider").position - PlayTips_3.FindChild("Stone").position).normalized;

        // Each bar is as wide as GetSceneInfo.GetDistance reports between its element and the
        // stone, and is a fixed 7 units tall. Together with the rotation above, this stretches it
        // toward the stone.
        float distance = GetSceneInfo.GetDistance(pos_1, pos_0);
        PlayTips_3.FindChild("HiddenElement/1/Slider").GetComponent<RectTransform>().sizeDelta = new Vector2(distance, 7);
        distance = GetSceneInfo.GetDistance(pos_2, pos_0);
        PlayTips_3.FindChild("HiddenElement/2/Slider").GetComponent<RectTransform>().sizeDelta = new Vector2(distance, 7);
        distance = GetSceneInfo.GetDistance(pos_3, pos_0);
        PlayTips_3.FindChild("HiddenElement/3/Slider").GetComponent<RectTransform>().sizeDelta = new Vector2(distance, 7);

    }

    /// <summary>
    /// 判断是否显示红点
    /// </summary>
    /// <returns></returns>
    public bool IsShowRedPoint()
    {
        // Returns false in two cases: during TimeInterval 1 before the lizard man is shown, or
        // when race 10001 is missing or below max_unit_num from monster_grow row 10001. Otherwise
        // it returns true. Example: Num 3 with a maximum of 5 gives false. isShow itself never
        // changes.
        bool isShow = true;
        if (worldInfo.TimeInterval == 1 && !ThisExplorationSchedule.LizardManIsShow)
        {
            return false;
        }

        if (!RaceDic.ContainsKey("" + 10001) || RaceDic["" + 10001].Num < CSV.monster_grow.Get(10001).max_unit_num)//未满级
        {
            return false;
        }
        return isShow;
    }

    /// <summary>
    /// 判断是否闪烁
    /// </summary>
    private void SetMapElementFlicker()
    {
        // For each of six elements, FlickerTimes is -1 until its click flag is set and 0
        // afterwards. Click handlers set the flag and then call this again, so the change shows at
        // once. Otherwise it only runs in Start.
        if (!ThisExplorationSchedule.IsClickBoss_1000)
        {
            PlayTips_1.FindChild("1000").GetComponent<ImageFlicker>().FlickerTimes = -1;
        }
        else
        {
            PlayTips_1.FindChild("1000").GetComponent<ImageFlicker>().FlickerTimes = 0;
        }

        if (!ThisExplorationSchedule.IsClickBoss_1011)
        {
            PlayTips_2.FindChild("1011").GetComponent<ImageFlicker>().FlickerTimes = -1;
        }
        else
        {
            PlayTips_2.FindChild("1011").GetComponent<ImageFlicker>().FlickerTimes = 0;
        }
        if (!ThisExplorationSchedule.IsClickDataConsole)
        {
            PlayTips_2.FindChild("DataConsole").GetComponent<ImageFlicker>().FlickerTimes = -1;
        }
        else
        {
            PlayTips_2.FindChild("DataConsole").GetComponent<ImageFlicker>().FlickerTimes = 0;
        }
        if (!ThisExplorationSchedule.IsClickAltars)
        {
            PlayTips_2.FindChild("Altars").GetComponent<ImageFlicker>().FlickerTimes = -1;
        }
        else
        {
            PlayTips_2.FindChild("Altars").GetComponent<ImageFlicker>().FlickerTimes = 0;
        }
        if (!ThisExplorationSchedule.IsClickStone)
        {
            PlayTips_3.FindChild("Stone").GetComponent<ImageFlicker>().FlickerTimes = -1;
        }
        else
        {
            PlayTips_3.FindChild("Stone").GetComponent<ImageFlicker>().FlickerTimes = 0;
        }
        if (!ThisExplorationSchedule.IsClickBridge)
        {
            PlayTips_2.FindChild("Bridge").GetComponent<ImageFlicker>().FlickerTimes = -1;
        }
        else
        {
            PlayTips_2.FindChild("Bridge").GetComponent<ImageFlicker>().FlickerTimes = 0;
        }

    }


    /// <summary> 初始化地图元素 </summary>
    private void InitMapElement()
    {
        // While HiddenElementPanel or EnergyLockPanel is active, the map is not refreshed at all.
        // Fill animations and sun rotation pause until the panel closes.
        if (LoadPanel.PanelIsActive("HiddenElementPanel") || LoadPanel.PanelIsActive("EnergyLockPanel"))
        {
            return;
        }
        else
        {
            // If IsSearchStone is set, every area, the island and its fog are hidden. Otherwise
            // boss 1011 is checked before boss 1000, so killing 1011 always leads to the stone
            // area whatever else is recorded.
            if (!ThisExplorationSchedule.IsSearchStone)
            {
                if (ThisExplorationSchedule.KillBossID.Contains(1011))
                {
                    transform.FindChild("IsLandFog").gameObject.SetActive(false);
                    transform.FindChild("Island").gameObject.SetActive(false);

                    PlayTips_1.gameObject.SetActive(false);
                    PlayTips_2.gameObject.SetActive(false);

                    InitPlayTips_3();

                }
                else
                {
                    PlayTips_3.gameObject.SetActive(false);
                    if (ThisExplorationSchedule.KillBossID.Contains(1000))
                    {
                        PlayTips_1.gameObject.SetActive(false);                    
                        InitPlayTips_2();                      
                    }
                    else
                    {
                        PlayTips_2.gameObject.SetActive(false);
                        InitPlayTips_1();                       
                    }
                    
                }

            }
            else
            {
                PlayTips_1.gameObject.SetActive(false);
                PlayTips_2.gameObject.SetActive(false);
                PlayTips_3.gameObject.SetActive(false);
                transform.FindChild("IsLandFog").gameObject.SetActive(false);
                transform.FindChild("Island").gameObject.SetActive(false);
            }             
         
        }
    }

    /// <summary>
    /// 初始化岩洞
    /// </summary>
    private void InitPlayTips_1()
    {
        // These are the butterfly connector bars whose fillAmount animates below.
        Image redpoint1 = PlayTips_1.FindChild("Butterflies/Slider_1").GetComponent<Image>();
        Image redpoint2 = PlayTips_1.FindChild("Butterflies/Slider_2").GetComponent<Image>();

        // The cave area is visible only in TimeInterval 0 or once the lizard man has appeared. In
        // any other case the whole area is hidden.
        if (worldInfo.TimeInterval == 0 || ThisExplorationSchedule.LizardManIsShow)
        {
            PlayTips_1.gameObject.SetActive(true);
            // The butterflies and red points are hidden on every frame first, and then re-enabled
            // by whichever branch applies. This prevents a state from a previous frame from
            // lingering.
            PlayTips_1.FindChild("Butterflies").gameObject.SetActive(false);
            PlayTips_1.FindChild("RetPoint_1").gameObject.SetActive(false);
            PlayTips_1.FindChild("RetPoint_2").gameObject.SetActive(false);
            if (ThisExplorationSchedule.IsShowButterfly)
            {
                PlayTips_1.FindChild("Butterflies").gameObject.SetActive(true);                          
                if (ThisExplorationSchedule.LizardManIsShow)
                {                   
                    // Once the lizard man is shown, everything appears in its final state: both
                    // points use the completed sprite, boss 1000 is visible, and both bars are
                    // full.
                    PlayTips_1.FindChild("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_2");
                    PlayTips_1.FindChild("RetPoint_1").gameObject.SetActive(true);
                    PlayTips_1.FindChild("RetPoint_2").gameObject.SetActive(true);
                    PlayTips_1.FindChild("RetPoint_1").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
                    PlayTips_1.FindChild("RetPoint_2").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
                    PlayTips_1.FindChild("1000").gameObject.SetActive(true);
                    redpoint1.fillAmount = 1;
                    redpoint2.fillAmount = 1;
                }
                else
                {
                    PlayTips_1.FindChild("1000").gameObject.SetActive(false);
                    if (ThisExplorationSchedule.IsViewTrackerResult)
                    {
                        PlayTips_1.FindChild("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_1");
                        // The red points appear only when IsShowRedPoint is true. The sprites
                        // below are still chosen either way, so hidden points already carry the
                        // right sprite when they appear.
                        if (IsShowRedPoint())
                        {
                            PlayTips_1.FindChild("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_2");
                            PlayTips_1.FindChild("RetPoint_1").gameObject.SetActive(true);
                            PlayTips_1.FindChild("RetPoint_2").gameObject.SetActive(true);
                        }                      
                        if (!ThisExplorationSchedule.IsFinishLocking_1)
                        {
                            PlayTips_1.FindChild("RetPoint_1").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_4");
                        }
                        else
                        {
                            PlayTips_1.FindChild("RetPoint_1").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
                        }
                        if (!ThisExplorationSchedule.IsFinishLocking_2)
                        {
                            PlayTips_1.FindChild("RetPoint_2").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_4");
                        }
                        else
                        {
                            PlayTips_1.FindChild("RetPoint_2").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
                        }
                        // With both locks finished, each frame adds Time.deltaTime to both bars,
                        // which fills them in about one second. Only the first bar is tested, and
                        // the second moves in step. Once full, LizardManIsShow becomes true, and
                        // the next frame takes the completed branch above.
                        if (ThisExplorationSchedule.IsFinishLocking_1 && ThisExplorationSchedule.IsFinishLocking_2)
                        {
                            if (redpoint1.fillAmount < 1)
                            {
                                redpoint1.fillAmount += Time.deltaTime;
                                redpoint2.fillAmount += Time.deltaTime;
                            }
                            else
                            {
                                ThisExplorationSchedule.LizardManIsShow = true;
                            }
                        }
                    }
                    else
                    {
                        PlayTips_1.FindChild("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_1");
                    }
                }
            }
            else
            {
                PlayTips_1.FindChild("1000").gameObject.SetActive(false);
            }
            
        }
        else
        {
            PlayTips_1.gameObject.SetActive(false);
        }

    }

 
    /// <summary>
    /// 初始化野外
    /// </summary>
    private void InitPlayTips_2()
    {
        // The river area is enabled here, and its children are then switched individually by
        // state.
        PlayTips_2.gameObject.SetActive(true);
        Transform DataConsole = PlayTips_2.FindChild("DataConsole");
        Transform Bridge = PlayTips_2.FindChild("Bridge");
        Transform Turtles = PlayTips_2.FindChild("Turtles");
        Transform Altars = PlayTips_2.FindChild("Altars");
        Transform IsLandFog = transform.FindChild("IsLandFog");
        if (ThisExplorationSchedule.KillBossID.Contains(1011))//已经打败
        {
            DataConsole.gameObject.SetActive(false);
            PlayTips_2.FindChild("1011").gameObject.SetActive(false);
            Bridge.gameObject.SetActive(false);
            for (int i = 1; i <= 4; i++)
            {
                Turtles.FindChild("" + i).gameObject.SetActive(false);
            }
            Altars.gameObject.SetActive(false);
        }
        else
        {
            // Below the maximum level the sprite is named by level, so level 1 gives "Bridge_1".
            // At or above the maximum it is always "Bridge_3".
            int BridgeLv = ThisExplorationSchedule.BridgeLv;

            if (BridgeLv < ThisExplorationSchedule.MaxBridgeLv)
            {
                Bridge.GetComponent<Image>().sprite = LoadSprite.GetMapElement("Bridge_" + BridgeLv);
            }
            else
            {
                Bridge.GetComponent<Image>().sprite = LoadSprite.GetMapElement("Bridge_3");
            }
            
            // At the maximum bridge level, the island fog and data console are hidden. The
            // summoning flag then chooses between two sets: turtles and altar, or boss 1011 with
            // the turtles and altar hidden.
            if (ThisExplorationSchedule.BridgeLv >= ThisExplorationSchedule.MaxBridgeLv)//桥满级了            
            {
                IsLandFog.gameObject.SetActive(false);
                DataConsole.gameObject.SetActive(false);
                if (!ThisExplorationSchedule.IsSummoningMutantLizardMan)
                {
                    PlayTips_2.FindChild("1011").gameObject.SetActive(false);
                    Bridge.gameObject.SetActive(true);
                    SetTurtlesImage();
                    for (int i = 1; i <= 4; i++)
                    {
                        // TurtlesList is indexed 0 to 3 for children "1" to "4", so it needs at
                        // least four entries. Dead turtles are hidden.
                        if (!ThisExplorationSchedule.TurtlesList[i-1].Turtles_IsDead)
                        {
                            Turtles.FindChild("" + i).gameObject.SetActive(true);
                        }
                        else
                        {
                            Turtles.FindChild("" + i).gameObject.SetActive(false);
                        }
                    }
                    Altars.gameObject.SetActive(true);
                }
                else
                {
                    PlayTips_2.FindChild("1011").gameObject.SetActive(true);
                    Bridge.gameObject.SetActive(true);
                    for (int i = 1; i <= 4; i++)
                    {                       
                            Turtles.FindChild("" + i).gameObject.SetActive(false);                       
                    }
                    Altars.gameObject.SetActive(false);
                }

            }
            else
            {
                PlayTips_2.FindChild("1011").gameObject.SetActive(false);
                // DisperseContinueTime is multiplied by 3600 before the elapsed difference is
                // subtracted. Example: 2, world 10000, start 3000 gives 7200 - 7000 = 200, so
                // dispersal continues. A start of 2000 gives -800, which clears IsDisperse and
                // IsClickBridge. long.Parse throws on non-numeric time strings.
                long CurrentTimeInterval = ThisExplorationSchedule.DisperseContinueTime * 3600 - (long.Parse(worldInfo.WorldTime) - long.Parse(ThisExplorationSchedule.DisperseStartTime));//冷却时间
                if (CurrentTimeInterval < 0)
                {
                    ThisExplorationSchedule.IsDisperse = false;
                    ThisExplorationSchedule.IsClickBridge = false;
                }
                DataConsole.gameObject.SetActive(true);
                // While dispersal is active, the fog is hidden and the bridge is shown. Otherwise
                // the fog covers the area and the bridge is hidden.
                if (ThisExplorationSchedule.IsDisperse)
                {
                    IsLandFog.gameObject.SetActive(false);
                    Bridge.gameObject.SetActive(true);
                }
                else
                {
                    IsLandFog.gameObject.SetActive(true);
                    Bridge.gameObject.SetActive(false);
                }
            }

        }

    }

    /// <summary>
    /// 设置海龟的图片
    /// </summary>
    private void SetTurtlesImage()
    {
        // Each turtle sprite is loaded by the res_id of the monster_riddle_def row for that
        // turtle's Turtles_ID. A missing row leaves the previous sprite. SetNativeSize then
        // resizes the image to the sprite. This runs every frame in that branch.
        Transform Turtles = PlayTips_2.FindChild("Turtles");
        for (int i=0;i< 4; i++)
        {
            CSV.monster_riddle_def monster_riddle_def = CSV.monster_riddle_def.Get(ThisExplorationSchedule.TurtlesList[i].Turtles_ID);
            if (monster_riddle_def != null)
            {
                Turtles.FindChild("" + (i+1)).GetComponent<Image>().sprite = LoadSprite.GetMapElement("" + monster_riddle_def.res_id);
                Turtles.FindChild("" + (i+1)).GetComponent<Image>().SetNativeSize();
            }               
        }
    }

    /// <summary>
    /// 初始化石板
    /// </summary>
    private void InitPlayTips_3()
    {
        // With the stone already searched, the stone, sun, hidden elements and island are hidden.
        // Otherwise the display depends on whether the stone platform has been revealed.
        PlayTips_3.gameObject.SetActive(true);
        if (ThisExplorationSchedule.IsSearchStone)
        {
            PlayTips_3.FindChild("Stone").gameObject.SetActive(false);
            PlayTips_3.FindChild("Sunshine").gameObject.SetActive(false);
            PlayTips_3.FindChild("HiddenElement/1").gameObject.SetActive(false);
            PlayTips_3.FindChild("HiddenElement/2").gameObject.SetActive(false);
            PlayTips_3.FindChild("HiddenElement/3").gameObject.SetActive(false);
            transform.FindChild("Island").gameObject.SetActive(false);

        }
        else
        {
            Image redpoint1 = PlayTips_3.FindChild("HiddenElement/1/Slider").GetComponent<Image>();
            Image redpoint2 = PlayTips_3.FindChild("HiddenElement/2/Slider").GetComponent<Image>();
            Image redpoint3 = PlayTips_3.FindChild("HiddenElement/3/Slider").GetComponent<Image>();
            // Once the platform has been revealed, everything is fixed in its completed state:
            // full bars, sprite "2", no flicker and no sun.
            if (ThisExplorationSchedule.StonePlatformIsShow)
            {
                PlayTips_3.FindChild("Stone").gameObject.SetActive(true);
                redpoint1.fillAmount = 1;
                redpoint2.fillAmount = 1;
                redpoint3.fillAmount = 1;
                PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");

                PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
                PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
                PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;

                PlayTips_3.FindChild("Sunshine").gameObject.SetActive(false);
            }
            else
            {
                PlayTips_3.FindChild("Stone").gameObject.SetActive(false);
                UpdateSunshine();
                // When all three props are locked, the bars grow by Time.deltaTime per frame,
                // taking about one second. When the first bar is full, StonePlatformIsShow is set,
                // and later frames take the revealed branch.
                if (ThisExplorationSchedule.Prop_1_IsLock && ThisExplorationSchedule.Prop_2_IsLock && ThisExplorationSchedule.Prop_3_IsLock)
                {
                    if (redpoint1.fillAmount < 1)
                    {
                        redpoint1.fillAmount += Time.deltaTime;
                        redpoint2.fillAmount += Time.deltaTime;
                        redpoint3.fillAmount += Time.deltaTime;
                    }
                    else
                    {
                        ThisExplorationSchedule.StonePlatformIsShow = true;
                    }
                }
            }
           
        }
       
    }


    /// <summary>
    /// 更新太阳的位置
    /// </summary>
    private void UpdateSunshine()
    {
        Transform Sunshine = PlayTips_3.FindChild("Sunshine");

        // The sun appears only during TimeInterval 1 with equipment slot 1 holding item id 10000.
        // The taskbar update with 109 is repeated on every frame while this holds.
        if (hero.EquipArray[1] != null && hero.EquipArray[1].ID == 10000 && worldInfo.TimeInterval == 1)
        {
            TaskbarModule.UpdateTaskbarState_Type104_109(109);

            Sunshine.gameObject.SetActive(true);
        }
        else
        {
            Sunshine.gameObject.SetActive(false);
        }

        if (Sunshine.gameObject.activeSelf)
        {
            // Device tilt accumulates into the z angle each frame. Unity reports localEulerAngles
            // in the range 0 to 360. Values from 200 up to 280 snap to 280, and values up to 200
            // snap to 0. This keeps the angle between 280 and 360. Example: 359 + 2 wraps to 1 and
            // snaps to 0, while 281 - 3 = 278 snaps to 280.
            Sunshine.localEulerAngles = new Vector3(0, 0, (Sunshine.localEulerAngles.z) + Input.acceleration.x);
            if (Sunshine.localEulerAngles.z < 280)
            {
                if (Sunshine.localEulerAngles.z > 200)
                {
                    Sunshine.localEulerAngles = new Vector3(0, 0, 280);
                }
                else
                {
                    Sunshine.localEulerAngles = new Vector3(0, 0, 0);
                }               
            }
          
            // Projects a ray from the sun to the bottom edge at -WindowHight/2. 57.29578 is
            // degrees per radian. Example: z = 315 gives tan(45°) = 1, so from (615, 316) with
            // height 750 the ray drops 691 units and lands at x = 615 - 691 = -76.
            Vector2 pos2 = new Vector2(Sunshine.localPosition.x - (Sunshine.localPosition.y + WindowHight / 2) * Mathf.Tan((360 - Sunshine.localEulerAngles.z) / 57.29578f), -WindowHight / 2);
            PlayTips_3.FindChild("Sunshine2").localPosition = pos2;

            CSV.stone_table_def stonetabledef = CSV.stone_table_def.Get(1);

            if (!ThisExplorationSchedule.Prop_1_IsLock)
            {
                PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("1");
                // An unlocked element is shown and set to flicker only while its stone_table_def
                // position lies within position_r of the beam segment. Otherwise it is hidden, so
                // moving the beam away hides it again.
                if (pointToLine(Sunshine.localPosition, pos2, new Vector2(stonetabledef.position_1_x, stonetabledef.position_1_y)) <= stonetabledef.position_r)
                {
                    PlayTips_3.FindChild("HiddenElement/1").gameObject.SetActive(true);
                    PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = -1;
                }
                else
                {
                    PlayTips_3.FindChild("HiddenElement/1").gameObject.SetActive(false);

                }
            }
            else
            {
                // A locked prop is always shown steady with sprite "2", whatever the beam's
                // position.
                PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/1").gameObject.SetActive(true);
                PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
            }
            if (!ThisExplorationSchedule.Prop_2_IsLock)
            {
                PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("1");
                if (pointToLine(Sunshine.localPosition, pos2, new Vector2(stonetabledef.position_2_x, stonetabledef.position_2_y)) <= stonetabledef.position_r)
                {
                    PlayTips_3.FindChild("HiddenElement/2").gameObject.SetActive(true);
                    PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = -1;
                }
                else
                {
                    PlayTips_3.FindChild("HiddenElement/2").gameObject.SetActive(false);

                }
            }
            else
            {
                PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/2").gameObject.SetActive(true);
                PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
            }
            if (!ThisExplorationSchedule.Prop_3_IsLock)
            {
                PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("1");
                if (pointToLine(Sunshine.localPosition, pos2, new Vector2(stonetabledef.position_3_x, stonetabledef.position_3_y)) <= stonetabledef.position_r)
                {
                    PlayTips_3.FindChild("HiddenElement/3").gameObject.SetActive(true);
                    PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = -1;
                }
                else
                {
                    PlayTips_3.FindChild("HiddenElement/3").gameObject.SetActive(false);

                }
            }
            else
            {
                PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/3").gameObject.SetActive(true);
                PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
            }
        }
        else
        {
            // Without the sun, only locked props are visible, and unlocked ones stay hidden.
            if (ThisExplorationSchedule.Prop_1_IsLock)
            {
                PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/1").gameObject.SetActive(true);
                PlayTips_3.FindChild("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
            }
            else
            {
                PlayTips_3.FindChild("HiddenElement/1").gameObject.SetActive(false);
            }
            if (ThisExplorationSchedule.Prop_2_IsLock)
            {
                PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/2").gameObject.SetActive(true);
                PlayTips_3.FindChild("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
            }
            else
            {
               
                PlayTips_3.FindChild("HiddenElement/2").gameObject.SetActive(false);
            }
            if (ThisExplorationSchedule.Prop_3_IsLock)
            {
                PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
                PlayTips_3.FindChild("HiddenElement/3").gameObject.SetActive(true);
                PlayTips_3.FindChild("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
            }
            else
            {               
                PlayTips_3.FindChild("HiddenElement/3").gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// 计算两点距离
    /// </summary>
    private  float lineSpace(float x1, float y1, float x2, float y2)
    {
        // Euclidean distance. Example: (0,0) to (3,4) gives 5.
        float lineSpace = 0;
        lineSpace = Mathf.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        return lineSpace;
    }

    /// <summary>
    /// 点到直线的距离
    /// </summary>
    /// <param name="p1">线的第一个点位置</param>
    /// <param name="p2">线的第二个点位置</param>
    /// <param name="p0">我们要求距离的点的位置</param>
    /// <returns></returns>
    private  double pointToLine(Vector2 p1, Vector2 p2, Vector2 p0)
    {
        // Measures the distance to the segment p1–p2, not to the infinite line. If p0 is on an
        // endpoint the result is 0. A zero-length segment gives the distance to p1. An obtuse
        // angle at either endpoint gives the distance to the nearer endpoint. Otherwise the
        // triangle height from Heron's area is used. Example: p1 (0,0), p2 (4,0), p0 (2,3) gives a
        // height of 12/4 = 3.
        float space = 0;
        float a, b, c;
        a = lineSpace(p1.x, p1.y, p2.x, p2.y);// 线段的长度
        b = lineSpace(p1.x, p1.y, p0.x, p0.y);// (x1,y1)到点的距离
        c = lineSpace(p2.x, p2.y, p0.x, p0.y);// (x2,y2)到点的距离
        if (c <= 0.000001 || b <= 0.000001)
        {
            space = 0;
            return space;
        }
        if (a <= 0.000001)
        {
            space = b;
            return space;
        }
        if (c * c >= a * a + b * b)
        {
            space = b;
            return space;
        }
        if (b * b >= a * a + c * c)
        {
            space = c;
            return space;
        }
        float p = (a + b + c) / 2;// 半周长
        float s = Mathf.Sqrt(p * (p - a) * (p - b) * (p - c));// 海伦公式求面积
        space = 2 * s / a;// 返回点到线的距离（利用三角形面积公式求高）
        return space;
    }

    /// <summary>
    /// 开启章节
    /// </summary>
    public void OpenChapter()
    {
        // Resets the hero's move state to None. The fog child named by the open chapter id becomes
        // nearly transparent, at an alpha of 5/255.
        PlayerData.Me.GetHero().MoveState.state = PlayerState.None;
        transform.FindChild("Fog/" + hero.NowOpenChapterID).GetComponent<Image>().color = new Color(1, 1, 1, 5.0f/255.0f);
    }
    #endregion
    #region 单击事件        ------------------------------------------>>
    public void OnClickFog(GameObject btn)
    {
        // This handler and OnClickHome also require ListenMouseClick to allow the click. The other
        // handlers check only the timeout.
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // The button name must be a chapter id, or int.Parse throws. Example: with
            // NowOpenChapterID 3, clicking "2" opens the scene list, and clicking "5" shows the
            // open preview or the description, depending on is_open in row 5.
            int temp = int.Parse( btn.name);
            if (PlayerData.Me.GetHero().NowOpenChapterID >= temp)
            {
                // Init is called on the new panel's Me straight after AddPanel, so that instance
                // must be available by then. The same pattern appears in the handlers below.
                LoadPanel.AddPanel("ChapterSceneListPanel");
                ChapterSceneListPanel.Me.Init(temp);
            }
            else
            {
                CSV.instance_chapter_def instancechapterdef = CSV.instance_chapter_def.Get(temp);
                if (instancechapterdef.is_open == 1)//有开启预览
                {
                    LoadPanel.AddPanel("ChapterOpenPanel");
                    ChapterOpenPanel.Me.Init(temp);
                }
                else//关卡描述
                {
                    LoadPanel.AddPanel("ChapterDescPanel");
                    ChapterDescPanel.Me.Init(temp);
                }
            }

        }
    }
    public void OnClickHome()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Opens scene info for id 1000, the same instance_def row that positions Home.
            LoadPanel.AddPanel("SceneInfoPanel");
            SceneInfoPanel.Me.Init(1000);
        }
    }

    /// <summary> 蝴蝶 </summary>
    public void OnClickButterflies()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // Ignored once the lizard man has appeared, like both red point handlers.
        if (ThisExplorationSchedule.LizardManIsShow)
            return;

        // After the tracker result is viewed and the red point condition holds, a tips panel opens
        // with descriptions 269 and 265. Otherwise the tracker panel opens.
        if (ThisExplorationSchedule.IsViewTrackerResult && IsShowRedPoint())
        {
            LoadPanel.AddPanel("PlayTipsPanel");
            PlayTipsPanel.Me.Init(DescFormat.GetWorldStockDesc(269), DescFormat.GetWorldStockDesc(265));
        }
        else
        {
            LoadPanel.AddPanel("TrackerPanel");
        }

    }

    /// <summary>
    /// 红点1
    /// </summary>
    public void OnClickRetPoint_1()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        if (ThisExplorationSchedule.LizardManIsShow)
            return;
        // While EnergyLockPanel is active, InitMapElement returns early. The cave area is frozen
        // until the panel closes.
        LoadPanel.AddPanel("EnergyLockPanel");
        EnergyLockPanel.Me.Init(1);

    }

    /// <summary>
    /// 红点2
    /// </summary>
    public void OnClickRetPoint_2()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        if (ThisExplorationSchedule.LizardManIsShow)
            return;
        LoadPanel.AddPanel("EnergyLockPanel");
        EnergyLockPanel.Me.Init(2);

    }

    /// <summary>
    /// 单击Boss
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickBoss(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // The button name is the boss id. Only 1000 and 1011 set a click flag, and any other id
        // just opens the info panel. Flicker is refreshed before the panel opens.
        int id = int.Parse( btn.name);
        if(id == 1000)
        {
            ThisExplorationSchedule.IsClickBoss_1000 = true;
        }
        else if(id == 1011)
        {
            ThisExplorationSchedule.IsClickBoss_1011 = true;
        }
        SetMapElementFlicker();
        LoadPanel.AddPanel("BossInfoPanel");
        BossInfoPanel.Me.Init(id);


    }

    /// <summary>
    /// 单击数据控制台
    /// </summary>
    public void OnClickDataConsole()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // The flag is set before SetMapElementFlicker reads it, so the console stops flickering
        // immediately.
        ThisExplorationSchedule.IsClickDataConsole = true;
        SetMapElementFlicker();
        LoadPanel.AddPanel("DigitalConsolePanel");
    }

    /// <summary>
    /// 单击渡桥
    /// </summary>
    public void OnClickBridge()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // The dispersal timeout in InitPlayTips_2 clears this flag again.
        ThisExplorationSchedule.IsClickBridge = true;
        SetMapElementFlicker();
        LoadPanel.AddPanel("BridgePanel");
    }

    /// <summary>
    /// 单击渡桥海龟
    /// </summary>
    public void OnClickTurtles(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // The button name is the turtle index, 1 to 4, matching the child names.
        int index = int.Parse( btn.name);
        LoadPanel.AddPanel("TurtlesPanel");
        TurtlesPanel.Me.Init(index);

    }

    /// <summary>
    /// 单击祭坛
    /// </summary>
    public void OnClickAltars()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // The flag is set before the refresh, so the altar's FlickerTimes becomes 0.
        ThisExplorationSchedule.IsClickAltars = true;
        SetMapElementFlicker();
        LoadPanel.AddPanel("AltarsPanel");
    }

    /// <summary>
    /// 单击隐藏元素
    /// </summary>
    public void OnClickHiddenElement(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // The button name is the prop number. While HiddenElementPanel is open, InitMapElement
        // does nothing.
        int prop = int.Parse( btn.name);
        LoadPanel.AddPanel("HiddenElementPanel");
        HiddenElementPanel.Me.Init(prop);


    }

    /// <summary>
    /// 单击石板台
    /// </summary>
    public void OnClickStoneTable()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        // The flag is set before the refresh, so the stone's FlickerTimes becomes 0 before the
        // drop panel opens.
        ThisExplorationSchedule.IsClickStone = true;
        SetMapElementFlicker();
        LoadPanel.AddPanel("StoneDropPanel");
    }
    #endregion


    /// <summary>
    /// Every frame re-evaluates which area is shown. This per-frame call is also what advances the
    /// Time.deltaTime fills and the tilt-driven sun angle.
    /// </summary>
    void Update()
    {
        InitMapElement();
    }

}
