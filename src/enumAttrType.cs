/// <summary>
/// Hero attributes PlayerMove reads by name: role_attribute_def ids.
/// </summary>
public enum enumAttrType
{
    /// <summary>
    /// 移动速度 (role_def.move_speed)
    /// </summary>
    heroAttrMoveSpeed = 29
}
