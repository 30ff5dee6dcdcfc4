/// <summary>
///     The werewolf night (werewolf row 1), timed by WeatherMoudle.
/// </summary>
public class FullMoon
{
    /// <summary>
    ///     The full moon is up now.
    /// </summary>
    public bool state;

    /// <summary>
    ///     World time (seconds, as a string) when the current full moon rose.
    /// </summary>
    public string StartTime = "0";

    /// <summary>
    ///     Hours it lasts
    /// </summary>
    public int Continue;

    /// <summary>
    ///     World day and hour of the next full moon; day 0 means none planned yet.
    /// </summary>
    public int NextTimeDay;

    public int NextTimeHour;

    public void Save(LitJson.JsonData json)
    {
        json["state"] = state;
        json["StartTime"] = StartTime;
        json["Continue"] = Continue;
        json["NextTimeDay"] = NextTimeDay;
        json["NextTimeHour"] = NextTimeHour;
    }
}
