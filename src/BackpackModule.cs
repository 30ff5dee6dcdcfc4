using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero's bag: PlayerData's Backpack.PropList. An item of a kind (type and id) stacks into
/// one entry with no limit, so GetProp finds the whole stack; a piece of equipment keeps its own
/// durability and so is always an entry of its own. Reads no table.
/// </summary>
public class BackpackModule : MonoBehaviour {

    /// <summary>
    /// 取得背包中道具的数量
    /// </summary>
    public static int GetPropNum(int PropType, int PropID)
    {
        List<PropInfo> PropList = PlayerData.Me.GetbackpackInfo().PropList;
        int Num = 0;
        for (int i = 0; i < PropList.Count; i++)
        {
            if (PropList[i].Type == PropType && PropList[i].ID == PropID)
            {
                Num += PropList[i].Num;
            }
        }
        return Num;
    }

    /// <summary>
    /// 取得背包中的道具(第一个), null when the bag holds none
    /// </summary>
    public static PropInfo GetProp(int PropType, int PropID)
    {
        List<PropInfo> PropList = PlayerData.Me.GetbackpackInfo().PropList;
        for (int i = 0; i < PropList.Count; i++)
        {
            if (PropList[i].Type == PropType && PropList[i].ID == PropID)
            {
                return PropList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 放入背包
    /// </summary>
    public static void PutInBackpack(PropInfo Prop)
    {
        if (Prop == null || Prop.Num <= 0)
        {
            return;
        }
        List<PropInfo> PropList = PlayerData.Me.GetbackpackInfo().PropList;
        // New entries go to the end: the bag screen keeps list indexes between building and
        // clicking, and equipping puts the old piece back while the clicked one is still listed.
        if (Prop.Type != (int)PROP_TYPE.EQUIPMENT)
        {
            PropInfo Stack = GetProp(Prop.Type, Prop.ID);
            if (Stack != null)
            {
                Stack.Num += Prop.Num;
                return;
            }
            PropList.Add(Prop);
            return;
        }
        // Several pieces of equipment become one entry each, all with the given durability.
        for (int i = 1; i < Prop.Num; i++)
        {
            PropInfo Piece = new PropInfo();
            Piece.Type = Prop.Type;
            Piece.ID = Prop.ID;
            Piece.Num = 1;
            Piece.Durable = Prop.Durable;
            PropList.Add(Piece);
        }
        Prop.Num = 1;
        PropList.Add(Prop);
    }

    /// <summary>
    /// 删除道具, from the first entries of that kind on; callers check the count first, so a
    /// shortfall only takes what there is.
    /// </summary>
    public static void DeleteProp(int PropType, int PropID, int Num)
    {
        List<PropInfo> PropList = PlayerData.Me.GetbackpackInfo().PropList;
        for (int i = 0; i < PropList.Count && Num > 0; i++)
        {
            if (PropList[i].Type == PropType && PropList[i].ID == PropID)
            {
                int Take = System.Math.Min(Num, PropList[i].Num);
                PropList[i].Num -= Take;
                Num -= Take;
                if (PropList[i].Num <= 0)
                {
                    PropList.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// 按背包位置删除道具
    /// </summary>
    public static void DeletePropByIndex(int Index, int Num)
    {
        List<PropInfo> PropList = PlayerData.Me.GetbackpackInfo().PropList;
        if (Index < 0 || Index >= PropList.Count)
        {
            return;
        }
        PropList[Index].Num -= Num;
        if (PropList[Index].Num <= 0)
        {
            PropList.RemoveAt(Index);
        }
    }
}
