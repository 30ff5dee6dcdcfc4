/// <summary>
/// device_def.device_type of the function buildings that the shop's home decorations dress up
/// (system_mall_home_decorate_def.decorate_to_device_type); HomestyleFuncType is also the row of
/// that table whose disp_lvl caps the background preview.
/// </summary>
public enum FunctionDeviceType
{
    /// <summary>
    /// 家园背景: the bed
    /// </summary>
    HomestyleFuncType = 1,

    /// <summary>
    /// 家园围墙: the home crystal
    /// </summary>
    HomestyleFenceType = 7
}
