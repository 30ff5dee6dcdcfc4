/*
 * Runs the shop's timed state, kept in the save's FileShopInfo: a limited-time offer that switches
 * between an open period and a cooldown, a VIP gift counter that grows on a cooldown, and daily
 * and weekly purchase counts that are zeroed once enough days pass. InitShopInfo seeds the
 * limited-time offer. The Update methods compare stored times with the current world time or
 * Beijing time, and change state when a period has run out. World times are strings of seconds
 * that are parsed to long on each check, while configured durations are in hours and multiplied by
 * 3600. GetShopInfo is a separate lookup that returns one field of one catalogue row as a string.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopModule : MonoBehaviour {
    //初始化商城刷新时间
    public static void InitShopInfo() {
        GameProperty gProperty = PlayerData.Me.GetGProperty();
        FileShopInfo fShop = PlayerData.Me.GetThisFileShopInfo();

        // A LimitShopID of 0 marks an offer that was never seeded, so this block runs once per
        // save; later item rolls happen in UpdateLimitShop.
        if (fShop.LimitShopID == 0) {
            CSV.system_limit_time_def csv = CSV.system_limit_time_def.Get(1);

            fShop.LimitShopIsOpen = false;
            // A close time of "0" makes the first cooldown in UpdateLimitShop count from world
            // time 0, so the offer opens on the first check at which WorldTime is at least
            // LimitShopCDTime * 3600.
            fShop.LimitShopCloseTime = "0";
            // The cooldown is in hours, rolled between the table's close_time_min and
            // close_time_max.
            fShop.LimitShopCDTime = Random.Range(csv.close_time_min, csv.close_time_max);

            List<int> idList = new List<int>();

            // Candidates are rows with is_use 1. Rows with goods_type 1 also need
            // IsFirstBuyShop(7, id) to accept them, where 7 is the same shop type that GetShopInfo
            // uses for this table; rows of any other goods type always qualify.
            foreach (KeyValuePair<int, CSV.system_limit_time_content> pair in CSV.system_limit_time_content.ms_table) {
                if (pair.Value.is_use == 1) {
                    if (pair.Value.goods_type == 1) {
                        if (PurchaseDropModule.IsFirstBuyShop(7, pair.Value.id)) {
                            idList.Add(pair.Value.id);
                        }
                    }
                    else {
                        idList.Add(pair.Value.id);
                    }
                }
            }

            // Picks one candidate uniformly at random; the integer Random.Range excludes its upper
            // bound, so any index from 0 to Count - 1 can come out.
            fShop.LimitShopID = idList[Random.Range(0, idList.Count)];
        }
    }

    //刷新限时商城
    public static void UpdateLimitShop() {
        GameProperty gProperty = PlayerData.Me.GetGProperty();
        WorldBaseInfo wInfo = PlayerData.Me.GetWorldInfo();
        FileShopInfo fShop = PlayerData.Me.GetThisFileShopInfo();
        CSV.system_limit_time_def csv = CSV.system_limit_time_def.Get(1);

        // While open, the offer closes once open_last_time hours have passed since
        // LimitShopOpenTime. For example, open_last_time 2 gives 7200 seconds, so with an OpenTime
        // of 1000 it closes at a WorldTime of 8200 or later.
        if (fShop.LimitShopIsOpen) {
            if (csv.open_last_time * 3600 - (long.Parse(wInfo.WorldTime) - long.Parse(fShop.LimitShopOpenTime)) <= 0) {
                // A hero with IsBuyLimitShop set keeps the offer open past its time, and the check
                // repeats on every later call.
                if (!PlayerData.Me.GetHero().IsBuyLimitShop) {
                    fShop.LimitShopIsOpen = false;
                    fShop.LimitShopCloseTime = wInfo.WorldTime;
                }
            }
        }
        else {
            // While closed, the offer reopens once LimitShopCDTime hours have passed since
            // LimitShopCloseTime. At that moment it also rolls the next cooldown and a new item,
            // so both are fixed for the coming cycle.
            if (fShop.LimitShopCDTime * 3600 - (long.Parse(wInfo.WorldTime) - long.Parse(fShop.LimitShopCloseTime)) <= 0) {
                fShop.LimitShopIsOpen = true;
                fShop.LimitShopOpenTime = wInfo.WorldTime;
                fShop.LimitShopCloseTime = wInfo.WorldTime;
                fShop.LimitShopCDTime = Random.Range(csv.close_time_min, csv.close_time_max);

                List<int> idList = new List<int>();

                // Uses the same candidate rules as InitShopInfo, so a goods_type 1 item whose
                // first-buy check now fails drops out of the pool.
                foreach (KeyValuePair<int, CSV.system_limit_time_content> pair in CSV.system_limit_time_content.ms_table) {
                    if (pair.Value.is_use == 1) {
                        if (pair.Value.goods_type == 1) {
                            if (PurchaseDropModule.IsFirstBuyShop(7, pair.Value.id)) {
                                idList.Add(pair.Value.id);
                            }
                        }
                        else {
                            idList.Add(pair.Value.id);
                        }
                    }
                }
                fShop.LimitShopID = idList[Random.Range(0, idList.Count)];

                //开启商城
                if (!LoadPanel.PanelIsActive("GuidePanel") && !LoadPanel.PanelIsActive("ShopPanel")) {
                    // The shop panel only pops up when neither the guide nor the shop panel is
                    // already showing; otherwise the offer opens without showing the panel.
                    LoadPanel.AddPanel("ShopPanel");
                    ShopPanel.Me.Init(1, 2);
                }
            }
        }
    }

    //请求商城信息接口
    public static string GetShopInfo(int ShopType, int ShopID, int RequestID) {
        // Returns one field of a catalogue row. RequestID 1 is the name and 2 the description,
        // both passed through DescFormat.GetDesc; 3 is the price, 4 the original price, 5 the
        // original-price tip, 6 the purchase limit, 7 the type and 8 the price type. Type 4 reads
        // its price type from the table, while the other types return "0". Any ShopType and
        // RequestID pair without a branch falls through to an empty string.
        if (ShopType == 1) {//首冲
            CSV.system_first_pay_def csv = CSV.system_first_pay_def.Get(ShopID);
            if (RequestID == 1) {
                return DescFormat.GetDesc(csv.recharge_name);
            }
            else if (RequestID == 2) {
                return DescFormat.GetDesc(csv.recharge_desc);
            }
            else if (RequestID == 3) {
                return string.Empty + csv.recharge_num;
            }
            else if (RequestID == 8) {
                return "0";//钻石
            }
        }
        else if (ShopType == 2) {//功能购买
            CSV.system_mall_function_def csv = CSV.system_mall_function_def.Get(ShopID);
            if (RequestID == 1) {
                return DescFormat.GetDesc(csv.name);
            }
            else if (RequestID == 2) {
                return DescFormat.GetDesc(csv.desc);
            }
            else if (RequestID == 3) {
                return string.Empty + csv.price;
            }
            else if (RequestID == 6) {
                return string.Empty + csv.buy_time;
            }
            else if (RequestID == 7) {
                return string.Empty + csv.mall_type;
            }
            else if (RequestID == 8) {
                return "0";//钻石
            }
        }
        else if (ShopType == 3) {
            // ShopType 3 ignores ShopID and always reads row 1300 of the VIP table, the same row
            // that UpdateVIPGiftNum uses.
            CSV.system_vip_function_def csv = CSV.system_vip_function_def.Get(1300);
            if (RequestID == 1) {
                return DescFormat.GetDesc(csv.name);
            }
            else if (RequestID == 3) {
                return string.Empty + csv.price;
            }
            else if (RequestID == 8) {
                return "0";//钻石
            }
        }
        else if (ShopType == 4) {//钻石购买
            CSV.system_mall_diamond_def csv = CSV.system_mall_diamond_def.Get(ShopID);
            if (RequestID == 1) {
                return DescFormat.GetDesc(csv.name);
            }
            else if (RequestID == 2) {
                return DescFormat.GetDesc(csv.desc);
            }
            else if (RequestID == 3) {
                return string.Empty + csv.price;
            }
            else if (RequestID == 4) {
                return string.Empty + csv.original_price;
            }
            else if (RequestID == 5) {
                return string.Empty + DescFormat.GetDesc(csv.original_tips);
            }
            else if (RequestID == 6) {
                return string.Empty + csv.limit_times;
            }
            else if (RequestID == 8) {
                return string.Empty + csv.price_type;
            }
        }
        else if (ShopType == 5) {//限购外观
            CSV.system_mall_appear_def csv = CSV.system_mall_appear_def.Get(ShopID);
            if (RequestID == 1) {
                return DescFormat.GetDesc(csv.name);
            }
            else if (RequestID == 2) {
                return DescFormat.GetDesc(csv.desc);
            }
            else if (RequestID == 3) {
                return string.Empty + csv.price;
            }
            else if (RequestID == 6) {
                return string.Empty + csv.buy_time;
            }
            else if (RequestID == 8) {
                return "0";//钻石
            }
        }
        else if (ShopType == 6) {//商城直购类型
            CSV.system_recharge_diamond_def csv = CSV.system_recharge_diamond_def.Get(ShopID);
            if (RequestID == 1) {
                return DescFormat.GetDesc(csv.name);
            }
            else if (RequestID == 2) {
                return DescFormat.GetDesc(csv.desc);
            }
            else if (RequestID == 3) {
                return string.Empty + csv.price;
            }
            else if (RequestID == 8) {
                return "0";//钻石
            }
        }
        else if (ShopType == 7) {//限时商品
            CSV.system_limit_time_content csv = CSV.system_limit_time_content.Get(ShopID);
            if (RequestID == 1) {
                return DescFormat.GetDesc(csv.goods_name);
            }
            else if (RequestID == 2) {
                return DescFormat.GetDesc(csv.goods_desc);
            }
            else if (RequestID == 3) {
                return string.Empty + csv.price;
            }
            else if (RequestID == 7) {
                return string.Empty + csv.goods_type;
            }
            else if (RequestID == 8) {
                return "0";//钻石
            }
        }

        return string.Empty;
    }

    //刷新VIP礼包购买次数
    public static void UpdateVIPGiftNum() {
        CSV.system_vip_function_def csv = CSV.system_vip_function_def.Get(1300);
        WorldBaseInfo wInfo = PlayerData.Me.GetWorldInfo();
        FileShopInfo fShop = PlayerData.Me.GetThisFileShopInfo();

        if (PlayerData.Me.GetGProperty().Vip.IsBuyVIP) {
            // The count stops growing at 20, and while it stays there the gift timer is not
            // advanced.
            if (fShop.GetGiftNum < 20) {
                // Adds at most one gift per call. Once get_box_cd hours have passed since
                // GetGiftTime, the count goes up by one and the timer restarts from now, so
                // several missed periods still give only one gift on the next call.
                long rTime = csv.get_box_cd * 3600 - (long.Parse(wInfo.WorldTime) - long.Parse(fShop.GetGiftTime));
                if (rTime <= 0) {
                    fShop.GetGiftNum += 1;
                    fShop.GetGiftTime = wInfo.WorldTime;
                }
            }
        }
    }

    //刷新每日限购商城
    public static void UpdateDayShop() {
        FileShopInfo fShop = PlayerData.Me.GetThisFileShopInfo();

        // Counts whole days from 1970-01-01 to the current Beijing time, truncating; 19000.6 days
        // gives day 19000. The reset therefore fires once, on the first call after the Beijing
        // date changes.
        System.DateTime nowTime = TimeFormat.GetBeijingTime();
        System.DateTime elapsedTime = new System.DateTime(1970, 1, 1);
        System.TimeSpan diffSecond = new System.TimeSpan(nowTime.Ticks - elapsedTime.Ticks);
        double baseDate = fShop.DayShopUpdateTime;
        int tooTalDay = (int)(diffSecond.TotalSeconds / 86400);

        if (tooTalDay > baseDate) {
            fShop.DayShopUpdateTime = tooTalDay;

            // For each diamond-mall row with goods_type 2, zeroes Num on the first ShopType 4
            // entry in shopInfoList whose ShopID matches. Because of the break, a second entry for
            // the same ID keeps its count.
            foreach (KeyValuePair<int, CSV.system_mall_diamond_def> pair in CSV.system_mall_diamond_def.ms_table) {
                //每日限购商城
                if (pair.Value.goods_type == 2) {
                    for (int i = 0; i < fShop.shopInfoList.Count; i++) {
                        if (fShop.shopInfoList[i].ShopType == 4 && fShop.shopInfoList[i].ShopID == pair.Value.id) {
                            fShop.shopInfoList[i].Num = 0;
                            break;
                        }
                    }
                }
            }

            //刷新商店界面
            if (LoadPanel.PanelIsActive("ShopPanel")) {
                // An open shop panel is reset so that it shows the zeroed counts at once.
                ShopPanel.Me.ResetShopInfo();
            }
        }
    }

    //刷新每周限购商城
    public static void UpdateWeekShop() {
        FileShopInfo fShop = PlayerData.Me.GetThisFileShopInfo();

        System.DateTime nowTime = TimeFormat.GetBeijingTime();
        System.DateTime elapsedTime = new System.DateTime(1970, 1, 1);
        System.TimeSpan diffSecond = new System.TimeSpan(nowTime.Ticks - elapsedTime.Ticks);
        double baseDate = fShop.WeekShopUpdateTime;
        int tooTalDay = (int)(diffSecond.TotalSeconds / 86400);

        // Needs more than 7 days since the stored day: a stored day of 100 resets on day 108, not
        // 107. The stored day then becomes the current one, so cycles count from the last reset
        // rather than from a fixed weekday.
        if (tooTalDay - baseDate > 7) {
            fShop.WeekShopUpdateTime = tooTalDay;

            // Same reset as UpdateDayShop, applied to goods_type 3 rows.
            foreach (KeyValuePair<int, CSV.system_mall_diamond_def> pair in CSV.system_mall_diamond_def.ms_table) {
                //每周限购商城
                if (pair.Value.goods_type == 3) {
                    for (int i = 0; i < fShop.shopInfoList.Count; i++) {
                        if (fShop.shopInfoList[i].ShopType == 4 && fShop.shopInfoList[i].ShopID == pair.Value.id) {
                            fShop.shopInfoList[i].Num = 0;
                            break;
                        }
                    }
                }
            }

            //刷新商店界面
            if (LoadPanel.PanelIsActive("ShopPanel")) {
                ShopPanel.Me.ResetShopInfo();
            }
        }
    }
}
