/// <summary>
/// Pet attributes read by PetAI at home. Int constants, not an enum, because PetAI passes them where
/// PetData.GetBaseAttrib takes a role_attribute_def id (an int) without a cast.
/// </summary>
public class PetAttrib
{
    /// <summary>
    /// 攻击力: the home attack multiplier, role_attribute_def 34 (家园攻击)
    /// </summary>
    public const int 攻击力 = 34;

    /// <summary>
    /// 吸收范围: the reach of a home attack, role_attribute_def 35 (家园射程)
    /// </summary>
    public const int 吸收范围 = 35;
}
