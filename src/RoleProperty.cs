/// <summary>
/// role_attribute_def ids that CrystalPanel labels the home crystal's attributes with; each label
/// stands beside BuildGenerate.GetBuildAttrib of the same id (1, then 4 to 14).
/// </summary>
public enum RoleProperty
{
    MaxDurable = 1,
    HP = 4,
    Attack = 5,
    Defence = 6,
    Accurate = 7,
    Strik = 8,
    Dodge = 9,
    Tenacity = 10,
    Speed = 11,
    BackSpeed = 12,
    AttackRange = 13,
    Visual = 14
}
