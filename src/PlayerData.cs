using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// The state of the game in play and the data kept across save slots, and their files.
/// FileSave.txt (GameFilePath.GetfilePath) holds what every slot shares: settings, purchases,
/// achievements, the slot list and which file each slot uses. A slot's game state lies in
/// GameFilePath.GetFileParPath()/n/GameSave.txt, where n is the slot's file index (slot or
/// slot+10, which MainApp.SaveFile swaps on every save). Each file is one JSON object whose keys
/// are the field names below; each value is written by its class's Save and read back by field
/// name with JsonMapper.
/// </summary>
public class PlayerData
{
    //单例
    static private PlayerData ms_me = new PlayerData();
    static public PlayerData Me { get { return ms_me; } }

    private const string FileSaveName = "FileSave.txt";
    private const string SaveResultName = "FileSaveResult.txt";
    private const string GameSaveName = "GameSave.txt";

    #region 全局数据(FileSave.txt)

    private GameSystem gSystem = new GameSystem();
    private GameProperty gProperty = new GameProperty();
    private GameAchievement gAchievement = new GameAchievement();

    /// <summary>
    /// One entry a slot (ReadSavePanel shows five): "0" for an empty slot, else its label.
    /// </summary>
    private List<string> fileList = new List<string> { "0", "0", "0", "0", "0" };

    /// <summary>
    /// The file index each slot uses, "|"-joined: n or n+10 for slot n.
    /// </summary>
    public string UseFileList = "0|1|2|3|4";

    private int readSaveID;

    #endregion

    #region 本次运行

    private string platform = string.Empty;

    private bool isStartGame;

    /// <summary>
    /// False while MainApp.SaveFile writes a slot; kept in the save-result file, so a save cut
    /// off half way is seen at the next start.
    /// </summary>
    public bool IsSaveEnd = true;

    #endregion

    #region 存档数据(GameSave.txt)

    private HeroInfo hero;
    private ExplorationSchedule explorationSchedule;
    private WorldBaseInfo worldInfo;
    private Dictionary<string, RaceInfo> raceDic;
    private HomeInvasionInfo homeInvasion;
    private Dictionary<string, TaskbarNature> taskbarDic;
    private FileShopInfo thisFileShopInfo;
    private List<Pet> petHouse;
    private List<MonsterInfo> homeInvasionMonster;
    private List<FunctionBuild> funcionBuildList;
    private List<DefenseBuild> defenseBuildList;
    private SkinInfo thisSkinInfo;
    private List<Pet> homePet;
    private List<int> volumeIDList;
    private Dictionary<string, Dictionary<string, MapWidgetNature>> mapWidgetDic;
    private FullMoon fullMoon;
    private Backpack backpackInfo;
    private List<int> talentSkillList;
    private TimeUpadteInfo timeUpadteInfo;
    private List<int> escapeProps;
    private List<int> initialPurchaseDrop;
    private Dictionary<string, int> propMakeTimesDic;

    #endregion

    private PlayerData()
    {
        NewGameData();
    }

    /// <summary>
    /// The state of a game not yet begun: an empty slot starts from it (Hero.CreateHero sets it
    /// anew, as the title screen grants its awards into the state held, and fills it with
    /// EnterGameModule.CreateGame), and a slot loads over it.
    /// </summary>
    public void NewGameData()
    {
        hero = new HeroInfo();
        explorationSchedule = new ExplorationSchedule();
        worldInfo = new WorldBaseInfo();
        raceDic = new Dictionary<string, RaceInfo>();
        homeInvasion = new HomeInvasionInfo();
        taskbarDic = new Dictionary<string, TaskbarNature>();
        thisFileShopInfo = new FileShopInfo();
        petHouse = new List<Pet>();
        homeInvasionMonster = new List<MonsterInfo>();
        funcionBuildList = new List<FunctionBuild>();
        defenseBuildList = new List<DefenseBuild>();
        thisSkinInfo = new SkinInfo();
        homePet = new List<Pet>();
        volumeIDList = new List<int>();
        mapWidgetDic = new Dictionary<string, Dictionary<string, MapWidgetNature>>();
        fullMoon = new FullMoon();
        backpackInfo = new Backpack();
        talentSkillList = new List<int>();
        timeUpadteInfo = new TimeUpadteInfo();
        escapeProps = new List<int>();
        initialPurchaseDrop = new List<int>();
        propMakeTimesDic = new Dictionary<string, int>();
    }

    #region 取值

    public GameSystem GetGSystem() { return gSystem; }
    public GameProperty GetGProperty() { return gProperty; }
    public GameAchievement GetGAchievement() { return gAchievement; }
    public List<string> GetFileList() { return fileList; }
    public int GetReadSaveID() { return readSaveID; }
    public void SetReadSaveID(int id) { readSaveID = id; }

    /// <summary>
    /// The store channel of this build ("MI", "VIVO", "OPPO", "YYB"), set by MainApp at start.
    /// </summary>
    public string GetPlatform() { return platform; }
    public void SetPlatform(string name) { platform = name; }

    /// <summary>
    /// Whether the start screen has been reached in this run.
    /// </summary>
    public bool GetIsStartGame() { return isStartGame; }
    public void SetIsStartGame(bool isStart) { isStartGame = isStart; }

    public HeroInfo GetHero() { return hero; }
    public ExplorationSchedule GetexplorationSchedule() { return explorationSchedule; }
    public WorldBaseInfo GetWorldInfo() { return worldInfo; }

    /// <summary>
    /// 种族, keyed by the monster_grow id as a string.
    /// </summary>
    public Dictionary<string, RaceInfo> GetRaceDic() { return raceDic; }
    public HomeInvasionInfo GethomeInvasion() { return homeInvasion; }

    /// <summary>
    /// 任务, keyed by the achievement_role_function id as a string.
    /// </summary>
    public Dictionary<string, TaskbarNature> GetTaskbarDic() { return taskbarDic; }
    public FileShopInfo GetThisFileShopInfo() { return thisFileShopInfo; }

    /// <summary>
    /// 宠物仓库
    /// </summary>
    public List<Pet> GetPetHouse() { return petHouse; }
    public List<MonsterInfo> GetHomeInvasionMonster() { return homeInvasionMonster; }
    public List<FunctionBuild> GetFuncionBuildList() { return funcionBuildList; }
    public List<DefenseBuild> GetDefenseBuildList() { return defenseBuildList; }
    public SkinInfo GetTHisSkinInfo() { return thisSkinInfo; }

    /// <summary>
    /// 基地宠物
    /// </summary>
    public List<Pet> GetHomePet() { return homePet; }

    /// <summary>
    /// 已获得的碎片(record_content_def ids)
    /// </summary>
    public List<int> GetVolumeIDList() { return volumeIDList; }

    /// <summary>
    /// 地图部件, keyed by the map id, then by the part_respond_event_def id, both as strings.
    /// </summary>
    public Dictionary<string, Dictionary<string, MapWidgetNature>> GetMapWidgetDic() { return mapWidgetDic; }
    public FullMoon GetFullMoon() { return fullMoon; }
    public Backpack GetbackpackInfo() { return backpackInfo; }

    /// <summary>
    /// 已学习的天赋技能
    /// </summary>
    public List<int> GetTalentSkillList() { return talentSkillList; }
    public TimeUpadteInfo GetTimeUpadteInfo() { return timeUpadteInfo; }

    /// <summary>
    /// 已放入的逃离道具(island_left_auxiliary_def ids)
    /// </summary>
    public List<int> GetEscapeProps() { return escapeProps; }

    /// <summary>
    /// The drop ids of GameProperty's initial purchases already granted in this save.
    /// </summary>
    public List<int> GetInitialPurchaseDrop() { return initialPurchaseDrop; }

    /// <summary>
    /// 道具制作次数, keyed by the item id as a string.
    /// </summary>
    public Dictionary<string, int> GetPropMakeTimesDic() { return propMakeTimesDic; }

    /// <summary>
    /// 逗留时间: the whole game days the hero has stayed on the island.
    /// </summary>
    public int GetStayTime()
    {
        return (int)(long.Parse(worldInfo.WorldTime) / Constant.DAY_SECOND);
    }

    #endregion

    #region 存档

    /// <summary>
    /// Writes FileSave.txt.
    /// </summary>
    public void SaveFile()
    {
        JsonData json = NewJson(JsonType.Object);
        json["gSystem"] = ObjectJson(gSystem.Save);
        json["gProperty"] = ObjectJson(gProperty.Save);
        json["gAchievement"] = ObjectJson(gAchievement.Save);
        JsonData jd = NewJson(JsonType.Array);
        foreach (string value in fileList)
        {
            jd.Add(value);
        }
        json["fileList"] = jd;
        json["UseFileList"] = UseFileList;
        json["readSaveID"] = readSaveID;
        WriteFile(GameFilePath.GetfilePath(FileSaveName), json);
    }

    /// <summary>
    /// Reads FileSave.txt; the objects read replace those held, so callers fetch them again.
    /// </summary>
    public void LoadFile()
    {
        ReadFile(GameFilePath.GetfilePath(FileSaveName), (key, reader) =>
        {
            switch (key)
            {
                case "gSystem": gSystem = JsonMapper.ToObject<GameSystem>(reader); break;
                case "gProperty": gProperty = JsonMapper.ToObject<GameProperty>(reader); break;
                case "gAchievement": gAchievement = JsonMapper.ToObject<GameAchievement>(reader); break;
                case "fileList": fileList = JsonMapper.ToObject<List<string>>(reader); break;
                case "UseFileList": UseFileList = JsonMapper.ToObject<string>(reader); break;
                case "readSaveID": readSaveID = JsonMapper.ToObject<int>(reader); break;
                default: JsonMapper.ToObject(reader); break;
            }
        });
    }

    /// <summary>
    /// Writes the game state to file index <paramref name="index"/>.
    /// </summary>
    public void Save(int index)
    {
        JsonData json = NewJson(JsonType.Object);
        json["hero"] = ObjectJson(hero.Save);
        json["explorationSchedule"] = ObjectJson(explorationSchedule.Save);
        json["worldInfo"] = ObjectJson(worldInfo.Save);
        json["raceDic"] = DicJson(raceDic, value => value.Save);
        json["homeInvasion"] = ObjectJson(homeInvasion.Save);
        json["taskbarDic"] = DicJson(taskbarDic, value => value.Save);
        json["thisFileShopInfo"] = ObjectJson(thisFileShopInfo.Save);
        json["petHouse"] = ListJson(petHouse, value => value.Save);
        json["homeInvasionMonster"] = ListJson(homeInvasionMonster, value => value.Save);
        json["funcionBuildList"] = ListJson(funcionBuildList, value => value.Save);
        json["defenseBuildList"] = ListJson(defenseBuildList, value => value.Save);
        json["thisSkinInfo"] = ObjectJson(thisSkinInfo.Save);
        json["homePet"] = ListJson(homePet, value => value.Save);
        json["volumeIDList"] = IntListJson(volumeIDList);
        JsonData jd = NewJson(JsonType.Object);
        foreach (KeyValuePair<string, Dictionary<string, MapWidgetNature>> map in mapWidgetDic)
        {
            jd[map.Key] = DicJson(map.Value, value => value.Save);
        }
        json["mapWidgetDic"] = jd;
        json["fullMoon"] = ObjectJson(fullMoon.Save);
        json["backpackInfo"] = ObjectJson(backpackInfo.Save);
        json["talentSkillList"] = IntListJson(talentSkillList);
        json["timeUpadteInfo"] = ObjectJson(timeUpadteInfo.Save);
        json["escapeProps"] = IntListJson(escapeProps);
        json["initialPurchaseDrop"] = IntListJson(initialPurchaseDrop);
        jd = NewJson(JsonType.Object);
        foreach (KeyValuePair<string, int> value in propMakeTimesDic)
        {
            jd[value.Key] = value.Value;
        }
        json["propMakeTimesDic"] = jd;

        Directory.CreateDirectory(GameFilePath.GetFileParPath() + "/" + index);
        WriteFile(GameFilePath.GetFileParPath() + "/" + index + "/" + GameSaveName, json);
    }

    /// <summary>
    /// Reads the game state of file index <paramref name="index"/>; what the file lacks starts
    /// as in a new game.
    /// </summary>
    public void Load(int index)
    {
        NewGameData();
        string path = GameFilePath.GetFileParPath() + "/" + index + "/" + GameSaveName;
        if (!File.Exists(path))
        {
            Log.Error("no save file {0}", path);
            return;
        }
        ReadFile(path, (key, reader) =>
        {
            switch (key)
            {
                case "hero": hero = JsonMapper.ToObject<HeroInfo>(reader); break;
                case "explorationSchedule": explorationSchedule = JsonMapper.ToObject<ExplorationSchedule>(reader); break;
                case "worldInfo": worldInfo = JsonMapper.ToObject<WorldBaseInfo>(reader); break;
                case "raceDic": raceDic = JsonMapper.ToObject<Dictionary<string, RaceInfo>>(reader); break;
                case "homeInvasion": homeInvasion = JsonMapper.ToObject<HomeInvasionInfo>(reader); break;
                case "taskbarDic": taskbarDic = JsonMapper.ToObject<Dictionary<string, TaskbarNature>>(reader); break;
                case "thisFileShopInfo": thisFileShopInfo = JsonMapper.ToObject<FileShopInfo>(reader); break;
                case "petHouse": petHouse = JsonMapper.ToObject<List<Pet>>(reader); break;
                case "homeInvasionMonster": homeInvasionMonster = JsonMapper.ToObject<List<MonsterInfo>>(reader); break;
                case "funcionBuildList": funcionBuildList = JsonMapper.ToObject<List<FunctionBuild>>(reader); break;
                case "defenseBuildList": defenseBuildList = JsonMapper.ToObject<List<DefenseBuild>>(reader); break;
                case "thisSkinInfo": thisSkinInfo = JsonMapper.ToObject<SkinInfo>(reader); break;
                case "homePet": homePet = JsonMapper.ToObject<List<Pet>>(reader); break;
                case "volumeIDList": volumeIDList = JsonMapper.ToObject<List<int>>(reader); break;
                case "mapWidgetDic": mapWidgetDic = JsonMapper.ToObject<Dictionary<string, Dictionary<string, MapWidgetNature>>>(reader); break;
                case "fullMoon": fullMoon = JsonMapper.ToObject<FullMoon>(reader); break;
                case "backpackInfo": backpackInfo = JsonMapper.ToObject<Backpack>(reader); break;
                case "talentSkillList": talentSkillList = JsonMapper.ToObject<List<int>>(reader); break;
                case "timeUpadteInfo": timeUpadteInfo = JsonMapper.ToObject<TimeUpadteInfo>(reader); break;
                case "escapeProps": escapeProps = JsonMapper.ToObject<List<int>>(reader); break;
                case "initialPurchaseDrop": initialPurchaseDrop = JsonMapper.ToObject<List<int>>(reader); break;
                case "propMakeTimesDic": propMakeTimesDic = JsonMapper.ToObject<Dictionary<string, int>>(reader); break;
                default: JsonMapper.ToObject(reader); break;
            }
        });
    }

    /// <summary>
    /// Writes IsSaveEnd to the save-result file. MainApp.SaveFile calls it before writing a slot
    /// (false) and after pointing the slot at the new file (true); the slot list and UseFileList
    /// then changed, so the end of a save also writes FileSave.txt. Until then FileSave.txt still
    /// names the slot's previous file, which a cut-off save leaves whole.
    /// </summary>
    public void SaveFileSaveResult()
    {
        if (IsSaveEnd)
        {
            SaveFile();
        }
        JsonData json = NewJson(JsonType.Object);
        json["IsSaveEnd"] = IsSaveEnd;
        WriteFile(GameFilePath.GetfilePath(SaveResultName), json);
    }

    /// <summary>
    /// Reads IsSaveEnd back; with no file no save was ever begun.
    /// </summary>
    public void loadFileSaveResult()
    {
        IsSaveEnd = true;
        string path = GameFilePath.GetfilePath(SaveResultName);
        if (!File.Exists(path))
        {
            return;
        }
        ReadFile(path, (key, reader) =>
        {
            if (key == "IsSaveEnd")
            {
                IsSaveEnd = JsonMapper.ToObject<bool>(reader);
            }
            else
            {
                JsonMapper.ToObject(reader);
            }
        });
        if (!IsSaveEnd)
        {
            Log.Error("the last save did not end; each slot keeps the file it used before");
        }
    }

    #endregion

    #region JSON

    private static JsonData NewJson(JsonType type)
    {
        JsonData jd = new JsonData();
        jd.SetJsonType(type);
        return jd;
    }

    private static JsonData ObjectJson(Action<JsonData> save)
    {
        JsonData jd = NewJson(JsonType.Object);
        save(jd);
        return jd;
    }

    private static JsonData ListJson<T>(List<T> list, Func<T, Action<JsonData>> save)
    {
        JsonData jd = NewJson(JsonType.Array);
        foreach (T value in list)
        {
            jd.Add(ObjectJson(save(value)));
        }
        return jd;
    }

    private static JsonData DicJson<T>(Dictionary<string, T> dic, Func<T, Action<JsonData>> save)
    {
        JsonData jd = NewJson(JsonType.Object);
        foreach (KeyValuePair<string, T> value in dic)
        {
            jd[value.Key] = ObjectJson(save(value.Value));
        }
        return jd;
    }

    private static JsonData IntListJson(List<int> list)
    {
        JsonData jd = NewJson(JsonType.Array);
        foreach (int value in list)
        {
            jd.Add(value);
        }
        return jd;
    }

    private static void WriteFile(string path, JsonData json)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, json.ToJson());
    }

    /// <summary>
    /// Hands each key of the file's object to <paramref name="readValue"/>, which must read (or
    /// skip) that key's value from the reader, each by its own type.
    /// </summary>
    private static void ReadFile(string path, Action<string, JsonReader> readValue)
    {
        JsonReader reader = new JsonReader(File.ReadAllText(path));
        reader.Read();
        while (reader.Read() && reader.Token == JsonToken.PropertyName)
        {
            readValue((string)reader.Value, reader);
        }
    }

    #endregion
}
