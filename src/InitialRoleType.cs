/// <summary>
/// role_def.initial_role: 1 marks a role offered on the new-game role list.
/// </summary>
public enum InitialRoleType
{
    Initial = 1
}
