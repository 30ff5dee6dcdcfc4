/// <summary>
///     The world day and hour that TimeSchedule last ran its daily and hourly updates for; world
///     time starts at day 0, hour 0.
/// </summary>
public class TimeUpadteInfo
{
    /// <summary>
    ///     Also the days survived that the death panel shows.
    /// </summary>
    public int LastUpdateDay;

    public int LastUpdateHour;

    public void Save(LitJson.JsonData json)
    {
        json["LastUpdateDay"] = LastUpdateDay;
        json["LastUpdateHour"] = LastUpdateHour;
    }
}
