/// <summary>
/// role_attribute_def ids under the names PlayerInfoPanel gives them on the hero's and the pets'
/// attribute pages. Those pages are laid out as the other attribute pages (see ROLE_ATTRIBUTE):
/// Normal 4-14, Top 15-25 (rates 17, 20, 23 with their multipliers 18, 21, 24), Life 26-31, the two
/// home attributes 35 then 34; pet_num is 36, the pet limit SceneMapPanel reads as
/// Hero.GetHeroAttrib(36).
/// </summary>
public enum RoleAttribute
{
    atk = 4,
    cook_probability = 5,
    ad_def = 6,
    plant_probability = 7,
    ap_def = 8,
    handwork_adv = 9,
    mp = 10,
    handwork_probability = 11,
    magic_p = 12,
    load = 13,
    move_speed = 14,
    ad_atk = 15,
    ap_atk = 16,
    cri_probability = 17,
    cri_damage_per = 18,
    hp = 19,
    dod_probability = 20,
    dod_damage_per = 21,
    defense = 22,
    attack_speed = 23,
    attack_per = 24,
    sight = 25,
    food_speed = 26,
    pick_mine_adv = 27,
    v_speed = 28,
    pick_mine_probability = 29,
    cook_mine_adv = 30,
    dig_mine_adv = 31,
    plant_adv = 34,
    cook_adv = 35,
    pet_num = 36
}
