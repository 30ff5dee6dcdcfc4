using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What an item is and what using it does, by its type code (the codes LoadSprite.GetMaterialSprite
/// maps): 1-4 item_auxiliary_def, 100 food_def, 101 drug_def, 102 equipment_def, 103 pet_def,
/// 106 riddle_def, 300-303 building_def, 400 system_mall_authority_function_def, 401 role_def,
/// 402 system_mall_talent_def, 403 system_mall_role_skin_def, 404 system_mall_role_headframe_def,
/// 405 system_mall_home_skin_def, 406 system_mall_home_decorate_def, 500 a role_attribute_def
/// attribute; gold (200) and diamonds (201) are named by item_type_def, which also labels the types.
/// device_make gives an item's level.
/// </summary>
public class PropModule : MonoBehaviour {

    /// <summary>
    /// 创建背包道具; equipment starts at full durability. Null for a type the bag does not hold
    /// or an id its table lacks.
    /// </summary>
    public static PropInfo CreatProp(int PropType, int PropID, int Num)
    {
        int Durable = 0;
        switch (PropType)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                if (CSV.item_auxiliary_def.Get(PropID) == null) { return null; }
                break;
            case (int)PROP_TYPE.FOOD:
                if (CSV.food_def.Get(PropID) == null) { return null; }
                break;
            case (int)PROP_TYPE.DRUG:
                if (CSV.drug_def.Get(PropID) == null) { return null; }
                break;
            case (int)PROP_TYPE.EQUIPMENT:
                CSV.equipment_def EquipDef = CSV.equipment_def.Get(PropID);
                if (EquipDef == null) { return null; }
                Durable = EquipDef.abrasion;
                break;
            case 106:
                if (CSV.riddle_def.Get(PropID) == null) { return null; }
                break;
            case (int)PROP_TYPE.House_Building:
            case (int)PROP_TYPE.DefendBuild:
            case (int)PROP_TYPE.DefendBuild1:
            case (int)PROP_TYPE.DefendBuild2:
                if (CSV.building_def.Get(PropID) == null) { return null; }
                break;
            default:
                Log.Error("item type {0} is not kept in the bag", PropType);
                return null;
        }
        PropInfo Prop = new PropInfo();
        Prop.Type = PropType;
        Prop.ID = PropID;
        Prop.Num = Num;
        Prop.Durable = Durable;
        return Prop;
    }

    /// <summary>
    /// 道具名称
    /// </summary>
    public static string GetPropName(int PropType, int PropID)
    {
        return Text(NameAndDesc(PropType, PropID)[0]);
    }

    /// <summary>
    /// 道具描述
    /// </summary>
    public static string GetPropDesc(int PropType, int PropID)
    {
        return Text(NameAndDesc(PropType, PropID)[1]);
    }

    static string Text(string info)
    {
        return info == null ? string.Empty : DescFormat.GetDesc(info);
    }

    /// <summary>
    /// The name and description of an item from the table of its kind; a missing row gives nulls.
    /// Gold, diamonds and any other kind without a table of its own go by the type's texts.
    /// </summary>
    static string[] NameAndDesc(int PropType, int PropID)
    {
        switch (PropType)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                CSV.item_auxiliary_def ItemDef = CSV.item_auxiliary_def.Get(PropID);
                return ItemDef == null ? new string[2] : new[] { ItemDef.item_name, ItemDef.item_desc };
            case (int)PROP_TYPE.FOOD:
                CSV.food_def FoodDef = CSV.food_def.Get(PropID);
                return FoodDef == null ? new string[2] : new[] { FoodDef.food_name, FoodDef.food_desc };
            case (int)PROP_TYPE.DRUG:
                CSV.drug_def DrugDef = CSV.drug_def.Get(PropID);
                return DrugDef == null ? new string[2] : new[] { DrugDef.drug_name, DrugDef.drug_desc };
            case (int)PROP_TYPE.EQUIPMENT:
                CSV.equipment_def EquipDef = CSV.equipment_def.Get(PropID);
                return EquipDef == null ? new string[2] : new[] { EquipDef.equip_name, EquipDef.equip_desc };
            case (int)PROP_TYPE.PET:
                CSV.pet_def PetDef = CSV.pet_def.Get(PropID);
                return PetDef == null ? new string[2] : new[] { PetDef.pet_name, PetDef.pet_desc };
            case 106:
                CSV.riddle_def RiddleDef = CSV.riddle_def.Get(PropID);
                return RiddleDef == null ? new string[2] : new[] { RiddleDef.riddle_name, RiddleDef.riddle_desc };
            case (int)PROP_TYPE.House_Building:
            case (int)PROP_TYPE.DefendBuild:
            case (int)PROP_TYPE.DefendBuild1:
            case (int)PROP_TYPE.DefendBuild2:
                CSV.building_def BuildDef = CSV.building_def.Get(PropID);
                return BuildDef == null ? new string[2] : new[] { BuildDef.building_name, BuildDef.function_desc };
            case 400:
                CSV.system_mall_authority_function_def FuncDef = CSV.system_mall_authority_function_def.Get(PropID);
                return FuncDef == null ? new string[2] : new[] { FuncDef.name, FuncDef.desc };
            case (int)PROP_TYPE.Hero:
                CSV.role_def RoleDef = CSV.role_def.Get(PropID);
                return RoleDef == null ? new string[2] : new[] { RoleDef.role_name, RoleDef.role_desc };
            case 402:
                CSV.system_mall_talent_def TalentDef = CSV.system_mall_talent_def.Get(PropID);
                return TalentDef == null ? new string[2] : new[] { TalentDef.name, TalentDef.desc };
            case 403:
                CSV.system_mall_role_skin_def SkinDef = CSV.system_mall_role_skin_def.Get(PropID);
                return SkinDef == null ? new string[2] : new[] { SkinDef.name, SkinDef.desc };
            case 404:
                CSV.system_mall_role_headframe_def FrameDef = CSV.system_mall_role_headframe_def.Get(PropID);
                return FrameDef == null ? new string[2] : new[] { FrameDef.name, FrameDef.desc };
            case 405:
                CSV.system_mall_home_skin_def HomeSkinDef = CSV.system_mall_home_skin_def.Get(PropID);
                return HomeSkinDef == null ? new string[2] : new[] { HomeSkinDef.name, HomeSkinDef.desc };
            case 406:
                CSV.system_mall_home_decorate_def DecorateDef = CSV.system_mall_home_decorate_def.Get(PropID);
                return DecorateDef == null ? new string[2] : new[] { DecorateDef.name, DecorateDef.desc };
        }
        CSV.item_type_def TypeDef = CSV.item_type_def.Get(PropType);
        string[] texts = TypeDef == null ? new string[2] : new[] { TypeDef.type_name, TypeDef.type_desc };
        // An attribute goes by its own name and by the type's description.
        if (PropType == 500)
        {
            CSV.role_attribute_def AttribDef = CSV.role_attribute_def.Get(PropID);
            texts[0] = AttribDef == null ? null : AttribDef.attribute_name;
        }
        return texts;
    }

    /// <summary>
    /// 道具类型描述
    /// </summary>
    public static string GetPropTypeDesc(int PropType)
    {
        CSV.item_type_def TypeDef = CSV.item_type_def.Get(PropType);
        if (TypeDef == null)
        {
            return string.Empty;
        }
        return DescFormat.GetDesc(TypeDef.type_name);
    }

    /// <summary>
    /// 装备部位描述: the slot names are word_stock 56 on, slot = equip_type - 1, as the hero
    /// screen labels its empty slots.
    /// </summary>
    public static string GetEquipTypeDesc(int EquipID)
    {
        CSV.equipment_def EquipDef = CSV.equipment_def.Get(EquipID);
        if (EquipDef == null)
        {
            return string.Empty;
        }
        return DescFormat.GetWorldStockDesc(55 + EquipDef.equip_type);
    }

    /// <summary>
    /// 道具等级: the level of the lowest device that makes it (device ids go up by 100 a level
    /// from 1000); 1 for what no recipe makes.
    /// </summary>
    public static int GetPropLv(int PropType, int PropID)
    {
        int Lv = 0;
        foreach (KeyValuePair<int, CSV.device_make> Make in CSV.device_make.ms_table)
        {
            if (Make.Value.disp_type == PropType && Make.Value.disp_id == PropID)
            {
                int MakeLv = (Make.Value.make_device - 1000) / 100 + 1;
                if (Lv == 0 || MakeLv < Lv)
                {
                    Lv = MakeLv;
                }
            }
        }
        return Lv > 0 ? Lv : 1;
    }

    /// <summary>
    /// 道具出售单价; 0 for a type item_type_def does not let sell.
    /// </summary>
    public static int GetPropSellValue(int PropType, int PropID)
    {
        CSV.item_type_def TypeDef = CSV.item_type_def.Get(PropType);
        if (TypeDef == null || TypeDef.is_sell == 0)
        {
            return 0;
        }
        switch (PropType)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                CSV.item_auxiliary_def ItemDef = CSV.item_auxiliary_def.Get(PropID);
                return ItemDef != null ? ItemDef.sell_price : 0;
            case (int)PROP_TYPE.FOOD:
                CSV.food_def FoodDef = CSV.food_def.Get(PropID);
                return FoodDef != null ? FoodDef.sell_price : 0;
            case (int)PROP_TYPE.DRUG:
                CSV.drug_def DrugDef = CSV.drug_def.Get(PropID);
                return DrugDef != null ? DrugDef.sell_price : 0;
            case (int)PROP_TYPE.EQUIPMENT:
                CSV.equipment_def EquipDef = CSV.equipment_def.Get(PropID);
                return EquipDef != null ? EquipDef.sell_price : 0;
        }
        return 0;
    }

    /// <summary>
    /// 装备属性: the equipment's bonus to one role_attribute_def attribute, 0 when it gives none.
    /// </summary>
    public static float GetEquipAttrib(int EquipID, int AttribID)
    {
        CSV.equipment_def EquipDef = CSV.equipment_def.Get(EquipID);
        if (EquipDef == null)
        {
            return 0;
        }
        float Value = 0;
        for (int i = 0; i < EquipDef.change_attribute_id.Length && i < EquipDef.change_attribute_value.Length; i++)
        {
            if (EquipDef.change_attribute_id[i] == AttribID)
            {
                Value += EquipDef.change_attribute_value[i];
            }
        }
        return Value;
    }

    /// <summary>
    /// 使用道具: eats food, takes medicine or puts on equipment. The caller takes the used item
    /// out of the bag afterwards; other kinds are not used from here.
    /// </summary>
    public static void UseProp(PropInfo Prop)
    {
        if (Prop == null)
        {
            return;
        }
        if (Prop.Type == (int)PROP_TYPE.FOOD)
        {
            CSV.food_def FoodDef = CSV.food_def.Get(Prop.ID);
            if (FoodDef != null)
            {
                for (int i = 0; i < FoodDef.change_attribute_id.Length && i < FoodDef.change_attribute_value.Length; i++)
                {
                    ChangeHeroAttrib(FoodDef.change_attribute_id[i], FoodDef.change_attribute_value[i]);
                }
            }
        }
        else if (Prop.Type == (int)PROP_TYPE.DRUG)
        {
            CSV.drug_def DrugDef = CSV.drug_def.Get(Prop.ID);
            if (DrugDef != null)
            {
                // 医生技艺 makes medicine restore more; what it takes away (injuries) is not scaled.
                float Arts = 1f + (float)PlayerData.Me.GetGProperty().functionAccess.DrugArts;
                for (int i = 0; i < DrugDef.change_attribute_id.Length && i < DrugDef.change_attribute_value.Length; i++)
                {
                    float Value = DrugDef.change_attribute_value[i];
                    ChangeHeroAttrib(DrugDef.change_attribute_id[i], Value > 0 ? Value * Arts : Value);
                }
            }
        }
        else if (Prop.Type == (int)PROP_TYPE.EQUIPMENT)
        {
            PutOnEquip(Prop);
        }
    }

    /// <summary>
    /// 卸下装备: the piece goes back into the bag with the durability it has left.
    /// </summary>
    public static void UnloadEquip(int EquipIndex)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        if (EquipIndex < 0 || EquipIndex >= hero.EquipArray.Length)
        {
            return;
        }
        PropInfo Equip = hero.EquipArray[EquipIndex];
        if (Equip == null || Equip.ID == 0)
        {
            return;
        }
        hero.EquipArray[EquipIndex] = new PropInfo();
        Equip.Num = 1;
        BackpackModule.PutInBackpack(Equip);
    }

    /// <summary>
    /// Puts a copy of the bag piece into its slot (equip_type - 1) and returns the piece that was
    /// there to the bag.
    /// </summary>
    static void PutOnEquip(PropInfo Prop)
    {
        CSV.equipment_def EquipDef = CSV.equipment_def.Get(Prop.ID);
        if (EquipDef == null)
        {
            return;
        }
        HeroInfo hero = PlayerData.Me.GetHero();
        int Slot = EquipDef.equip_type - 1;
        if (Slot < 0 || Slot >= hero.EquipArray.Length)
        {
            Log.Error("equipment {0} has no slot {1}", Prop.ID, EquipDef.equip_type);
            return;
        }
        PropInfo Equip = new PropInfo();
        Equip.Type = Prop.Type;
        Equip.ID = Prop.ID;
        Equip.Num = 1;
        Equip.Durable = Prop.Durable;
        PropInfo Old = hero.EquipArray[Slot];
        hero.EquipArray[Slot] = Equip;
        if (Old != null && Old.ID != 0)
        {
            Old.Num = 1;
            BackpackModule.PutInBackpack(Old);
        }
    }

    /// <summary>
    /// Changes one role_attribute_def attribute of the hero by Value: HP, vigor, satiety and the two
    /// injuries are the current values, anything else the attribute itself. Food, medicine and
    /// attribute drops go through here.
    /// </summary>
    internal static void ChangeHeroAttrib(int AttribID, float Value)
    {
        switch (AttribID)
        {
            case 1:
                Hero.ChangeHeroHp(Value);
                break;
            case 2:
                Hero.ChangeHeroVigor(Value);
                break;
            case 3:
                Hero.ChangeHeroFood(Value);
                break;
            case 32:
                Hero.ChangeHeroInnerInjury((int)Value);
                break;
            case 33:
                Hero.ChangeHeroOuterInjury((int)Value);
                break;
            default:
                Hero.ChangeAttrib(AttribID, Value);
                break;
        }
    }
}
