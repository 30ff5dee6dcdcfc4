/// <summary>
/// Store codes outside the shop panel's ShopType_Code. Role is the code of a hero bought from the
/// hero select screen: its goods are system_mall_role_def rows (role_def.initial_role_pay_id).
/// </summary>
public enum StoreType
{
    Role = 8
}
