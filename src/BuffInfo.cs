#region 人物Buff
/// <summary>
///     A buff on the hero (a row of role_attribute_buff), kept in HeroInfo.BuffDic under its id.
///     Times are world-time seconds stored as strings, as WorldBaseInfo.WorldTime is.
/// </summary>
public class BuffInfo
{
    /// <summary>
    ///     role_attribute_buff表ID
    /// </summary>
    public int ID;

    /// <summary>
    ///     Buff开始的时间，世界时间戳
    /// </summary>
    public string StartTime = "0";

    /// <summary>
    ///     Buff持续时间（单位：秒），"0" means the buff lasts until it is deleted
    /// </summary>
    public string ContinueTime = "0";

    /// <summary>
    ///     Buff上次生效的时间，世界时间戳
    /// </summary>
    public string LastEffectTime = "0";

    public void Save(LitJson.JsonData json)//保存成员变量
    {
        json["ID"] = ID;
        json["StartTime"] = StartTime;
        json["ContinueTime"] = ContinueTime;
        json["LastEffectTime"] = LastEffectTime;
    }
}
#endregion
