/// <summary>
/// role_def.sex_id: 1 male; any other value is shown as female.
/// </summary>
public enum SexType
{
    Male = 1
}
