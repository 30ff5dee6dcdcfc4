/// <summary>
///     One group of a race on the scene map.
/// </summary>
public class RaceModelInfo
{
    /// <summary>
    ///     Creatures left in the group.
    /// </summary>
    public int Num;

    /// <summary>
    ///     The group's full size.
    /// </summary>
    public int MaxNum;

    /// <summary>
    ///     Position within the race's nameplate (monster_grow.model_position_x/y).
    /// </summary>
    public int x;

    public int y;

    public void Save(LitJson.JsonData json)
    {
        json["Num"] = Num;
        json["MaxNum"] = MaxNum;
        json["x"] = x;
        json["y"] = y;
    }
}
