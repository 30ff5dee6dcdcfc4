using System.Collections.Generic;
using LitJson;

/// <summary>
///     A function building of the home (device_def), made by BuildGenerate.
/// </summary>
public class FunctionBuild
{
    /// <summary>
    ///     device_def id; upgrading replaces it with upgrade_device_id.
    /// </summary>
    public int ID;

    /// <summary>
    ///     device_def.device_type (DeviceType); 7 is the home crystal.
    /// </summary>
    public int Type;

    /// <summary>
    ///     Durability; the crystal's reaching 0 loses a home raid.
    /// </summary>
    public int Durable;

    /// <summary>
    ///     Built, as opposed to only shown as buildable.
    /// </summary>
    public bool IsBuild;

    /// <summary>
    ///     Attribute values as strings of floats, slot i for role_attribute_def id i+1; the crystal
    ///     takes the hero's values.
    /// </summary>
    public List<string> AttribList = new List<string>();

    public void Save(LitJson.JsonData json)
    {
        json["ID"] = ID;
        json["Type"] = Type;
        json["Durable"] = Durable;
        json["IsBuild"] = IsBuild;

        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (string value in AttribList)
        {
            jd.Add(value);
        }
        json["AttribList"] = jd;
    }
}
