/// <summary>
///     A defence building placed at home (building_def), built from an item of the backpack.
/// </summary>
public class DefenseBuild
{
    /// <summary>
    ///     building_def id, also the item id it was built from
    /// </summary>
    public int ID;

    /// <summary>
    ///     Item type it was built from (building_type - 1 + 300), which taking it down gives back.
    /// </summary>
    public int Type;

    /// <summary>
    ///     At 0 or below it is destroyed, and dropped from the list when the game is next continued.
    /// </summary>
    public int Hp;

    public int MaxHp;

    /// <summary>
    ///     Its first cell on the home map grid; it covers building_def's size from there.
    /// </summary>
    public int x;

    public int y;

    public void Save(LitJson.JsonData json)
    {
        json["ID"] = ID;
        json["Type"] = Type;
        json["Hp"] = Hp;
        json["MaxHp"] = MaxHp;
        json["x"] = x;
        json["y"] = y;
    }
}
