/*
 * Runs the home base screen. It builds map objects for function buildings, defense buildings and
 * pets from PlayerData, and switches to an invasion view that copies them into one depth-sorted
 * container along with the invading monsters. It also runs two editing modes: placement
 * (operation) and recovery. Awake caches child transforms and player lists, Start lays out the map
 * and spawns everything, and Update refreshes the countdown and guide markers every frame.
 * Placement works on a shadow list, VirDefendBuildList, plus PetIndexList. DefendBuildList is only
 * rebuilt when TruePlace commits, and CancelPlace throws the shadow away. Grid cells become map
 * positions through MapLatticeData, whose home obstacle list is rebuilt on a thread pool worker.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Point = System.Drawing.Point;

public class HomePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and exposed through Me, so other panels reach whichever HomePanel instance woke
    /// last.
    /// </summary>
    private static HomePanel ms_me;

    //个人皮肤
    private SkinInfo ThisSkinInfo;

    /// <summary>
    /// Supplies SeasonID for the map sprite choice and WorldTime for the invasion countdown.
    /// </summary>
    private WorldBaseInfo WorldInfo;                                                        //世界信息
    /// <summary>
    /// InvasionIsHappen chooses the invasion or normal path in Start and blocks building and pet
    /// clicks. HappenTime and ContinueTime feed the countdown.
    /// </summary>
    private HomeInvasionInfo homeInvasionInfo;                                            //基地入侵信息

    /// <summary>
    /// Indexed by the numeric names InitPetList gives pet objects, so OnClickPet and RecoveryBuild
    /// can turn a clicked object back into a list position.
    /// </summary>
    private List<Pet> HomePetList = new List<Pet>();                                       //基地宠物
    /// <summary>
    /// While placing a pet (PlaceBuildType 5), PlaceBuildID is an index into this list, not a pet
    /// ID.
    /// </summary>
    private List<Pet> PetHouseList = new List<Pet>();                                        //宠物仓库宠物

    private Transform FunctionBuildTrans;                                                   //功能建筑列表
    private Transform BuildItem;                                                           //建筑预制体
    private Transform DefendBuildItem;                                                        //防御建筑预制体

    /// <summary>
    /// The first part of each function-build child name ("listIndex_BuildID") indexes this list.
    /// </summary>
    private List<FunctionBuild> BuildList = new List<FunctionBuild>();                              //建筑列表
    /// <summary>
    /// Each live defense-build object is named by its index here. Entries with Hp 0 or less get no
    /// object, so some indices have no child.
    /// </summary>
    private List<DefenseBuild> DefendBuildList = new List<DefenseBuild>();                               //防御建筑列表

    private Transform MonsterItemTrans;                                                     //基地入侵怪物预制体
    private Transform MonsterListTrans;                                                   //基地入侵怪物列表
    private Transform ObstaclesTrans;

    /// <summary>
    /// Monster objects are named by their index here, which OnClickMonster parses back.
    /// </summary>
    private List<MonsterInfo> MonsterList = new List<MonsterInfo>();                               //怪物列表
    /// <summary>
    /// Holds every cell that SetObstaclesHint marked, with each cell stored once. The hint objects
    /// for these cells are drawn under ObstaclesTrans.
    /// </summary>
    private List<Vector2> ObstaclesList = new List<Vector2>();                                    //建筑占用列表

    private Transform PetItemTrans;                                                        //宠物预制体
    private Transform PetListTrans;                                                         //宠物列表

    private Transform ExportTrans;                                                          //出口

    private Transform OperationModel;                                                       //操作层
    private Transform ModelTrans;                                                           //虚拟物品
    private Transform ModelTrueTrans;                                                      //确认按钮
    /// <summary>
    /// Working copy of the defense builds during operation mode. PlaceBuild inserts new entries so
    /// the list stays ordered by descending y, provided it already was. SetModelRangeHint reads the
    /// same order to pick the dragged model's draw position.
    /// </summary>
    private List<DefenseBuild> VirDefendBuildList = new List<DefenseBuild>();                              //防御建筑列表
    private Transform DefendBuildListTrans;                                                 //基地防御建筑列表
    private Transform VirtualListTrans;                                                    //虚拟建筑列表
    private Transform VirtualItemTrans;                                                     //虚拟建筑预制体
    private Transform RangeHintItemTrans;                                                  //范围提示预制体
    private Transform RangeHintItem2Trans;
    /// <summary>
    /// Indices into PetHouseList of the pets placed in the current operation session. TruePlace
    /// moves these pets to the home list.
    /// </summary>
    private List<int> PetIndexList = new List<int>();                                          //基地宠物列表Index

    private Transform HomeMapTrans;
    private Transform InvasionCountdownTrans;
    private Transform GridTrans;
    private Transform InvasionListTrans;
    private Transform GuideScope;

    /// <summary>
    /// Canvas size in UI units, cached in Awake. PlaceProp uses it to convert mouse pixels into map
    /// coordinates.
    /// </summary>
    private float SceneHight;
    private float SceneWight;
    /// <summary>
    /// Keeps OpenInvasion from building the invasion view twice. CloseInvasion clears it.
    /// </summary>
    private bool IsOpenInvasion = false;                                                    //入侵是否开启
    /// <summary>
    /// OpenInvasion does nothing until Start has built the map objects and set this.
    /// </summary>
    private bool IsFinishInit = false;                                                      //界面初始化完成
    /// <summary>
    /// Set when a monster's fight panel is opened from here. Other code reads and resets it through
    /// the getter and setter below.
    /// </summary>
    private bool IsOpenRoundModule = false;
    /// <summary>
    /// Seconds InitMonsterList waits between spawning monsters. Start reads it from game_para 12.
    /// </summary>
    float MonsterUpdateTime = 0;

    /// <summary>
    /// While true, building clicks are ignored so that a map drag doesn't open a building.
    /// </summary>
    private bool IsMoveMap = false;                                                         //地图是否移动
    /// <summary>
    /// Set from outside through SetIsClick. OnClickHomeMap only places an item while it is true.
    /// </summary>
    bool IsClick = false;                                                                   //是否能点击

    /// <summary>
    /// A building_def ID for building types. For type 5 it is an index into PetHouseList.
    /// </summary>
    private int PlaceBuildID;                                                               //操作层放置物品ID
    /// <summary>
    /// Type 1 (building) and type 5 (pet) use the draggable model with confirm buttons. Any other
    /// type is placed straight at the clicked map point.
    /// </summary>
    private int PlaceBuildType;                                                             //操作层放置物品类型
    /// <summary>
    /// Operation and recovery modes exclude each other: each opener clears the other flag.
    /// </summary>
    private bool IsOperationModel;
    private bool IsRecoveryModel;

    private Button Guide_107;
    private Button ExportBtn;

    public static HomePanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// Collects child transforms and PlayerData lists before any Start runs. The child paths must
    /// match the prefab hierarchy, because FindChild returns null for a missing path.
    /// </summary>
    void Awake()
    {
        // Assigned first, so other components that wake later can reach this instance.
        ms_me = this;
        HomeMapTrans = transform.FindChild("Image");                                                                                //地图
        FunctionBuildTrans = transform.FindChild("Image/BuildList");                                                               //功能建筑列表
        BuildItem = transform.FindChild("Image/BuildItem");                                                    //功能建筑预制体
        DefendBuildItem = transform.FindChild("Image/DefendBuildItem");                                                         //防御建筑预制体

        ExportTrans = transform.FindChild("FunctionBtn/Export");                                                                    //出口按钮

        OperationModel = transform.FindChild("Image/OperationModel");

        VirtualListTrans = OperationModel.FindChild("VirtualList");                                                               //虚拟建筑列表
        VirtualItemTrans = OperationModel.FindChild("VirtualItem");                              //虚拟建筑预制体
        ModelTrans = VirtualListTrans.FindChild("Model");                                                                            //放置按钮
        ModelTrueTrans = VirtualListTrans.FindChild("ModelTrue");                                                                     //确认按钮
        RangeHintItemTrans = transform.FindChild("Image/RangeHintItem");                                         //范围提示预制体
        RangeHintItem2Trans = transform.FindChild("Image/RangeHintItem2");

        DefendBuildListTrans = transform.FindChild("Image/DefendBuildList");                                                        //防御建筑列表
        MonsterListTrans = transform.FindChild("Image/MonsterList");                                                                   //入侵怪物列表
        MonsterItemTrans = transform.FindChild("Image/MonsterItem");                                          //入侵怪物预制体

        PetItemTrans = transform.FindChild("Image/PetItem");                                                  //宠物预制体
        PetListTrans = transform.FindChild("Image/PetList");                                                                 //宠物列表

        InvasionListTrans = transform.FindChild("Image/InvasionList");                                                               //入侵地图

        GridTrans = transform.FindChild("Image/Grid");                                                                               //地图网格
        GuideScope = transform.FindChild("Image/GuideScope");

        ObstaclesTrans = transform.FindChild("Image/Obstacles");
        InvasionCountdownTrans = transform.FindChild("InvasionCountdown");                           //基地入侵倒计时

        Guide_107 = transform.FindChild("Image/Guide_107").GetComponent<Button>();                   //引导点击范围

        ExportBtn = transform.FindChild("FunctionBtn/Export").GetComponent<Button>();                         //跳转至入侵准备界面按钮

        //初始化基地信息
        BuildList = PlayerData.Me.GetFuncionBuildList();
        MonsterList = PlayerData.Me.GetHomeInvasionMonster();
        HomePetList = PlayerData.Me.GetHomePet();
        PetHouseList = PlayerData.Me.GetPetHouse();
        homeInvasionInfo = PlayerData.Me.GethomeInvasion();
        WorldInfo = PlayerData.Me.GetWorldInfo();

        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();


        // Passes the map image's width and height, truncated to int, to MapLatticeData. The
        // GetMapCheckX/Y arrays indexed by grid cell below come from there.
        MapLatticeData.SetMapCheckX((int)transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta.x);
        MapLatticeData.SetMapCheckY((int)transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta.y);
        //得到场景的大小
        SceneWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        SceneHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        // Caps the process-wide thread pool at 10 worker and 10 I/O threads.
        // SetHomeObstaclesThread queues its work on this pool.
        ThreadPool.SetMaxThreads(10, 10);
    }


    /// <summary>
    /// Order matters. The map position and sprite come first. Obstacle hints and the map objects
    /// must exist before IsFinishInit is set, and OpenInvasion needs that flag and clones those
    /// objects.
    /// </summary>
    void Start()
    {
        SetStartPosition();
        SetHomeMap();
        float sceneWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float sceneHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

        // Puts the countdown 64 units below the canvas top edge.
        InvasionCountdownTrans.localPosition = new Vector3(0, sceneHight / 2 - 64);
        OperationModel.gameObject.SetActive(false);
        PlayerHandPanel.Me.ShowIcon(false);

        GridTrans.gameObject.SetActive(false);

        // The export button sits at the map coordinates set in instance 1000.
        ExportTrans.localPosition = new Vector3(CSV.instance_def.Get(1000).coordinate_x_out, CSV.instance_def.Get(1000).coordinate_y_out);         //出口位置

        DefendBuildList = PlayerData.Me.GetDefenseBuildList();

        SetObstaclesHint();
        InitBuildList();

        InitDefendBuildList();

        InitPetList();
        IsFinishInit = true;
        // If an invasion is already running when the panel opens, go straight to the invasion
        // view. Otherwise open the placement panel and hide the countdown.
        if (homeInvasionInfo.InvasionIsHappen)
        {
            OpenInvasion();
        }
        else
        {

            LoadPanel.AddPanel("HomeBuildPlacePanel");
            InvasionCountdownTrans.gameObject.SetActive(false);
        }

        // Hero.InitLiftAttrrib runs once the map objects exist and the invasion or normal path has
        // been chosen.
        Hero.InitLiftAttrrib();
        // Taps on the map go to OnClickHomeMap, which places click-placed items in operation mode.
        HomeMapTrans.GetComponent<Button>().onClick.AddListener(OnClickHomeMap);
        //基地障碍线程
        SetHomeObstaclesThread();

        Guide_107.onClick.AddListener(OnClickGuideBox);
        // The guide tap area sits on grid cell (30, 9).
        Guide_107.transform.localPosition = new Vector2(MapLatticeData.GetMapCheckX()[30], MapLatticeData.GetMapCheckY()[9]);

        float iphoneOffsetX = 0;
        // The listed device models get 50 more units of inset from the right edge. On a 1334-wide
        // canvas the button lands at x = 667 - 40 = 627, or 577 on those models. It sits 129 units
        // above the bottom edge.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") ||
            SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            iphoneOffsetX = 50;
        }
        ExportBtn.transform.localPosition = new Vector3(sceneWight / 2 - (40 + iphoneOffsetX), -sceneHight / 2 + 129);
        ExportBtn.onClick.AddListener(OnClickExport);
        // Mirrors the (-250, 380) map offset used during the guide in SetStartPosition, so at that
        // offset the scope lands on the panel's centre.
        GuideScope.localPosition = new Vector2(250, -380);

        // This is read after OpenInvasion may already have started the monster coroutine, which
        // evaluates its first wait time when the first monster is created.
        MonsterUpdateTime = CSV.game_para.Get(12).para;
    }

    /// <summary>
    /// Shifts the map by the negated entry coordinates so that map point sits at the panel's
    /// origin.
    /// </summary>
    void SetStartPosition()
    {


        if (LoadPanel.PanelIsActive(typeof(GuidePanel).Name))
        {
            // After guide step 105 the view centres on (250, -380) of the map, where GuideScope is
            // placed.
            if (PlayerData.Me.GetexplorationSchedule().GuideID > 105)
            {
                HomeMapTrans.localPosition = new Vector3(-250, 380);
            }
            else
            {
                HomeMapTrans.localPosition = new Vector3(-CSV.instance_def.Get(1000).enter_coordinate_x, -CSV.instance_def.Get(1000).enter_coordinate_y);
            }
        }
        else
        {
            HomeMapTrans.localPosition = new Vector3(-CSV.instance_def.Get(1000).enter_coordinate_x, -CSV.instance_def.Get(1000).enter_coordinate_y);
        }
    }

    /// <summary>
    /// Skin ID 0 means no home skin: season 54 uses the alternate map sprite "1000_1", every other
    /// season uses "1000". Any other skin ID loads that skin's sprite. This method is public so the
    /// map can be redrawn after a skin change.
    /// </summary>
    public void SetHomeMap()
    {
        if (ThisSkinInfo.HomeSkinID == 0)
        {
            if (WorldInfo.SeasonID == 54)
            {
                HomeMapTrans.GetComponent<Image>().sprite = LoadSprite.GetMap("1000_1");
            }
            else
            {
                HomeMapTrans.GetComponent<Image>().sprite = LoadSprite.GetMap("" + 1000);
            }
        }
        else
        {
            HomeMapTrans.GetComponent<Image>().sprite = LoadSprite.GetHomeSkin(ThisSkinInfo.HomeSkinID);
        }

    }

    /// <summary>
    /// Runs every frame from Update. The guide tap area is shown only while GuidePanel is open and
    /// the guide step is 107 through 110 inclusive.
    /// </summary>
    void ShowGuide()
    {
        if (LoadPanel.PanelIsActive(typeof(GuidePanel).Name))
        {
            int GuideID = PlayerData.Me.GetexplorationSchedule().GuideID;
            if (GuideID >= 107 && GuideID <= 110)
            {
                Guide_107.gameObject.SetActive(true);
            }
            else
            {
                Guide_107.gameObject.SetActive(false);
            }
        }
        else
        {
            Guide_107.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the world position a guide step should point at. Steps 26, 29 and 35 rely on
    /// CloneBuildItem's "listIndex_BuildID" naming, so they expect BuildList[0] to be ID 1000 and
    /// BuildList[2] to be ID 1002.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform tempTrans = null;
        switch (GuideID)
        {
            case 5:
                if (ExportBtn != null)
                {
                    tempTrans = ExportBtn.transform;
                }
                break;
            case 26:
                tempTrans = this.transform.FindChild("Image/BuildList/0_1000/Image");
                break;
            case 29:
            case 35:
                tempTrans = this.transform.FindChild("Image/BuildList/2_1002/Image");
                break;
            case 109:
                if (Guide_107 != null)
                {
                    tempTrans = Guide_107.transform;
                }
                break;
            case 111:
                // FindChild matches by name. In the invasion container only monsters have bare
                // numeric names, so "0" is the first monster once InitMonsterList has spawned it.
                tempTrans = InvasionListTrans.FindChild("0");
                break;
        }
        if (tempTrans != null)
        {
            return tempTrans.position;
        }
        else
        {
            // A point far off screen is the answer for an unknown step or a target that doesn't
            // exist yet.
            return new Vector3(-20000, -1000);
        }
    }

    /// <summary>
    /// Remaining seconds = HappenTime + ContinueTime hours × 3600 − WorldTime. For example, 1000 +
    /// 2 × 3600 − 5000 = 3200 seconds. Both times are strings, and long.Parse throws if they aren't
    /// plain integers. The text is only updated while the countdown is visible.
    /// </summary>
    private void SetInvasionCountdown()
    {
        if (InvasionCountdownTrans.gameObject.activeSelf)
        {
            long time = long.Parse(homeInvasionInfo.HappenTime) + (homeInvasionInfo.ContinueTime * 3600) - long.Parse(WorldInfo.WorldTime);

            InvasionCountdownTrans.Find("Text").GetComponent<Text>().text = TimeFormat.GetTimeFormat_2(time, "时分", string.Empty);

        }
    }

    //world信息更新回调
    public void OpenInvasion()
    {
        // Start can call this before the world update does. The two flags make sure the invasion
        // view is built exactly once per invasion, and only after the map objects exist.
        if (IsFinishInit && IsOpenInvasion == false)
        {

            // Cloning happens before the flag is set, while the normal containers are still
            // populated.
            InitInvasionList();
            IsOpenInvasion = true;

            AudioPanel.Me.SetEventBGAudio("Fight");



            // The flag was set just above, so any placement in progress is always discarded here.
            if (IsOpenInvasion)
            {
                CancelPlace();
            }
            // Recovery mode is closed so its tints and hidden UI are restored before the fight
            // starts.
            if (IsRecoveryModel)
            {
                IsRecoveryModel = false;
                CloseRecoveryHint();
            }
            ExportTrans.gameObject.SetActive(false);
            LoadPanel.ClosePanel("HomeBuildPlacePanel");
        }
    }

    /// <summary>
    /// Copies every current function build, defense build and pet into InvasionListTrans at the
    /// same local positions, hides the originals and starts spawning monsters. It then reorders the
    /// copies so higher objects are drawn first and lower ones overlap them.
    /// </summary>
    private void InitInvasionList()
    {
        DeleteNoUsePanel.DeleteChild(InvasionListTrans);

        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            Transform TempTransObj = GameObject.Instantiate<Transform>(FunctionBuildTrans.GetChild(i));
            // The copies no longer carry the build ID in their names. OnClickFunctionBuild and
            // OnClickPet return before parsing names while InvasionIsHappen is true.
            TempTransObj.name = i + "_FunctionBuild";
            TempTransObj.SetParent(InvasionListTrans);
            TempTransObj.localPosition = FunctionBuildTrans.GetChild(i).localPosition;
            TempTransObj.localScale = Vector3.one;
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            Transform TempTransObj = GameObject.Instantiate<Transform>(DefendBuildListTrans.GetChild(i));
            TempTransObj.name = DefendBuildListTrans.GetChild(i).name + "_DefendBuild";
            TempTransObj.SetParent(InvasionListTrans);
            TempTransObj.localPosition = DefendBuildListTrans.GetChild(i).localPosition;
            TempTransObj.localScale = Vector3.one;
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            Transform TempTransObj = GameObject.Instantiate<Transform>(PetListTrans.GetChild(i));
            TempTransObj.name = i + "_Pet";
            TempTransObj.SetParent(InvasionListTrans);
            TempTransObj.localPosition = PetListTrans.GetChild(i).localPosition;
            TempTransObj.localScale = Vector3.one;
        }

        // StartCoroutine runs the iterator up to its first yield at once, so the first monster
        // already exists and takes part in the sort below. Later monsters are appended on top.
        StartCoroutine(InitMonsterList());
        FunctionBuildTrans.gameObject.SetActive(false);
        DefendBuildListTrans.gameObject.SetActive(false);
        PetListTrans.gameObject.SetActive(false);
        // Sorts by descending y in place. For ys [10, 30, 20]: at i=0, 30 moves to the front
        // giving [30, 10, 20]; at i=1, 20 moves before 10 giving [30, 20, 10]. Earlier siblings
        // are drawn first, so lower objects overlap higher ones.
        for (int i = 0; i < InvasionListTrans.childCount; i++)
        {
            for (int j = i; j < InvasionListTrans.childCount; j++)
            {
                if (InvasionListTrans.GetChild(i).localPosition.y < InvasionListTrans.GetChild(j).localPosition.y)
                {
                    InvasionListTrans.GetChild(j).SetSiblingIndex(InvasionListTrans.GetChild(i).GetSiblingIndex());
                }
            }
        }
    }

    /// <summary>
    /// Ends the invasion view. It stops monster spawning, deletes the invasion copies and rebuilds
    /// the normal containers from the current lists, so builds or pets changed in the fight are
    /// redrawn from data.
    /// </summary>
    public void CloseInvasion()
    {
        StopAllCoroutines();

        DeleteNoUsePanel.DeleteChild(InvasionListTrans);
        FunctionBuildTrans.gameObject.SetActive(true);
        DefendBuildListTrans.gameObject.SetActive(true);
        PetListTrans.gameObject.SetActive(true);
        InitBuildList();
        InitDefendBuildList();
        InitPetList();
        IsOpenInvasion = false;
        AudioPanel.Me.SetBGAudio("BG");
        AudioPanel.Me.SetWeatherAudio(PlayerData.Me.GetWorldInfo().WeatherID);

        // The type 7 function build's Durable is reset from BuildGenerate.GetBuildAttrib with
        // attribute 1.
        FunctionBuild tempBulid = BuildGenerate.GetFunctionBuildByType(7);
        tempBulid.Durable = (int)BuildGenerate.GetBuildAttrib(tempBulid, 1);

        ExportTrans.gameObject.SetActive(true);

        MainPanel.Me.Show();
        InvasionCountdownTrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("HomeBuildPlacePanel");

        // Clears anything left under BulletList from the fight.
        DeleteNoUsePanel.DeleteChild(transform.FindChild("Image/BulletList"));
    }

    /// <summary>
    ///  障碍范围提示
    /// </summary>
    private void SetObstaclesHint()
    {
        ObstaclesList.Clear();
        CSV.instance_def tempInstance_def = CSV.instance_def.Get(1000);
        if (tempInstance_def != null)
        {
            // home_barrier_y is indexed in step with home_barrier_x, so both arrays must be the
            // same length.
            for (int i = 0; i < tempInstance_def.home_barrier_x.Length; i++)
            {
                Vector2 tempPosition = new Vector2(tempInstance_def.home_barrier_x[i], tempInstance_def.home_barrier_y[i]);
                CloneRangeHintItem(ObstaclesTrans, tempPosition);
                ObstaclesList.Add(tempPosition);
            }
        }
        List<int> tempList = new List<int>() { 1000, 1001, 1002, 1003, 1004, 1005, 1006 };

        // Starts at 1 so device 1000 is never removed. After RemoveAt, i is stepped back so the
        // element that shifted into this slot is checked next.
        for (int i = 1; i < tempList.Count; i++)
        {
            if (BuildGenerate.GetFunctionBuildByType(tempList[i] - 999) != null)
            {
                tempList.RemoveAt(i);
                i--;
                continue;
            }
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            CSV.device_def tempDevice_def = CSV.device_def.Get(tempList[i]);

            for (int j = 0; j < tempDevice_def.device_position_cover_x; j++)
            {
                for (int t = 0; t < tempDevice_def.device_position_cover_y; t++)
                {
                    Vector2 tempPosition = new Vector2(tempDevice_def.device_position_x + j, tempDevice_def.device_position_y + t);
                    // Footprints can overlap the barrier cells, so each cell gets only one hint
                    // object and one list entry.
                    if (!ObstaclesList.Contains(tempPosition))
                    {
                        CloneRangeHintItem(ObstaclesTrans, tempPosition);
                        ObstaclesList.Add(tempPosition);
                    }
                }
            }
        }
        // The hints stay hidden until ShowRangeHint turns them on in operation mode.
        ObstaclesTrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化基地功能建筑列表
    /// </summary>
    public void InitBuildList()
    {
        DeleteNoUsePanel.DeleteChild(FunctionBuildTrans);

        for (int i = 0; i < BuildList.Count; i++)
        {
            CloneBuildItem(i, BuildList[i].ID);
        }
    }
    /// <summary>
    /// 生成建筑预制体
    /// </summary>
    private void CloneBuildItem(int listIndex, int BuildID)
    {
        Transform TempTransObj = GameObject.Instantiate<Transform>(BuildItem);
        TempTransObj.gameObject.SetActive(true);
        // OnClickFunctionBuild, ShowRangeHint and GetGuidePosition all parse or match this
        // "listIndex_BuildID" name.
        TempTransObj.name = listIndex + "_" + BuildID;
        TempTransObj.SetParent(FunctionBuildTrans);
        TempTransObj.localScale = Vector3.one;
        //建筑表
        CSV.device_def tempDevice_def = CSV.device_def.Get(BuildID);
        //建筑Image
        Transform tempImageTransObj = TempTransObj.transform.FindChild("Image");

        if (!BuildList[listIndex].IsBuild)
        {
            tempImageTransObj.GetComponent<Image>().sprite = LoadSprite.GetDevice("Unbuilt");
            tempImageTransObj.FindChild("Build").gameObject.SetActive(true);
        }
        else
        {
            if (BuildList[listIndex].Durable > 0)
            {
                if (tempDevice_def.device_type == 1 && ThisSkinInfo.BedSkin > 0)//判断是否为床
                {
                    tempImageTransObj.GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(string.Empty + tempDevice_def.res_id + "_" + ThisSkinInfo.BedSkin);
                }
                else if (tempDevice_def.device_type == 7 && ThisSkinInfo.CrystalSkin > 0)//判断是否是水晶
                {
                    tempImageTransObj.GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(string.Empty + tempDevice_def.res_id + "_" + ThisSkinInfo.CrystalSkin);
                }
                else
                {
                    tempImageTransObj.GetComponent<Image>().sprite = LoadSprite.GetDevice(string.Empty + tempDevice_def.res_id);
                }
            }
            else
            {
                tempImageTransObj.GetComponent<Image>().sprite = LoadSprite.GetDevice("BuildRuins");
            }
            tempImageTransObj.FindChild("Build").gameObject.SetActive(false);
        }
        tempImageTransObj.GetComponent<Image>().SetNativeSize();
        tempImageTransObj.GetComponent<ImageAdjust>().Align();
        // The Hp child is raised by the table's hp_bar_y above the image.
        TempTransObj.FindChild("Hp").localPosition = new Vector3(tempImageTransObj.localPosition.x, tempImageTransObj.localPosition.y + tempDevice_def.hp_bar_y);

        TempTransObj.localPosition = MapLatticeData.BoxToPosition(new Vector2(tempDevice_def.device_position_x, tempDevice_def.device_position_y));

        // An unbuilt placeholder is placed as if it were the finished sprite: cell coordinate +
        // half the real sprite size − 40. With a 200 × 160 sprite at cell coordinates (400, 300),
        // it goes to (460, 340).
        if (!BuildList[listIndex].IsBuild)
        {
            Sprite tempSprite = LoadSprite.GetDevice("" + tempDevice_def.res_id);
            TempTransObj.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[tempDevice_def.device_position_x] + tempSprite.textureRect.width / 2 - 40, MapLatticeData.GetMapCheckY()[tempDevice_def.device_position_y] + tempSprite.textureRect.height / 2 - 40);
        }
    }

    /// <summary>
    /// 初始化基地宠物列表
    /// </summary>
    public void InitPetList()
    {
        DeleteNoUsePanel.DeleteChild(PetListTrans);
        for (int i = 0; i < HomePetList.Count; i++)
        {
            CSV.pet_def tempPet_def = CSV.pet_def.Get(HomePetList[i].ID);
            Transform TempTransObj = GameObject.Instantiate<Transform>(PetItemTrans);
            TempTransObj.gameObject.SetActive(true);
            TempTransObj.name = "" + i;
            TempTransObj.SetParent(PetListTrans);
            TempTransObj.localScale = Vector3.one;
            Transform tempImageTransObj = TempTransObj.transform.FindChild("Image");
            Sprite tempSprite = LoadSprite.GetUnitPicture("" + tempPet_def.res_id);

            //设置操作范围

            SetDefendRangeHintItem(TempTransObj.FindChild("RangeHintList"), 5, HomePetList[i].ID, new Vector2(HomePetList[i].x, HomePetList[i].y));
            TempTransObj.FindChild("RangeHintList").gameObject.SetActive(false);

            tempImageTransObj.GetComponent<Image>().sprite = tempSprite;
            tempImageTransObj.GetComponent<Image>().SetNativeSize();
            tempImageTransObj.GetComponent<ImageAdjust>().Align();
            TempTransObj.FindChild("Hp").localPosition = new Vector3(tempImageTransObj.localPosition.x, tempImageTransObj.localPosition.y + tempSprite.textureRect.height / 2);

            TempTransObj.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[HomePetList[i].x], MapLatticeData.GetMapCheckY()[HomePetList[i].y]);
        }
    }
    private void SetDeviceRangeHintItem(Transform cloneparentTrans, int BuildID, Vector2 Box)
    {
        CSV.device_def tempDevice_def = CSV.device_def.Get(BuildID);
        DeleteNoUsePanel.DeleteChild(cloneparentTrans);
        for (int i = 0; i < tempDevice_def.device_position_cover_x; i++)
        {
            for (int t = 0; t < tempDevice_def.device_position_cover_y; t++)
            {
                Vector2 tempBox = new Vector2(Box.x + i, Box.y + t);
                if (!ObstaclesList.Contains(tempBox))
                    CloneRangeHintItem(cloneparentTrans, tempBox);
            }
        }
    }

    /// <summary>
    /// 初始化防御建筑表
    /// </summary>
    public void InitDefendBuildList()
    {
        DeleteNoUsePanel.DeleteChild(DefendBuildListTrans);
        for (int i = 0; i < DefendBuildList.Count; i++)
        {
            if (DefendBuildList[i].Hp > 0)
            {
                Transform TempTransObj = GameObject.Instantiate<Transform>(DefendBuildItem);
                TempTransObj.gameObject.SetActive(true);
                TempTransObj.name = "" + i;
                TempTransObj.SetParent(DefendBuildListTrans);
                TempTransObj.localScale = Vector3.one;
                CSV.building_def tempBuilding_def = CSV.building_def.Get(DefendBuildList[i].ID);
                Transform tempImageTransObj = TempTransObj.transform.FindChild("Image");
                Sprite tempSprite = LoadSprite.GetBuildElement("" + tempBuilding_def.res_id);
                TempTransObj.FindChild("Image").GetComponent<Image>().sprite = tempSprite;
                TempTransObj.FindChild("Image").GetComponent<Image>().SetNativeSize();

                SetDefendRangeHintItem(TempTransObj.FindChild("RangeHintList"), DefendBuildList[i].Type, DefendBuildList[i].ID, new Vector2(DefendBuildList[i].x, DefendBuildList[i].y));
                TempTransObj.FindChild("RangeHintList").gameObject.SetActive(false);
                TempTransObj.FindChild("Hp").gameObject.SetActive(false);

                // When RecoveryBuild rebuilds the list during recovery mode, the new objects get
                // the same green tint that ShowRecoveryHint applies.
                if (IsRecoveryModel)
                {
                    TempTransObj.FindChild("Image").GetComponent<Image>().color = new Color(175f / 255f, 1f, 144f / 255f);
                }

                tempImageTransObj.GetComponent<ImageAdjust>().Align();
                TempTransObj.FindChild("Hp").localPosition = new Vector3(tempImageTransObj.localPosition.x, tempImageTransObj.localPosition.y + tempSprite.textureRect.height / 2);

                TempTransObj.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[DefendBuildList[i].x], MapLatticeData.GetMapCheckY()[DefendBuildList[i].y]);
                // Hint cells are positioned in map coordinates by BoxToPosition. Moving their
                // container by minus the item's position cancels the item's offset. With the item
                // at (300, 200), the container sits at (-300, -200), so each cell ends up at its
                // true map spot.
                TempTransObj.FindChild("RangeHintList").localPosition = TempTransObj.localPosition * -1;

            }
        }
    }
    //生成范围提示项
    private void CloneRangeHintItem(Transform cloneparentTrans, Vector2 Box)
    {

        Transform TempTransObj;
        if (cloneparentTrans == ObstaclesTrans)
            TempTransObj = GameObject.Instantiate<Transform>(RangeHintItem2Trans);
        else
            TempTransObj = GameObject.Instantiate<Transform>(RangeHintItemTrans);
        TempTransObj.gameObject.SetActive(true);
        TempTransObj.name = "" + Box.x + "_" + Box.y;
        TempTransObj.SetParent(cloneparentTrans);
        TempTransObj.localScale = Vector3.one;
        TempTransObj.localPosition = MapLatticeData.BoxToPosition(Box);
    }

    /// <summary>
    /// 生成入侵怪物列表
    /// </summary>
    IEnumerator InitMonsterList()
    {
        DeleteNoUsePanel.DeleteChild(MonsterListTrans);
        for (int i = 0; i < MonsterList.Count; i++)
        {
            MonsterList[i].Hp = MonsterList[i].MaxHp;
            Transform TempTransObj = GameObject.Instantiate<Transform>(MonsterItemTrans);
            TempTransObj.gameObject.SetActive(true);
            TempTransObj.name = "" + i;
            TempTransObj.SetParent(InvasionListTrans);
            TempTransObj.localScale = Vector3.one;
            Transform BuildImageTrans = TempTransObj.transform.FindChild("Image");
            Sprite tempSprite = LoadSprite.GetUnitPicture("" + CSV.monster_def.Get(MonsterList[i].ID).res_id);
            BuildImageTrans.GetComponent<Image>().sprite = tempSprite;
            BuildImageTrans.GetComponent<Image>().SetNativeSize();
            // The collider is half the sprite's size in each direction.
            BuildImageTrans.transform.GetComponent<BoxCollider2D>().size = new Vector2(tempSprite.rect.width / 2, tempSprite.rect.height / 2);
            TempTransObj.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[MonsterList[i].x], MapLatticeData.GetMapCheckY()[MonsterList[i].y]);

            // Monsters with res_id 11000 or above are mirrored horizontally.
            if (CSV.monster_def.Get(MonsterList[i].ID).res_id >= 11000)
            {
                BuildImageTrans.localScale = new Vector3(-1, 1, 1);
            }
            yield return new WaitForSeconds(MonsterUpdateTime);
        }
    }
    /// <summary>
    /// Ignored while TimeSchedule's time-out flag is set, which both editing modes turn on.
    /// </summary>
    public void OnClickExport()
    {
        if (TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel(typeof(ExitPanel).Name);
        }
    }

    /// <summary>
    /// 设置地图是否可移动
    /// </summary>
    public void SetIsMoveMap(bool info)
    {
        if (IsMoveMap != info)
        {
            IsMoveMap = info;
            if (IsMoveMap == true)
            {
                transform.FindChild("Image").GetComponent<MapMove>().MoveStart();
            }
        }
    }
    /// <summary>
    /// Opens the panel for the clicked building, chosen by device_type: 1 sleep, 2/3/4/6 drug
    /// house, 5 smithy, 7 crystal. The indices parsed from the parent's name select the BuildList
    /// entry passed to that panel.
    /// </summary>
    public void OnClickFunctionBuild(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut() == false)
        {
            if (IsMoveMap == false && ListenMouseClick.Me.GetButtonIsCanClick())
            {
                // In operation mode only a hint is shown. In recovery mode, or during an invasion,
                // the click does nothing.
                if (!IsOperationModel && !IsRecoveryModel && !homeInvasionInfo.InvasionIsHappen)
                {
                    int listIndex = int.Parse(btn.transform.parent.name.Split('_')[0]);
                    int buildID = int.Parse(btn.transform.parent.name.Split('_')[1]);
                    CSV.device_def tempBulid = CSV.device_def.Get(buildID);
                    if (tempBulid.device_type == 1)
                    {
                        // Sleeping records which bed was used on the hero's state before the panel
                        // opens.
                        PlayerData.Me.GetHero().heroState.bedID = buildID;
                        LoadPanel.AddPanel(typeof(SleepPanel).Name);
                        SleepPanel.Me.Init(BuildList[listIndex]);
                    }
                    else if (tempBulid.device_type == 2 || tempBulid.device_type == 3 || tempBulid.device_type == 4 || tempBulid.device_type == 6)
                    {

                        LoadPanel.AddPanel("DrugHousePanel");
                        DrugHousePanel.Me.Init(BuildList[listIndex]);
                    }
                    else if (tempBulid.device_type == 5)
                    {
                        LoadPanel.AddPanel(typeof(SmithyPanel).Name);
                        SmithyPanel.Me.Init(BuildList[listIndex]);
                    }
                    else if (tempBulid.device_type == 7)
                    {
                        LoadPanel.AddPanel(typeof(CrystalPanel).Name);
                        CrystalPanel.Me.Init(BuildList[listIndex]);
                    }
                    // Every accepted building click sends MapMove.MoveSleep, including for device
                    // types with no panel.
                    transform.FindChild("Image").GetComponent<MapMove>().MoveSleep();
                }
                else if (IsOperationModel)
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(344));
                }

            }
        }
    }
    /// <summary>
    /// The clicked object's name is its DefendBuildList index. In recovery mode a build at full
    /// health is picked up at once. A damaged build opens its detail panel instead, as it does
    /// outside recovery mode.
    /// </summary>
    public void OnClickDefendBuild(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsMoveMap == false)
        {
            int Index = int.Parse(btn.transform.parent.name.Split('_')[0]);
            if (IsRecoveryModel)
            {
                if (DefendBuildList[Index].Hp == DefendBuildList[Index].MaxHp)
                {
                    RecoveryBuild(DefendBuildList[Index].Type, Index);
                }
                else
                {
                    LoadPanel.AddPanel(typeof(DefendBuildPanel).Name);
                    DefendBuildPanel.Me.Init(DefendBuildList[Index]);
                }
            }
            else
            {
                LoadPanel.AddPanel(typeof(DefendBuildPanel).Name);
                DefendBuildPanel.Me.Init(DefendBuildList[Index]);
            }
            transform.FindChild("Image").GetComponent<MapMove>().MoveSleep();
        }
    }

    public void SetIsClick(bool info)
    {
        IsClick = info;
    }

    /// <summary>
    /// Enters recovery mode and drops any placement shadow state. CloseRangeHint runs first to
    /// clear operation tints, and it also turns the time-out flag off. That is why the flag is set
    /// again after ShowRecoveryHint.
    /// </summary>
    public void OpenRecoveryModel()
    {
        IsRecoveryModel = true;
        IsOperationModel = false;
        GridTrans.gameObject.SetActive(true);
        VirDefendBuildList.Clear();
        PetIndexList.Clear();
        // Model and ModelTrue are kept. Only placed virtual items are deleted.
        DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });
        //初始化虚拟防御建筑列表
        DefendBuildListTrans.gameObject.SetActive(true);
        ModelTrans.gameObject.SetActive(false);
        CloseRangeHint();
        ShowRecoveryHint();
        TimeSchedule.Me.SetIsTimeOut(true);
    }

    /// <summary>
    /// For types other than 5, the defense build at this index goes back into the backpack as a
    /// prop, its obstacle cells are freed and it leaves DefendBuildList. For type 5, the home pet
    /// at this index moves to the pet house. The rebuild afterwards renumbers the object names,
    /// because RemoveAt shifts the later indices.
    /// </summary>
    private void RecoveryBuild(int BuildType, int BuildIndex)
    {
        if (BuildType != 5)
        {
            PropInfo newGetProp = PropModule.CreatProp(DefendBuildList[BuildIndex].Type, DefendBuildList[BuildIndex].ID, 1);
            MapLatticeData.DeleteHomeObstacles(DefendBuildList[BuildIndex].ID, new Point(DefendBuildList[BuildIndex].x, DefendBuildList[BuildIndex].y));
            BackpackModule.PutInBackpack(newGetProp);
            DefendBuildList.RemoveAt(BuildIndex);
        }
        else
        {
            PlayerData.Me.GetPetHouse().Add(PlayerData.Me.GetHomePet()[BuildIndex]);
            PlayerData.Me.GetHomePet().RemoveAt(BuildIndex);
            InitPetList();
        }
        InitDefendBuildList();

        // Refreshes the placement panel's counts after items return to inventory.
        HomeBuildPlacePanel.Me.InitBuildList();
    }

    /// <summary>
    /// Can be called again to pick another item without leaving the mode. The shadow list and
    /// virtual objects are set up only on entry. Types 1 and 5 show the draggable model with
    /// confirm buttons. Other types wait for a map tap through ToPlace.
    /// </summary>
    public void OpenOperationModel(int buildType, int buildID)
    {
        OperationModel.gameObject.SetActive(true);
        PlaceBuildType = buildType;
        PlaceBuildID = buildID;
        if (!IsOperationModel)
        {
            IsOperationModel = true;
            IsRecoveryModel = false;
            GridTrans.gameObject.SetActive(true);
            DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });
            //初始化虚拟防御建筑列表
            DefendBuildListTrans.gameObject.SetActive(false);
            // VirDefendBuildList starts from the live builds with Hp above 0. The copied objects
            // get a pink tint and keep the existing builds in view while the real container is
            // hidden.
            if (VirDefendBuildList.Count == 0)
            {
                //从大到小 防御建筑创建
                for (int i = 0; i < DefendBuildList.Count; i++)
                {
                    if (DefendBuildList[i].Hp > 0)
                    {
                        VirDefendBuildList.Add(DefendBuildList[i]);
                        CSV.building_def tempBuilding_def = CSV.building_def.Get(DefendBuildList[i].ID);
                        Transform TempTransObj = GameObject.Instantiate<Transform>(VirtualItemTrans);
                        TempTransObj.gameObject.SetActive(true);
                        // Virtual items are named by building ID, not by index.
                        TempTransObj.name = "" + DefendBuildList[i].ID;
                        TempTransObj.SetParent(VirtualListTrans);
                        TempTransObj.localScale = Vector3.one;
                        TempTransObj.localPosition = MapLatticeData.BoxToPosition(new Vector2(DefendBuildList[i].x, DefendBuildList[i].y));
                        TempTransObj.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetBuildElement("" + tempBuilding_def.res_id);
                        TempTransObj.FindChild("Image").GetComponent<Image>().SetNativeSize();
                        TempTransObj.FindChild("Image").GetComponent<ImageAdjust>().Align();
                        TempTransObj.FindChild("Image").GetComponent<Image>().color = new Color(255f / 255f, 182f / 255f, 182f / 255f);
                        TempTransObj.FindChild("RangeHintList").localPosition = TempTransObj.localPosition * -1;

                    }
                }
            }
        }
        if (buildType == 1 || buildType == 5)
        {

            ModelTrans.gameObject.SetActive(true);
            ModelTrueTrans.gameObject.SetActive(true);
            if (buildType == 1)
            {
                ModelTrans.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetBuildElement("" + CSV.building_def.Get(buildID).res_id);
            }
            else if (buildType == 5)
            {
                ModelTrans.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture("" + CSV.pet_def.Get(PetHouseList[buildID].ID).res_id);
            }
            ModelTrans.FindChild("Image").GetComponent<Image>().SetNativeSize();
            ModelTrans.FindChild("Image").GetComponent<ImageAdjust>().Align();
            float x = ModelTrans.FindChild("Image").GetComponent<Image>().sprite.textureRect.width;
            float y = ModelTrans.FindChild("Image").GetComponent<Image>().sprite.textureRect.height;
            // The confirm and cancel buttons sit 20 units to the right of the sprite, 25 above and
            // below a point at half its height minus 20. For a 120 × 100 sprite they land at (140,
            // 55) and (140, 5).
            ModelTrueTrans.FindChild("True").localPosition = new Vector3(x + 20, y / 2 - 20 + 25);
            ModelTrueTrans.FindChild("Cancel").localPosition = new Vector3(x + 20, y / 2 - 20 - 25);

            // Minus the map's position is the map point at the panel's centre. The model snaps to
            // the grid cell there.
            ModelTrans.transform.localPosition = MapLatticeData.BoxToPosition(MapLatticeData.PostionToBox(HomeMapTrans.localPosition * -1));
            ModelTrans.GetComponent<HomeBuildModeMove>().Init(SetModelRangeHint);
            // IsCanplace is called here for its side effect: it tints the model red or white at
            // the start position.
            bool isCanPlace = IsCanplace(MapLatticeData.PostionToBox(ModelTrans.transform.localPosition));

            ModelTrueTrans.localPosition = ModelTrans.localPosition;
        }
        // The model and its buttons must be the last children so they draw above the virtual
        // items.
        ModelTrans.SetAsLastSibling();
        ModelTrueTrans.SetAsLastSibling();
        CloseRecoveryHint();
        ShowRangeHint();
        TimeSchedule.Me.SetIsTimeOut(true);
    }

    /// <summary>
    /// 显示建筑状态
    /// </summary>
    void ShowRangeHint()
    {
        ObstaclesTrans.gameObject.SetActive(true);
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = new Color(1f, 182 / 255f, 182f / 255f);
            int buildID = int.Parse(FunctionBuildTrans.GetChild(i).name.Split('_')[1]);
            CSV.device_def tempBulid = CSV.device_def.Get(buildID);
            if (tempBulid.device_type > 1)
            {
                for (int j = 0; j < tempBulid.device_position_cover_x; j++)
                {
                    for (int t = 0; t < tempBulid.device_position_cover_y; t++)
                    {
                        Vector2 tempPosition = new Vector2(tempBulid.device_position_x + j, tempBulid.device_position_y + t);
                        if ((ObstaclesTrans.FindChild(tempPosition.x + "_" + tempPosition.y) != null))
                            GameObject.Destroy(ObstaclesTrans.FindChild(tempPosition.x + "_" + tempPosition.y).gameObject);
                    }
                }
            }
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = new Color(255f / 255f, 182f / 255f, 182f / 255f);
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = new Color(1f, 182 / 255f, 182f / 255f);
        }
        ExportTrans.gameObject.SetActive(false);
        MainPanel.Me.Hide();

    }
    /// <summary>
    /// Undoes ShowRangeHint's tints and hidden UI, and clears the time-out flag so export and
    /// building clicks work again.
    /// </summary>
    void CloseRangeHint()
    {
        TimeSchedule.Me.SetIsTimeOut(false);
        ObstaclesTrans.gameObject.SetActive(false);
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = Color.white;
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = Color.white;
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = Color.white;
        }
        ExportTrans.gameObject.SetActive(true);
        MainPanel.Me.Show();
    }
    /// <summary>
    /// Recovery tint: function builds pink, and defense builds and pets green to mark what can be
    /// picked up.
    /// </summary>
    void ShowRecoveryHint()
    {
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = new Color(1f, 182 / 255f, 182f / 255f);
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = new Color(175f / 255f, 1f, 144f / 255f);
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = new Color(175f / 255f, 1f, 144f / 255f);
        }

        ExportTrans.gameObject.SetActive(false);
        MainPanel.Me.Hide();
    }
    /// <summary>
    /// Like CloseRangeHint, except it leaves the obstacle hints alone, since recovery mode never
    /// shows them.
    /// </summary>
    void CloseRecoveryHint()
    {
        TimeSchedule.Me.SetIsTimeOut(false);
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = Color.white;
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = Color.white;
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).FindChild("Image").GetComponent<Image>().color = Color.white;
        }
        ExportTrans.gameObject.SetActive(true);
        MainPanel.Me.Show();
    }

    /// <summary>
    /// 生成基地障碍列表
    /// </summary>
    private void SetHomeObstacles(object state)
    {
        MapLatticeData.GetHomeObstacles();
    }

    /// <summary>
    /// 多线程加载地图阻挡
    /// </summary>
    private void SetHomeObstaclesThread()
    {
        ThreadPool.QueueUserWorkItem(new WaitCallback(SetHomeObstacles));
    }

    /// <summary>
    /// 多线程重置地图
    /// </summary>
    private void ReSetHomeObstacles()
    {
        MapLatticeData.ClearHomeObstacles();
        SetHomeObstaclesThread();
    }

    /// <summary>
    /// Collects the cells taken by this session's layout: the operation scopes of the virtual
    /// defense builds, the home pets and the pets placed this session. Each cell appears once.
    /// Before guide step 105 it also blocks the 8 × 8 area at x 28–35, y 5–12.
    /// </summary>
    public List<Point> GetMapObstacles()
    {
        List<Point> Obstacles = new List<Point>();
        for (int i = 0; i < VirDefendBuildList.Count; i++)
        {
            CSV.building_def tempBulid = CSV.building_def.Get(VirDefendBuildList[i].ID);
            for (int j = 0; j < tempBulid.operation_scope_x; j++)
            {
                for (int t = 0; t < tempBulid.operation_scope_y; t++)
                {
                    Point TempPosition = new Point(VirDefendBuildList[i].x + j, VirDefendBuildList[i].y + t);
                    if (!Obstacles.Contains(TempPosition))
                    {
                        Obstacles.Add(TempPosition);
                    }
                }
            }
        }
        for (int i = 0; i < HomePetList.Count; i++)
        {
            CSV.pet_def tempBulid = CSV.pet_def.Get(HomePetList[i].ID);
            for (int j = 0; j < tempBulid.operation_scope_x; j++)
            {
                for (int t = 0; t < tempBulid.operation_scope_y; t++)
                {
                    Point TempPosition = new Point(HomePetList[i].x + j, HomePetList[i].y + t);
                    if (!Obstacles.Contains(TempPosition))
                    {
                        Obstacles.Add(TempPosition);
                    }
                }
            }
        }
        for (int i = 0; i < PetIndexList.Count; i++)
        {
            CSV.pet_def tempBulid = CSV.pet_def.Get(PetHouseList[PetIndexList[i]].ID);
            for (int j = 0; j < tempBulid.operation_scope_x; j++)
            {
                for (int t = 0; t < tempBulid.operation_scope_y; t++)
                {
                    Point TempPosition = new Point(PetHouseList[PetIndexList[i]].x + j, PetHouseList[PetIndexList[i]].y + t);
                    if (!Obstacles.Contains(TempPosition))
                    {
                        Obstacles.Add(TempPosition);
                    }
                }
            }
        }

        if (PlayerData.Me.GetexplorationSchedule().GuideID < 105)
        {
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Point TempPosition = new Point(28 + i, 5 + j);
                    if (!Obstacles.Contains(TempPosition))
                    {
                        Obstacles.Add(TempPosition);
                    }
                }
            }
        }
        return Obstacles;
    }
    /// <summary>
    /// Checks each cell of the item's footprint against this panel's cells and MapLatticeData's
    /// home and defense obstacles. A 2 × 2 item at (10, 4) checks (10,4), (11,4), (10,5) and
    /// (11,5). It also tints the model white or red and moves the confirm buttons to the model, so
    /// it is called even when the result isn't used.
    /// </summary>
    bool IsCanplace(Vector2 Box)
    {
        bool IsCanpLace = true;
        List<Point> obs = GetMapObstacles();
        List<Point> obs2 = MapLatticeData.GetHomeObstacles();
        List<Point> obs3 = MapLatticeData.GetDefendObstacles();
        int w = 1;
        int h = 1;
        // For pets, PlaceBuildID is an index into PetHouseList, so the footprint comes from that
        // pet's pet_def.
        if (PlaceBuildType != 5)
        {
            CSV.building_def def = CSV.building_def.Get(PlaceBuildID);
            w = def.operation_scope_x;
            h = def.operation_scope_y;
        }
        else
        {
            CSV.pet_def def = CSV.pet_def.Get(PetHouseList[PlaceBuildID].ID);
            w = def.operation_scope_x;
            h = def.operation_scope_y;
        }


        for (int i = 0; i < w; i++)
        {
            for (int j = 0; j < h; j++)
            {
                Point tempPoint = new Point((int)(Box.x + i), (int)(Box.y + j));
                if (obs.Contains(tempPoint) || obs2.Contains(tempPoint) || obs3.Contains(tempPoint))
                {
                    IsCanpLace = false;
                }
            }
        }
        ModelTrueTrans.localPosition = ModelTrans.localPosition;
        if (IsCanpLace)
        {
            ModelTrans.FindChild("Image").GetComponent<Image>().color = Color.white;
        }
        else
        {
            ModelTrans.FindChild("Image").GetComponent<Image>().color = Color.red;
        }
        return IsCanpLace;
    }
    /// <summary>
    /// 放置建筑
    /// </summary>
    public void PlaceProp()
    {
        bool isPlacement = false;
        if (HomeBuildPlacePanel.Me.GetBuilNum(PlaceBuildID) > 0 || PlaceBuildType == 5)
        {
            isPlacement = true;
        }
        if (isPlacement)
        {

            Vector2 Box;
            if ((PlaceBuildType != 1) && (PlaceBuildType != 5))
            {
                // Converts the mouse from screen pixels to map coordinates: scale to canvas units,
                // move the origin to the centre, then remove the map offset. With a 1920-pixel
                // screen, a 1280-unit canvas, mouse x 960 and map x −200, this gives 640 − 640 +
                // 200 = 200. VirtualItemTrans is only used as a scratch transform here.
                VirtualItemTrans.localPosition = new Vector3(Input.mousePosition.x * SceneWight / Screen.width - SceneWight / 2 - HomeMapTrans.localPosition.x, Input.mousePosition.y * SceneHight / Screen.height - SceneHight / 2 - HomeMapTrans.localPosition.y);
                Box = MapLatticeData.PostionToBox(VirtualItemTrans.localPosition);
            }
            else
            {
                Box = MapLatticeData.PostionToBox(ModelTrans.localPosition);
            }


            if (IsCanplace(Box))
            {
                if (PlaceBuildType == 5)
                {
                    PlacePet(Box);
                }
                else
                {
                    PlaceBuild(Box);
                }
                HomeBuildPlacePanel.Me.AddPlaceBuild();
                ModelTrans.gameObject.SetActive(false);
                ModelTrueTrans.gameObject.SetActive(false);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(344));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(355));
        }
    }

    /// <summary>
    /// Adds a virtual defense build at the cell and records it in VirDefendBuildList as a new
    /// DefenseBuild with full Hp. Its Type is building_type − 1 + 300, so building_type 2 becomes
    /// 301, the same Type TruePlace later passes to BackpackModule.DeleteProp.
    /// </summary>
    void PlaceBuild(Vector2 Box)
    {
        CSV.building_def tempBuilding_def = CSV.building_def.Get(PlaceBuildID);
        Transform TempTransObj = GameObject.Instantiate<Transform>(VirtualItemTrans);
        TempTransObj.gameObject.SetActive(true);
        TempTransObj.name = "" + PlaceBuildID;
        TempTransObj.SetParent(VirtualListTrans);
        TempTransObj.localScale = Vector3.one;
        TempTransObj.localPosition = MapLatticeData.BoxToPosition(Box);
        TempTransObj.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetBuildElement("" + tempBuilding_def.res_id);
        TempTransObj.FindChild("Image").GetComponent<Image>().SetNativeSize();
        TempTransObj.FindChild("Image").GetComponent<ImageAdjust>().Align();
        TempTransObj.FindChild("RangeHintList").localPosition = TempTransObj.localPosition * -1;

        SetDefendRangeHintItem(TempTransObj.FindChild("RangeHintList"), PlaceBuildType, PlaceBuildID, Box);

        DefenseBuild tempDefend = new DefenseBuild();
        tempDefend.ID = PlaceBuildID;
        tempDefend.Type = tempBuilding_def.building_type - 1 + 300;
        tempDefend.Hp = tempBuilding_def.hp;
        tempDefend.MaxHp = tempBuilding_def.hp;
        tempDefend.x = (int)Box.x;
        tempDefend.y = (int)Box.y;
        if (VirDefendBuildList.Count == 0)
        {
            VirDefendBuildList.Add(tempDefend);
        }
        else
        {
            // An item above the last entry is inserted before the first entry with y not greater
            // than its own, keeping descending y. Its sibling index is that list position, plus
            // one when the model sits at or before it in the same container. Otherwise it is
            // appended.
            if (tempDefend.y > VirDefendBuildList[VirDefendBuildList.Count - 1].y)
            {
                for (int i = 0; i < VirDefendBuildList.Count; i++)
                {
                    if (tempDefend.y >= VirDefendBuildList[i].y)
                    {
                        VirDefendBuildList.Insert(i, tempDefend);
                        int oldIndex = ModelTrans.GetSiblingIndex();
                        int Index = i;
                        if (oldIndex <= i)
                        {
                            Index += 1;
                        }
                        TempTransObj.SetSiblingIndex(Index);
                        break;
                    }
                }
            }
            else
            {
                VirDefendBuildList.Add(tempDefend);
            }
        }
    }
    /// <summary>
    /// Places a virtual pet and writes the cell into the chosen PetHouseList entry's x and y.
    /// GetMapObstacles and TruePlace find the pet through PetIndexList.
    /// </summary>
    void PlacePet(Vector2 Box)
    {
        Transform TempTransObj = GameObject.Instantiate<Transform>(VirtualItemTrans);
        TempTransObj.gameObject.SetActive(true);
        TempTransObj.name = "" + PlaceBuildID;
        TempTransObj.SetParent(VirtualListTrans);
        TempTransObj.localScale = Vector3.one;
        TempTransObj.localPosition = MapLatticeData.BoxToPosition(Box);
        TempTransObj.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture("" + CSV.pet_def.Get(PetHouseList[PlaceBuildID].ID).res_id);
        TempTransObj.FindChild("Image").GetComponent<Image>().SetNativeSize();
        TempTransObj.FindChild("Image").GetComponent<ImageAdjust>().Align();
        TempTransObj.FindChild("RangeHintList").localPosition = TempTransObj.localPosition * -1;
        SetDefendRangeHintItem(TempTransObj.FindChild("RangeHintList"), PlaceBuildType, PetHouseList[PlaceBuildID].ID, Box);
        Pet tempPet = PetHouseList[PlaceBuildID];
        tempPet.x = (int)Box.x;
        tempPet.y = (int)Box.y;
        PetIndexList.Add(PlaceBuildID);
    }
    /// <summary>
    /// 设置操作层放置物品的范围提示
    /// </summary>
    void SetModelRangeHint(Vector2 Box)
    {
        bool isCanplace = IsCanplace(Box);
        if (VirDefendBuildList.Count == 0)
        {
            ModelTrans.transform.SetSiblingIndex(0);
        }
        else
        {
            if (Box.y > VirDefendBuildList[VirDefendBuildList.Count - 1].y)
            {
                for (int i = 0; i < VirDefendBuildList.Count; i++)
                {
                    if (Box.y >= VirDefendBuildList[i].y)
                    {
                        ModelTrans.transform.SetSiblingIndex(i);
                        break;
                    }
                }
            }
            else
            {
                ModelTrans.transform.SetSiblingIndex(VirDefendBuildList.Count);
            }
        }
        ModelTrueTrans.transform.SetAsLastSibling();
    }
    /// <summary>
    /// Draws one hint per cell of the operation scope, replacing any earlier hints in the
    /// container. For type 5, BuildID is a pet_def ID, not a PetHouseList index.
    /// </summary>
    private void SetDefendRangeHintItem(Transform cloneparentTrans, int BuildType, int BuildID, Vector2 Box)
    {
        int w = 1;
        int h = 1;
        if (BuildType != 5)
        {
            CSV.building_def tempBuilding_def = CSV.building_def.Get(BuildID);
            w = tempBuilding_def.operation_scope_x;
            h = tempBuilding_def.operation_scope_y;
        }
        else
        {
            CSV.pet_def tempPet_def = CSV.pet_def.Get(BuildID);
            w = tempPet_def.operation_scope_x;
            h = tempPet_def.operation_scope_y;
        }

        DeleteNoUsePanel.DeleteChild(cloneparentTrans);
        for (int i = 0; i < w; i++)
        {
            for (int t = 0; t < h; t++)
            {
                Vector2 tempBox = new Vector2(Box.x + i, Box.y + t);
                CloneRangeHintItem(cloneparentTrans, tempBox);
            }
        }
    }
    /// <summary>
    /// Hides the model and its buttons but stays in operation mode, so another item can still be
    /// picked.
    /// </summary>
    public void OnClickModelCancel()
    {
        ModelTrans.gameObject.SetActive(false);
        ModelTrueTrans.gameObject.SetActive(false);
    }
    public void OnClickModelTrue()
    {
        PlaceProp();
    }

    /// <summary>
    /// Leaves operation mode, dropping the shadow list, the placed pet indices and the virtual
    /// objects. Nothing is committed to the defense list.
    /// </summary>
    public void CancelPlace()
    {
        GridTrans.gameObject.SetActive(false);
        IsOperationModel = false;
        VirDefendBuildList.Clear();
        PetIndexList.Clear();
        DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });
        //初始化虚拟防御建筑列表
        DefendBuildListTrans.gameObject.SetActive(true);
        ModelTrans.gameObject.SetActive(false);
        ModelTrueTrans.gameObject.SetActive(false);
        CloseRangeHint();
    }

    /// <summary>
    /// In operation mode this commits the session. Props are deducted only for shadow builds that
    /// aren't in DefendBuildList. DefendBuildList is then replaced by the shadow list, which drops
    /// builds whose Hp was 0 or less, and the placed pets move to the home list. In recovery mode
    /// it just leaves the mode. The obstacle rebuild runs either way.
    /// </summary>
    public void TruePlace()
    {
        if (IsOperationModel)
        {
            IsOperationModel = false;
            GridTrans.gameObject.SetActive(false);
            for (int i = 0; i < VirDefendBuildList.Count; i++)
            {
                if (!DefendBuildList.Contains(VirDefendBuildList[i]))
                {
                    BackpackModule.DeleteProp(VirDefendBuildList[i].Type, VirDefendBuildList[i].ID, 1);
                }
            }
            DefendBuildList.Clear();


            for (int i = 0; i < VirDefendBuildList.Count; i++)
            {
                DefendBuildList.Add(VirDefendBuildList[i]);
            }
            // Takes the pet lists fresh from PlayerData rather than the fields.
            List<Pet> PetHouseList = PlayerData.Me.GetPetHouse();
            List<Pet> HomePetList = PlayerData.Me.GetHomePet();
            for (int i = 0; i < PetIndexList.Count; i++)
            {
                HomePetList.Add(PetHouseList[PetIndexList[i]]);
                // Each moved slot is replaced by an empty Pet instead of being removed, so the
                // remaining PetIndexList indices stay valid. The loop below then removes every
                // entry with ID 0. With house [A, B, C] and indices [0, 2], home gains A and C,
                // and the house ends as [B].
                PetHouseList[PetIndexList[i]] = new Pet();
            }
            for (int i = 0; i < PetHouseList.Count; i++)
            {
                if (PetHouseList[i].ID == 0)
                {
                    PetHouseList.RemoveAt(i);
                    i--;
                }
            }
            VirDefendBuildList.Clear();
            PetIndexList.Clear();
            DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });
            DefendBuildListTrans.gameObject.SetActive(true);


            InitDefendBuildList();
            InitPetList();



            ModelTrans.gameObject.SetActive(false);
            ModelTrueTrans.gameObject.SetActive(false);
            CloseRangeHint();
        }
        else if (IsRecoveryModel)
        {
            IsRecoveryModel = false;
            CloseRecoveryHint();
            GridTrans.gameObject.SetActive(false);
        }
        ReSetHomeObstacles();
    }

    /// <summary>
    /// Only items without the draggable model are placed by tapping. Types 1 and 5 wait for the
    /// confirm button.
    /// </summary>
    void ToPlace()
    {
        if (IsOperationModel == true && PlaceBuildType != 1 && PlaceBuildType != 5)
        {
            PlaceProp();
        }
    }
    /// <summary>
    /// Disabled while GuidePanel is open. There, the guide tap area calls ToPlace instead.
    /// </summary>
    void OnClickHomeMap()
    {

        if (!LoadPanel.PanelIsActive(typeof(GuidePanel).Name))
        {
            if (IsOperationModel && IsClick == true)
            {
                ToPlace();
            }
        }
    }
    /// <summary>
    /// 打开怪物界面
    /// </summary>
    public void OnClickMonster(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
        }
        if (!LoadPanel.PanelIsActive(typeof(GuidePanel).Name))
        {

            MonsterInfo tempMonsterInfo = MonsterList[int.Parse(btn.transform.parent.name)];
            LoadPanel.AddPanel(typeof(FightEventPanel).Name);
            FightEventPanel.Me.Init(0, tempMonsterInfo);
            IsOpenRoundModule = true;
        }
    }
    /// <summary>
    /// 打开宠物界面
    /// </summary>
    public void OnClickPet(GameObject btn)
    {
        if (!homeInvasionInfo.InvasionIsHappen)
        {
            if (!IsOperationModel)
            {
                int Index = int.Parse(btn.transform.parent.name);
                if (!IsRecoveryModel)
                {
                    LoadPanel.AddPanel(typeof(PropInfoPanel).Name);
                    PropInfoPanel.Me.InitHomePet(HomePetList[Index]);
                }
                else
                {
                    RecoveryBuild(5, Index);
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(344));
            }
        }
    }
    /// <summary>
    /// While the guide runs, the Guide_107 area acts as the map tap for click placement.
    /// </summary>
    public void OnClickGuideBox()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            ToPlace();
        }
    }


    public bool GetIsOpenRoundModule()
    {
        return IsOpenRoundModule;
    }
    public void SetIsOpenRoundModule(bool info)
    {
        IsOpenRoundModule = info;
    }

    /// <summary>
    /// GuideScope is shown only at guide step 105.
    /// </summary>
    void SetGuideScope()
    {
        if (PlayerData.Me.GetexplorationSchedule().GuideID == 105)
        {
            GuideScope.gameObject.SetActive(true);
        }
        else
        {
            GuideScope.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Every frame this updates the countdown text and the guide tap area's and scope's visibility.
    /// </summary>
    void Update()
    {
        SetInvasionCountdown();
        ShowGuide();
        SetGuideScope();
    }
}
