/// <summary>
/// home_attack_type of role_def, pet_def and building_def as the info panels label it. The values are
/// those the other panels test literally: 1 shows text 86, 2 shows text 87, anything else text 88.
/// </summary>
public enum HomeAttackType
{
    CLOSE = 1,
    FAR = 2,
    Tank = 1,
    Good = 2
}
