using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Crafting at a home device from a device_make recipe. The panels check the device, the
/// materials and the hero's food and vigor before they call it.
/// </summary>
public class MakeProp : MonoBehaviour {

    /// <summary>
    /// 制作道具: takes the materials, food and vigor (none with 熟能生巧) and puts the made item
    /// into the bag. A recipe with target_equip_disp_id makes one of its three grades, drawn by
    /// target_rand, or by target_rand_pay5 once 初级铁匠铺 is bought; every grade counts for the
    /// crafting tasks (type 5) as the recipe's item.
    /// </summary>
    public static void ToMakeProp(int MakeID)
    {
        CSV.device_make MakeDef = CSV.device_make.Get(MakeID);
        if (MakeDef == null)
        {
            return;
        }
        GameProperty GProperty = PlayerData.Me.GetGProperty();
        for (int i = 0; i < MakeDef.request_material_type.Length; i++)
        {
            BackpackModule.DeleteProp(MakeDef.request_material_type[i], MakeDef.request_material_id[i], MakeDef.request_material_num[i]);
        }
        if (!GProperty.functionAccess.Practice_makes_perfect)
        {
            Hero.ChangeHeroFood(-MakeDef.request_food);
            Hero.ChangeHeroVigor(-MakeDef.request_vigor);
        }

        int MadeID = MakeDef.disp_id;
        int[] Rand = GProperty.functionAccess.JuniorBlacksmith ? MakeDef.target_rand_pay5 : MakeDef.target_rand;
        int Sum = 0;
        for (int i = 0; i < Rand.Length && i < MakeDef.target_equip_disp_id.Length; i++)
        {
            Sum += Rand[i];
        }
        if (Sum > 0)
        {
            int Roll = Random.Range(0, Sum);
            for (int i = 0; i < Rand.Length && i < MakeDef.target_equip_disp_id.Length; i++)
            {
                Roll -= Rand[i];
                if (Roll < 0)
                {
                    MadeID = MakeDef.target_equip_disp_id[i];
                    break;
                }
            }
        }
        PropInfo Prop = PropModule.CreatProp(MakeDef.disp_type, MadeID, 1);
        if (Prop != null)
        {
            BackpackModule.PutInBackpack(Prop);
        }
        TaskbarModule.UpdateTaskbarState_Type5(MakeDef.disp_type, MakeDef.disp_id, 1);

        Dictionary<string, int> MakeTimesDic = PlayerData.Me.GetPropMakeTimesDic();
        if (MakeTimesDic.ContainsKey(string.Empty + MakeID))
        {
            MakeTimesDic[string.Empty + MakeID]++;
        }
        else
        {
            MakeTimesDic[string.Empty + MakeID] = 1;
        }
        PlayerData.Me.GetGAchievement().MakeProp++;
    }
}
