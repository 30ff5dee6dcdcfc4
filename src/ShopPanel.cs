/*
 * Runs a shop panel with five side tabs and up to five top tabs. Each tab pair selects one of
 * eight content layouts, filled from CSV tables and ShopModule lookups, and Init rebuilds the
 * layout whenever a tab, a selection or a purchase changes. Init records the tab pair, derives
 * ShopType, picks and fills a layout, then refreshes the top-tab labels and the currency readout.
 * Buy buttons store the pending count, currency type and total in fields through InitConfirmedUI
 * or InitOtherWayBuyConfirmedUI, and the matching confirm handler reads them back to charge
 * diamonds or gold, pass a product identifier to the platform store, or grant drops directly.
 * ShopID is shared state: tab handlers reset it to 0 so the next list build selects its first
 * entry, while item clicks and fixed-ID buttons overwrite it before a dialog opens. Update polls
 * every frame for the limited-bundle, shop-refresh and VIP-gift timers and redraws the currency
 * totals.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CSV;
using System.Collections.Generic;

/// <summary>
/// Its public handlers take the clicked GameObject where needed and read that object's name as a
/// number. Most of them end by calling Init or one layout's Init method so the screen matches the
/// changed state.
/// </summary>
public class ShopPanel : MonoBehaviour {
    /// <summary>
    /// Side tab index from 1 to 5, taken from the clicked tab's name in OnClickTips; it stays 0
    /// until Init runs. GetShopType, Init, the list builders and many handlers branch on it.
    /// </summary>
    int ClickTips = 0;  //点击类型 
    /// <summary>
    /// Top tab index within the current side tab; it starts at 1 after each side-tab click.
    /// Together with ClickTips it chooses the layout in Init and the row filter in the list
    /// builders.
    /// </summary>
    int ClickTipsType = 0;  //点击Tips类型
    /// <summary>
    /// Cached result of GetShopType for the current tab pair. It is passed as the type key to
    /// ShopModule.GetShopInfo and PurchaseDropModule, so prices and purchase counts are read from
    /// the matching shop.
    /// </summary>
    int ShopType = 0;  //商店类型
    /// <summary>
    /// Selected item. 0 means nothing is selected, so InitContentType_4 and InitContentType_5 adopt
    /// the first row that passes their filter. OnClickTips and OnClickTopTips reset it to 0, and
    /// fixed-ID buttons overwrite it just before they open a confirmation.
    /// </summary>
    int ShopID=0;  //商品ID
    /// <summary>
    /// Quantity in the content-4 number box. Every right-side refresh resets it to 1, and the Buy_4
    /// handlers change it.
    /// </summary>
    int ShopNum=0;  //商品数量
    /// <summary>
    /// Upper bound for ShopNum: the purchases left under the item's limit, or 1000000 when field 6
    /// sets no limit. InitContentType_4_Right checks for exactly 1000000 to choose the no-limit
    /// text.
    /// </summary>
    int ShopMaxNum = 0;  //商品最大购买量
    /// <summary>
    /// Seconds since the Unix epoch, captured once in Init. UpdateShopUpdateTime adds the Time.time
    /// that has passed since IntoPanelST instead of reading the clock again each frame.
    /// </summary>
    double NowBeijingTime;
    /// <summary>
    /// Value of Time.time when Init last ran; used with NowBeijingTime to rebuild the current time.
    /// </summary>
    float IntoPanelST;  //进入面板时间
    /// <summary>
    /// Drop entries of the most recently filled first-pay card or limited bundle. The second branch
    /// of OnClickMaterial indexes this field directly. After InitContentType_1 it holds row 102's
    /// list, because the three cards are filled in order.
    /// </summary>
    List<string> DropInfoList;  //当前掉落信息
    /// <summary>
    /// BuyNum, ShopCurrencyType and ShopPrice describe the pending purchase. InitConfirmedUI or
    /// InitOtherWayBuyConfirmedUI writes them, and OnClickConfirmedTrue or OnClickOtherWayBuyTrue
    /// reads them, so a dialog must be opened before its confirm handler runs.
    /// </summary>
    int BuyNum;  //购买数量
    /// <summary>
    /// 0 goes through the platform store or a direct grant, 1 is paid in diamonds and 2 in gold,
    /// following the branches of OnClickConfirmedTrue.
    /// </summary>
    int ShopCurrencyType;  //货币类型
    /// <summary>
    /// Total for the pending purchase: unit price times count, for example 60 × 3 = 180. The
    /// alternative-route dialog uses the row's access value as the unit price.
    /// </summary>
    int ShopPrice;  //总价格

    /// <summary>
    /// The six overlay dialogs below are hidden in Start and shown by their Init methods. Each
    /// close handler deactivates only its own object.
    /// </summary>
    Transform PurchasedInfoUI;//购买详情UI
    Transform OtherWayConfirmedUI;//二次确认UI
    Transform BuyAgainConfirmedUI;//重复购买二次确认UI
    Transform AchievementUI;//成就解锁UI
    Transform ConfirmedUI;//二次确认UI
    Transform BuyAccessUI;//购买秘笈UI
    /// <summary>
    /// Top-tab strip. Its children Tips/1 to Tips/5 are shown, labeled and tinted by SetTopTagsName
    /// and SetTopTagsImage.
    /// </summary>
    Transform TopTrans;//上方标签Trans
    /// <summary>
    /// Side-tab strip with children 1 to 5. Their names equal the ClickTips values, because
    /// OnClickTips parses the clicked object's name.
    /// </summary>
    Transform TipsTrans;//侧方标签Trans
    /// <summary>
    /// ContentType_1 to ContentType_8 are the eight layouts. Each InitContentType_N activates its
    /// own layout and deactivates the other seven, so after any of those calls only one layout is
    /// visible.
    /// </summary>
    Transform ContentType_1;//内容类型1
    Transform ContentType_2;//内容类型2
    Transform ContentType_3;//内容类型3
    Transform ContentType_4;//内容类型4
    Transform ContentType_5;//内容类型5
    Transform ContentType_6;//内容类型6
    Transform ContentType_7;//内容类型7
    Transform ContentType_8;//内容类型8
    /// <summary>
    /// GProperty, WorldInfo, ThisFileShopInfo and hero are fetched once in Awake from
    /// PlayerData.Me. The handlers read and assign their members for diamonds, gold, unlock lists,
    /// gift counters and shop timers.
    /// </summary>
    GameProperty GProperty;//游戏属性
    WorldBaseInfo WorldInfo;
    FileShopInfo ThisFileShopInfo;//当前文件商店信息
    HeroInfo hero;//主角属性

    /// <summary>
    /// Number boxes for content 4 and for the two chest panels of content 7. The InputStringFormat
    /// helpers read, clamp and rewrite their text.
    /// </summary>
    InputField ContentType_4_Input; //输入框4
    InputField ContentType_7_1_Input;
    InputField ContentType_7_2_Input;

    /// <summary>
    /// Used only as the denominator of the gift counter in InitContentType_6.
    /// </summary>
    int MaxVIPGiftTimes = 20;
    /// <summary>
    /// Chosen counts for chest 101 (panel 1) and chest 100 (panel 2) of content 7.
    /// InitContentType_7 resets both to 1, and OnClickCaveChest_1 and _2 use them as the quantity.
    /// </summary>
    int BuyShopNum_7_1 = 0;
    int BuyShopNum_7_2 = 0;

    /// <summary>
    /// Level index of the decoration preview. InitContentType_5_Right derives it from the built
    /// device ID, and OnClickDecorateLeft and OnClickDecorateRight step it together with the
    /// previewed ID.
    /// </summary>
    int DecorateLv = 1;   //家装当前佳装等级显示

    /// <summary>
    /// 实例化
    /// </summary>
    static ShopPanel ms_me;
    /// <summary>
    /// Static access to the most recently awakened instance; it is null until Awake runs.
    /// </summary>
    public static ShopPanel Me
    {
        get { return ms_me; }
    }
    /// <summary>
    /// Caches the child lookups and player-data references before any Init call. Transform.Find
    /// returns null for a missing path, so a renamed child shows up as a NullReferenceException at
    /// its first use, not at lookup.
    /// </summary>
    void Awake()
    {
        ms_me = this;

        // Dialog and layout roots are found by fixed names under Content. The layouts are named
        // "1" to "8", matching the ContentType_N fields.
        PurchasedInfoUI = this.transform.Find("Content/PurchasedInfoUI");
        ConfirmedUI = this.transform.Find("Content/ConfirmedUI");
        OtherWayConfirmedUI = this.transform.Find("Content/OtherWayConfirmedUI");
        BuyAgainConfirmedUI = this.transform.Find("Content/BuyAgainConfirmedUI");
        AchievementUI = this.transform.Find("Content/AchievementHintUI");
        BuyAccessUI = this.transform.Find("Content/BuyAccessUI");
        TopTrans = this.transform.Find("Content/Top");
        TipsTrans = this.transform.Find("Content/Tips");
        ContentType_1 = this.transform.Find("Content/1");
        ContentType_2 = this.transform.Find("Content/2");
        ContentType_3 = this.transform.Find("Content/3");
        ContentType_4 = this.transform.Find("Content/4");
        ContentType_5 = this.transform.Find("Content/5");
        ContentType_6 = this.transform.Find("Content/6");
        ContentType_7 = this.transform.Find("Content/7");
        ContentType_8 = this.transform.Find("Content/8");

        GProperty = PlayerData.Me.GetGProperty();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        ThisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        hero = PlayerData.Me.GetHero();

        // The input fields sit at fixed paths inside layouts 4 and 7. If those paths change, the
        // chained GetComponent call fails here when the panel loads.
        ContentType_4_Input = ContentType_4.Find("Right/SetNum/InputField").GetComponent<InputField>();
        ContentType_7_1_Input = ContentType_7.Find("1/SetNum/InputField").GetComponent<InputField>();
        ContentType_7_2_Input = ContentType_7.Find("2/SetNum/InputField").GetComponent<InputField>();
    }
    void Start()
    {
        // Positions the content by canvas height. Canvases shorter than 634 units get a y offset
        // of 0 and taller ones get -23; x is -28 in both cases.
        float SY = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        if (SY < 634)
        {
            transform.Find("Content").localPosition = new Vector3(-28, 0);
        }
        else
        {
            transform.Find("Content").localPosition = new Vector3(-28, -23);
        }
        // All dialogs start hidden and open only through their Init methods. Side-tab texts do not
        // depend on state, so they are set once here, while the top-tab texts depend on ClickTips
        // and wait for Init.
        ConfirmedUI.gameObject.SetActive(false);
        PurchasedInfoUI.gameObject.SetActive(false);
        BuyAccessUI.gameObject.SetActive(false);
        OtherWayConfirmedUI.gameObject.SetActive(false);
        BuyAgainConfirmedUI.gameObject.SetActive(false);
        AchievementUI.gameObject.SetActive(false);

        SetTagsName();
    }
    /// <summary>
    /// 取得商店类型
    /// </summary>
    private int GetShopType()
    {
        // Maps the tab pair to a ShopType_Code value. On side tab 1, top tab 1 is the first-pay
        // shop and any other top tab is the limited-time shop. On side tab 2, top tabs up to 3 are
        // the black market and higher ones the paid-card shop. Side tabs 3, 4 and 5 ignore the top
        // tab, and any other side tab returns 0.
        if (ClickTips == 1)
        {
            if (ClickTipsType == 1)
            {
                return (int)ShopType_Code.FirstPayShop;  //首充
            }
            else
            {
                return (int)ShopType_Code.LimitedTimeShop;   //限时
            }
        }
        else if (ClickTips == 2)  //黑市页签
        {

            if (ClickTipsType <= 3)
            {
                return (int)ShopType_Code.BlackShop;  //黑市(建筑材料、功能器件、虚拟道具0，1，2)
            }
            else
            {
                return (int)ShopType_Code.PayContentShop;  //付卡(多期永久卡、多期月卡3)
            }
        }
        else if (ClickTips == 3)
        {
            return (int)ShopType_Code.DiamondStore;  //钻石商店
        }
        else if (ClickTips == 4)
        {
            return (int)ShopType_Code.SkinShop;  //皮肤商店
        }
        else if (ClickTips == 5)
        {
            return (int)ShopType_Code.RechargeShop;  //充值商店
        }
        return 0;
    }
    #region 各两种UI的初始化方法
    /// <summary>
    /// 设置标签的文本显示
    /// </summary>
    private void SetTagsName()//侧方标签
    {
        // Labels side tabs 1 to 5 with consecutive desc entries starting at 424, so tab i shows
        // entry 423 + i.
        for (int i = 1; i <= 5; i++)
        {
            TipsTrans.Find(i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(424 + i - 1);
        }
    }
    /// <summary>
    /// Chooses the first desc entry and how many top tabs to show, then hides the remaining slots.
    /// Side tab 1 shows 2 tabs starting at 429. Side tabs 2 to 4 show 4 tabs starting at 431 + 4 ×
    /// (ClickTips − 2), which gives 431, 435 and 439. Side tab 5 keeps the defaults: 1 tab labeled
    /// 443.
    /// </summary>
    private void SetTopTagsName()//顶部标签
    {
        int at = 1;//显示几个顶部标签
        int it = 443;//第一个顶部标签的文本
        if (ClickTips == 1)
        {
            //首充
            it = 429;
            at = 2;
        }
        else if (ClickTips <= 4)
        {
            //黑市1 || 付卡2 || 钻石商店3 || 皮肤4
            it = 431 + 4 * (ClickTips - 2);
            at = 4;
        }
        for (int i = 1; i <= at; i++)
        {
            TopTrans.Find("Tips/" + i).gameObject.SetActive(true);
            TopTrans.Find("Tips/" + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(it + i - 1);
        }
        // Slots past the count are hidden, up to the fifth. Side tab 1 hides slots 3 to 5, and
        // side tabs 2 to 4 hide only slot 5.
        for (int i = at + 1; i <= 5; i++)
        {//顶部标签最多5个
            TopTrans.Find("Tips/" + i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 根据点击类型设置侧方标签的图片
    /// </summary>
    private void SetTagsImage()
    {
        // Highlights the side tab whose number equals ClickTips with TagBG_2 and sets the others
        // to TagBG_1. When ClickTips is outside 1 to 5, no tab is highlighted.
        for (int i = 1; i <= 5; i++)
        {
            if (i == ClickTips)
            {
                TipsTrans.Find(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                TipsTrans.Find(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }
        }
    }
    /// <summary>
    /// 根据Tips类型设置顶部标签的图片
    /// </summary>
    private void SetTopTagsImage()
    {
        // Applies the same rule to the top strip with Btn_2 and Btn_1, comparing against
        // ClickTipsType. Hidden slots are tinted too, and this only becomes visible when they are
        // shown again.
        for (int i = 1; i <= 5; i++)
        {
            if (i == ClickTipsType)
            {
                TopTrans.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                TopTrans.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }
    // 设置货币数量
    private void SetProperty()
    {
        // Chooses one of two currency readouts by the parent's height (above 650 uses readout 2)
        // and writes the current gold and diamonds into it. Update calls this every frame, so the
        // totals follow purchases without a separate refresh.
        if (transform.parent.GetComponent<RectTransform>().sizeDelta.y > 650)
        {
            transform.Find("Content/Property/2").gameObject.SetActive(true);
            transform.Find("Content/Property/1").gameObject.SetActive(false);
            transform.Find("Content/Property/2/Gold/Num").GetComponent<Text>().text = "" + hero.Gold;
            transform.Find("Content/Property/2/Diamond/Num").GetComponent<Text>().text = "" + PlayerData.Me.GetGProperty().Diamond;
        }
        else
        {
            transform.Find("Content/Property/2").gameObject.SetActive(false);
            transform.Find("Content/Property/1").gameObject.SetActive(true);
            transform.Find("Content/Property/1/Gold/Num").GetComponent<Text>().text = "" + hero.Gold;
            transform.Find("Content/Property/1/Diamond/Num").GetComponent<Text>().text = "" + PlayerData.Me.GetGProperty().Diamond; ;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="TipsID">标签ID</param>
    /// <param name="TipsType">Tips类型</param>
    public void Init(int TipsID, int TipsType)
    {
        // Central refresh. The tab fields must be set before SetTagsImage, SetTopTagsImage and
        // GetShopType read them, and ShopType must exist before any layout builder asks for
        // prices. SetTopTagsName runs last because its tab count depends on ClickTips. Init does
        // not reset ShopID: tab handlers clear it first, while purchase handlers and ResetShopInfo
        // call Init and keep the selection.
        DateTime dt = TimeFormat.GetBeijingTime();
        // Subtracting the epoch's ticks and taking TotalSeconds turns the Beijing time into
        // seconds since the Unix epoch; one tick is 100 ns.
        DateTime dtStart = new DateTime(1970, 1, 1);
        TimeSpan toNow = new TimeSpan(dt.Ticks - dtStart.Ticks);
        NowBeijingTime = toNow.TotalSeconds;
        // Paired with NowBeijingTime so the current time can be computed as NowBeijingTime +
        // (Time.time − IntoPanelST). For example, a snapshot of 900000 taken at Time.time 12, read
        // again at Time.time 42, gives 900030.
        IntoPanelST = Time.time;

        ClickTips = TipsID;
        ClickTipsType = TipsType;

        SetTagsImage();
        SetTopTagsImage();

        ShopType = GetShopType();

        // Layout choice. Side tab 1 picks first-pay (top tab 1) or the limited bundle (top tab 2).
        // Side tab 2 uses list layout 4 for top tabs 1 and 3, skin layout 5 for 2, and VIP layout
        // 6 for 4. Side tab 3 uses chest layout 7 for top tab 1 and layout 4 otherwise. Side tab 4
        // always uses layout 5, and side tab 5 uses recharge layout 8. Any other combination
        // leaves the previous layout on screen.
        if (ClickTips == 1)
        {
            //首充
            if (ClickTipsType == 1)
            {
                //首充礼包
                InitContentType_1();
            }
            else if (ClickTipsType == 2)
            {
                //限时礼包
                ShopModule.UpdateLimitShop();
                // Runs before LimitShopIsOpen is read, so any change it makes to that flag decides
                // between the open layout 3 and the cooldown layout 2.
                if (ThisFileShopInfo.LimitShopIsOpen)
                {
                    InitContentType_3();
                }
                else
                {
                    InitContentType_2();
                }
            }
        }
        else if (ClickTips == 2)
        {
            //黑市
            if (ClickTipsType == 1 || ClickTipsType == 3)
            {
                InitContentType_4();
            }
            else if (ClickTipsType == 2)
            {
                InitContentType_5();
            }
            else if (ClickTipsType == 4)
            {
                InitContentType_6();
            }
        }
        else if (ClickTips == 3)
        {
            //钻石商店
            if (ClickTipsType == 1)
            {
                InitContentType_7();
            }
            else
            {
                InitContentType_4();
            }
        }
        else if (ClickTips == 4)
        {
            //皮肤商店
            InitContentType_5();
        }
        else if (ClickTips == 5)
        {
            //充值商店
            InitContentType_8();
        }

        // Runs after the layout builders so the top-tab count matches the ClickTips just stored.
        SetTopTagsName();
        SetProperty();
    }
    /// <summary>
    /// 内容类型1---首充礼包
    /// </summary>
    private void InitContentType_1()
    {
        // The first-pay layout shows three fixed offers side by side.
        ContentType_1.gameObject.SetActive(true);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);

        // Rows 100, 101 and 102 of system_first_pay_def go into children 1, 2 and 3.
        // OnClickBuyBeginnerbag (child name + 99) and OnClickMaterial (parent name) rely on this
        // same mapping.
        CSV.system_first_pay_def thisData = CSV.system_first_pay_def.Get(100);
        InitInitContentType_1_Item(ContentType_1.Find("1"), thisData);
        thisData = CSV.system_first_pay_def.Get(101);
        InitInitContentType_1_Item(ContentType_1.Find("2"), thisData);
        thisData = CSV.system_first_pay_def.Get(102);
        InitInitContentType_1_Item(ContentType_1.Find("3"), thisData);

        ContentType_1.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(481);
    }
    /// <summary>
    /// 内容类型1---首充礼包的Item的初始化单例
    /// </summary>
    /// <param name="item"></param>
    /// <param name="system_first_pay_def"></param>
    private void InitInitContentType_1_Item(Transform item, CSV.system_first_pay_def system_first_pay_def)
    {
        // Fills one first-pay card: title, optional hint, price label, bought state and up to five
        // reward slots. It writes the DropInfoList field rather than a local variable, so the
        // field keeps the last card's list.
        item.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(system_first_pay_def.recharge_name);
        // A description of "0" in the table means no hint, so the text is cleared instead of
        // looked up.
        if (system_first_pay_def.recharge_desc != "0")
        {
            item.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc(system_first_pay_def.recharge_desc);
        }
        else
        {
            item.Find("Hint").GetComponent<Text>().text = string.Empty;
        }
        item.Find("IsHave/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(482);
        // Desc entry 403 is a format string whose {0} receives recharge_num.
        item.Find("Button/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(403), system_first_pay_def.recharge_num);
        DropInfoList = DropModule.AnalysisDrop(system_first_pay_def.drop_id);
        // One recorded purchase of this row under ShopType is enough to replace the buy button
        // with the owned marker.
        if (PurchaseDropModule.GetBuyNum(ShopType, system_first_pay_def.id) > 0)
        {
            item.Find("Button").gameObject.SetActive(false);
            item.Find("IsHave").gameObject.SetActive(true);
        }
        else
        {
            item.Find("Button").gameObject.SetActive(true);
            item.Find("IsHave").gameObject.SetActive(false);
        }
        // A null drop list leaves all five slots as they were; none are hidden.
        if (DropInfoList != null)
        {
            for (int i = 0; i < DropInfoList.Count; i++)
            {
                item.Find((1 + i) + "").gameObject.SetActive(true);
                // Each drop entry is a '|'-separated string whose first three parts are key=value
                // pairs for prop type, prop id and count, in that order. Only the text after '='
                // is parsed, so "x=1|y=2001|z=5" gives type 1, id 2001 and count 5. int.Parse
                // throws if a value is not numeric.
                string[] thisInfo = DropInfoList[i].Split('|');
                int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
                int _PropID = int.Parse(thisInfo[1].Split('=')[1]);
                int _Num = int.Parse(thisInfo[2].Split('=')[1]);
                item.Find((1 + i) + "").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(_PropType, _PropID);
                // A count of 1 is left blank, so only stacks of two or more show a number.
                if (_Num > 1)
                {
                    item.Find((1 + i) + "/Text").GetComponent<Text>().text = "" + _Num;
                }
                else
                {
                    item.Find((1 + i) + "/Text").GetComponent<Text>().text = string.Empty;
                }
            }
            // Hides the unused slots up to slot 5; three rewards leave slots 4 and 5 hidden.
            for (int i = DropInfoList.Count; i < 5; i++)
            {
                item.Find((1 + i) + "").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 内容类型2---限时礼包的运营控制状态
    /// </summary>
    private void InitContentType_2()
    {
        // Cooldown view shown while the limited bundle is closed: the time until it can reopen
        // plus fixed texts.
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(true);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);

        // Remaining seconds = LimitShopCDTime hours × 3600 − (WorldTime − LimitShopCloseTime). The
        // cast to long happens before the multiplication, so the product is computed in 64 bits.
        // With a 24-hour cooldown, world time 100000 and close time 90000, this gives 86400 −
        // 10000 = 76400. Both times are numeric strings. The value is not clamped here; Update
        // clamps it to 0 when it redraws.
        long LSTime = ((long)ThisFileShopInfo.LimitShopCDTime * 3600) - (long.Parse(WorldInfo.WorldTime) - long.Parse(ThisFileShopInfo.LimitShopCloseTime));   //限时礼包的剩余时间

        string Time_1 = TimeFormat.GetTimeFormat_2(LSTime, "日时分", string.Empty);
        ContentType_2.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(405) + Time_1;
        ContentType_2.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(406);
        ContentType_2.Find("AttribInfoBtn").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(455);  //玩法说明
        ContentType_2.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);  //确定
    }
    /// <summary>
    /// 内容类型3---限时礼包的运营开启状态
    /// </summary>
    private void InitContentType_3()
    {
        // Open-bundle view for the bundle in ThisFileShopInfo.LimitShopID, timed by row 1 of
        // system_limit_time_def.
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(true);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);

        system_limit_time_def LimitTime = system_limit_time_def.Get(1);
        system_limit_time_content LimitTimeContent = system_limit_time_content.Get(ThisFileShopInfo.LimitShopID);

        // Remaining open time = open_last_time hours × 3600 − seconds since LimitShopOpenTime. For
        // example, 48 hours opened 3600 s ago leaves 169200. As with the cooldown, only Update
        // clamps it.
        long LSTime = LimitTime.open_last_time * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(ThisFileShopInfo.LimitShopOpenTime));   //限时礼包的剩余时间

        string Time_2 = TimeFormat.GetTimeFormat_2(LSTime, "日时分", string.Empty);//格式转换
        ContentType_3.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(407) + Time_2;
        ContentType_3.Find("Image/Text").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.package_name);
        ContentType_3.Find("Value").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_favour_desc);
        // The button label is desc entry 412 followed by the row's price.
        ContentType_3.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + LimitTimeContent.price;
        ContentType_3.Find("OriginalPrice/Text").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_favour_button);
        ContentType_3.Find("AttribInfoBtn").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(455);
        // Bundles with goods_type 1 show a name and description panel. Every other type shows the
        // reward grid built from drop_id. InitPurchasedInfoUI lists the goods_type 1 bundles that
        // have been bought.
        if (LimitTimeContent.goods_type == 1)
        {
            ContentType_3.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(411);//限购一份
            ContentType_3.Find("Reward").gameObject.SetActive(false);
            ContentType_3.Find("Info").gameObject.SetActive(true);
            ContentType_3.Find("Info/Name").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_name);
            ContentType_3.Find("Info/Desc").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_desc);
        }
        else
        {
            ContentType_3.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(410);  //购买 
            ContentType_3.Find("Reward").gameObject.SetActive(true);
            ContentType_3.Find("Info").gameObject.SetActive(false);

            // The grid has six slots. Unlike content 1, every count is shown, including 1.
            DropInfoList = DropModule.AnalysisDrop(LimitTimeContent.drop_id);
            if (DropInfoList != null)
            {
                for (int i = 0; i < DropInfoList.Count; i++)
                {
                    ContentType_3.Find("Reward/" + (i + 1)).gameObject.SetActive(true);
                    string[] thisInfo = DropInfoList[i].Split('|');
                    int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
                    int _PropID = int.Parse(thisInfo[1].Split('=')[1]);
                    int _Num = int.Parse(thisInfo[2].Split('=')[1]);
                    ContentType_3.Find("Reward/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(_PropType, _PropID);
                    ContentType_3.Find("Reward/" + (i + 1) + "/Text").GetComponent<Text>().text = "" + _Num;
                }
                // Hides the slots from the drop count up to slot 6.
                for (int i = DropInfoList.Count; i < 6; i++)
                {
                    ContentType_3.Find("Reward/" + (i + 1)).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 内容类型4---常态购买样式
    /// </summary>
    private void InitContentType_4()
    {
        // List layout: clears the scroll content, clones one item per matching table row, then
        // fills the right-hand detail for ShopID. Rows arrive in the table dictionary's
        // enumeration order. When ShopID is 0, the first matching row becomes the selection before
        // its item is built, so that item is highlighted.
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(true);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);

        Transform Content = ContentType_4.Find("Left/Scroll View/Viewport/Content");
        Transform Item = ContentType_4.Find("Left/Item");
        DeleteNoUsePanel.DeleteChild(Content, string.Empty);

        // Black-market rows match on mall_type and diamond-store rows on goods_type; in both cases
        // is_disp must be 1. Other side tabs add no items.
        if (ClickTips == 2)
        {
            //黑市
            foreach (KeyValuePair<int, system_mall_function_def> val in system_mall_function_def.ms_table)
            {
                if (val.Value.mall_type == ClickTipsType && val.Value.is_disp == 1)
                {
                    if (ShopID == 0)
                    {
                        ShopID = val.Value.id;
                    }
                    InitContentType_4_Item(Content, Item, ShopType, val.Value.id, val.Value.drop_id);
                }
            }
        }
        else if (ClickTips == 3)
        {
            //钻石商店
            foreach (KeyValuePair<int, system_mall_diamond_def> val in system_mall_diamond_def.ms_table)
            {
                if (val.Value.goods_type == ClickTipsType && val.Value.is_disp == 1)
                {
                    if (ShopID == 0)
                    {
                        ShopID = val.Value.id;
                    }
                    InitContentType_4_Item(Content, Item, ShopType, val.Value.id, val.Value.drop_id);
                }
            }
        }

        InitContentType_4_Right();
    }
    /// <summary>
    /// 内容类型4---常态购买右方
    /// </summary>
    private void InitContentType_4_Right()
    {
        // Detail panel for ShopID: name, description, quantity limit, unit and total price,
        // refresh timer and, on black-market top tab 3, the unlock hint. It resets ShopNum and the
        // input to 1, so switching items always starts at one unit.
        ShopNum = 1;

        // Field 6 is the purchase limit; empty or non-positive means unlimited. With a limit, the
        // cap is the number left: limit 5 with 2 bought gives ShopMaxNum 3. The diamond store
        // counts with GetExpendsBuyNum and the other shops with GetBuyNum, matching
        // InitContentType_4_Item and OnClickBuyContent4.
        string Shoplimit = ShopModule.GetShopInfo(ShopType, ShopID, 6);
        if (Shoplimit != string.Empty && int.Parse(Shoplimit) > 0)
        {
            if (ClickTips == 3)
            {//为了确定钻石商铺消耗钻石商品可否购买
                ShopMaxNum = int.Parse(Shoplimit) - PurchaseDropModule.GetExpendsBuyNum(ShopType, ShopID);
            }
            else
            {
                ShopMaxNum = int.Parse(Shoplimit) - PurchaseDropModule.GetBuyNum(ShopType, ShopID);
            }
        }
        else
        {
            ShopMaxNum = 1000000;
        }
        ContentType_4.Find("Right/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        ContentType_4.Find("Right/Desc").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 2);
        string LimitNumDesc = string.Empty;
        // 1000000 is the no-limit value set above, so it selects the plain text. Any other value
        // is formatted into entry 582.
        if (ShopMaxNum == 1000000)
        {
            LimitNumDesc = DescFormat.GetWorldStockDesc(581);
        }
        else
        {
            LimitNumDesc = string.Format(DescFormat.GetWorldStockDesc(582), ShopMaxNum);
        }

        ContentType_4.Find("Right/SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413) + LimitNumDesc;   //购买数量
        ContentType_4.Find("Right/SetNum/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);   //价格
        // Field 8 is the currency type. 0 hides the icon and shows text 412 instead; other values
        // load the sprite PriceType_<type> at its native size.
        int CurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        if (CurrencyType == 0)
        {
            ContentType_4.Find("Right/SetNum/GoldIcon").gameObject.SetActive(false);
            ContentType_4.Find("Right/SetNum/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);   //人民币
        }
        else
        {
            ContentType_4.Find("Right/SetNum/GoldType").GetComponent<Text>().text = string.Empty;
            ContentType_4.Find("Right/SetNum/GoldIcon").gameObject.SetActive(true);
            ContentType_4.Find("Right/SetNum/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + CurrencyType);  //价格类型图标
            ContentType_4.Find("Right/SetNum/GoldIcon").GetComponent<Image>().SetNativeSize();
        }
        //总价格
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum + GetCurrencyTypeDesc(CurrencyType);
        ContentType_4.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);   //购买
        ContentType_4.Find("Recover/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(415);   //恢复
        //每X时X分更新
        string ShopUpdateType = ShopModule.GetShopInfo(ShopType, ShopID, 7);
        // The black market blanks the refresh timer and shows hint 411. Other tabs show 410 and
        // let UpdateShopUpdateTime fill in the timer.
        if (ClickTips == 2)
        {
            ContentType_4.Find("Time").GetComponent<Text>().text = string.Empty;
            ContentType_4.Find("Recover/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(411);
        }
        else
        {
            ContentType_4.Find("Recover/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(410);//限购
        }
        UpdateShopUpdateTime();

        // The input is rewritten after ShopNum was reset, so an old count from the previous item
        // does not remain.
        ContentType_4_Input.text = string.Empty + ShopNum;

        // Black-market top tab 3 items with buy_need_gold above 0 must be unlocked before they can
        // be bought. The hint shows 596 once ShopID is in GProperty.BuyAccessList, and otherwise
        // entry 597 formatted with the gold cost. OnClickBuyAccess repeats this block after an
        // unlock.
        if (ClickTips == 2 && ClickTipsType == 3)
        {
            system_mall_function_def val = system_mall_function_def.Get(ShopID);
            if (val.buy_need_gold > 0)
            {
                if (GProperty.BuyAccessList.Contains(ShopID))
                {
                    ContentType_4.Find("Right/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(596);//已购买秘笈
                }
                else
                {
                    ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(597), val.buy_need_gold);//需要花费黄金购买秘笈XX
                }
            }
            else
            {
                ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
            }
        }
        else
        {
            ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
        }
    }
    /// <summary>
    /// 内容类型4---常态购买Item
    /// </summary>
    /// <param name="ContentTrans">Item父级</param>
    /// <param name="itemTrans">Item</param>
    /// <param name="PropType">属性类型</param>
    /// <param name="PropID">属性ID</param>
    private void InitContentType_4_Item(Transform ContentTrans, Transform itemTrans, int PropType, int PropID, int DropID)
    {
        // Clones the template into the list and names the clone after PropID. OnClickType4Item
        // parses that name back into ShopID and finds the previous selection by it, so names must
        // be unique within a list.
        Transform ItemTrans = Transform.Instantiate(itemTrans) as Transform;
        ItemTrans.gameObject.SetActive(true);
        ItemTrans.SetParent(ContentTrans);
        // SetParent keeps world scale by default, so local scale is reset to one to match the
        // template's size.
        ItemTrans.localScale = Vector3.one;
        ItemTrans.name = "" + PropID;
        if (PropID == ShopID)
        {
            ItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }
        else
        {
            ItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        }
        ItemTrans.Find("Image/Image/Text").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 5);
        //图标  Image部分填具体东西进去(道具 1，皮肤 2，货币 3，材料 4，功能器件 5)
        List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
        // The list icon comes only from the first drop entry, parsed the same way as the reward
        // slots. This local list shadows the DropInfoList field.
        string[] thisInfo = DropInfoList[0].Split('|');
        int PropType_ = int.Parse(thisInfo[0].Split('=')[1]);
        int PropID_ = int.Parse(thisInfo[1].Split('=')[1]);
        ItemTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType_, PropID_);
        //价格
        int Icon = int.Parse(ShopModule.GetShopInfo(PropType, PropID, 8));

        #region _Price
        // Price/1 (title and single price) serves the black market and diamond-store top tab 4.
        // Price/2 shows field 4 as the original price next to field 3 as the current price.
        if (ClickTips == 2 || (ClickTips == 3 && ClickTipsType == 4))
        {   //黑市和钻石商店---皮肤购买
            ItemTrans.Find("Price/1").gameObject.SetActive(true);
            ItemTrans.Find("Price/2").gameObject.SetActive(false);
            ItemTrans.Find("Image/Image").gameObject.SetActive(false);
            ItemTrans.Find("Price/1/Title").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 1);//标题
            ItemTrans.Find("Price/1/1").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 3);//价格
            if (Icon == 0)
            {
                ItemTrans.Find("Price/1/Image").gameObject.SetActive(false);
                ItemTrans.Find("Price/1/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
            }
            else
            {
                ItemTrans.Find("Price/1/GoldType").GetComponent<Text>().text = string.Empty;
                ItemTrans.Find("Price/1/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon);
            }
            ItemTrans.Find("Price/1/Image").GetComponent<Image>().SetNativeSize();
        }
        else
        {
            ItemTrans.Find("Price/1").gameObject.SetActive(false);
            ItemTrans.Find("Price/2").gameObject.SetActive(true);
            ItemTrans.Find("Image/Image").gameObject.SetActive(true);
            ItemTrans.Find("Price/2/Title").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 1);//标题
            ItemTrans.Find("Price/2/1").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 4);//原价
            ItemTrans.Find("Price/2/2").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 3);//现价
            if (Icon == 0)
            {
                ItemTrans.Find("Price/2/Image").gameObject.SetActive(false);
                ItemTrans.Find("Price/2/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
                ItemTrans.Find("Price/2/Image1").gameObject.SetActive(false);
                ItemTrans.Find("Price/2/GoldType1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
            }
            else
            {
                ItemTrans.Find("Price/2/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon);
                ItemTrans.Find("Price/2/Image1").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon);
            }
        }
        #endregion

        #region _Num
        // Sold-out rule: MaxNum −1 means unlimited. Otherwise SellOut appears once the bought
        // count reaches the limit, for example limit 3 with 3 bought. The diamond store counts
        // with GetExpendsBuyNum.
        string Shoplimit = ShopModule.GetShopInfo(PropType, PropID, 6);
        int MaxNum = 0;
        int ThisShopNum = 0;
        if (ClickTips == 3)
        {
            ThisShopNum = PurchaseDropModule.GetExpendsBuyNum(PropType, PropID);
        }
        else
        {
            ThisShopNum = PurchaseDropModule.GetBuyNum(PropType, PropID);
        }
        if (Shoplimit != string.Empty && int.Parse(Shoplimit) > 0)
        {
            MaxNum = int.Parse(Shoplimit);
        }
        else
        {
            MaxNum = -1;
        }
        if (MaxNum < 0 || ThisShopNum < MaxNum)
        {
            ItemTrans.Find("SellOut").gameObject.SetActive(false);
        }
        else
        {
            ItemTrans.Find("SellOut").gameObject.SetActive(true);
        }
        #endregion
    }
    /// <summary>
    /// 内容类型5---皮肤购买样式
    /// </summary>
    private void InitContentType_5()
    {
        // Skin layout, built with the same clear, clone and select pattern as layout 4.
        // Black-market rows match on mall_type without the is_disp filter. Other side tabs read
        // system_mall_appear_def rows matched on goods_type.
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(true);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);

        Transform Content = ContentType_5.Find("Left/Scroll View/Viewport/Content");
        Transform Item = ContentType_5.Find("Left/Item");
        DeleteNoUsePanel.DeleteChild(Content, string.Empty);

        if (ClickTips == 2)
        {
            DeleteNoUsePanel.DeleteChild(Content, string.Empty);
            foreach (KeyValuePair<int, system_mall_function_def> val in system_mall_function_def.ms_table)
            {
                if (val.Value.mall_type == ClickTipsType)
                {
                    if (ShopID == 0)
                    {
                        ShopID = val.Value.id;
                    }
                    InitContentType_5_Item(Content, Item, ShopType, val.Value.id, val.Value.drop_id);
                }
            }
        }
        else
        {
            foreach (KeyValuePair<int, system_mall_appear_def> val in system_mall_appear_def.ms_table)
            {
                if (val.Value.goods_type == ClickTipsType)
                {
                    if (ShopID == 0)
                    {
                        ShopID = val.Value.id;
                    }
                    InitContentType_5_Item(Content, Item, ShopType, val.Value.id, val.Value.drop_id);
                }
            }
        }

        InitContentType_5_Right();

        ContentType_5.Find("Recover/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(415);   //恢复
    }
    /// <summary>
    /// 内容类型5---皮肤购买右方
    /// </summary>
    private void InitContentType_5_Right()
    {
        // Rebuilds the skin detail for ShopID and shows one of three sub-panels: 1 for
        // black-market roles, 3 for looks and skills (top tabs 1 and 2), and 2 for home
        // decoration. CurrencyType comes from field 8 and feeds every price label. The price and
        // button texts are written again at the end for every branch.
        int CurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        if (ClickTips == 2)
        {
            ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(false);
            ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(false);
            ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(false);
            ContentType_5.Find("Right/NormalBtn").gameObject.SetActive(false);//黑市
            // A skin sold by another route may have hidden these; the black market sells at its price.
            ContentType_5.Find("Right/GoldTitle").gameObject.SetActive(true);
            ContentType_5.Find("Right/GoldType").gameObject.SetActive(true);
            ContentType_5.Find("Right/GoldNum").gameObject.SetActive(true);
            ContentType_5.Find("Right/Button").gameObject.SetActive(true);

            // The role shown is the prop id of the item's first drop entry, looked up in role_def.
            system_mall_function_def LimitTimeContent = system_mall_function_def.Get(ShopID);
            List<string> DropInfo = DropModule.AnalysisDrop(LimitTimeContent.drop_id);
            string[] thisInfo = DropInfo[0].Split('|');
            int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
            int _PropID = int.Parse(thisInfo[1].Split('=')[1]);

            role_def ThisRoleInfo = role_def.Get(_PropID);

            ContentType_5.Find("Right/1").gameObject.SetActive(true);
            ContentType_5.Find("Right/2").gameObject.SetActive(false);
            ContentType_5.Find("Right/3").gameObject.SetActive(false);
            ContentType_5.Find("Right/1/Name").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.name);
            // The sex text uses desc entry 84 + sex_id − 1, so sex_id 1 reads entry 84 and sex_id
            // 2 reads 85.
            ContentType_5.Find("Right/1/Sex").GetComponent<Text>().text = string.Empty + DescFormat.GetWorldStockDesc(73) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(84 + ThisRoleInfo.sex_id - 1);
            ContentType_5.Find("Right/1/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(583);//介绍        
            ContentType_5.Find("Right/1/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.desc);//人物介绍            
            ContentType_5.Find("Right/1/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(584);//属性描述
            ContentType_5.Find("Right/1/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.function_desc);//属性描述
            ContentType_5.Find("Right/1/AttribInfoBtn").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(418);//查看装扮
            ContentType_5.Find("Right/1/Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleBody(_PropID);//列表形象
            ContentType_5.Find("Right/1/Icon").GetComponent<Image>().SetNativeSize();
        }
        else
        {
            system_mall_appear_def thisval = system_mall_appear_def.Get(ShopID);

            // access_type decides how the item is obtained. 0 shows the ordinary price and buy
            // button. 1, 2 and 3 hide them and show the achievement, gold or diamond button, with
            // NormalBtn always offered beside it.
            if (thisval.access_type == 0)
            {
                ContentType_5.Find("Right/GoldTitle").gameObject.SetActive(true);
                ContentType_5.Find("Right/GoldType").gameObject.SetActive(true);
                ContentType_5.Find("Right/GoldNum").gameObject.SetActive(true);
                ContentType_5.Find("Right/Button").gameObject.SetActive(true);

                ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/NormalBtn").gameObject.SetActive(false);

                ContentType_5.Find("Right/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);   //价格
                ContentType_5.Find("Right/GoldNum").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 3) + GetCurrencyTypeDesc(CurrencyType);
                ContentType_5.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);// 购买
            }
            else
            {
                ContentType_5.Find("Right/GoldTitle").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldType").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldNum").gameObject.SetActive(false);
                ContentType_5.Find("Right/Button").gameObject.SetActive(false);

                ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(false);
                if (thisval.access_type == 1)
                {
                    ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(true);
                }
                else if (thisval.access_type == 2)
                {
                    ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(true);
                    // For the gold and diamond routes, the row's access field is the price,
                    // formatted into entries 707 and 708. InitOtherWayBuyConfirmedUI charges this
                    // same value.
                    ContentType_5.Find("Right/GoldBtn/Price").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(707), thisval.access);
                    ContentType_5.Find("Right/GoldBtn/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(710);
                }
                else if (thisval.access_type == 3)
                {
                    ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(true);
                    ContentType_5.Find("Right/DiamonBtn/Price").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(708), thisval.access);
                    ContentType_5.Find("Right/DiamonBtn/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(710);
                }

                ContentType_5.Find("Right/NormalBtn").gameObject.SetActive(true);
                ContentType_5.Find("Right/AchievementBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(709);
                // Items already obtained through a gold or diamond route, as recorded by
                // OnClickOtherWayBuyTrue, get entry 482 on both route buttons.
                if (!IsHaveSameShop())
                {
                    ContentType_5.Find("Right/GoldBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
                    ContentType_5.Find("Right/DiamonBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
                }
                else
                {
                    ContentType_5.Find("Right/GoldBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(482);//已购
                    ContentType_5.Find("Right/DiamonBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(482);
                }
                ContentType_5.Find("Right/NormalBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);// 购买
                // The normal button's price line joins label 414, the field-3 price, the currency
                // text and label 404.
                ContentType_5.Find("Right/NormalBtn/Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414) + ShopModule.GetShopInfo(ShopType, ShopID, 3) + GetCurrencyTypeDesc(CurrencyType) + DescFormat.GetWorldStockDesc(404);
            }

            // Top tabs 1 and 2 preview the item on the player's own role, using the PlayerData
            // hero ID. Tab 1 shows a full-body skin; tab 2 shows head images with the item's icon
            // overlaid.
            if (ClickTipsType <= 2)
            {
                //角色背景
                role_def ThisDef = role_def.Get(PlayerData.Me.GetHero().ID);
                ContentType_5.Find("Right/1").gameObject.SetActive(false);
                ContentType_5.Find("Right/2").gameObject.SetActive(false);
                ContentType_5.Find("Right/3").gameObject.SetActive(true);
                ContentType_5.Find("Right/3/Title").GetComponent<Text>().text = DescFormat.GetDesc(thisval.name);
                ContentType_5.Find("Right/3/Name").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(451) + DescFormat.GetDesc(ThisDef.role_name);
                ContentType_5.Find("Right/3/Sex").GetComponent<Text>().text = string.Empty + DescFormat.GetWorldStockDesc(73) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(84 + ThisDef.sex_id - 1);
                ContentType_5.Find("Right/3/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);//介绍                       
                ContentType_5.Find("Right/3/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(thisval.desc);//人物介绍                
                ContentType_5.Find("Right/3/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);//属性描述              
                ContentType_5.Find("Right/3/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(thisval.function_desc);//属性描述

                int PType = ClickTipsType - 1;//0外观，1技能
                if (PType == 0)
                {
                    ContentType_5.Find("Right/3/Icon").gameObject.SetActive(true);
                    ContentType_5.Find("Right/3/ImageEffects").gameObject.SetActive(false);
                    List<string> DropInfo = DropModule.AnalysisDrop(thisval.drop_id);
                    string[] thisInfo = DropInfo[0].Split('|');
                    int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
                    int _PropID = int.Parse(thisInfo[1].Split('=')[1]);
                    ContentType_5.Find("Right/3/ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(_PropType, _PropID);
                    ContentType_5.Find("Right/3/ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(_PropType, _PropID);

                    // Skin sprites are keyed "<prop id>-<hero id>", so prop 5001 on hero 3 loads
                    // "5001-3".
                    ContentType_5.Find("Right/3/Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(_PropID + "-" + hero.ID);
                    ContentType_5.Find("Right/3/Icon").GetComponent<Image>().SetNativeSize();
                }
                else
                {
                    ContentType_5.Find("Right/3/Icon").gameObject.SetActive(false);
                    ContentType_5.Find("Right/3/ImageEffects").gameObject.SetActive(true);
                    ContentType_5.Find("Right/3/ImageEffects/1").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(ThisDef.id);
                    ContentType_5.Find("Right/3/ImageEffects/2").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(ThisDef.id);
                    ContentType_5.Find("Right/3/ImageEffects/3").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(ThisDef.id);
                    ContentType_5.Find("Right/3/ImageEffects/4").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(ThisDef.id);
                    List<string> DropInfo = DropModule.AnalysisDrop(thisval.drop_id);
                    string[] thisInfo = DropInfo[0].Split('|');
                    int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
                    int _PropID = int.Parse(thisInfo[1].Split('=')[1]);
                    ContentType_5.Find("Right/3/ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(_PropType, _PropID);
                    ContentType_5.Find("Right/3/ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(_PropType, _PropID);
                }
            }
            else
            {
                //家装
                ContentType_5.Find("Right/1").gameObject.SetActive(false);
                // Top tabs 3 and above use the decoration sub-panel.
                ContentType_5.Find("Right/2").gameObject.SetActive(true);
                ContentType_5.Find("Right/3").gameObject.SetActive(false);
                ContentType_5.Find("Right/2/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);//介绍                       
                ContentType_5.Find("Right/2/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(thisval.desc);//人物介绍                
                ContentType_5.Find("Right/2/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);//属性描述              
                ContentType_5.Find("Right/2/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(thisval.function_desc);//属性描述

                // Item 1700 uses sub-view 2, item 1701 uses sub-view 3, and every other item uses
                // sub-view 1. The decoration code below checks which sub-view is active rather
                // than the ID.
                if (ShopID == 1700)
                {//家背景
                    ContentType_5.Find("Right/2/1").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/2").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/3").gameObject.SetActive(false);
                }
                else if (ShopID == 1701)
                {
                    ContentType_5.Find("Right/2/1").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/2").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/3").gameObject.SetActive(true);
                }
                else
                {//家围墙
                    ContentType_5.Find("Right/2/1").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/2").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/3").gameObject.SetActive(false);
                }
                int PType = ClickTipsType - 1;
                // PType 3, meaning top tab 4, previews the item on the player's built device so
                // the arrows can step through levels. Other decoration tabs show a fixed image.
                if (PType == 3)
                {//家资源
                    if (ContentType_5.Find("Right/2/2").gameObject.activeSelf)
                    {//家资源背景
                        //首先调取当前已建造的功能器件，根据器件的等级判定调取的背景图片
                        FunctionBuild TempFunction = BuildGenerate.GetFunctionBuildByType((int)FunctionDeviceType.HomestyleFuncType);
                        // Level from device ID: (ID − 1000) / 100 + 1 with integer division, so
                        // 1205 → 205 / 100 = 2 → level 3. The sprite key joins the device ID and
                        // ShopID with '_', and OnClickDecorateLeft and OnClickDecorateRight split
                        // that name back into both parts.
                        DecorateLv = (TempFunction.ID - 1000) / 100 + 1;//Lv
                        ContentType_5.Find("Right/2/2/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(TempFunction.ID + "_" + ShopID);
                        string ThisName = DescFormat.GetDesc(device_def.Get(TempFunction.ID).device_name);
                        ContentType_5.Find("Right/2/2/Name").GetComponent<Text>().text = ThisName;
                    }
                    else
                    {
                        //家资源围墙
                        FunctionBuild TempFunction = BuildGenerate.GetFunctionBuildByType((int)FunctionDeviceType.HomestyleFenceType);
                        // Any item other than 1700 reaches this branch, because sub-views 1 and 3
                        // both leave sub-view 2 inactive. The fence device's ID sets the level,
                        // and sub-view 3's image and name are filled.
                        DecorateLv = (TempFunction.ID - 1000) / 100 + 1;//Lv
                        ContentType_5.Find("Right/2/3/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(TempFunction.ID + "_" + ShopID);
                        string ThisName = DescFormat.GetDesc(device_def.Get(TempFunction.ID).device_name);
                        ContentType_5.Find("Right/2/3/Name").GetComponent<Text>().text = ThisName;
                    }
                    ContentType_5.Find("Right/2/Left").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/Right").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                }
                else
                {
                    //家背景，家围墙【不含资源背景】
                    ContentType_5.Find("Right/2/Left").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/Right").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    // The home-skin image is loaded by the numeric prop id of the first drop
                    // entry. OnClickHomeSkinImage parses the sprite's name back into a number, so
                    // it depends on the sprite being named by that id.
                    int _PropID = int.Parse(DropModule.AnalysisDrop(thisval.drop_id)[0].Split('|')[1].Split('=')[1]);
                    ContentType_5.Find("Right/2/1").GetComponent<Image>().sprite = LoadSprite.GetHomeSkinView("" + _PropID);
                    ContentType_5.Find("Right/2/1").GetComponent<Image>().SetNativeSize();
                }
            }
        }

        // Written for every branch. In the alternative-route case these objects are hidden and
        // simply keep the text.
        ContentType_5.Find("Right/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);   //价格
        ContentType_5.Find("Right/GoldNum").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 3) + GetCurrencyTypeDesc(CurrencyType);
        ContentType_5.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);// 购买

        ContentType_5.Find("Right/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(411);//介绍
    }
    /// <summary>
    /// 内容类型5---皮肤购买Item
    /// </summary>
    /// <param name="ContentTrans">Item父级</param>
    /// <param name="itemTrans">Item</param>
    /// <param name="PropType">属性类型</param>
    /// <param name="PropID">属性ID</param>
    /// <param name="DropID">dropId</param>
    private void InitContentType_5_Item(Transform ContentTrans, Transform itemTrans, int PropType, int PropID, int DropID)
    {
        // Uses the same cloning and naming rule as InitContentType_4_Item; OnClickType5Item reads
        // the name back. The clone's name is set before the selection can be compared.
        Transform ItemTrans = Transform.Instantiate(itemTrans) as Transform;
        ItemTrans.gameObject.SetActive(true);
        ItemTrans.SetParent(ContentTrans);
        ItemTrans.localScale = Vector3.one;
        if (PropID == ShopID)
        {
            ItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }
        else
        {
            ItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        };
        //图片设置
        List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
        string[] thisInfo = DropInfoList[0].Split('|');
        int PropType_ = int.Parse(thisInfo[0].Split('=')[1]);
        int PropID_ = int.Parse(thisInfo[1].Split('=')[1]);
        ItemTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType_, PropID_);
        ItemTrans.name = "" + PropID;
        ItemTrans.Find("Title").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 1);//标题
        ItemTrans.Find("Num").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 3);//价格
        int Icon = int.Parse(ShopModule.GetShopInfo(PropType, PropID, 8));
        // Currency 0 hides the icon and shows text 412. SetNativeSize runs in both cases,
        // including on the hidden icon.
        if (Icon == 0)
        {
            ItemTrans.Find("Icon").gameObject.SetActive(false);
            ItemTrans.Find("GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
        }
        else
        {
            ItemTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon);
        }
        ItemTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
        //售罄限制
        string Shoplimit = ShopModule.GetShopInfo(PropType, PropID, 6);
        // −1 again means no limit. Otherwise the item is sold out once GetBuyNum reaches field 6.
        int MaxNum = 0;
        if (Shoplimit != string.Empty && int.Parse(Shoplimit) > 0)
        {
            MaxNum = int.Parse(Shoplimit);
        }
        else
        {
            MaxNum = -1;
        }
        if (MaxNum < 0 || PurchaseDropModule.GetBuyNum(PropType, PropID) < MaxNum)
        {
            ItemTrans.Find("SellOut").gameObject.SetActive(false);
        }
        else
        {
            ItemTrans.Find("SellOut").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 内容类型6---VIP
    /// </summary>
    private void InitContentType_6()
    {
        // VIP layout driven by row 1300 of system_vip_function_def: three benefit sections, the
        // gift counter and countdown, and the one-time purchase button. Update calls it every
        // frame while the layout is active and the player is VIP, so any work added here runs
        // every frame.
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(true);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);

        system_vip_function_def vip_Def = system_vip_function_def.Get(1300);
        ContentType_6.Find("1/Title").GetComponent<Text>().text = DescFormat.GetDesc(vip_Def.tips1_desc);
        string TDescInfo = string.Empty;
        // Joins the content1_desc entries with newlines, adding a separator only between entries.
        // An empty array gives an empty string.
        for (int i = 0; i < vip_Def.content1_desc.Length; i++)
        {
            if (TDescInfo != string.Empty)
            {
                TDescInfo += "\n";
            }
            TDescInfo += DescFormat.GetDesc(vip_Def.content1_desc[i]);
        }
        // Ordinary spaces are replaced with non-breaking spaces (U+00A0) so the Text component
        // does not break lines at those spaces.
        if (TDescInfo.Contains(" "))
        {
            TDescInfo = TDescInfo.Replace(" ", "\u00A0");
        }
        ContentType_6.Find("1/Desc").GetComponent<Text>().text = TDescInfo;
        ContentType_6.Find("2/Title").GetComponent<Text>().text = DescFormat.GetDesc(vip_Def.tips2_desc);
        ContentType_6.Find("2/Desc").GetComponent<Text>().text = DescFormat.GetDesc(vip_Def.content2_desc);
        ContentType_6.Find("3/Title").GetComponent<Text>().text = DescFormat.GetDesc(vip_Def.tips3_desc);
        // Shows the gifts left as GetGiftNum/20. MaxVIPGiftTimes is used only for this display.
        ContentType_6.Find("3/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(419) + ThisFileShopInfo.GetGiftNum + "/" + MaxVIPGiftTimes;//每日领取次数，最高可领取20次
        // Seconds until the next gift = get_box_cd hours × 3600 − seconds since GetGiftTime. A
        // 1-hour cooldown 1500 s after the last gift leaves 2100. Non-VIP players and finished
        // cooldowns show 0.
        long SumTime = vip_Def.get_box_cd * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(ThisFileShopInfo.GetGiftTime));//每60分钟，可领取1次，领取次数用完则不再增加
        if (SumTime <= 0 || !GProperty.Vip.IsBuyVIP)
        {
            SumTime = 0;
        }
        ContentType_6.Find("3/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(420) + TimeFormat.GetTimeFormat_2(SumTime, "日时分", string.Empty);//下次领取倒计时
        ContentType_6.Find("3/3").GetComponent<Text>().text = DescFormat.GetDesc(vip_Def.content3_desc);
        ContentType_6.Find("3/Receive/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(444);//领取按钮

        ContentType_6.Find("GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);   //价格
        ContentType_6.Find("GoldNum").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 3);
        ContentType_6.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);// 购买
        ContentType_6.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(421);//限购一份
        ContentType_6.Find("IsHave/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(482);//已赠送
        // The purchase state is keyed on vip_Def.id, the same row ID that OnClickBuyVIP puts into
        // ShopID.
        if (PurchaseDropModule.GetBuyNum(ShopType, vip_Def.id) > 0)
        {
            ContentType_6.Find("Button").gameObject.SetActive(false);
            ContentType_6.Find("IsHave").gameObject.SetActive(true);
        }
        else
        {
            ContentType_6.Find("Button").gameObject.SetActive(true);
            ContentType_6.Find("IsHave").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 内容类型7---秘境宝箱
    /// </summary>
    private void InitContentType_7()
    {
        // Shows two fixed diamond-store chests. Every build resets the counts to 1.
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(true);
        ContentType_8.gameObject.SetActive(false);

        BuyShopNum_7_1 = 1;
        BuyShopNum_7_2 = 1;

        // Row 101 fills panel 1 and row 100 fills panel 2. Each panel's total is price × count,
        // for example 50 × 1 = 50, until the Buy_7 handlers change the count.
        system_mall_diamond_def thisVal = system_mall_diamond_def.Get(101);
        //秘境大宝箱
        ContentType_7.Find("1/Title").GetComponent<Text>().text = DescFormat.GetDesc(thisVal.name);//标题
        ContentType_7.Find("1/Desc").GetComponent<Text>().text = DescFormat.GetDesc(thisVal.desc);
        ContentType_7.Find("1/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422);
        ContentType_7.Find("1/GoldNum").GetComponent<Text>().text = string.Empty + thisVal.price;
        ContentType_7.Find("1/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
        ContentType_7.Find("1/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(410);
        ContentType_7.Find("1/SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413);
        ContentType_7.Find("1/SetNum/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + thisVal.price * BuyShopNum_7_1;

        // The currency icon comes from field 8 through ShopModule, while the price is read from
        // the table row directly.
        int Icon1 = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon1);
        ContentType_7.Find("1/GoldIcon").GetComponent<Image>().SetNativeSize();
        ContentType_7.Find("1/SetNum/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon1);
        ContentType_7.Find("1/SetNum/GoldIcon").GetComponent<Image>().SetNativeSize();

        //秘境小宝箱
        thisVal = system_mall_diamond_def.Get(100);
        ContentType_7.Find("2/Title").GetComponent<Text>().text = DescFormat.GetDesc(thisVal.name);//标题
        ContentType_7.Find("2/Desc").GetComponent<Text>().text = DescFormat.GetDesc(thisVal.desc);
        ContentType_7.Find("2/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422);
        ContentType_7.Find("2/GoldNum").GetComponent<Text>().text = string.Empty + thisVal.price;
        ContentType_7.Find("2/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
        ContentType_7.Find("2/SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413);
        ContentType_7.Find("2/SetNum/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + thisVal.price * BuyShopNum_7_2;

        int Icon2 = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon2);
        ContentType_7.Find("2/GoldIcon").GetComponent<Image>().SetNativeSize();
        ContentType_7.Find("2/SetNum/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + Icon2);
        ContentType_7.Find("2/SetNum/GoldIcon").GetComponent<Image>().SetNativeSize();

        ContentType_7_1_Input.text = string.Empty + BuyShopNum_7_1;
        ContentType_7_2_Input.text = string.Empty + BuyShopNum_7_2;
    }
    /// <summary>
    /// 内容类型8---充值商店
    /// </summary>
    private void InitContentType_8()
    {
        // Recharge list with one item per system_recharge_diamond_def row. Each item is named by
        // its row id for OnClickBuyDiamonds and shows the base amount, the bonus as "+extra", the
        // price after label 412, and a per-row icon.
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(true);

        Transform Content = ContentType_8.Find("Scroll View/Viewport/Content");
        Transform Item = ContentType_8.Find("Item");

        DeleteNoUsePanel.DeleteChild(Content, string.Empty);
        foreach (KeyValuePair<int, system_recharge_diamond_def> val in system_recharge_diamond_def.ms_table)
        {
            Transform ItemTrans = Transform.Instantiate(Item) as Transform;
            ItemTrans.gameObject.SetActive(true);
            ItemTrans.SetParent(Content);
            ItemTrans.localScale = Vector3.one;
            ItemTrans.name = "" + val.Value.id;

            ItemTrans.Find("Num").GetComponent<Text>().text = "" + val.Value.recharge_base_num;
            ItemTrans.Find("ExtraNum").GetComponent<Text>().text = "+" + val.Value.recharge_extra_num;
            ItemTrans.Find("Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + val.Value.price;
            ItemTrans.Find("FirstCharge/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(423);
            ItemTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetDiamonds("" + val.Value.id);    //钻石图标
            ItemTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
            // The first-charge badge stays as cloned from the template unless the row has been
            // bought before; then it is hidden.
            if (PurchaseDropModule.GetBuyNum(ShopType, val.Value.id) > 0)
            {   //已首充
                ItemTrans.Find("FirstCharge").gameObject.SetActive(false);
            }
        }

        ContentType_8.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(587);

    }
    #endregion
    #region Inster 购买界面
    /// <summary>
    /// 取得货币类型描述
    /// </summary>
    /// <param name="CurrencyType"></param>
    /// <returns></returns>
    private string GetCurrencyTypeDesc(int CurrencyType)
    {
        // The currency text is desc entry 446 + type, so type 0 → 446, 1 → 447 and 2 → 448.
        return DescFormat.GetWorldStockDesc(446 + CurrencyType);
    }
    /// <summary>
    /// 初始化二次确认UI
    /// </summary>
    private void InitConfirmedUI(int buyNum, int CurrencyType)
    {
        // Stores the pending purchase for OnClickConfirmedTrue and shows the confirmation. ShopID
        // must already name the item, because its price and name are read here.
        BuyNum = buyNum;
        ShopCurrencyType = CurrencyType;
        ConfirmedUI.gameObject.SetActive(true);
        // Total = field-3 unit price × buyNum, for example 30 × 4 = 120. It is then formatted into
        // entry 445 together with the name and count.
        ShopPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * buyNum;
        string Price = ShopPrice + GetCurrencyTypeDesc(CurrencyType);
        string ShopName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        ConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), Price, ShopName, buyNum);   //是否花费价格购买名字xnum
        ConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);   //确认
        ConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);  //取消
    }
    /// <summary>
    /// 初始化购买秘笈二次确认UI
    /// </summary>
    private void InitBuyAccessUI()
    {
        // Confirmation for unlocking a black-market item. The cost shown is buy_need_gold from
        // ShopID's system_mall_function_def row.
        BuyAccessUI.gameObject.SetActive(true);
        string ShopName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        system_mall_function_def val = system_mall_function_def.Get(ShopID);
        BuyAccessUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(613);//秘笈
        BuyAccessUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(592), val.buy_need_gold);//请问付出黄金：XX将购买：
        BuyAccessUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(593);//购买后，可以按照商品的【已购买：X/X】中的数值进行购买
        BuyAccessUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);   //确认
        BuyAccessUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);  //取消
    }
    /// <summary>
    /// 购买秘笈UI关闭按钮
    /// </summary>
    public void OnCloseBuyAccessUI()
    {
        BuyAccessUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// 购买秘笈UI确认按钮
    /// </summary>
    public void OnClickBuyAccess()
    {
        // Charges buy_need_gold from the hero's gold, adds ShopID to GProperty.BuyAccessList and
        // closes the dialog. It then redraws the content-4 hint with the same rules as
        // InitContentType_4_Right. If the gold is short, only hint 595 appears and the dialog
        // stays open.
        system_mall_function_def val = system_mall_function_def.Get(ShopID);
        if (hero.Gold >= val.buy_need_gold)
        {
            hero.Gold -= val.buy_need_gold;
            // OnClickBuyContent4 checks this list, so from now on its buy button goes to the
            // normal confirmation.
            GProperty.BuyAccessList.Add(ShopID);
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(594));
            BuyAccessUI.gameObject.SetActive(false);
            if (ClickTips == 2 && ClickTipsType == 3)
            {
                if (val.buy_need_gold > 0)
                {
                    if (GProperty.BuyAccessList.Contains(ShopID))
                    {
                        ContentType_4.Find("Right/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(596);//已购买秘笈
                    }
                    else
                    {
                        ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(597), val.buy_need_gold);//需要花费黄金购买秘笈XX
                    }
                }
                else
                {
                    ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
                }
            }
            else
            {
                ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(595));
        }
    }
    /// <summary>
    /// 初始化购买详情UI
    /// </summary>
    private void InitPurchasedInfoUI()
    {
        //显示数据
        PurchasedInfoUI.gameObject.SetActive(true);
        // Lists every limited bundle with goods_type 1 that has at least one recorded purchase in
        // the limited-time shop. If there are none, the scroll view is hidden and message 452 is
        // shown.
        Transform Content = PurchasedInfoUI.Find("Scroll View/Viewport/Content");
        Transform Item = PurchasedInfoUI.Find("Item");
        DeleteNoUsePanel.DeleteChild(Content, string.Empty);
        bool IsHaveItem = false;
        foreach (KeyValuePair<int, system_limit_time_content> val in system_limit_time_content.ms_table)
        {
            if (val.Value.goods_type == 1 && PurchaseDropModule.GetBuyNum((int)ShopType_Code.LimitedTimeShop, val.Value.id) > 0)
            {
                IsHaveItem = true;
                Transform ItemTrans = Transform.Instantiate(Item) as Transform;
                ItemTrans.gameObject.SetActive(true);
                ItemTrans.SetParent(Content);
                ItemTrans.localScale = Vector3.one;
                ItemTrans.name = "" + val.Value.id;
                ItemTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(val.Value.goods_name);
                ItemTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(val.Value.goods_desc);
            }
        }
        PurchasedInfoUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(454);  //查看已购买
        if (!IsHaveItem)
        {
            PurchasedInfoUI.Find("Scroll View").gameObject.SetActive(false);
            PurchasedInfoUI.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(452);  //您暂时还没有购买过商品哦
            PurchasedInfoUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(453);
        }
        else
        {
            PurchasedInfoUI.Find("Scroll View").gameObject.SetActive(true);
            PurchasedInfoUI.Find("Null").GetComponent<Text>().text = string.Empty;
            PurchasedInfoUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(453);
        }
        PurchasedInfoUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);   //确认
    }
    /// <summary>
    /// 购买详情UI关闭按钮
    /// </summary>
    public void OnClosePurchasedInfoUI()
    {
        PurchasedInfoUI.gameObject.SetActive(false);
    }
    #endregion
    #region OnClick 点击方法
    /// <summary>
    /// 侧方标签按钥方法
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickTips(GameObject btn)
    {
        // The clicked tab's name is its number. Switching side tabs returns to top tab 1 and
        // clears ShopID, so the new list selects its first row.
        ClickTips = int.Parse(btn.name);
        ClickTipsType = 1;

        ShopType = GetShopType();

        ShopID = 0;
        Init(ClickTips, ClickTipsType);
    }
    /// <summary>
    /// 上方标签按钥方法
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickTopTips(GameObject btn)
    {
        // Keeps the side tab, takes the top tab from the clicked name and clears the selection,
        // then rebuilds.
        ClickTipsType = int.Parse(btn.name);

        ShopType = GetShopType();

        ShopID = 0;
        Init(ClickTips, ClickTipsType);
    }
    /// <summary>
    /// Completes the purchase stored by InitConfirmedUI. Currency 0 passes a product identifier to
    /// the iOS store or to the Android channel that PlayerData reports; on other platforms it
    /// grants the item BuyNum times directly. Currencies 1 and 2 deduct the full ShopPrice once and
    /// then grant BuyNum times. If the balance is too low, nothing is charged or granted. The panel
    /// is rebuilt and the dialog closed in every case.
    /// </summary>
    public void OnClickConfirmedTrue()    //二次确认确定按钮方法
    {
        if (ShopCurrencyType == 0)
        {
            // 货币是人民币
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {// IOS 平台
                // The identifier joins a fixed prefix, ShopType, ShopID and a fixed suffix with
                // underscores, so ShopType 3 and ShopID 101 give prefix_3_101_suffix.
                IAPExample.Me.BuyCommodity(string.Concat("Survivor_", ShopType, "_", ShopID, "_Game"));
            }
            else if (Application.platform == RuntimePlatform.Android)
            {// Android 平台            
                // Three channels receive the price (field 3), the name (field 1) and a description
                // that falls back to the name when field 2 is empty. The last channel receives
                // only the product identifier.
                if (PlayerData.Me.GetPlatform() == "YYB")
                {
                    string _description = ShopModule.GetShopInfo(ShopType, ShopID, 2);   //取得描述
                    if (_description == string.Empty)
                    {
                        _description = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_YYB.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                            ShopModule.GetShopInfo(ShopType, ShopID, 1), _description,
                            string.Concat("Survivor_", ShopType, "_", ShopID, "_Game"));
                }
                else if (PlayerData.Me.GetPlatform() == "VIVO")
                {
                    string _description = ShopModule.GetShopInfo(ShopType, ShopID, 2);   //取得描述
                    if (_description == string.Empty)
                    {
                        _description = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_Vivo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                            ShopModule.GetShopInfo(ShopType, ShopID, 1), _description,
                            string.Concat("Survivor_", ShopType, "_", ShopID, "_Game"));
                }
                else if (PlayerData.Me.GetPlatform() == "OPPO")
                {
                    string _description = ShopModule.GetShopInfo(ShopType, ShopID, 2);   //取得描述
                    if (_description == string.Empty)
                    {
                        _description = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_Oppo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                            ShopModule.GetShopInfo(ShopType, ShopID, 1), _description,
                            string.Concat("Survivor_", ShopType, "_", ShopID, "_Game"));
                }
                else if (PlayerData.Me.GetPlatform() == "MI")
                {
                    Android_MI.Me.UnityToAndroidBuy(string.Concat("Survivor_", ShopType, "_", ShopID, "_Game"));
                }
            }
            else
            {
                // No store is involved on this path: PurchaseDrop runs once per unit.
                for (int i = 0; i < BuyNum; i++)
                {
                    PurchaseDropModule.PurchaseDrop(ShopType, ShopID);   //购买方法
                }
            }
        }
        else if (ShopCurrencyType == 1)
        {
            // 货币是钻石
            if (GProperty.Diamond >= ShopPrice)
            {
                // ShopPrice already includes the count, so it is compared and deducted once before
                // PurchaseDrop runs BuyNum times.
                GProperty.Diamond -= ShopPrice;
                for (int i = 0; i < BuyNum; i++)
                {
                    PurchaseDropModule.PurchaseDrop(ShopType, ShopID);   //购买方法
                }
            }
        }
        else if (ShopCurrencyType == 2)
        {
            // 货币是黄金
            if (PlayerData.Me.GetHero().Gold >= ShopPrice)
            {
                PlayerData.Me.GetHero().Gold -= ShopPrice;
                for (int i = 0; i < BuyNum; i++)
                {
                    PurchaseDropModule.PurchaseDrop(ShopType, ShopID);   //购买方法
                }
            }
        }

        // Once the limited bundle has been confirmed, it closes and the close time is stamped.
        // This starts the cooldown shown by InitContentType_2, and the purchase has ended.
        if (ClickTips == 1 && ClickTipsType == 2)
        {
            ThisFileShopInfo.LimitShopIsOpen = false;
            ThisFileShopInfo.LimitShopCloseTime = WorldInfo.WorldTime;
            hero.IsBuyLimitShop = false;
        }
        //更新Init
        Init(ClickTips, ClickTipsType);
        // Init does not touch ConfirmedUI, so the dialog is hidden here after the rebuild.
        ConfirmedUI.gameObject.SetActive(false);    //关闭二次确认界面
    }

    /// <summary>
    /// Cancel also clears hero.IsBuyLimitShop, which OnClickBuyLimitBag set when it opened the
    /// dialog.
    /// </summary>
    public void OnClickConfirmedFalse()    //二次确认取消按钮方法
    {
        ConfirmedUI.gameObject.SetActive(false);
        hero.IsBuyLimitShop = false;
    }
    /// <summary>
    /// Opens PropInfoPanel for a clicked reward slot. The slot's name is its 1-based position, so
    /// slot "2" reads drop index 1. On side tab 1 the drop list is read again: first-pay rows 100
    /// to 102 by the parent's name, or the current limited bundle. Other tabs use the shared
    /// DropInfoList field as last filled.
    /// </summary>
    public void OnClickMaterial(GameObject btn)    //点击图标方法
    {
        if (ClickTips == 1)
        {
            int DropID = 0;
            if (ClickTipsType == 1)
            {
                if (btn.transform.parent.name == "1")
                {
                    DropID = system_first_pay_def.Get(100).drop_id;
                }
                else if (btn.transform.parent.name == "2")
                {
                    DropID = system_first_pay_def.Get(101).drop_id;
                }
                else if (btn.transform.parent.name == "3")
                {
                    DropID = system_first_pay_def.Get(102).drop_id;
                }
            }
            else
            {
                system_limit_time_content LimitTimeContent = system_limit_time_content.Get(ThisFileShopInfo.LimitShopID);
                DropID = LimitTimeContent.drop_id;
            }
            List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
            int i = int.Parse(btn.name) - 1;
            string[] thisInfo = DropInfoList[i].Split('|');
            int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
            int _PropID = int.Parse(thisInfo[1].Split('=')[1]);
            int _Num = int.Parse(thisInfo[2].Split('=')[1]);
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(_PropType, _PropID, _Num, false, null, null, false);
        }
        else
        {
            //钻石商店，皮肤商店，充值商店
            int i = int.Parse(btn.name) - 1;
            string[] thisInfo = DropInfoList[i].Split('|');
            int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
            int _PropID = int.Parse(thisInfo[1].Split('=')[1]);
            int _Num = int.Parse(thisInfo[2].Split('=')[1]);
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(_PropType, _PropID, _Num, false, null, null, false);
        }
    }
    /// <summary>
    /// 恢复按钮方法
    /// </summary>
    public void OnClickRecover()
    {
        // Only iOS starts a store restore; on other platforms the call does nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IAPExample.Me.restore();
        }
    }
    /// <summary>
    /// The three Buy_4 handlers update ShopNum through InputStringFormat and redraw the total as
    /// field-3 price × ShopNum plus the currency text, so 25 × 4 shows 100 followed by the
    /// currency. Raising is capped at ShopMaxNum.
    /// </summary>
    public void Buy_4_NumAdd()
    {
        ShopNum = InputStringFormat.Input_Add(ContentType_4_Input, ShopMaxNum);
        int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        //总价格
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum + GetCurrencyTypeDesc(PriceType);
    }
    /// <summary>
    /// Lowering only needs the floor of 1.
    /// </summary>
    public void Buy_4_NumDelete()
    {
        ShopNum = InputStringFormat.Input_Delete(ContentType_4_Input, 1);
        int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        //总价格
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum + GetCurrencyTypeDesc(PriceType);
    }
    /// <summary>
    /// Typed input is clamped between 1 and ShopMaxNum.
    /// </summary>
    public void Buy_4_NumChange()
    {
        ShopNum = InputStringFormat.Input_Change(ContentType_4_Input, ShopMaxNum, 1);
        int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        //总价格
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum + GetCurrencyTypeDesc(PriceType);
    }
    /// <summary>
    /// The cap for chest 101 is limit_times minus purchases when limit_times is positive, for
    /// example 10 − 4 = 6. A zero or negative limit is passed to InputStringFormat unchanged. The
    /// total is redrawn as price × count.
    /// </summary>
    public void Buy_7_1_NumAdd()
    {
        system_mall_diamond_def val = system_mall_diamond_def.Get(101);
        int BuyLimit = val.limit_times;
        if (BuyLimit > 0)
        {
            BuyLimit -= PurchaseDropModule.GetBuyNum(ShopType, 101);
        }
        BuyShopNum_7_1 = InputStringFormat.Input_Add(ContentType_7_1_Input, BuyLimit);
        int Icon = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + val.price * BuyShopNum_7_1;
    }
    /// <summary>
    /// Lowering only needs the floor of 1, so no cap is computed.
    /// </summary>
    public void Buy_7_1_NumDelete()
    {
        system_mall_diamond_def val = system_mall_diamond_def.Get(101);
        BuyShopNum_7_1 = InputStringFormat.Input_Delete(ContentType_7_1_Input, 1);
        int Icon = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + val.price * BuyShopNum_7_1;
    }
    /// <summary>
    /// Typed input is clamped with the same cap as Buy_7_1_NumAdd and a floor of 1.
    /// </summary>
    public void Buy_7_1_NumChange()
    {
        system_mall_diamond_def val = system_mall_diamond_def.Get(101);
        int BuyLimit = val.limit_times;
        if (BuyLimit > 0)
        {
            BuyLimit -= PurchaseDropModule.GetBuyNum(ShopType, 101);
        }
        BuyShopNum_7_1 = InputStringFormat.Input_Change(ContentType_7_1_Input, BuyLimit, 1);
        int Icon = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + val.price * BuyShopNum_7_1;
    }
    /// <summary>
    /// Same as the chest-101 handlers, for chest 100 in panel 2.
    /// </summary>
    public void Buy_7_2_NumAdd()
    {
        system_mall_diamond_def val = system_mall_diamond_def.Get(100);
        int BuyLimit = val.limit_times;
        if (BuyLimit > 0)
        {
            BuyLimit -= PurchaseDropModule.GetBuyNum(ShopType, 100);
        }
        BuyShopNum_7_2 = InputStringFormat.Input_Add(ContentType_7_2_Input, BuyLimit);
        int Icon = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + val.price * BuyShopNum_7_2;
    }
    public void Buy_7_2_NumDelete()
    {
        BuyShopNum_7_2 = InputStringFormat.Input_Delete(ContentType_7_2_Input, 1);
        system_mall_diamond_def val = system_mall_diamond_def.Get(100);
        int Icon = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + val.price * BuyShopNum_7_2;
    }
    public void Buy_7_2_NumChange()
    {
        system_mall_diamond_def val = system_mall_diamond_def.Get(100);
        int BuyLimit = val.limit_times;
        if (BuyLimit > 0)
        {
            BuyLimit -= PurchaseDropModule.GetBuyNum(ShopType, 100);
        }
        BuyShopNum_7_2 = InputStringFormat.Input_Change(ContentType_7_2_Input, BuyLimit, 1);
        int Icon = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + val.price * BuyShopNum_7_2;
    }
    /// <summary>
    /// Item点击改变商品方法---------类型4，钻石商店
    /// </summary>
    public void OnClickType4Item(GameObject btn)
    {
        // The order matters: the old highlight is found as the sibling named after the current
        // ShopID before ShopID changes. Then the clicked item is highlighted and the detail
        // rebuilt. The clicked object's name must parse as an int.
        btn.transform.parent.Find(string.Empty + ShopID).GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        ShopID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        InitContentType_4_Right();
    }
    /// <summary>
    /// Item点击改变商品方法---------类型5，皮肤商店
    /// </summary>
    public void OnClickType5Item(GameObject btn)
    {
        // Same selection swap for the skin list; it rebuilds the skin detail instead.
        btn.transform.parent.Find(string.Empty + ShopID).GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        ShopID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        InitContentType_5_Right();
    }

    /// <summary>
    /// 点击角色展示
    /// </summary>
    public void OnClickRoleInfo()
    {
        // Reads ShopID as a system_mall_function_def row, which is the black-market skin shown in
        // sub-panel 1, and opens PropInfoPanel for its first drop with count 1.
        system_mall_function_def LimitTimeContent = system_mall_function_def.Get(ShopID);
        List<string> DropInfo = DropModule.AnalysisDrop(LimitTimeContent.drop_id);
        string[] thisInfo = DropInfo[0].Split('|');
        int _PropType = int.Parse(thisInfo[0].Split('=')[1]);
        int _PropID = int.Parse(thisInfo[1].Split('=')[1]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(_PropType, _PropID, 1, false, null, null, false);
    }
    /// <summary>
    /// 关闭按钮方法
    /// </summary>
    public void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }
    /// <summary>
    /// 点击购买新手礼包
    /// </summary>
    public void OnClickBuyBeginnerbag(GameObject btn)
    {
        // Button names 1 to 3 map to first-pay rows 100 to 102 via name + 99, so "2" becomes 101.
        // First-pay offers always use currency 0.
        ShopID = int.Parse(btn.name) + 99;
        InitConfirmedUI(1, 0);
    }
    /// <summary>
    /// 点击购买限时礼包
    /// </summary>
    public void OnClickBuyLimitBag()
    {
        // Selects the current limited bundle, reads its currency from field 8 and opens the
        // confirmation. IsBuyLimitShop stays true until confirm or cancel clears it.
        ShopID = ThisFileShopInfo.LimitShopID;
        int CurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));//取得价格类型
        InitConfirmedUI(1, CurrencyType);
        hero.IsBuyLimitShop = true;
    }
    /// <summary>
    /// 点击已购买详情
    /// </summary>
    public void OnClickPurchasedInfo()
    {
        InitPurchasedInfoUI();
    }
    /// <summary>
    /// 购买Content4的购买按钮
    /// </summary>
    public void OnClickBuyContent4()
    {
        //判定是否属于黑市秘笈
        if (ClickTips == 2 && ClickTipsType == 3)
        {
            // Checks the list layout's buy button in order. A locked black-market item opens the
            // unlock dialog instead. Next, the purchase limit is checked with the same counters as
            // InitContentType_4_Item. Then diamond or gold prices for ShopNum units are compared
            // with the balance. Currency 0 is never blocked here. Only when every check passes
            // does the confirmation open with ShopNum.
            system_mall_function_def val = system_mall_function_def.Get(ShopID);
            if (val.buy_need_gold > 0 && !GProperty.BuyAccessList.Contains(ShopID))
            {
                InitBuyAccessUI();
                return;
            }
        }
        //购买次数
        string LimitShop = ShopModule.GetShopInfo(ShopType, ShopID, 6);
        int MaxNum = 0;
        int ThisShopNum = 0;
        if (ClickTips == 3)
        {
            ThisShopNum = PurchaseDropModule.GetExpendsBuyNum(ShopType, ShopID);
        }
        else
        {
            ThisShopNum = PurchaseDropModule.GetBuyNum(ShopType, ShopID);
        }
        if (LimitShop != string.Empty && int.Parse(LimitShop) > 0)
        {
            MaxNum = int.Parse(LimitShop);
        }
        else
        {
            MaxNum = -1;
        }
        // The item can be bought when unlimited (−1) or when bought count is below the limit;
        // otherwise hint 449 is shown.
        if (MaxNum < 0 || ThisShopNum < MaxNum)
        {
            //判定是否能购买
            bool CanBuy = true;
            //根据货币类型判定是否可以购买
            int CurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
            // This local total shadows the ShopPrice field; InitConfirmedUI computes the field
            // again.
            int ShopPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum;
            if (CurrencyType == 1)
            {
                if (GProperty.Diamond < ShopPrice)
                {
                    CanBuy = false;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));   //钻石不足
                }
            }
            else if (CurrencyType == 2)
            {
                if (PlayerData.Me.GetHero().Gold < ShopPrice)
                {
                    CanBuy = false;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));    //黄金不足
                }
            }

            if (CanBuy)
            {
                InitConfirmedUI(ShopNum, CurrencyType);
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }
    /// <summary>
    /// 点击购买VIP
    /// </summary>
    public void OnClickBuyVIP()
    {
        // Offered only while GProperty.Vip.IsBuyVIP is false. Item 1300 is bought with currency 0.
        if (!GProperty.Vip.IsBuyVIP)
        {
            ShopID = 1300;
            InitConfirmedUI(1, 0);
        }
    }
    /// <summary>
    /// 购买VIP领取奖励
    /// </summary>
    public void GetVipGift()
    {
        // Grants one VIP gift when the player is VIP and has gifts left. Both box drops are merged
        // into one list and added, the counter is decremented, and the layout is redrawn.
        // Otherwise it does nothing.
        if (GProperty.Vip.IsBuyVIP && ThisFileShopInfo.GetGiftNum > 0)
        {
            system_vip_function_def DropInfo = system_vip_function_def.Get(1300);
            List<string> ThisInfo = DropModule.AnalysisDrop(DropInfo.box_drop1);
            ThisInfo.AddRange(DropModule.AnalysisDrop(DropInfo.box_drop2));
            if (ThisInfo != null)
            {
                DropModule.AddDropProp(ThisInfo);
            }
            ThisFileShopInfo.GetGiftNum -= 1;
            InitContentType_6();
        }
    }
    /// <summary>
    /// 购买商品
    /// </summary>
    public void OnClickBuySHAPE()
    {
        //购买次数
        string LimitShop = ShopModule.GetShopInfo(ShopType, ShopID, 6);
        // Buy path for the skin layout. After the limit check (GetBuyNum against field 6), an item
        // already obtained through a gold or diamond route first asks for confirmation in
        // BuyAgainConfirmedUI. Otherwise the normal confirmation opens with field 8's currency.
        int MaxNum = 0;
        if (LimitShop != string.Empty && int.Parse(LimitShop) > 0)
        {
            MaxNum = int.Parse(LimitShop);
        }
        else
        {
            MaxNum = -1;
        }
        if (MaxNum < 0 || PurchaseDropModule.GetBuyNum(ShopType, ShopID) < MaxNum)
        {
            int CurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
            if (!IsHaveSameShop())
            {//不含重复道具
                InitConfirmedUI(1, CurrencyType);
            }
            else
            {//含有重复道具，出现二次确认界面
                InitBuyAgainConfirmedUI();
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }
    /// <summary>
    /// 钻石商店购买商品秘境宝箱1
    /// </summary>
    public void OnClickCaveChest_1()
    {
        // Sets ShopID to chest 101 and checks the diamond or gold balance against price ×
        // BuyShopNum_7_1 before confirming. The count is the one the Buy_7_1 handlers clamped.
        ShopID = 101;
        int CurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        //判定是否能购买
        bool CanBuy = true;
        //根据货币类型判定是否可以购买
        int ShopPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * BuyShopNum_7_1;
        if (CurrencyType == 1)
        {
            if (GProperty.Diamond < ShopPrice)
            {
                CanBuy = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));   //钻石不足
            }
        }
        else if (CurrencyType == 2)
        {
            if (PlayerData.Me.GetHero().Gold < ShopPrice)
            {
                CanBuy = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));    //黄金不足
            }
        }

        if (CanBuy)
        {
            InitConfirmedUI(BuyShopNum_7_1, CurrencyType);
        }
    }
    /// <summary>
    /// 钻石商店购买商品秘境宝箱2
    /// </summary>
    public void OnClickCaveChest_2()
    {
        // Same as OnClickCaveChest_1, for chest 100 with BuyShopNum_7_2.
        ShopID = 100;
        int CurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        //判定是否能购买
        bool CanBuy = true;
        //根据货币类型判定是否可以购买
        int ShopPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * BuyShopNum_7_2;
        if (CurrencyType == 1)
        {
            if (GProperty.Diamond < ShopPrice)
            {
                CanBuy = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));   //钻石不足
            }
        }
        else if (CurrencyType == 2)
        {
            if (PlayerData.Me.GetHero().Gold < ShopPrice)
            {
                CanBuy = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));    //黄金不足
            }
        }
        if (CanBuy)
        {
            InitConfirmedUI(BuyShopNum_7_2, CurrencyType);
        }
    }
    /// <summary>
    /// 点击购买专业钻石
    /// </summary>
    public void OnClickBuyDiamonds(GameObject btn)
    {
        // Recharge items are named by row id in InitContentType_8. The purchase is one unit in
        // currency 0.
        ShopID = int.Parse(btn.name);
        InitConfirmedUI(1, 0);
    }
    /// <summary>
    /// Steps the decoration preview one level down. The current sprite's name is "&lt;device
    /// id&gt;_&lt;shop id&gt;". IDs of 1100 and above drop by 100 and DecorateLv drops by 1, so
    /// "1205_1700" becomes "1105_1700"; IDs in the 1000 range stay. The device name label follows
    /// the new ID.
    /// </summary>
    public void OnClickDecorateLeft()
    {
        if (ContentType_5.Find("Right/2/2").gameObject.activeSelf)
        {
            Image TempImage = ContentType_5.Find("Right/2/2/Image").GetComponent<Image>();
            int DefID = int.Parse(TempImage.sprite.name.Split('_')[0]);
            if (DefID >= 1100)
            {
                DefID -= 100;
                DecorateLv--;
            }
            //切换贴图
            TempImage.sprite = LoadSprite.GetDeviceSkin(DefID + "_" + TempImage.sprite.name.Split('_')[1]);
            string ThisName = DescFormat.GetDesc(device_def.Get(DefID).device_name);
            ContentType_5.Find("Right/2/2/Name").GetComponent<Text>().text = ThisName;
        }
        else
        {
            Image TempImage = ContentType_5.Find("Right/2/3/Image").GetComponent<Image>();
            int DefID = int.Parse(TempImage.sprite.name.Split('_')[0]);
            if (DefID >= 1100)
            {
                DefID -= 100;
                DecorateLv--;
            }
            //切换贴图
            TempImage.sprite = LoadSprite.GetDeviceSkin(DefID + "_" + TempImage.sprite.name.Split('_')[1]);
            string ThisName = DescFormat.GetDesc(device_def.Get(DefID).device_name);
            ContentType_5.Find("Right/2/3/Name").GetComponent<Text>().text = ThisName;
        }

        ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
    }
    /// <summary>
    /// Steps up while DecorateLv is below the maximum from system_mall_home_decorate_def: the
    /// HomestyleFuncType row for the background view, row 2 for the fence view. With a maximum of 4
    /// at level 3, "1105" becomes "1205" and the level 4. At the maximum the same sprite is loaded
    /// again.
    /// </summary>
    public void OnClickDecorateRight()
    {
        if (ContentType_5.Find("Right/2/2").gameObject.activeSelf)
        {
            Image TempImage = ContentType_5.Find("Right/2/2/Image").GetComponent<Image>();
            int DefID = int.Parse(TempImage.sprite.name.Split('_')[0]);
            int MaxLv = system_mall_home_decorate_def.Get((int)FunctionDeviceType.HomestyleFuncType).disp_lvl;
            if (DecorateLv < MaxLv)
            {
                DefID += 100;
                DecorateLv++;
            }
            //切换贴图
            TempImage.sprite = LoadSprite.GetDeviceSkin(DefID + "_" + TempImage.sprite.name.Split('_')[1]);
            string ThisName = DescFormat.GetDesc(device_def.Get(DefID).device_name);
            ContentType_5.Find("Right/2/2/Name").GetComponent<Text>().text = ThisName;
        }
        else
        {
            Image TempImage = ContentType_5.Find("Right/2/3/Image").GetComponent<Image>();
            int DefID = int.Parse(TempImage.sprite.name.Split('_')[0]);
            int MaxLv = system_mall_home_decorate_def.Get(2).disp_lvl;
            if (DecorateLv < MaxLv)
            {
                DefID += 100;
                DecorateLv++;
            }
            //切换贴图
            TempImage.sprite = LoadSprite.GetDeviceSkin(DefID + "_" + TempImage.sprite.name.Split('_')[1]);
            string ThisName = DescFormat.GetDesc(device_def.Get(DefID).device_name);
            ContentType_5.Find("Right/2/3/Name").GetComponent<Text>().text = ThisName;
        }

        ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
    }
    /// <summary>
    /// Opens DisplayImagePanel with the full home skin whose id is the preview sprite's name, as
    /// set in InitContentType_5_Right.
    /// </summary>
    public void OnClickHomeSkinImage()
    {
        LoadPanel.AddPanel("DisplayImagePanel");
        DisplayImagePanel.Me.Init(LoadSprite.GetHomeSkin(int.Parse(ContentType_5.Find("Right/2/1").GetComponent<Image>().sprite.name)));
    }
    /// <summary>
    /// 供外部调用
    /// </summary>
    public void ResetShopInfo()
    {
        // Refresh entry for code outside the panel. While the confirmation dialog is active the
        // call is ignored, not deferred, so the caller must call again later.
        if (!ConfirmedUI.gameObject.activeSelf)
        {
            Init(ClickTips, ClickTipsType);
        }
    }
    /// <summary>
    /// 刷新每日特惠/每周特惠到下次刷新的时间
    /// </summary>
    private void UpdateShopUpdateTime()
    {
        // Shows the time to the next daily refresh (diamond-store top tab 2) or weekly refresh
        // (top tab 3). The stored refresh times are multiplied by 86400, so they count days. Daily
        // remaining = 86400 − (now − DayShopUpdateTime × 86400): with DayShopUpdateTime 10 and now
        // 900000, 36000 s have passed and 50400 s remain. Once the value is negative, ShopModule
        // is asked to refresh and the text stays blank. Other tabs show no timer.
        if (ClickTips == 2)
        {
            ContentType_4.Find("Time").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            String SumTime = string.Empty;
            if (ClickTips == 3)
            {//钻石商店
                // Now is the Init snapshot plus the seconds passed since Init, so the clock is not
                // read every frame.
                double CurrTime = NowBeijingTime + Time.time - IntoPanelST;
                if (ClickTipsType == 2)
                {
                    float ShopUpdateTime = (float)(24 * 60 * 60 - (CurrTime - (ThisFileShopInfo.DayShopUpdateTime * 24 * 60 * 60)));
                    if (ShopUpdateTime < 0)
                    {
                        // Called from Update every frame until the stored refresh time moves
                        // forward and the remaining value turns positive again.
                        ShopModule.UpdateDayShop();
                    }
                    else
                    {
                        SumTime = TimeFormat.GetTimeFormat_2((long)ShopUpdateTime, "时分秒", string.Empty);
                    }
                }
                else if (ClickTipsType == 3)
                {
                    // The weekly refresh uses 604800 s, so 200000 s since the stored refresh
                    // leaves 404800.
                    float ShopUpdateTime = (float)(7 * 24 * 60 * 60 - (CurrTime - (ThisFileShopInfo.WeekShopUpdateTime * 24 * 60 * 60)));
                    if (ShopUpdateTime < 0)
                    {
                        ShopModule.UpdateWeekShop();
                    }
                    else
                    {
                        SumTime = TimeFormat.GetTimeFormat_2((long)ShopUpdateTime, "日时分秒", string.Empty);
                    }
                }
            }
            if (SumTime != string.Empty)
            {
                ContentType_4.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(668) + SumTime;
            }
            else
            {
                ContentType_4.Find("Time").GetComponent<Text>().text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Polls every frame. On the limited-bundle tab it refreshes the bundle state, redraws the open
    /// or cooldown countdown clamped at 0, and switches between layouts 3 and 2 when the state
    /// changes. On layout 4 it updates the shop timer. On layout 6 it redraws the gift countdown
    /// for VIP players. The currency totals are redrawn in every case.
    /// </summary>
    void Update()
    {
        if (ClickTips == 1 && ClickTipsType == 2)
        {
            ShopModule.UpdateLimitShop();
            //限时礼包
            if (ThisFileShopInfo.LimitShopIsOpen)
            {
                system_limit_time_def LimitTime = system_limit_time_def.Get(1);
                long LSTime = LimitTime.open_last_time * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(ThisFileShopInfo.LimitShopOpenTime));   //限时礼包的剩余时间
                // Clamped so an expired window shows zero instead of a negative time while
                // UpdateLimitShop catches up.
                if (LSTime < 0)
                {
                    LSTime = 0;
                }
                string Time_2 = TimeFormat.GetTimeFormat_2(LSTime, "日时分", string.Empty);//格式转换
                ContentType_3.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(407) + Time_2;
                // The full layout is rebuilt only when it is not already showing, so
                // InitContentType_3 runs once per state change rather than every frame.
                if (!ContentType_3.gameObject.activeSelf)
                {
                    InitContentType_3();
                }
            }
            else
            {
                // Same cooldown formula as InitContentType_2, clamped at 0.
                long LSTime = ((long)ThisFileShopInfo.LimitShopCDTime) * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(ThisFileShopInfo.LimitShopCloseTime));   //限时礼包的剩余时间
                if (LSTime < 0)
                {
                    LSTime = 0;
                }
                string Time_1 = TimeFormat.GetTimeFormat_2(LSTime, "日时分", string.Empty);
                ContentType_2.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(405) + Time_1;
                if (!ContentType_2.gameObject.activeSelf)
                {
                    InitContentType_2();
                }
            }
        }
        else if (ContentType_4.gameObject.activeSelf)
        {
            UpdateShopUpdateTime();
        }
        else if (ContentType_6.gameObject.activeSelf)
        {
            // Non-VIP players get no countdown updates; the layout keeps the text from its last
            // build.
            if (GProperty.Vip.IsBuyVIP)
            {
                system_vip_function_def DropInfo = system_vip_function_def.Get(1300);
                long SumTime = DropInfo.get_box_cd * 3600 - (long.Parse(WorldInfo.WorldTime) - long.Parse(ThisFileShopInfo.GetGiftTime));
                if (SumTime <= 0)
                {
                    SumTime = 0;
                    ShopModule.UpdateVIPGiftNum();
                }
                // Rebuilds every VIP text each frame, including the counter that UpdateVIPGiftNum
                // may have just changed.
                InitContentType_6();
            }
        }
        SetProperty();
    }
    /// <summary>
    /// 成就面板
    /// </summary>
    public void OnClickAchievement()
    {
        InitAchievementUI();
    }
    /// <summary>
    /// 判定是否出现重复购买初始化出现具有对应shopID与Type的信息
    /// </summary>
    private bool IsHaveSameShop()
    {
        // Linear search of ThisFileShopInfo.OtherWayshopInfoList for a record matching both ShopID
        // and ShopType. OnClickOtherWayBuyTrue appends those records, so true means the item was
        // already obtained with gold or diamonds.
        for (int i = 0; i < ThisFileShopInfo.OtherWayshopInfoList.Count; i++)
        {
            if (ThisFileShopInfo.OtherWayshopInfoList[i].ShopID == ShopID && ThisFileShopInfo.OtherWayshopInfoList[i].ShopType == ShopType)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 金币购买按钮点击方法
    /// </summary>
    public void OnClickGoldBuyBtn()
    {
        // Gold route (currency 2) for one unit. It is allowed only when the item has neither an
        // alternative-route record nor a normal purchase; otherwise hint 449 is shown.
        if (!IsHaveSameShop() && PurchaseDropModule.GetBuyNum(ShopType, ShopID) == 0)
        {
            InitOtherWayBuyConfirmedUI(1, 2);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }
    /// <summary>
    /// 钻石购买按钮点击方法
    /// </summary>
    public void OnClickDiamonBuyBtn()
    {
        // Diamond route (currency 1) for one unit, under the same rule as the gold route.
        if (!IsHaveSameShop() && PurchaseDropModule.GetBuyNum(ShopType, ShopID) == 0)
        {
            InitOtherWayBuyConfirmedUI(1, 1);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }
    /// <summary>
    /// 初始化其他方式购买二次确认UI
    /// </summary>
    private void InitOtherWayBuyConfirmedUI(int buyNum, int CurrencyType)
    {
        // Stores the pending alternative-route purchase. Unlike InitConfirmedUI, the unit price is
        // the row's access value, so access 300 × 1 = 300. The message appends entry 710 inside a
        // red rich-text color tag.
        BuyNum = buyNum;
        ShopCurrencyType = CurrencyType;
        OtherWayConfirmedUI.gameObject.SetActive(true);


        system_mall_appear_def val = system_mall_appear_def.Get(ShopID);
        ShopPrice = val.access * buyNum;
        string Price = ShopPrice + GetCurrencyTypeDesc(CurrencyType);
        string ShopName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        OtherWayConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), Price, ShopName, buyNum) + "\n\n<color=#AB0E0E>" + DescFormat.GetWorldStockDesc(710) + "</color>";   //是否花费价格购买名字xnum+注意,购买后不可返还！
        OtherWayConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);   //确认
        OtherWayConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);  //取消
    }
    /// <summary>
    /// 金币馈赠购买二次确认UI的确定按钮方法
    /// </summary>
    public void OnClickOtherWayBuyTrue()
    {
        // Charges diamonds or gold; if the balance is short it shows a hint and keeps the dialog
        // open. On success it grants the item's drops through OtherWayBuyDrop and records ShopID
        // with ShopType so IsHaveSameShop becomes true. The rebuild then relabels the route
        // buttons as owned.
        bool CanGet = false;
        if (ShopCurrencyType == 1)
        {
            if (GProperty.Diamond >= ShopPrice)
            {
                GProperty.Diamond -= ShopPrice;
                CanGet = true;
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(631));
            }
        }
        else if (ShopCurrencyType == 2)
        {
            if (PlayerData.Me.GetHero().Gold >= ShopPrice)
            {
                PlayerData.Me.GetHero().Gold -= ShopPrice;
                CanGet = true;
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
            }
        }

        if (CanGet)
        {
            system_mall_appear_def val = system_mall_appear_def.Get(ShopID);
            int DropID = val.drop_id;
            List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
            if (DropInfoList != null)
            {
                DropModule.OtherWayBuyDrop(DropInfoList);
            }
            OtherWayConfirmedUI.gameObject.SetActive(false);
            ShoppingInformation thisInfo = new ShoppingInformation();
            thisInfo.ShopID = ShopID;
            thisInfo.ShopType = ShopType;
            ThisFileShopInfo.OtherWayshopInfoList.Add(thisInfo);
            Init(ClickTips, ClickTipsType);
        }
    }
    /// <summary>
    /// 馈赠购买二次确认UI的取消按钮方法
    /// </summary>
    public void OnClickOtherWayBuyFalse()
    {
        OtherWayConfirmedUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化重复购买二次确认消费UI
    /// </summary>
    private void InitBuyAgainConfirmedUI()
    {
        // Warning shown before a normal purchase of an item already obtained by another route;
        // confirming goes on to the regular confirmation.
        BuyAgainConfirmedUI.gameObject.SetActive(true);
        BuyAgainConfirmedUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);   //确认
        BuyAgainConfirmedUI.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(714);   //内容提示
        BuyAgainConfirmedUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(715);  //富有提示提示
        BuyAgainConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);   //确认
        BuyAgainConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);  //取消
    }
    /// <summary>
    /// 初始化重复购买二次确认消费UI的确定按钮方法
    /// </summary>
    public void OnClickBuyAgainTrue()
    {
        // Opens the regular confirmation for one unit with currency type 0, then hides this
        // warning.
        InitConfirmedUI(1, 0);
        BuyAgainConfirmedUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化重复购买二次确认消费UI的关闭按钮关闭方法
    /// </summary>
    public void OnClickBuyAgainFalse()
    {
        BuyAgainConfirmedUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化成就解锁UI
    /// </summary>
    private void InitAchievementUI()
    {
        // For access_type 1 items, the row's access value is an achievement_start_game_def id. The
        // dialog shows that achievement's name and description between fixed texts.
        AchievementUI.gameObject.SetActive(true);
        system_mall_appear_def val = system_mall_appear_def.Get(ShopID);

        AchievementUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(711);   //成就完成奖励

        achievement_start_game_def achievement = achievement_start_game_def.Get(val.access);
        AchievementUI.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(712) + DescFormat.GetDesc(achievement.name) + "\n" + DescFormat.GetDesc(achievement.desc) + "\n\n" + DescFormat.GetWorldStockDesc(713);   //需要花费价格购买名字x招募令 全新功能即将开启，敬请期待！

        AchievementUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);   //确认
    }
    /// <summary>
    /// 初始化重复购买显示的二次确认UI的原创关闭按钮关闭方法
    /// </summary>
    public void OnClickAchievementTrue()
    {
        AchievementUI.gameObject.SetActive(false);
    }
    #endregion



}
