/// <summary>
/// role_attribute_def ids under the names PropInfoPanel gives them on the attribute page of a pet,
/// a role or a building. That page is laid out as WalkerBusinessmanPanel's and
/// MysteriousOldManPanel's, which name the ids outright (Normal 4-14, Top 15-25, Home 1, 35, 34),
/// so each name has the id of its place; the three rates shown in hundredths of a percent are then
/// 17, 20 and 23, the *_rand columns of role_def.
/// </summary>
public enum ROLE_ATTRIBUTE
{
    HP = 1,
    AGILITY = 4,
    ATTACK_SPEED = 5,
    STRENGTH = 6,
    STR_INCREASE = 7,
    PHYSIQUE = 8,
    PHY_INCREASE = 9,
    DEXTERITY = 10,
    DEX_INCREASE = 11,
    VITALITY = 12,
    VIT_INCREASE = 13,
    SPEED = 14,
    ATTACK = 15,
    DEFENCE = 16,
    CRIT = 17,
    CRIT_STRENGTH = 18,
    ARMOR = 19,
    ANTI_CRIT = 20,
    ANTI_CRIT_RATE = 21,
    HIT = 22,
    DODGE_RATE = 23,
    DODGE = 24,
    ELE_HP_RATE = 25,
    HOME_ATTACK_SPEED = 34,
    HOME_ATTACK_DISTANCE = 35
}
