using System.Collections.Generic;
using LitJson;

/// <summary>
///     One part of a scene map (part_respond_event_def), kept in PlayerData's widget dictionary
///     under the scene's map id and its own id, both as strings.
/// </summary>
public class MapWidgetNature
{
    /// <summary>
    ///     part_respond_event_def id
    /// </summary>
    public int ID;

    /// <summary>
    ///     Position on the scene map (instance_position_x/y).
    /// </summary>
    public int x;

    public int y;

    /// <summary>
    ///     A one-off part (types 1 and 2) has been used and no longer opens its panel.
    /// </summary>
    public bool IsUse;

    /// <summary>
    ///     World time (seconds, as a string like WorldBaseInfo.WorldTime) when it was used.
    /// </summary>
    public string UseTime = "0";

    /// <summary>
    ///     Training stars the old man has given; back to 0 when they reach train_star_num.
    /// </summary>
    public int Lv;

    /// <summary>
    ///     What the walking merchant has sold of each offer, keyed by the offer's table id as a
    ///     string.
    /// </summary>
    public Dictionary<string, int> ShopBuyTimes = new Dictionary<string, int>();

    public void Save(LitJson.JsonData json)
    {
        json["ID"] = ID;
        json["x"] = x;
        json["y"] = y;
        json["IsUse"] = IsUse;
        json["UseTime"] = UseTime;
        json["Lv"] = Lv;

        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Object);
        foreach (KeyValuePair<string, int> value in ShopBuyTimes)
        {
            jd[value.Key] = value.Value;
        }
        json["ShopBuyTimes"] = jd;
    }
}
