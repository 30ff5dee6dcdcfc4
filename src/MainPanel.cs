/*
 * Drives the always-on main game HUD: hero attribute bars, season, weather, temperature and clock,
 * full-moon and home-invasion widgets, function buttons, tutorial guide markers, and a UV-ray
 * countdown. Awake caches child transforms and PlayerData objects; Start lays the corner groups
 * out from the canvas size and fills labels; Update then refreshes the time-driven widgets every
 * frame unless TimeSchedule reports a pause. Other panels reach the single instance through Me to
 * call the public refresh methods, and GuidePanel asks it for guide target positions. Nearly every
 * click handler first checks that time is not paused and that ListenMouseClick allows button
 * clicks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainPanel : MonoBehaviour
{
    /// <summary>
    /// Shop state read by UpdateLimitShop each frame to show or hide the limited shop button.
    /// </summary>
    private FileShopInfo ThisFileShopInfo;

    /// <summary>
    /// Third gate in most click handlers; in this class it is only set by its initializer.
    /// </summary>
    private bool IsCanClickBtn = true;

    /// <summary>
    /// Cached once in Awake from PlayerData; the bar and buff refreshes read this same object
    /// later, so they see its current values without fetching it again.
    /// </summary>
    private HeroInfo hero;
    /// <summary>
    /// Supplies season, weather, temperatures and WorldTime, a string of seconds parsed with
    /// long.Parse by every time computation here.
    /// </summary>
    private WorldBaseInfo WorldInfor;
    private HomeInvasionInfo hInvasionInfo;
    private SkinInfo ThisSkinInfo;


    private Transform UpLeftTrans;
    private Transform UpRightTrans;
    private Transform DownRightTrans;


    /// <summary>
    /// Its state flag decides whether the full-moon widget is shown, and its start time and
    /// duration drive the countdown.
    /// </summary>
    private FullMoon fullMoon;
    private Transform fullMoonTrans;
    private Transform HomeInvasionTrans;
    /// <summary>
    /// Page-turn holder; while active it rotates each frame and carries a cloned copy of the
    /// upper-right group named "page".
    /// </summary>
    private Transform TurnThepageTrans;
    /// <summary>
    /// Container whose children are removed at the start of InitBuffHint.
    /// </summary>
    private Transform BuffHintTrans;
    private Transform BuffHintItemTrans;


    private Button Attrib_Hp;
    private Button Attrib_Vigor;
    private Button Attrib_Food;

    private Button World_Season;
    private Button World_Weather;
    private Text World_Time;
    private Button World_Temp;

    private Button Function_Set;
    private Button Function_Achievement;
    private Button Function_Notice;
    private Button Function_Bag;
    private Button Function_Hero;
    private Button Function_Target;
    private Button HomeAdornmentBtn;
    private Button ShopBtn;
    private Button LimitShopBtn;

    /// <summary>
    /// Open and close buttons toggle the same lower-right group; OnClickChelunBtn keeps exactly one
    /// of the two visible.
    /// </summary>
    private Button OpenChilunBtn;
    private Button CloseChilunBtn;
    private Text UltravioletRayHintText;



    /// <summary>
    /// Invisible tutorial targets; each one's click forwards its world position to GuidePanel, and
    /// ShowGuide toggles them by the current GuideID.
    /// </summary>
    private Button Guide_1;
    private Button Guide_2;
    private Button Guide_3;
    private Button Guide_4;
    private Button Guide_100;
    private Button Guide_112;
    private Transform Guide_103;

    /// <summary>
    /// Set in Awake, so Me is null until this panel has awoken.
    /// </summary>
    private static MainPanel ms_me;
    public static MainPanel Me
    {
        get { return MainPanel.ms_me; }
    }

    Vector3 TrunDir = new Vector3(433, 324, 1).normalized;
    /// <summary>
    /// Page-turn rotation in degrees per second.
    /// </summary>
    int TrunSpeed = 180;
    /// <summary>
    /// Alpha change per second for the UV hint flicker; at 1.5 a fade from 0 to 1 takes about 0.67
    /// s, so a full blink takes about 1.33 s.
    /// </summary>
    float FlickerSpeed = 1.5f;

    private ExplorationSchedule ThisExplorationSchedule;

    /// <summary>
    /// Caches every child used later by path, so renaming a child in the prefab breaks the matching
    /// FindChild lookup with a null reference. PlayerData must already hold its data, because the
    /// hero, world, invasion, moon, skin, shop and exploration objects are taken here only once.
    /// </summary>
    void Awake()
    {

        // Assigned before any lookup so other code can reach the panel through Me as early as
        // possible.
        ms_me = this;
        UpLeftTrans = transform.FindChild("UpLeft");
        UpRightTrans = transform.FindChild("UpRight");
        DownRightTrans = transform.FindChild("RightDown");
        OpenChilunBtn = transform.FindChild("chilun").GetComponent<Button>();
        // The close button lives inside the lower-right group, while the open button sits directly
        // under the panel; this lets one stay visible while the group is hidden.
        CloseChilunBtn = DownRightTrans.FindChild("chilun").GetComponent<Button>();

        Attrib_Hp = transform.FindChild("UpLeft/Hp").GetComponent<Button>();
        Attrib_Vigor = transform.FindChild("UpLeft/Vigor").GetComponent<Button>();
        Attrib_Food = transform.FindChild("UpLeft/Food").GetComponent<Button>();
        BuffHintTrans = transform.FindChild("UpLeft/BuffHintList");
        BuffHintItemTrans = transform.FindChild("UpLeft/BuffItem");

        TurnThepageTrans = transform.FindChild("TurnThepage");
        fullMoonTrans = transform.FindChild("UpRight/FullMoon");
        World_Season = transform.FindChild("UpRight/Season").GetComponent<Button>();
        World_Weather = transform.FindChild("UpRight/Weather").GetComponent<Button>();
        World_Time = transform.FindChild("UpRight/Time").GetComponent<Text>();
        World_Temp = transform.FindChild("UpRight/Temp").GetComponent<Button>();
        HomeInvasionTrans = transform.FindChild("UpRight/HomeInvasion");

        Function_Set = transform.FindChild("RightDown/Set").GetComponent<Button>();
        Function_Achievement = transform.FindChild("RightDown/Achievement").GetComponent<Button>();
        Function_Notice = transform.FindChild("RightDown/Notice").GetComponent<Button>();
        Function_Bag = transform.FindChild("RightDown/Bag").GetComponent<Button>();
        Function_Hero = transform.FindChild("RightDown/Hero").GetComponent<Button>();
        Function_Target = transform.FindChild("RightDown/Target").GetComponent<Button>();
        HomeAdornmentBtn = transform.FindChild("HomeAdornment").GetComponent<Button>();
        ShopBtn = UpLeftTrans.FindChild("Shop").GetComponent<Button>();
        LimitShopBtn = UpLeftTrans.FindChild("LimitShop").GetComponent<Button>();

        Guide_1 = transform.FindChild("Guide_1").GetComponent<Button>();
        Guide_2 = UpLeftTrans.FindChild("Guide_2").GetComponent<Button>();
        Guide_3 = UpRightTrans.FindChild("Guide_3").GetComponent<Button>();
        Guide_4 = DownRightTrans.FindChild("Guide_4").GetComponent<Button>();
        Guide_100 = transform.FindChild("Guide_100").GetComponent<Button>();
        Guide_112 = transform.FindChild("Guide_112").GetComponent<Button>();
        Guide_103 = transform.FindChild("Guide_103");

        hero = PlayerData.Me.GetHero();
        WorldInfor = PlayerData.Me.GetWorldInfo() as WorldBaseInfo;
        hInvasionInfo = PlayerData.Me.GethomeInvasion() as HomeInvasionInfo;
        fullMoon = PlayerData.Me.GetFullMoon() as FullMoon;
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
        ThisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        UltravioletRayHintText = transform.FindChild("UltravioletRayHint").GetComponent<Text>();
    }
    /// <summary>
    /// Runs after Awake, so all cached references exist. It positions widgets relative to the
    /// canvas edges, fills localized labels and current values, wires the guide and toggle buttons,
    /// and starts with the lower-right group open.
    /// </summary>
    void Start()
    {
        MainApp.Me.IsStart();
        // Canvas size in canvas units; the positions below are offsets from its edges, with the
        // origin at the center.
        float width = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float height = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        float val = 0;
        // On the listed device models every edge offset is pushed 50 units further inward.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            val = 50;
        }

        // Example: width 1334 gives x = -667 + 132 = -535, or -485 with the 50 inset; y is 53
        // below the top edge.
        UpLeftTrans.localPosition = new Vector3(-width / 2 + (132 + val), height / 2 - 53);
        UpRightTrans.localPosition = new Vector3(width / 2 - (98 + val), height / 2 - 61);
        // Mirrors the upper-right group's x into the invasion widget, which is a child of that
        // group, keeping its own y.
        HomeInvasionTrans.localPosition = new Vector3(-UpRightTrans.localPosition.x, HomeInvasionTrans.localPosition.y);
        transform.FindChild("Retracted").localPosition = new Vector3(width / 2 - (20 + val), height / 2 - 24);
        DownRightTrans.localPosition = new Vector3(width / 2 - (280 + val), -height / 2 + 50);
        OpenChilunBtn.transform.localPosition = new Vector3(width / 2 - (32 + val), -height / 2 + 23.5f);
        TurnThepageTrans.localPosition = new Vector3(width / 2 - (10 + val), height / 2 - 142);
        UltravioletRayHintText.transform.localPosition = new Vector3(-width / 2 + (92 + val), -height / 2 + 43);
        HomeAdornmentBtn.transform.localPosition = new Vector3(-width / 2 + (52 + val), -height / 2 + 258);
        // Label text comes from the localized description table; ReSetText repeats these
        // assignments when the language changes.
        HomeAdornmentBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(441);
        ShopBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(690);
        LimitShopBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(430);
        SetAttribName();
        SetButtonName();
        InitAttribInfo();
        InitWeather();
        InitTime();
        InitBuffHint();
        Function_Hero.GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(hero.ID);
        Function_Hero.GetComponent<Image>().SetNativeSize();
        SetHeroHeadFrame();


        // Each guide button reports its own world position, so GuidePanel can act at the spot that
        // was tapped.
        Guide_1.onClick.AddListener(() =>
        {
            GuidePanel.Me.OnClickGuide(Guide_1.transform.position);
        });
        Guide_2.onClick.AddListener(() =>
        {
            GuidePanel.Me.OnClickGuide(Guide_2.transform.position);
        });
        Guide_3.onClick.AddListener(() =>
        {
            GuidePanel.Me.OnClickGuide(Guide_3.transform.position);
        });
        Guide_4.onClick.AddListener(() =>
        {
            GuidePanel.Me.OnClickGuide(Guide_4.transform.position);
        });
        Guide_100.onClick.AddListener(() =>
        {
            GuidePanel.Me.OnClickGuide(Guide_100.transform.position);
        });
        Guide_112.onClick.AddListener(() =>
        {
            GuidePanel.Me.OnClickGuide(Guide_112.transform.position);
        });
        SetRedHint();
        SetHomeInvasionTrans();
        OpenChilunBtn.onClick.AddListener(OnClickChelunBtn);
        CloseChilunBtn.onClick.AddListener(OnClickChelunBtn);
        // Hidden because the lower-right group starts open, and the close button inside it is the
        // visible toggle.
        OpenChilunBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-applies every localized label that Start set once, including the season name. Dynamic
    /// texts such as time and invasion status update on their own in Update.
    /// </summary>
    public void ReSetText()
    {
        HomeAdornmentBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(441);
        ShopBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(690);
        LimitShopBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(430);
        World_Season.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.season.Get(WorldInfor.SeasonID).season_name);
        SetAttribName();
        SetButtonName();
    }

    /// <summary>
    /// Shows the achievement button's red dot only while TaskbarModule reports a finished task;
    /// callers must invoke it again whenever task state changes.
    /// </summary>
    public void SetRedHint()
    {
        if (TaskbarModule.IsHaveFinishTask())
        {
            Function_Achievement.transform.FindChild("Image").gameObject.SetActive(true);

        }
        else
        {
            Function_Achievement.transform.FindChild("Image").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A frame ID of zero means no frame, so the overlay image is hidden; any other ID loads that
    /// frame sprite onto the hero head button.
    /// </summary>
    public void SetHeroHeadFrame()
    {
        if (ThisSkinInfo.HeroHeadFrameID == 0)
        {
            Function_Hero.transform.FindChild("Image").gameObject.SetActive(false);
        }
        else
        {
            Function_Hero.transform.FindChild("Image").gameObject.SetActive(true);
            Function_Hero.transform.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetHeadFrame(ThisSkinInfo.HeroHeadFrameID);
        }
    }

    /// <summary>
    /// Called every unpaused frame. It shows guide markers only while GuidePanel is active: IDs up
    /// to 4 show the four basic markers, 100 shows Guide_100, 114 shows Guide_112, and 105 shows
    /// the Guide_103 arrow. Otherwise every marker is hidden.
    /// </summary>
    private void ShowGuide()
    {
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            if (PlayerData.Me.GetexplorationSchedule().GuideID <= 4)
            {
                Guide_1.gameObject.SetActive(true);
                Guide_2.gameObject.SetActive(true);
                Guide_3.gameObject.SetActive(true);
                Guide_4.gameObject.SetActive(true);
            }
            else
            {
                Guide_1.gameObject.SetActive(false);
                Guide_2.gameObject.SetActive(false);
                Guide_3.gameObject.SetActive(false);
                Guide_4.gameObject.SetActive(false);
            }

            if (PlayerData.Me.GetexplorationSchedule().GuideID == 100)
            {
                Guide_100.gameObject.SetActive(true);
            }
            else
            {
                Guide_100.gameObject.SetActive(false);
            }
            if (PlayerData.Me.GetexplorationSchedule().GuideID == 114)
            {
                Guide_112.gameObject.SetActive(true);
                // Pauses game time as soon as step 114 shows its marker. Update skips its whole
                // body while paused, so ShowGuide stops running until something resumes time.
                TimeSchedule.Me.SetIsTimeOut(true);
            }
            else
            {
                Guide_112.gameObject.SetActive(false);
            }

            if (PlayerData.Me.GetexplorationSchedule().GuideID == 105)
            {
                Guide_103.gameObject.SetActive(true);
            }
            else
            {
                Guide_103.gameObject.SetActive(false);
            }
        }
        else
        {
            Guide_1.gameObject.SetActive(false);
            Guide_2.gameObject.SetActive(false);
            Guide_3.gameObject.SetActive(false);
            Guide_4.gameObject.SetActive(false);

            Guide_100.gameObject.SetActive(false);
            Guide_103.gameObject.SetActive(false);
            Guide_112.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a guide step to a world position for GuidePanel. Steps 101 and 113 share the invasion
    /// widget, and step 105 reuses Guide_1. An unknown ID or a missing button returns the far
    /// off-screen point (-20000, -1000).
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform tr = null;
        if (GuideID == 1)
        {
            if (Guide_1 != null)
            {
                tr = Guide_1.transform;
            }
        }
        else if (GuideID == 2)
        {
            if (Guide_2 != null)
            {
                tr = Guide_2.transform;
            }
        }
        else if (GuideID == 3)
        {
            if (Guide_3 != null)
            {
                tr = Guide_3.transform;
            }
        }
        else if (GuideID == 4)
        {
            if (Guide_4 != null)
            {
                tr = Guide_4.transform;
            }
        }
        else if (GuideID == 14)
        {
            // Bag and Achievement are looked up fresh under the lower-right group, not taken from
            // the cached buttons.
            tr = DownRightTrans.FindChild("Bag");
        }
        else if (GuideID == 32)
        {
            tr = DownRightTrans.FindChild("Achievement");
        }
        else if (GuideID == 100)
        {
            if (Guide_100 != null)
            {
                tr = Guide_100.transform;
            }
        }
        else if (GuideID == 101 || GuideID == 113)
        {
            tr = UpRightTrans.FindChild("HomeInvasion");
        }
        else if (GuideID == 105)
        {
            if (Guide_1 != null)
            {
                tr = Guide_1.transform;
            }
        }
        else if (GuideID == 111)
        {
            // Step 111 first moves Guide_112 onto the first invasion monster's map cell, then
            // returns that spot. The monster list must be non-empty, and the cell's x and y index
            // the map lookup arrays.
            if (Guide_112 != null)
            {
                List<MonsterInfo> MonsterList = PlayerData.Me.GetHomeInvasionMonster();
                Guide_112.transform.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[MonsterList[0].x], MapLatticeData.GetMapCheckY()[MonsterList[0].y]);
                tr = Guide_112.transform;
            }
        }

        if (tr != null)
        {
            return tr.position;
        }
        // Off-screen result for callers when no target exists.
        return new Vector3(-20000, -1000);

    }

    //设置属性的名字：体力，精力，食物
    public void SetAttribName()
    {
        Attrib_Hp.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27);
        Attrib_Vigor.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(28);
        Attrib_Food.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(29);
    }

    private void SetButtonName()
    {
        Function_Set.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(649);
        Function_Achievement.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(32);
        Function_Notice.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(33);
        Function_Bag.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(34);
        Function_Hero.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(35);
        Function_Target.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(36);
    }

    //设置属性的值
    private void InitAttribInfo()
    {
        // Each bar is the current value over the attribute maximum; Hp 30 with a max of 120 gives
        // a fill of 0.25. The casts keep the division in floating point.
        float val_hp;
        val_hp = (float)hero.Hp * 1 / Hero.GetHeroAttrib(1);
        float val_vigor;
        val_vigor = (float)hero.Vigor * 1 / Hero.GetHeroAttrib(2);
        float val_food;
        val_food = (float)hero.Food * 1 / Hero.GetHeroAttrib(3);

        Image image_1 = Attrib_Hp.transform.FindChild("Image").GetComponent<Image>();
        Image image_2 = Attrib_Vigor.transform.FindChild("Image").GetComponent<Image>();
        Image image_3 = Attrib_Food.transform.FindChild("Image").GetComponent<Image>();
        image_1.fillAmount = val_hp;
        image_2.fillAmount = val_vigor;
        image_3.fillAmount = val_food;
    }

    /// <summary>
    /// Rebuilds the buff markers from scratch: it hides all four indicators and clears the buff
    /// list, then shows the matching indicator for each displayable buff. Calling it again after
    /// buffs change gives a correct state with no leftovers.
    /// </summary>
    public void InitBuffHint()
    {
        Attrib_Vigor.transform.FindChild("BuffHint").gameObject.SetActive(false);
        Attrib_Food.transform.FindChild("BuffHint").gameObject.SetActive(false);
        World_Temp.transform.FindChild("BuffHint").gameObject.SetActive(false);
        Attrib_Hp.transform.FindChild("BuffHint").gameObject.SetActive(false);
        DeleteNoUsePanel.DeleteChild(BuffHintTrans, string.Empty);
        foreach (string key in hero.BuffDic.Keys)
        {
            // Buff keys are numeric strings; int.Parse throws on any other key.
            int id = int.Parse(key);
            // Only table rows with is_disp equal to 1 light an indicator; other buffs stay silent.
            if (CSV.role_attribute_buff.Get(id).is_disp == 1)
            {
                // ID bands map to widgets: 1-5 vigor, 6-10 food, 11-20 temperature, 21-30 hp. IDs
                // outside these bands light nothing.
                if (id >= 1 && id <= 5)//精力
                {
                    Attrib_Vigor.transform.FindChild("BuffHint").gameObject.SetActive(true);
                }
                else if (id >= 6 && id <= 10)//食物
                {
                    Attrib_Food.transform.FindChild("BuffHint").gameObject.SetActive(true);
                }
                else if (id >= 11 && id <= 20)//温度
                {
                    World_Temp.transform.FindChild("BuffHint").gameObject.SetActive(true);
                }
                else if (id >= 21 && id <= 30)//体力
                {
                    Attrib_Hp.transform.FindChild("BuffHint").gameObject.SetActive(true);
                }
            }
        }
        // High temperature takes priority over low. When neither state is set, the previous sprite
        // is kept, and SetNativeSize still resizes the image to it.
        if (hero.lifeAttribState.HightTempState > 0)
        {
            World_Temp.transform.FindChild("BuffHint").GetComponent<Image>().sprite = LoadSprite.GetCommen("TempHight");
        }
        else if (hero.lifeAttribState.DownTempState > 0)
        {
            World_Temp.transform.FindChild("BuffHint").GetComponent<Image>().sprite = LoadSprite.GetCommen("TempLow");
        }
        World_Temp.transform.FindChild("BuffHint").GetComponent<Image>().SetNativeSize();
    }

    //刷新体力的值
    public void UpdateAttrib_Hp()
    {
        float val;
        val = (float)hero.Hp * 1 / Hero.GetHeroAttrib(1);
        Image image_1 = Attrib_Hp.transform.FindChild("Image").GetComponent<Image>();
        image_1.fillAmount = val;
        // Refresh entry point for outside callers. Unlike InitAttribInfo, it also turns on the
        // Hint child, which nothing in this class turns off.
        Attrib_Hp.transform.FindChild("Hint").gameObject.SetActive(true);
    }
    //刷新精力的值
    public void UpdateAttrib_Vigor()
    {
        float val;
        val = (float)hero.Vigor * 1 / Hero.GetHeroAttrib(2);
        Image image = Attrib_Vigor.transform.FindChild("Image").GetComponent<Image>();
        image.fillAmount = val;
        Attrib_Vigor.transform.FindChild("Hint").gameObject.SetActive(true);
    }
    //刷新食物的值
    public void UpdateAttrib_Food()
    {
        float val;
        val = (float)hero.Food * 1 / Hero.GetHeroAttrib(3);
        Image image = Attrib_Food.transform.FindChild("Image").GetComponent<Image>();
        image.fillAmount = val;
        Attrib_Food.transform.FindChild("Hint").gameObject.SetActive(true);
    }


    //加载天气和温度
    public void InitWeather()
    {
        World_Season.GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Season_" + WorldInfor.SeasonID);
        World_Season.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.season.Get(WorldInfor.SeasonID).season_name);
        World_Weather.GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Weather_" + WorldInfor.WeatherID);
        if (hero.MoveState.MapID == 1000)
        {
            World_Temp.transform.FindChild("Text").GetComponent<Text>().text = WorldInfor.Temperature_Home + "℃";
        }
        else
        {
            World_Temp.transform.FindChild("Text").GetComponent<Text>().text = WorldInfor.Temperature_Out + "℃";
        }
    }

    //加载游戏内时间
    public void InitTime()
    {
        // Day number is WorldTime / 3600 / 24 with integer division; WorldTime 200000 gives day 2.
        // The clock part follows it.
        World_Time.text = string.Format(DescFormat.GetWorldStockDesc(30), long.Parse(WorldInfor.WorldTime) / 3600 / 24) + TimeFormat.GetTimeFormat_1(long.Parse(WorldInfor.WorldTime), "时分", ":");
    }
    /// <summary>
    /// Rebuilds the clock text only when the second field of the formatted time is a multiple of
    /// 10. Most frames leave the text alone, and the display steps in tens.
    /// </summary>
    private void UpdateTime()
    {
        string TimeString = TimeFormat.GetTimeFormat_1(long.Parse(WorldInfor.WorldTime), "时分", ":");
        // The code depends on GetTimeFormat_1 with ":" giving at least two parts, the second
        // numeric; int.Parse throws otherwise.
        int waiStr = int.Parse(TimeString.Split(':')[1]);
        if (waiStr % 10 == 0)
        {
            World_Time.text = string.Format(DescFormat.GetWorldStockDesc(30), long.Parse(WorldInfor.WorldTime) / 3600 / 24);
            World_Time.text += TimeString;
        }
    }

    private void UpdateLimitShop()
    {
        if (ThisFileShopInfo.LimitShopIsOpen)
        {
            LimitShopBtn.gameObject.SetActive(true);
        }
        else
        {
            LimitShopBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the full-moon widget with its remaining time while the event state is on, and hides it
    /// otherwise.
    /// </summary>
    private void FullMoonState()
    {
        if (fullMoon.state)
        {
            fullMoonTrans.gameObject.SetActive(true);
            // Remaining seconds = Continue * 3600 - elapsed since StartTime. Continue 2 and 3600 s
            // elapsed give 3600; past the end it is clamped to 0.
            long time = fullMoon.Continue * 3600 - (long.Parse(WorldInfor.WorldTime) - long.Parse(fullMoon.StartTime));
            if (time < 0)
            {
                time = 0;
            }
            string TimeString = TimeFormat.GetTimeFormat_1(time, "时分", ":");
            int waiStr = int.Parse(TimeString.Split(':')[1]);
            Text text = fullMoonTrans.FindChild("Image/Text").GetComponent<Text>();
            // The label is refreshed on multiples of 10 in the second field, like the main clock.
            if (waiStr % 10 == 0)
            {
                text.text = DescFormat.GetWorldStockDesc(603) + " " + TimeString;
            }
            else if (text.text == "New Text")
            {
                text.text = DescFormat.GetWorldStockDesc(603) + " " + TimeString;
            }
        }
        else
        {
            fullMoonTrans.gameObject.SetActive(false);
        }
    }

    //点击生命按钮
    public void OnClickHp()
    {
        // Each attribute or world button opens MainAttribInfoPanel with its own page number (1 hp
        // through 7 time). AddPanel must run before Init so that MainAttribInfoPanel.Me exists.
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainAttribInfoPanel");
            MainAttribInfoPanel.Me.Init(1);
        }
    }
    //点击精力按钮
    public void OnClickVigor()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainAttribInfoPanel");
            MainAttribInfoPanel.Me.Init(2);
        }
    }
    //点击食物按钮
    public void OnClickFood()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainAttribInfoPanel");
            MainAttribInfoPanel.Me.Init(3);
        }
    }
    //点击季节按钮
    public void OnClickSeason()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainAttribInfoPanel");
            MainAttribInfoPanel.Me.Init(4);
        }
    }
    //点击天气按钮
    public void OnClickWeather()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainAttribInfoPanel");
            MainAttribInfoPanel.Me.Init(5);
        }
    }
    //点击温度按钮
    public void OnClickTemp()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainAttribInfoPanel");
            MainAttribInfoPanel.Me.Init(6);
        }
    }
    //点击时间按钮
    public void OnClickTime()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainAttribInfoPanel");
            MainAttribInfoPanel.Me.Init(7);
        }
    }
    //点击角色按钮
    public void OnClickHero()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            // The hero button and the life-buff icon both open PlayerInfoPanel page 1, and the bag
            // opens page 3.
            LoadPanel.AddPanel("PlayerInfoPanel");
            PlayerInfoPanel.Me.Init(1);
        }
    }
    //点击背包按钮
    public void OnClickBag()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("PlayerInfoPanel");
            PlayerInfoPanel.Me.Init(3);
        }
    }


    //点击生活状态按钮
    public void OnClickLifeBuffIcon()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("PlayerInfoPanel");
            PlayerInfoPanel.Me.Init(1);
        }
    }

    //点击满月按钮
    public void OnClickFullMoon()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("FullMoonDescPanel");
        }
    }
    //点击通知按钮
    public void OnClickNotice()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("DebrisPanel");
        }
    }
    public void OnClickAchievement()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("AchievementPanel");
        }
    }
    public void OnClickMainTarget()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("MainTargetPanel");
        }
    }

    public void OnClickHomeInvasion()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.AddPanel("HomeInvasionHintPanel");
            HomeInvasionHintPanel.Me.Init();
        }
    }

    /// <summary>
    /// Hides the three corner groups and the retract arrow. The guide markers, the UV hint and the
    /// home adornment button stay under the panel's own control.
    /// </summary>
    public void Hide()
    {
        UpLeftTrans.gameObject.SetActive(false);
        UpRightTrans.gameObject.SetActive(false);
        DownRightTrans.gameObject.SetActive(false);
        transform.FindChild("Retracted").gameObject.SetActive(false);
    }
    public void Show()
    {
        UpLeftTrans.gameObject.SetActive(true);
        UpRightTrans.gameObject.SetActive(true);
        DownRightTrans.gameObject.SetActive(true);
        transform.FindChild("Retracted").gameObject.SetActive(true);
    }

    //点击暂停按钮
    public void OnClickStop()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            //切换到暂停状态
            if (TimeSchedule.Me.GetIsTimeOut() == false)
            {
                TimeSchedule.Me.SetIsTimeOut(true);
                // Only pausing opens PausePanel. Resuming restores the Stop icon, which implies
                // that pausing code elsewhere swaps that sprite.
                LoadPanel.AddPanel("PausePanel");
            }
            //切换到正常状态
            else
            {
                TimeSchedule.Me.SetIsTimeOut(false);
                UpRightTrans.FindChild("Stop").GetComponent<Image>().sprite = LoadSprite.GetCommen("Stop");
            }
        }
    }

    //点击伸缩按钮
    public void OnClickRetracted()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            //切换到隐藏内容
            if (UpRightTrans.gameObject.activeSelf)
            {
                UpRightTrans.gameObject.SetActive(false);
                transform.FindChild("Retracted").localEulerAngles = new Vector3(0, 0, 180);
            }
            else
            {
                UpRightTrans.gameObject.SetActive(true);
                transform.FindChild("Retracted").localEulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    //点击商店按钮
    public void OnClickShop()
    {
        // The shop, settings, limited shop and adornment handlers check pause and ListenMouseClick
        // but not IsCanClickBtn.
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("ShopPanel");
            // The second argument picks the shop tab: 1 here, 2 for the limited shop.
            ShopPanel.Me.Init(1, 1);
        }
    }

    public void OnClickSet()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("SystemPanel");
        }
    }

    //点击限商店按钮
    public void OnClickLimitShop()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("ShopPanel");
            ShopPanel.Me.Init(1, 2);
        }
    }

    public void OnClickHomeAdornment()
    {
        if ((TimeSchedule.Me.GetIsTimeOut() == false) && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("HomeAdornmentPanel");
        }
    }

    /// <summary>
    /// While the arrow is shown and HomePanel is open, it points the arrow's local x axis along the
    /// direction from (-250, 380) to HomePanel's Image position. Both are treated as local
    /// positions in the same space.
    /// </summary>
    private void UpdateGuide103()
    {
        if (Guide_103.gameObject.activeSelf && LoadPanel.PanelIsActive("HomePanel"))
        {
            Transform tr = LoadPanel.GetPanelTrans("HomePanel").FindChild("Image");
            Vector3 dir = (tr.localPosition - new Vector3(-250, 380)).normalized;
            Guide_103.right = dir;
        }
    }

    //根据入侵等级 设置入侵图标 头像和进度条
    private void SetHomeInvasionTrans()
    {
        CSV.animal_attack_days_content monsterInfo = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);
        HomeInvasionTrans.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(CSV.monster_def.Get(monsterInfo.monster_id).res_id + "");
        //入侵还未发生时
        if (!hInvasionInfo.InvasionIsHappen)
        {
            // For invasions 2 to 4, when the task tip for the previous invasion is unfinished, it
            // shows a fixed message and a full bar instead of a countdown.
            if (hInvasionInfo.InvasionTimes > 1 && hInvasionInfo.InvasionTimes < 5 && !TaskbarModule.TaskTipsIsFinish(hInvasionInfo.InvasionTimes - 1))
            {
                HomeInvasionTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(664);
                HomeInvasionTrans.FindChild("Slider").GetComponent<Image>().fillAmount = 1;
                HomeInvasionTrans.FindChild("Hint").GetComponent<Text>().text = string.Empty;
            }
            else
            {
                long CDTime = long.Parse(hInvasionInfo.NextHappenTime) - long.Parse(WorldInfor.WorldTime);
                if (CDTime > 0)
                {
                    // Fraction of the cooldown elapsed: CDTime 10 h with 9000 s left gives (36000
                    // - 9000) / 36000 = 0.75. The label shows 75% and the bar fills three
                    // quarters.
                    float value = (float)(hInvasionInfo.CDTime * 3600 - CDTime) / (hInvasionInfo.CDTime * 3600);
                    HomeInvasionTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(578) + DescFormat.GetWorldStockDesc(229) + DescFormat.GetWorldStockDesc(49) + (int)(value * 100) + "%" + DescFormat.GetWorldStockDesc(50);
                    HomeInvasionTrans.FindChild("Slider").GetComponent<Image>().fillAmount = value;
                    HomeInvasionTrans.FindChild("Hint").GetComponent<Text>().text = string.Empty;
                }
                else
                {
                    HomeInvasionTrans.FindChild("Text").GetComponent<Text>().text = string.Empty;
                    HomeInvasionTrans.FindChild("Slider").GetComponent<Image>().fillAmount = 1;
                    string Desc = string.Empty;
                    // For the first invasion, the hint text depends on whether HomePanel currently
                    // exists.
                    if (hInvasionInfo.InvasionTimes == 1)
                    {
                        if (HomePanel.Me == null)
                        {
                            Desc = DescFormat.GetWorldStockDesc(617);
                        }
                        else
                        {
                            Desc = DescFormat.GetWorldStockDesc(229);
                        }
                    }
                    else
                    {
                        // Warning countdown = WarnTime * 3600 minus the time since NextHappenTime;
                        // WarnTime 2 and 1800 s past gives 5400 s.
                        long value = hInvasionInfo.WarnTime * 3600 - (long.Parse(WorldInfor.WorldTime) - long.Parse(hInvasionInfo.NextHappenTime));
                        Desc = DescFormat.GetWorldStockDesc(618) + TimeFormat.GetTimeFormat_2(value, "时分", string.Empty);
                    }
                    // Writes the hint only when the text differs, so the Text is not dirtied every
                    // frame.
                    if (Desc != HomeInvasionTrans.FindChild("Hint").GetComponent<Text>().text)
                    {
                        HomeInvasionTrans.FindChild("Hint").GetComponent<Text>().text = Desc;
                    }
                }
            }
        }
        //入侵发生时
        else
        {
            // Seconds left = HappenTime + ContinueTime * 3600 - now; the bar is emptied during the
            // invasion.
            long value = long.Parse(hInvasionInfo.HappenTime) + hInvasionInfo.ContinueTime * 3600 - long.Parse(WorldInfor.WorldTime);
            HomeInvasionTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(602) + TimeFormat.GetTimeFormat_1(value, "时分", string.Empty);
            HomeInvasionTrans.FindChild("Slider").GetComponent<Image>().fillAmount = 0;
            HomeInvasionTrans.FindChild("Hint").GetComponent<Text>().text = string.Empty;
        }
    }


    /// <summary>
    /// Runs each unpaused frame while the holder is active. It rotates the holder clockwise,
    /// counter-rotates the cloned page so it stays upright, and keeps the page on the live
    /// upper-right group. The page is destroyed when the turn ends.
    /// </summary>
    private void TurnThepage()
    {
        if (TurnThepageTrans.gameObject.activeSelf)
        {
            TurnThepageTrans.localEulerAngles = new Vector3(0, 0, TurnThepageTrans.localEulerAngles.z - TrunSpeed * Time.deltaTime);
            TurnThepageTrans.FindChild("Image").localEulerAngles = new Vector3(0, 0, TurnThepageTrans.localEulerAngles.z);
            TurnThepageTrans.FindChild("page").position = UpRightTrans.position;
            TurnThepageTrans.FindChild("page").localEulerAngles = new Vector3(0, 0, -TurnThepageTrans.localEulerAngles.z);
            // Unity reports localEulerAngles in 0-360, so the first step below 0 wraps near 360.
            // The turn ends once z drops under 270, a quarter turn that takes about 0.5 s at 180
            // degrees per second.
            if (TurnThepageTrans.localEulerAngles.z < 270)
            {
                // The page is found by its "page" name, which StartTurnThepage assigns.
                Destroy(TurnThepageTrans.FindChild("page").gameObject);
                TurnThepageTrans.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the page-turn effect. It needs the upper-right group visible and no turn in progress,
    /// so repeated calls never stack clones.
    /// </summary>
    public void StartTurnThepage()
    {
        if (UpRightTrans.gameObject.activeSelf && !TurnThepageTrans.gameObject.activeSelf)
        {
            TurnThepageTrans.gameObject.SetActive(true);
            TurnThepageTrans.localEulerAngles = Vector3.zero;
            TurnThepageTrans.FindChild("Image").localEulerAngles = Vector3.zero;
            // The clone is a snapshot of the current upper-right contents; its invasion widget is
            // hidden. Index 0 draws it behind the holder's other children.
            Transform PageTr = Instantiate(UpRightTrans);
            PageTr.SetParent(TurnThepageTrans);
            PageTr.localScale = Vector3.one;
            PageTr.name = "page";
            PageTr.position = UpRightTrans.position;
            PageTr.FindChild("HomeInvasion").gameObject.SetActive(false);

            PageTr.SetSiblingIndex(0);
        }
    }


    /// <summary>
    /// The adornment button is visible only while HomePanel is active; it is rechecked every
    /// unpaused frame.
    /// </summary>
    private void SetHomeAdornmentBtn()
    {
        if (LoadPanel.PanelIsActive("HomePanel"))
        {
            HomeAdornmentBtn.gameObject.SetActive(true);
        }
        else
        {
            HomeAdornmentBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shared by the open and close buttons, it flips the lower-right group and shows the open
    /// button only while the group is hidden.
    /// </summary>
    private void OnClickChelunBtn()
    {
        if (DownRightTrans.gameObject.activeSelf)
        {
            DownRightTrans.gameObject.SetActive(false);
            OpenChilunBtn.gameObject.SetActive(true);
        }
        else
        {
            DownRightTrans.gameObject.SetActive(true);
            OpenChilunBtn.gameObject.SetActive(false);
        }
    }

    //紫外线提示
    private void SetUltravioletRayHintText()
    {
        //三个投影仪全部启用且桥梁等级未满时显示
        if (ThisExplorationSchedule.IsActivateDigitalDesk_1 && ThisExplorationSchedule.IsActivateDigitalDesk_2 && ThisExplorationSchedule.IsActivateDigitalDesk_3 && ThisExplorationSchedule.BridgeLv < ThisExplorationSchedule.MaxBridgeLv)
        {
            long NowTimes = long.Parse(WorldInfor.WorldTime);
            // Hour of the in-game day: the time within the day divided by 3600.
            long Hour = (NowTimes % Constant.DAY_SECOND) / 3600;
            // During the sunshine hour the text shows a zero countdown and switches to the
            // blinking variant.
            if (Hour == ThisExplorationSchedule.Sunshine_Hour)
            {
                string TimeString = TimeFormat.GetTimeFormat_2(0, "时分", string.Empty);
                UltravioletRayHintText.text = DescFormat.GetWorldStockDesc(673) + TimeString + DescFormat.GetWorldStockDesc(674);
                IsTextFlicker = true;
            }
            else
            {
                long time = 0;
                if (Hour < ThisExplorationSchedule.Sunshine_Hour)
                {
                    // Before today's sunshine hour: seconds until it today. Sunshine_Hour 9 at
                    // 7:30 (27000 s) gives 32400 - 27000 = 5400.
                    time = ThisExplorationSchedule.Sunshine_Hour * 3600 - (NowTimes % Constant.DAY_SECOND);
                }
                else
                {
                    // After it: the rest of today plus the offset into tomorrow.
                    time = Constant.DAY_SECOND - (NowTimes % Constant.DAY_SECOND) + ThisExplorationSchedule.Sunshine_Hour * 3600;
                }
                string TimeString = TimeFormat.GetTimeFormat_2(time, "时分", string.Empty);
                UltravioletRayHintText.text = DescFormat.GetWorldStockDesc(673) + TimeString;
                IsTextFlicker = false;
            }
        }
        else
        {
            UltravioletRayHintText.text = string.Empty;
        }
        // IsTextFlicker keeps its last value when the text is cleared. Without flicker, alpha is
        // forced back to fully opaque.
        if (IsTextFlicker)
        {
            Flicker();
        }
        else
        {
            UltravioletRayHintText.color = new Color(UltravioletRayHintText.color.r, UltravioletRayHintText.color.g, UltravioletRayHintText.color.b, 1);
        }
    }

    /// <summary>
    /// IsTextFlicker selects blinking; IsFlicker is the blink direction, false while fading in and
    /// true while fading out.
    /// </summary>
    private bool IsTextFlicker = false;
    private bool IsFlicker = false;
    /// <summary>
    /// Ping-pongs the hint's alpha by FlickerSpeed * deltaTime, reversing at 1 and at 0. It must be
    /// called every frame to animate.
    /// </summary>
    private void Flicker()
    {
        if (!IsFlicker)
        {
            UltravioletRayHintText.color = new Color(UltravioletRayHintText.color.r, UltravioletRayHintText.color.g, UltravioletRayHintText.color.b, UltravioletRayHintText.color.a + FlickerSpeed * Time.deltaTime);
            if (UltravioletRayHintText.color.a >= 1)
            {
                IsFlicker = true;
            }
        }
        else
        {
            UltravioletRayHintText.color = new Color(UltravioletRayHintText.color.r, UltravioletRayHintText.color.g, UltravioletRayHintText.color.b, UltravioletRayHintText.color.a - FlickerSpeed * Time.deltaTime);
            if (UltravioletRayHintText.color.a <= 0)
            {
                IsFlicker = false;
            }
        }
    }

    /// <summary>
    /// While paused, nothing here runs, so clocks, the invasion widget, guides, the page turn and
    /// the flicker all freeze. The calls are independent per frame, except that ShowGuide can pause
    /// time itself.
    /// </summary>
    void Update()
    {
        if (TimeSchedule.Me.GetIsTimeOut() == false)
        {
            InitWeather();
            UpdateTime();
            FullMoonState();

            ShowGuide();
            UpdateLimitShop();
            SetHomeInvasionTrans();
            UpdateGuide103();
            SetHomeAdornmentBtn();

            TurnThepage();
            SetUltravioletRayHintText();
        }
    }
}
