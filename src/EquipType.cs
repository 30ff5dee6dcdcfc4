/// <summary>
/// Slots of HeroInfo.EquipArray (equipment_def.equip_type - 1) that a scene event needs filled
/// (SceneMapPanel): event types 2, 3 and 4 take the last three slots in order, those of
/// equip_type 5, 6 and 7.
/// </summary>
public enum EquipType
{
    wing = 4,
    Fish = 5,
    stealth = 6
}
