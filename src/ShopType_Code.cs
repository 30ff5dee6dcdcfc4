/// <summary>
/// Shop types as ShopModule.GetShopInfo and the purchase records key them; the number is the one
/// in the store order tag "Survivor_{type}_{id}_Game".
/// </summary>
public enum ShopType_Code
{
    /// <summary>
    /// 首充: system_first_pay_def
    /// </summary>
    FirstPayShop = 1,

    /// <summary>
    /// 黑市: system_mall_function_def
    /// </summary>
    BlackShop = 2,

    /// <summary>
    /// 付卡: system_vip_function_def
    /// </summary>
    PayContentShop = 3,

    /// <summary>
    /// 钻石商店: system_mall_diamond_def
    /// </summary>
    DiamondStore = 4,

    /// <summary>
    /// 皮肤商店: system_mall_appear_def
    /// </summary>
    SkinShop = 5,

    /// <summary>
    /// 充值商店: system_recharge_diamond_def
    /// </summary>
    RechargeShop = 6,

    /// <summary>
    /// 限时礼包: system_limit_time_content
    /// </summary>
    LimitedTimeShop = 7
}
