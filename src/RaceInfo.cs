using System.Collections.Generic;
using LitJson;

/// <summary>
///     A wild race of the scene maps (monster_grow), kept in PlayerData's race dictionary under
///     its id as a string. Monster makes, grows and revives it.
/// </summary>
public class RaceInfo
{
    /// <summary>
    ///     monster_grow id, which is also the monster_def id of its creatures
    /// </summary>
    public int ID;

    /// <summary>
    ///     Creatures left in all groups together.
    /// </summary>
    public int Num;

    /// <summary>
    ///     World time (seconds, as a string) when the race died out; "0" while it lives.
    /// </summary>
    public string DeadTime = "0";

    /// <summary>
    ///     The race's groups on the map; a group's index is its ModleIndex.
    /// </summary>
    public List<RaceModelInfo> RaceModelList = new List<RaceModelInfo>();

    public void Save(LitJson.JsonData json)
    {
        json["ID"] = ID;
        json["Num"] = Num;
        json["DeadTime"] = DeadTime;

        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (RaceModelInfo value in RaceModelList)
        {
            LitJson.JsonData jd2 = new LitJson.JsonData();
            jd2.SetJsonType(JsonType.Object);
            value.Save(jd2);

            jd.Add(jd2);
        }
        json["RaceModelList"] = jd;
    }
}
