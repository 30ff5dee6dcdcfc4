using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What a bought good grants and how often it was bought. A good is a row of the shop table of its
/// ShopType_Code (system_first_pay_def, system_mall_function_def, system_vip_function_def,
/// system_mall_diamond_def, system_mall_appear_def, system_recharge_diamond_def,
/// system_limit_time_content) or, for StoreType.Role, of system_mall_role_def. Every purchase is
/// counted in GameProperty.shopInfoList, for all games; what the diamond store sells is used up in
/// a game, so it is also counted in this game's FileShopInfo.shopInfoList, which ShopModule resets
/// for the daily and weekly goods.
/// </summary>
public class PurchaseDropModule : MonoBehaviour {

    /// <summary>
    /// 购买掉落: counts the purchase and grants the good's drop through EnterGameModule.PurchaseDrop.
    /// </summary>
    public static void PurchaseDrop(int ShopType, int ShopID)
    {
        GameProperty GProperty = PlayerData.Me.GetGProperty();
        // The first top-up of a row is told apart before this purchase is counted.
        bool IsFirstBuy = IsFirstBuyShop(ShopType, ShopID);
        int DropID = 0;
        switch (ShopType)
        {
            case (int)ShopType_Code.FirstPayShop:
                CSV.system_first_pay_def FirstPay = CSV.system_first_pay_def.Get(ShopID);
                if (FirstPay == null) { return; }
                DropID = FirstPay.drop_id;
                break;
            case (int)ShopType_Code.BlackShop:
                CSV.system_mall_function_def Function = CSV.system_mall_function_def.Get(ShopID);
                if (Function == null) { return; }
                DropID = Function.drop_id;
                break;
            case (int)ShopType_Code.PayContentShop:
                CSV.system_vip_function_def Vip = CSV.system_vip_function_def.Get(ShopID);
                if (Vip == null) { return; }
                GProperty.Vip.IsBuyVIP = true;
                GProperty.Vip.BuyVIPTime = PlayerData.Me.GetWorldInfo().WorldTime;
                if (Vip.head_frame != 0 && !GProperty.HeadframeList.Contains(Vip.head_frame))
                {
                    GProperty.HeadframeList.Add(Vip.head_frame);
                }
                DropID = Vip.drop_id;
                break;
            case (int)ShopType_Code.DiamondStore:
                CSV.system_mall_diamond_def Diamond = CSV.system_mall_diamond_def.Get(ShopID);
                if (Diamond == null) { return; }
                DropID = Diamond.drop_id;
                AddBuyNum(PlayerData.Me.GetThisFileShopInfo().shopInfoList, ShopType, ShopID);
                break;
            case (int)ShopType_Code.SkinShop:
                CSV.system_mall_appear_def Appear = CSV.system_mall_appear_def.Get(ShopID);
                if (Appear == null) { return; }
                DropID = Appear.drop_id;
                break;
            case (int)ShopType_Code.RechargeShop:
                CSV.system_recharge_diamond_def Recharge = CSV.system_recharge_diamond_def.Get(ShopID);
                if (Recharge == null) { return; }
                DropID = IsFirstBuy ? Recharge.first_diamond_drop_id : Recharge.normal_diamond_drop_id;
                break;
            case (int)ShopType_Code.LimitedTimeShop:
                CSV.system_limit_time_content LimitTime = CSV.system_limit_time_content.Get(ShopID);
                if (LimitTime == null) { return; }
                DropID = LimitTime.drop_id;
                break;
            case (int)StoreType.Role:
                CSV.system_mall_role_def Role = CSV.system_mall_role_def.Get(ShopID);
                if (Role == null) { return; }
                if (!GProperty.RoleList.Contains(Role.open_role))
                {
                    GProperty.RoleList.Add(Role.open_role);
                }
                break;
            default:
                Log.Error("no shop type {0} for good {1}", ShopType, ShopID);
                return;
        }
        AddBuyNum(GProperty.shopInfoList, ShopType, ShopID);
        if (DropID > 0)
        {
            EnterGameModule.PurchaseDrop(DropID);
        }
    }

    /// <summary>
    /// 是否首次购买: the good has never been bought in any game.
    /// </summary>
    public static bool IsFirstBuyShop(int ShopType, int ShopID)
    {
        return GetBuyNum(ShopType, ShopID) == 0;
    }

    /// <summary>
    /// 购买次数 over all games.
    /// </summary>
    public static int GetBuyNum(int ShopType, int ShopID)
    {
        return GetNum(PlayerData.Me.GetGProperty().shopInfoList, ShopType, ShopID);
    }

    /// <summary>
    /// 消耗品购买次数 in this game since the last daily or weekly reset.
    /// </summary>
    public static int GetExpendsBuyNum(int ShopType, int ShopID)
    {
        return GetNum(PlayerData.Me.GetThisFileShopInfo().shopInfoList, ShopType, ShopID);
    }

    static int GetNum(List<ShoppingInformation> InfoList, int ShopType, int ShopID)
    {
        for (int i = 0; i < InfoList.Count; i++)
        {
            if (InfoList[i].ShopType == ShopType && InfoList[i].ShopID == ShopID)
            {
                return InfoList[i].Num;
            }
        }
        return 0;
    }

    static void AddBuyNum(List<ShoppingInformation> InfoList, int ShopType, int ShopID)
    {
        for (int i = 0; i < InfoList.Count; i++)
        {
            if (InfoList[i].ShopType == ShopType && InfoList[i].ShopID == ShopID)
            {
                InfoList[i].Num++;
                return;
            }
        }
        ShoppingInformation Info = new ShoppingInformation();
        Info.ShopType = ShopType;
        Info.ShopID = ShopID;
        Info.Num = 1;
        InfoList.Add(Info);
    }
}
