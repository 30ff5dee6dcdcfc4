/// <summary>
/// device_def.device_type values that BuildRepairPanel compares with the int column without a cast,
/// hence int constants rather than an enum.
/// </summary>
public class DeviceType
{
    /// <summary>
    /// 床铺: the bed, whose repair panel shows the sleep bonus
    /// </summary>
    public const int Bunk = 1;

    /// <summary>
    /// 家园水晶: the home crystal, which keeps its own durability text
    /// </summary>
    public const int Storehouse = 7;
}
