/*
 * Character selection screen: it fills a scrolling list with one card per role flagged as initial
 * in the role table, tracks the selected role in ClickUnitID, and either starts the game with that
 * role or offers to buy it when its card is locked. Each card is named by its role ID, and that
 * name is the shared key that the scroll callback, clicks and the start button parse or look up.
 * The random player name is made once in Init before the cards are built, so every card shows it
 * and Hero.CreateHero receives it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class SelectPeoplePanel : MonoBehaviour
{
    private static SelectPeoplePanel ms_me;           //定义静态成员
    public static SelectPeoplePanel Me { get { return ms_me; } }

    private GameProperty GProperty;//玩家游戏数值

    private Text TitleText;    //标题
    private Button RetBtn;

    private Transform UnitListTrans;
    private Transform UnitItemTrans;
    private Transform ContentTrans;

    private Button TrueBtn;

    /// <summary>
    /// Set once per panel in Init and shown on every card, so it must exist before InitUnitList
    /// runs.
    /// </summary>
    private string DigitalName; //自动生成的数字化名字
    /// <summary>
    /// Zero means nothing chosen yet; InitUnitList then picks the first initial role it meets, and
    /// scrolling or clicking a card replaces it with that card's ID.
    /// </summary>
    private int ClickUnitID;
    private Transform ConfirmedUI;

    private void Awake()
    {
        ms_me = this;
        TitleText = transform.FindChild("Title").GetComponent<Text>();

        UnitItemTrans = transform.FindChild("UnitItem");
        ConfirmedUI = transform.FindChild("ConfirmedUI");
        UnitListTrans = transform.FindChild("UnitList");
        ContentTrans = transform.FindChild("UnitList/Viewport/Content");

        TrueBtn = transform.FindChild("True").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        GProperty = PlayerData.Me.GetGProperty();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        Init();
    }

    private void Init()
    {
        transform.FindChild("Left").gameObject.SetActive(false);
        TitleText.text = DescFormat.GetWorldStockDesc(181);
        TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(183);
        // Random.Range with int arguments excludes the upper bound, so the number runs from 1 to
        // 9999.
        DigitalName = "SVR-" + Random.Range(1, 10000);
        InitUnitList();
        ConfirmedUI.gameObject.SetActive(false);
    }

    public void InitUnitList()
    {
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);
        foreach (KeyValuePair<int, role_def> item in role_def.ms_table)
        {
            if (item.Value.initial_role == (int)InitialRoleType.Initial)
            {
                // Only the first qualifying role becomes the default, and a later rebuild keeps an
                // existing choice because the ID is no longer zero.
                if (ClickUnitID == 0)
                {
                    ClickUnitID = item.Value.id;
                }
                CloneItem(item.Value.id);
            }
        }
        // From here on the scroll component reports the centred card index to SetScrollTips.
        UnitListTrans.gameObject.GetComponent<NowScrollItemTips>().getScrollItemTips = SetScrollTips;
    }

    private void SetScrollTips(int index)
    {
        // Card names are role IDs, so the child at the reported index yields the role, e.g. a card
        // named "12" selects role 12.
        ClickUnitID = int.Parse(ContentTrans.GetChild(index).name);
        // The last card hides the right arrow and the first hides the left; any card in between
        // shows both.
        if (index == ContentTrans.childCount - 1)
        {
            transform.FindChild("Right").gameObject.SetActive(false);
        }
        else if (index == 0)
        {
            transform.FindChild("Left").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("Right").gameObject.SetActive(true);
            transform.FindChild("Left").gameObject.SetActive(true);
        }
    }

    private string GetSexDesc(int ID)
    {
        if (ID == (int)SexType.Male)
            return DescFormat.GetWorldStockDesc(84);
        else
            return DescFormat.GetWorldStockDesc(85);
    }

    private void CloneItem(int roleID)
    {
        role_def roleDef = role_def.Get(roleID);
        Transform weaponIcon = Instantiate(UnitItemTrans);
        weaponIcon.gameObject.SetActive(true);
        weaponIcon.SetParent(ContentTrans);
        weaponIcon.localScale = Vector3.one;
        // This name is the key used by SetScrollTips, OnClickUnit and the "ID/Lock" path in
        // OnClickBtn, so it must stay the plain role ID.
        weaponIcon.name = string.Empty + roleID;
        weaponIcon.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(roleID);
        weaponIcon.FindChild("ID/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(70);
        weaponIcon.FindChild("ID/2").GetComponent<Text>().text = DigitalName;
        weaponIcon.FindChild("Job/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(71);
        weaponIcon.FindChild("Job/2").GetComponent<Text>().text = DescFormat.GetDesc(roleDef.role_career);
        weaponIcon.FindChild("Name/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(72);
        weaponIcon.FindChild("Name/2").GetComponent<Text>().text = DescFormat.GetDesc(roleDef.role_name);
        weaponIcon.FindChild("Sex/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(73);
        weaponIcon.FindChild("Sex/2").GetComponent<Text>().text = GetSexDesc(roleDef.sex_id);
        weaponIcon.FindChild("SpecialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(599);
        weaponIcon.FindChild("InfoTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(600);
        weaponIcon.FindChild("Special").GetComponent<Text>().text = DescFormat.GetDesc(roleDef.special_skill_desc);
        weaponIcon.FindChild("Info").GetComponent<Text>().text = DescFormat.GetDesc(roleDef.role_desc);

        // A card is unlocked if the table opens the role by default (value 1) or the player
        // already owns it in RoleList.
        if (roleDef.initial_role_is_open == 1 || GProperty.RoleList.Contains(roleID))
        { weaponIcon.FindChild("Lock").gameObject.SetActive(false); }
        else
        { weaponIcon.FindChild("Lock").gameObject.SetActive(true); }
    }

    void UpdateTick()
    {
        for (int i = 0; i < ContentTrans.childCount; i++)
        {
            if (ContentTrans.GetChild(i).name == string.Empty + ClickUnitID)
                ContentTrans.GetChild(i).FindChild("Tick").gameObject.SetActive(true);
            else
                ContentTrans.GetChild(i).FindChild("Tick").gameObject.SetActive(false);
        }
    }

    public void OnClickUnit(GameObject btn)
    {
        // The clicked button sits directly under its card, so the parent's name is the role ID.
        ClickUnitID = int.Parse(btn.transform.parent.name);
        // Only locked cards open the purchase prompt; an unlocked click just changes the
        // selection.
        if (btn.transform.parent.FindChild("Lock").gameObject.activeSelf)
        {
            InitConfirmedUI();
        }
    }

    public void OnClickRet()
    {
        // The panel closes first, then the start panel is added before its static instance is used
        // to show the start UI.
        LoadPanel.ClosePanel(name);
        LoadPanel.AddPanel("StartUIPanel");
        StartUIPanel.Me.ShowStartUI();
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickBtn()
    {
        // The lock flag on the selected card decides the outcome: unlocked starts the story and
        // creates the hero with the chosen role and generated name, locked shows a hint instead.
        if (!ContentTrans.FindChild(ClickUnitID + "/Lock").gameObject.activeSelf)
        {
            LoadPanel.AddPanel("StoryPanel");
            Hero.CreateHero(ClickUnitID, DigitalName);
            LoadPanel.ClosePanel(name);

        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(601));
        }
    }

    private void InitConfirmedUI()
    {
        ConfirmedUI.gameObject.SetActive(true);
        string worldTitle = DescFormat.GetWorldStockDesc(446);
        string unitName = DescFormat.GetDesc(role_def.Get(ClickUnitID).role_name);
        // The format string gets three arguments: the world title as {0}, the role name as {1} and
        // the number 1 as {2}.
        ConfirmedUI.FindChild("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), worldTitle, unitName, 1);

        ConfirmedUI.FindChild("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmedUI.FindChild("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    public void OnClickConfirmedTrue()
    {
        role_def roleDef = role_def.Get(ClickUnitID);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Product IDs follow "Survivor_<store type>_<pay id>_Game"; with store type 3 and pay
            // id 7 this would be "Survivor_3_7_Game".
            IAPExample.Me.BuyCommodity("Survivor_" + (int)StoreType.Role + "_" + roleDef.initial_role_pay_id + "_Game");
        }
        else if (Application.platform == RuntimePlatform.Android)//调用安卓
        {
            int shopType = (int)StoreType.Role; int shopProductID = roleDef.initial_role_pay_id;
            // Android purchases go through a channel bridge chosen by the platform string; three
            // bridges also receive three shop fields, one only the product ID, and an unmatched
            // string starts no purchase.
            if (PlayerData.Me.GetPlatform() == "YYB")
            {
                Android_YYB.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, shopProductID, 3), ShopModule.GetShopInfo(shopType, shopProductID, 1), ShopModule.GetShopInfo(shopType, shopProductID, 2), "Survivor_" + shopType + "_" + shopProductID + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "VIVO")
            {
                Android_Vivo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, shopProductID, 3), ShopModule.GetShopInfo(shopType, shopProductID, 1), ShopModule.GetShopInfo(shopType, shopProductID, 2), "Survivor_" + shopType + "_" + shopProductID + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "OPPO")
            {
                Android_Oppo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, shopProductID, 3), ShopModule.GetShopInfo(shopType, shopProductID, 1), ShopModule.GetShopInfo(shopType, shopProductID, 2), "Survivor_" + shopType + "_" + shopProductID + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "MI")
            {
                Android_MI.Me.UnityToAndroidBuy("Survivor_" + shopType + "_" + shopProductID + "_Game");
            }
        }
        else
        {
            // Platforms other than iPhone and Android grant the role purchase directly through the
            // drop module, with no store call.
            PurchaseDropModule.PurchaseDrop((int)StoreType.Role, roleDef.initial_role_pay_id);
        }

        // The prompt is hidden right after the request is sent, whatever its result.
        ConfirmedUI.gameObject.SetActive(false);
    }

    public void OnClickConfirmedFalse()
    {
        ConfirmedUI.gameObject.SetActive(false);
    }
}
