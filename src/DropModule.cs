using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drops: drop_def turns a drop id into entries "type=T|id=I|num=N" (the form the reward screens
/// split at '|' and '='), and the entries are granted by item type: bag items (1-4, 100-102, 106,
/// 300-303) to the bag, pets (103) to the pet house, gold (200) to the hero, diamonds (201) and
/// what the shop sells for good (400 functions from system_mall_authority_function_def, 401 heroes,
/// 402 talents, 403 skins, 404 head frames, 405 home skins, 406 home decorations) to the game's
/// GameProperty, and 500 changes the hero's role_attribute_def attribute by num.
/// </summary>
public class DropModule : MonoBehaviour {

    /// <summary>
    /// 解析掉落: rolls the drop once. Null when the id names no drop or nothing dropped.
    /// </summary>
    public static List<string> AnalysisDrop(int DropID)
    {
        if (DropID <= 0)
        {
            return null;
        }
        CSV.drop_def DropDef = CSV.drop_def.Get(DropID);
        if (DropDef == null)
        {
            return null;
        }
        int Count = System.Math.Min(System.Math.Min(DropDef.item_type.Length, DropDef.item_id.Length), System.Math.Min(DropDef.item_num.Length, DropDef.item_rand.Length));
        List<int> Picked = new List<int>();
        if (DropDef.drop_type == 2)
        {
            // drop_num entries drawn by weight, none twice.
            List<int> Left = new List<int>();
            for (int i = 0; i < Count; i++)
            {
                Left.Add(i);
            }
            for (int n = 0; n < DropDef.drop_num && Left.Count > 0; n++)
            {
                int Sum = 0;
                for (int i = 0; i < Left.Count; i++)
                {
                    Sum += DropDef.item_rand[Left[i]];
                }
                if (Sum <= 0)
                {
                    break;
                }
                int Roll = Random.Range(0, Sum);
                for (int i = 0; i < Left.Count; i++)
                {
                    Roll -= DropDef.item_rand[Left[i]];
                    if (Roll < 0)
                    {
                        Picked.Add(Left[i]);
                        Left.RemoveAt(i);
                        break;
                    }
                }
            }
            Picked.Sort();
        }
        else
        {
            // Each entry drops on its own with a chance of item_rand out of 10000.
            for (int i = 0; i < Count; i++)
            {
                if (DropDef.item_rand[i] >= 10000 || Random.Range(0, 10000) < DropDef.item_rand[i])
                {
                    Picked.Add(i);
                }
            }
        }
        if (Picked.Count == 0)
        {
            return null;
        }
        List<string> DropInfo = new List<string>();
        for (int i = 0; i < Picked.Count; i++)
        {
            int k = Picked[i];
            DropInfo.Add("type=" + DropDef.item_type[k] + "|id=" + DropDef.item_id[k] + "|num=" + DropDef.item_num[k]);
        }
        return DropInfo;
    }

    /// <summary>
    /// 添加掉落道具: grants the entries AnalysisDrop made.
    /// </summary>
    public static void AddDropProp(List<string> DropInfo)
    {
        if (DropInfo == null)
        {
            return;
        }
        for (int i = 0; i < DropInfo.Count; i++)
        {
            string[] Data = DropInfo[i].Split('|');
            AddDropProp(int.Parse(Data[0].Split('=')[1]), int.Parse(Data[1].Split('=')[1]), int.Parse(Data[2].Split('=')[1]));
        }
    }

    /// <summary>
    /// 添加掉落道具: grants Num of one item.
    /// </summary>
    public static void AddDropProp(int PropType, int PropID, int Num)
    {
        GameProperty GProperty = PlayerData.Me.GetGProperty();
        switch (PropType)
        {
            case (int)PROP_TYPE.PET:
                for (int i = 0; i < Num; i++)
                {
                    Pet pet = PetData.CreatPet(PropID);
                    if (pet != null)
                    {
                        PlayerData.Me.GetPetHouse().Add(pet);
                    }
                }
                break;
            case 200:
                Hero.ChangeGold(Num);
                break;
            case 201:
                GProperty.Diamond += Num;
                break;
            case 400:
                for (int i = 0; i < Num; i++)
                {
                    AddFunctionAccess(PropID);
                }
                break;
            case (int)PROP_TYPE.Hero:
                AddOnce(GProperty.RoleList, PropID);
                break;
            case 402:
                AddOnce(GProperty.TalentList, PropID);
                break;
            case 403:
                AddOnce(GProperty.SkinList, PropID);
                break;
            case 404:
                AddOnce(GProperty.HeadframeList, PropID);
                break;
            case 405:
                AddOnce(GProperty.HomeSkinList, PropID);
                break;
            case 406:
                AddOnce(GProperty.HomeDecorateList, PropID);
                break;
            case 500:
                PropModule.ChangeHeroAttrib(PropID, Num);
                break;
            default:
                PropInfo Prop = PropModule.CreatProp(PropType, PropID, Num);
                if (Prop != null)
                {
                    BackpackModule.PutInBackpack(Prop);
                }
                break;
        }
    }

    /// <summary>
    /// 其他方式购买掉落: a look bought with gold or diamonds belongs to this save only
    /// (FileShopInfo), not to every game as a paid one does; other entries are granted as usual.
    /// </summary>
    public static void OtherWayBuyDrop(List<string> DropInfo)
    {
        if (DropInfo == null)
        {
            return;
        }
        FileShopInfo FShop = PlayerData.Me.GetThisFileShopInfo();
        for (int i = 0; i < DropInfo.Count; i++)
        {
            string[] Data = DropInfo[i].Split('|');
            int PropType = int.Parse(Data[0].Split('=')[1]);
            int PropID = int.Parse(Data[1].Split('=')[1]);
            int Num = int.Parse(Data[2].Split('=')[1]);
            if (PropType == 403)
            {
                AddOnce(FShop.SkinList, PropID);
            }
            else if (PropType == 404)
            {
                AddOnce(FShop.HeadframeList, PropID);
            }
            else if (PropType == 405)
            {
                AddOnce(FShop.HomeSkinList, PropID);
            }
            else if (PropType == 406)
            {
                AddOnce(FShop.HomeDecorateList, PropID);
            }
            else
            {
                AddDropProp(PropType, PropID, Num);
            }
        }
    }

    static void AddOnce(List<int> OwnList, int ID)
    {
        if (!OwnList.Contains(ID))
        {
            OwnList.Add(ID);
        }
    }

    /// <summary>
    /// Applies a bought function (system_mall_authority_function_def) to FunctionAccess.
    /// function_type numbers FunctionAccess's fields in their order: 1 无损复活, 2 宠物上限,
    /// 3 战斗移动速度, 4-9 the unlocks (初级铁匠铺, 中级铁匠铺, 大师级工匠, 门口的东西, 制作小鸡,
    /// 猫宠讨厌), 10 睡眠效果, 11 水晶采矿, 12 战士技艺, 13 医生技艺, 14 熟能生巧, 15 灵巧度 and
    /// 16 初始掉落 (para1 is a drop id granted to this game now and to every new game). Numbers add
    /// para1.
    /// </summary>
    static void AddFunctionAccess(int FunctionID)
    {
        CSV.system_mall_authority_function_def FuncDef = CSV.system_mall_authority_function_def.Get(FunctionID);
        if (FuncDef == null)
        {
            return;
        }
        FunctionAccess Access = PlayerData.Me.GetGProperty().functionAccess;
        switch (FuncDef.function_type)
        {
            case 1: Access.NondestructiveResurrection = true; break;
            case 2: Access.PetHouseLimit += (int)FuncDef.para1; break;
            case 3: Access.MoveSpeed += FuncDef.para1; break;
            case 4: Access.JuniorBlacksmith = true; break;
            case 5: Access.SeniorBlacksmith = true; break;
            case 6: Access.MasterCraftsman = true; break;
            case 7: Access.UnlockTurret = true; break;
            case 8: Access.Chick = true; break;
            case 9: Access.PetHate = true; break;
            case 10: Access.SleepPara += FuncDef.para1; break;
            case 11: Access.CrystalPara += FuncDef.para1; break;
            case 12: Access.MasterArts += FuncDef.para1; break;
            case 13: Access.DrugArts += FuncDef.para1; break;
            case 14: Access.Practice_makes_perfect = true; break;
            case 15: Access.Dexterity += FuncDef.para1; break;
            case 16:
                Access.InitialDropIDList.Add((int)FuncDef.para1);
                EnterGameModule.PurchaseDrop((int)FuncDef.para1);
                break;
            default:
                Log.Error("function type {0} of {1} is unknown", FuncDef.function_type, FunctionID);
                break;
        }
    }
}
