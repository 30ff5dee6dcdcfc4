using System.Collections.Generic;
using LitJson;

/// <summary>
///     The shop state of this save (GameProperty keeps what holds for every save): the
///     limited-time offer, the VIP gift refills, the daily and weekly purchase limits and the
///     looks obtained in this save.
/// </summary>
public class FileShopInfo
{
    /// <summary>
    ///     system_limit_time_content id of the current limited-time offer; 0 until ShopModule
    ///     first picks one.
    /// </summary>
    public int LimitShopID;

    /// <summary>
    ///     The limited-time offer is showing.
    /// </summary>
    public bool LimitShopIsOpen;

    /// <summary>
    ///     World time (seconds, as a string) when the offer last opened.
    /// </summary>
    public string LimitShopOpenTime = "0";

    /// <summary>
    ///     World time (seconds, as a string) when the offer last closed; the next opens
    ///     LimitShopCDTime hours later.
    /// </summary>
    public string LimitShopCloseTime = "0";

    /// <summary>
    ///     Hours between offers
    /// </summary>
    public int LimitShopCDTime;

    /// <summary>
    ///     VIP gifts ready to take (at most 20); one more each get_box_cd hours after GetGiftTime.
    /// </summary>
    public int GetGiftNum;

    /// <summary>
    ///     World time (seconds, as a string) of the last VIP gift refill.
    /// </summary>
    public string GetGiftTime = "0";

    /// <summary>
    ///     Day (whole days since 1970 on the Beijing clock) of the last daily limit reset.
    /// </summary>
    public int DayShopUpdateTime;

    /// <summary>
    ///     Day (as DayShopUpdateTime) of the last weekly limit reset.
    /// </summary>
    public int WeekShopUpdateTime;

    /// <summary>
    ///     Purchases counted against the daily and weekly limits of the diamond shop.
    /// </summary>
    public List<ShoppingInformation> shopInfoList = new List<ShoppingInformation>();

    /// <summary>
    ///     Looks bought with gold or diamonds instead of money, one record each.
    /// </summary>
    public List<ShoppingInformation> OtherWayshopInfoList = new List<ShoppingInformation>();

    /// <summary>
    ///     Hero skins owned in this save
    /// </summary>
    public List<int> SkinList = new List<int>();

    /// <summary>
    ///     Head frames owned in this save
    /// </summary>
    public List<int> HeadframeList = new List<int>();

    /// <summary>
    ///     Home skins owned in this save
    /// </summary>
    public List<int> HomeSkinList = new List<int>();

    /// <summary>
    ///     Home decorations owned in this save
    /// </summary>
    public List<int> HomeDecorateList = new List<int>();

    public void Save(LitJson.JsonData json)
    {
        json["LimitShopID"] = LimitShopID;
        json["LimitShopIsOpen"] = LimitShopIsOpen;
        json["LimitShopOpenTime"] = LimitShopOpenTime;
        json["LimitShopCloseTime"] = LimitShopCloseTime;
        json["LimitShopCDTime"] = LimitShopCDTime;
        json["GetGiftNum"] = GetGiftNum;
        json["GetGiftTime"] = GetGiftTime;
        json["DayShopUpdateTime"] = DayShopUpdateTime;
        json["WeekShopUpdateTime"] = WeekShopUpdateTime;

        json["shopInfoList"] = SaveShopList(shopInfoList);
        json["OtherWayshopInfoList"] = SaveShopList(OtherWayshopInfoList);
        json["SkinList"] = SaveIntList(SkinList);
        json["HeadframeList"] = SaveIntList(HeadframeList);
        json["HomeSkinList"] = SaveIntList(HomeSkinList);
        json["HomeDecorateList"] = SaveIntList(HomeDecorateList);
    }

    static LitJson.JsonData SaveShopList(List<ShoppingInformation> list)
    {
        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (ShoppingInformation value in list)
        {
            LitJson.JsonData jd2 = new LitJson.JsonData();
            jd2.SetJsonType(JsonType.Object);
            value.Save(jd2);

            jd.Add(jd2);
        }
        return jd;
    }

    static LitJson.JsonData SaveIntList(List<int> list)
    {
        LitJson.JsonData jd = new LitJson.JsonData();
        jd.SetJsonType(JsonType.Array);
        foreach (int value in list)
        {
            jd.Add(value);
        }
        return jd;
    }
}
