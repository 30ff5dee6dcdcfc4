/// <summary>
/// Item type codes as LoadSprite.GetMaterialSprite maps them and item_type_def keys them. The
/// info panels cast these to int and compare them with a PropInfo's Type.
/// </summary>
public enum PROP_TYPE
{
    /// <summary>
    /// 材料: item_auxiliary_def rows of type 3; type_para1 names the monster that drops them
    /// </summary>
    MATERIAL = 3,

    /// <summary>
    /// 食物: food_def
    /// </summary>
    FOOD = 100,

    /// <summary>
    /// 药品: drug_def
    /// </summary>
    DRUG = 101,

    /// <summary>
    /// 装备: equipment_def
    /// </summary>
    EQUIPMENT = 102,

    /// <summary>
    /// 宠物: pet_def
    /// </summary>
    PET = 103,

    /// <summary>
    /// building_def rows of building_type 1 (fences and walls); types 301-303 follow building_type 2-4
    /// </summary>
    House_Building = 300,
    DefendBuild = 301,
    DefendBuild1 = 302,
    DefendBuild2 = 303,

    /// <summary>
    /// 角色: role_def, a hero granted by a drop
    /// </summary>
    Hero = 401
}
