/// <summary>
///     A creature in a fight, or a raider of the home (PlayerData's invasion monster list).
///     Monster.CreateMonster makes it at full health.
/// </summary>
public class MonsterInfo
{
    /// <summary>
    ///     monster_def id, or monster_riddle_def id when IsBoss
    /// </summary>
    public int ID;

    /// <summary>
    ///     The race group (index in RaceInfo.RaceModelList) a scene-map creature comes from.
    /// </summary>
    public int ModleIndex;

    /// <summary>
    ///     A boss or turtle of monster_riddle_def.
    /// </summary>
    public bool IsBoss;

    /// <summary>
    ///     One of the four turtles; TurtlesIndex is its index in ExplorationSchedule.TurtlesList,
    ///     marked dead when the fight is won.
    /// </summary>
    public bool IsTurtles;

    public int TurtlesIndex;

    /// <summary>
    ///     animal_attack_days_content id of the raid that brought a raider; it picks the raider's
    ///     targets.
    /// </summary>
    public int TabID;

    public int Hp;

    public int MaxHp;

    /// <summary>
    ///     A raider's cell on the home map grid.
    /// </summary>
    public int x;

    public int y;

    public void Save(LitJson.JsonData json)
    {
        json["ID"] = ID;
        json["ModleIndex"] = ModleIndex;
        json["IsBoss"] = IsBoss;
        json["IsTurtles"] = IsTurtles;
        json["TurtlesIndex"] = TurtlesIndex;
        json["TabID"] = TabID;
        json["Hp"] = Hp;
        json["MaxHp"] = MaxHp;
        json["x"] = x;
        json["y"] = y;
    }
}
