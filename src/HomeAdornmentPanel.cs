/*
 * A Unity panel that lets the player browse home skins (tab 1) and decoration items (tab 2), see
 * an item's details, and equip or unequip it. Start caches child transforms and player data and
 * wires the buttons, then Init redraws the tab highlights, the title, the item list on the left
 * and the detail pane on the right. ClickTips (the tab) and ClickID (the selected item) are shared
 * by every method, and Init runs again after a tab switch, a use click or a default click. In the
 * decoration preview, the arrows move a device id in steps of 100, with the level kept in
 * DecorateLv, and Update reapplies lock visibility every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HomeAdornmentPanel : MonoBehaviour
{

    /// <summary>
    /// Source of the owned id lists, HomeSkinList and HomeDecorateList, which decide whether a
    /// row's Lock is hidden and whether Use may equip an item.
    /// </summary>
    GameProperty GProperty;

    Transform LeftTrans;
    Transform RightTrans;
    Transform TipsTrans;

    Transform ContentTrans;
    Transform ItemTrans;
    /// <summary>
    /// Chooses the table the list is built from: 1 reads system_mall_home_skin_def, and any other
    /// value reads system_mall_home_decorate_def. It also names the tab child that is highlighted.
    /// </summary>
    int ClickTips = 1;//1 装饰  2建筑
    /// <summary>
    /// Id of the selected item. 0 means none, which makes InitLeftTrans pick the first row and
    /// makes InitRight hide the detail pane.
    /// </summary>
    int ClickID = 0;

    Button useBtn;
    Button GotoShopBtn;
    Button DefaultBtn;
    Button RetBtn;

    /// <summary>
    /// Preview level of the shown device. InitRight derives it from the build id, the left arrow
    /// lowers it and the right arrow raises it up to the table's disp_lvl.
    /// </summary>
    int DecorateLv = 1;

    /// <summary>
    /// Holds the equipped HomeSkinID, BedSkin and CrystalSkin, where 0 means nothing is equipped in
    /// that slot. HomePanel is refreshed after this object changes.
    /// </summary>
    SkinInfo ThisSkinInfo;

    Text TitleText;

    void Start()
    {
        LeftTrans = transform.FindChild("Content/Left");
        RightTrans = transform.FindChild("Content/Right");
        TipsTrans = transform.FindChild("Content/Tips");

        ContentTrans = transform.FindChild("Content/Left/Scroll View/Viewport/Content");
        ItemTrans = transform.FindChild("Content/Left/Item");
        TitleText = transform.FindChild("Content/Title").GetComponent<Text>();

        useBtn = RightTrans.FindChild("Use").GetComponent<Button>();
        GotoShopBtn = RightTrans.FindChild("GoToShop").GetComponent<Button>();
        DefaultBtn = LeftTrans.FindChild("Default").GetComponent<Button>();
        RetBtn = transform.FindChild("Content/Ret").GetComponent<Button>();

        // Init, CloneItem and the click handlers read these two fields, so they rely on Start
        // having run first.
        GProperty = PlayerData.Me.GetGProperty();
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();

        // Tab labels don't depend on the selection, so they are set once here, not in Init.
        SetTipsName();
        Init();
        useBtn.onClick.AddListener(OnClickUse);
        GotoShopBtn.onClick.AddListener(OnClickGoToShop);
        DefaultBtn.onClick.AddListener(OnClickDefault);
        RetBtn.onClick.AddListener(OnClose);

        useBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(462);
        GotoShopBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
        DefaultBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(463);

    }

    void Init()
    {
        SetTipsImage();
        // SetTipsName gives tab i the text 440 + i, so the title always matches the label of the
        // selected tab.
        TitleText.text = DescFormat.GetWorldStockDesc(440 + ClickTips);
        // The left list must be built first: it sets ClickID to a default when it is 0, and
        // InitRight reads ClickID.
        InitLeftTrans();
        InitRight();
        
    }

    void SetTipsName()
    {
        // Tab children are named "1" and "2", the same values ClickTips takes and OnClickTips
        // parses from the clicked object's name.
        for (int i = 1; i <= 2; i++)
        {
            TipsTrans.FindChild(i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(440 + i);
        }
    }

    void SetTipsImage()
    {
        for (int i = 1; i <= 2; i++)
        {
            if (i == ClickTips)
            {
                // The selected tab gets TagBG_2 and the other tab gets TagBG_1.
                TipsTrans.FindChild(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                TipsTrans.FindChild(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }
        }
    }

    void InitLeftTrans()
    {
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);
        // Clearing the list's "Null" text here means no placeholder message shows over the rebuilt
        // rows.
        LeftTrans.FindChild("Null").GetComponent<Text>().text = string.Empty;
        if (ClickTips == 1)
        {
            // Every row of the table is cloned. When ClickID is 0, for example right after a tab
            // switch, the first id in enumeration order becomes the selection.
            foreach (KeyValuePair<int, CSV.system_mall_home_skin_def> tmpData in CSV.system_mall_home_skin_def.ms_table)
            {
                if (ClickID == 0)
                    ClickID = tmpData.Value.id;
                CloneItem(tmpData.Value.id);
            }
        }
        else
        {
            foreach (KeyValuePair<int, CSV.system_mall_home_decorate_def> tmpData in CSV.system_mall_home_decorate_def.ms_table)
            {
                if (ClickID == 0)
                    ClickID = tmpData.Value.id;
                CloneItem(tmpData.Value.id);
            }
        }
    }

    /// <summary>
    /// Builds one list row from the hidden template. itemtype 405 (skins) or 406 (decorations)
    /// selects which icon and name lookup is used. The row shows the in-use hint (text 479) when
    /// the item is equipped, and hides its Lock when the id is in GProperty's list or this file's
    /// shop info.
    /// </summary>
    void CloneItem(int PropID)
    {
        Transform Item = Instantiate(ItemTrans);
        Item.gameObject.SetActive(true);
        Item.SetParent(ContentTrans);
        // SetParent keeps world scale by default, which can change the local scale, so it is reset
        // to one.
        Item.localScale = Vector3.one;
        int itemtype = 406;
    
        if (ClickTips == 1)
        {
            itemtype = 405;
            if (ThisSkinInfo.HomeSkinID == PropID)
                Item.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
            else
                Item.FindChild("Hint").GetComponent<Text>().text = string.Empty;
            if (GProperty.HomeSkinList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().HomeSkinList.Contains(PropID))
            {
                Item.FindChild("Lock").gameObject.SetActive(false);
            }
            else
            {
                Item.FindChild("Lock").gameObject.SetActive(true);
            }
        }
        else
        {
            itemtype = 406;
            CSV.system_mall_home_decorate_def tmp = CSV.system_mall_home_decorate_def.Get(PropID);
            // A decoration counts as in use only when its decorate_to_device_type is 1 and BedSkin
            // matches, or its type is 7 and CrystalSkin matches. Any other type never shows the
            // hint.
            if ((tmp.decorate_to_device_type == 1 && ThisSkinInfo.BedSkin == PropID) || (tmp.decorate_to_device_type == 7 && ThisSkinInfo.CrystalSkin == PropID))
                Item.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
            else
                Item.FindChild("Hint").GetComponent<Text>().text = string.Empty;
            if (GProperty.HomeDecorateList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().HomeDecorateList.Contains(PropID))
            {
                Item.FindChild("Lock").gameObject.SetActive(false);
            }
            else
            {
                Item.FindChild("Lock").gameObject.SetActive(true);
            }
        }
        // The selected row gets ShopClick_2 and every other row gets ShopClick_1. OnClickItem
        // swaps these two sprites when the selection changes.
        if (ClickID == PropID)
        {
            Item.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }
        else
        {
            Item.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        }

        Item.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(itemtype, PropID);
        // The row is named by its id (id 3 gives "3"), which lets OnClickItem and UpdateLock find
        // it by name.
        Item.name = string.Empty + PropID;
        Item.FindChild("Title").GetComponent<Text>().text = PropModule.GetPropName(itemtype, PropID);
    }

    /// <summary>
    /// Only hides the locks of ids in GProperty's current-tab list and never shows a lock again.
    /// Ids owned only through the file shop info are handled in CloneItem. It expects every such
    /// owned id to have a row named by it under ContentTrans.
    /// </summary>
    void UpdateLock()
    {
        List<int> OwnList = new List<int>();
        if (ClickTips == 1)
            OwnList = GProperty.HomeSkinList;
        else
            OwnList = GProperty.HomeDecorateList;

        for (int i = 0; i < OwnList.Count; ++i)
            ContentTrans.FindChild(OwnList[i] + "/Lock").gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the detail pane for ClickID: name, description, use text, which preview object is
    /// shown, the use button label and, for decorations, the device preview with its arrows.
    /// </summary>
    void InitRight()
    {
        if (ClickID > 0)
        {
            RightTrans.gameObject.SetActive(true);
            string PropName = string.Empty;
            string PropDesc = string.Empty;
            string PropUse = string.Empty;

            if (ClickTips == 1)
            {
                CSV.system_mall_home_skin_def tmpData = CSV.system_mall_home_skin_def.Get(ClickID);
                PropName = DescFormat.GetDesc(tmpData.name);
                PropDesc = DescFormat.GetDesc(tmpData.desc);
                PropUse = DescFormat.GetDesc(tmpData.function_desc);
            }
            else
            {
                CSV.system_mall_home_decorate_def tmpData = CSV.system_mall_home_decorate_def.Get(ClickID);
                PropName = DescFormat.GetDesc(tmpData.name);
                PropDesc = DescFormat.GetDesc(tmpData.desc);
                PropUse = DescFormat.GetDesc(tmpData.function_desc);
            }

            RightTrans.FindChild("Name").GetComponent<Text>().text = PropName;
            RightTrans.FindChild("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);
            RightTrans.FindChild("Info/2").GetComponent<Text>().text = PropDesc;
            RightTrans.FindChild("Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);
            RightTrans.FindChild("Info/4").GetComponent<Text>().text = PropUse;

            // The choice of preview object is fixed by id: tab 2 id 1 shows preview "2", tab 2 id
            // 2 shows preview "3", and every skin and any other decoration id shows preview "1".
            if (ClickTips == 2 && ClickID == 1)//装饰物
            {
                RightTrans.FindChild("1").gameObject.SetActive(false);
                RightTrans.FindChild("2").gameObject.SetActive(true);
                RightTrans.FindChild("3").gameObject.SetActive(false);
            }
            else if (ClickTips == 2 && ClickID == 2)
            {
                RightTrans.FindChild("1").gameObject.SetActive(false);
                RightTrans.FindChild("2").gameObject.SetActive(false);
                RightTrans.FindChild("3").gameObject.SetActive(true);
            }
            else
            {
                RightTrans.FindChild("1").gameObject.SetActive(true);
                RightTrans.FindChild("2").gameObject.SetActive(false);
                RightTrans.FindChild("3").gameObject.SetActive(false);
            }
            RightTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(612);
            transform.FindChild("Content/Null").GetComponent<Text>().text = string.Empty;


            // Decides the use button label: 461 when the selection is equipped, otherwise 462. The
            // same slot rules as CloneItem apply.
            bool Use = false;
            if (ClickTips == 1)
            {
                if (ThisSkinInfo.HomeSkinID == ClickID)
                {
                    Use = true;
                }
            }
            else
            {
                CSV.system_mall_home_decorate_def tmp = CSV.system_mall_home_decorate_def.Get(ClickID);
                if (tmp.decorate_to_device_type == 1)
                {
                    if (ThisSkinInfo.BedSkin == ClickID)
                    {
                        Use = true;
                    }
                }
                else
                {
                    if (tmp.decorate_to_device_type == 7 && ThisSkinInfo.CrystalSkin == ClickID)
                    {
                        Use = true;
                    }
                }

            }

            if (Use)
            {
                useBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(461);
            }
            else
            {
                useBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(462);
            }
            if (ClickTips == 2)
            {
                // When preview "2" is active, the device of function type 1 is used. In every
                // other case, type 7 is used with preview "3".
                if (RightTrans.FindChild("2").gameObject.activeSelf == true)
                {
                    FunctionBuild Build = BuildGenerate.GetFunctionBuildByType(1);
                    // Level comes from the build id, for example ID 1205 gives (205 / 100) + 1 =
                    // 3, and ID 1001 gives level 1.
                    DecorateLv = ((Build.ID - 1000) / 100) + 1;
                    // The sprite name has the form "<buildId>_<ClickID>". The arrow handlers split
                    // it on '_' to read both parts back.
                    RightTrans.FindChild("2/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(Build.ID + "_" + ClickID);

                    string BuildName = DescFormat.GetDesc(CSV.device_def.Get(Build.ID).device_name);
                    RightTrans.FindChild("2/Name").GetComponent<Text>().text = BuildName;
                }
                else
                {
                    FunctionBuild Build = BuildGenerate.GetFunctionBuildByType(7);
                    DecorateLv = ((Build.ID - 1000) / 100) + 1;
                    RightTrans.FindChild("3/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(Build.ID + "_" + ClickID);

                    string BuildName = DescFormat.GetDesc(CSV.device_def.Get(Build.ID).device_name);
                    RightTrans.FindChild("3/Name").GetComponent<Text>().text = BuildName;
                }
                RightTrans.FindChild("Left").gameObject.SetActive(true);
                RightTrans.FindChild("Right").gameObject.SetActive(true);
                RightTrans.FindChild("Name").GetComponent<Text>().text = PropName;
            }
            else
            {
                RightTrans.FindChild("Left").gameObject.SetActive(false);
                RightTrans.FindChild("Right").gameObject.SetActive(false);
                RightTrans.FindChild("Name").GetComponent<Text>().text = PropName;
                // The skin preview sprite is looked up by the id string, and OnClickHomeSkinImage
                // later parses that sprite's name back as an int.
                RightTrans.FindChild("1").GetComponent<Image>().sprite = LoadSprite.GetHomeSkinView(ClickID + "");
            }


        }
        else
        {
            // With no selection (an empty table), the pane is hidden and text 460 is shown in its
            // place.
            RightTrans.gameObject.SetActive(false);
            transform.FindChild("Content/Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(460);
        }

    }

    string GetCurrencyTypeDesc(int CurrencyType)
    {
        // Currency type n maps to text id 446 + n, for example type 2 gives 448.
        return DescFormat.GetWorldStockDesc(446 + CurrencyType);
    }

    /// <summary>
    /// The tab object's name must parse as an int. ClickID is reset so that the rebuilt list
    /// selects the first row of the new table.
    /// </summary>
    public void OnClickTips(GameObject btn)
    {
        ClickTips = int.Parse(btn.name);
        ClickID = 0;
        Init();
    }

    public void OnClickItem(GameObject btn)
    {
        // Finds the previously selected row by its name among the clicked row's siblings and
        // removes its highlight before ClickID changes. Only the right pane is then redrawn.
        btn.transform.parent.FindChild(ClickID + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");

        ClickID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");

        InitRight();
    }

    /// <summary>
    /// For skins, clicking the equipped skin unequips it without an ownership check, and any other
    /// skin must be owned to be equipped. For decorations, ownership is checked first, then the
    /// slot given by device type 1 or 7 is toggled. Other types change nothing.
    /// </summary>
    void OnClickUse()
    {
        if (ClickTips == 1)
        {
            if (ThisSkinInfo.HomeSkinID == ClickID)//取消使用
            {
                ThisSkinInfo.HomeSkinID = 0;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(469)); 
            }
            else if (GProperty.HomeSkinList.Contains(ClickID) || PlayerData.Me.GetThisFileShopInfo().HomeSkinList.Contains(ClickID))
            {
                ThisSkinInfo.HomeSkinID = ClickID;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(468)); ;
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(467));
            }

            // Refreshes the home background whenever the skin tab is used, even when nothing
            // changed.
            if(HomePanel.Me!=null) //更新主页背景
                HomePanel.Me.SetHomeMap();
        }
        else
        {
            CSV.system_mall_home_decorate_def tmp = CSV.system_mall_home_decorate_def.Get(ClickID);
            if (GProperty.HomeDecorateList.Contains(ClickID) || PlayerData.Me.GetThisFileShopInfo().HomeDecorateList.Contains(ClickID))
            {
                if (tmp.decorate_to_device_type == 1)
                {
                    if (ThisSkinInfo.BedSkin == ClickID)//取消使用
                    {
                        ThisSkinInfo.BedSkin = 0;
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(472));
                    }
                    else
                    {
                        ThisSkinInfo.BedSkin = ClickID;
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(471));
                    }
                }
                else if (tmp.decorate_to_device_type == 7)
                {
                    if (ThisSkinInfo.CrystalSkin == ClickID)
                    {
                        ThisSkinInfo.CrystalSkin = 0;
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(472));
                    }
                    else
                    {
                        ThisSkinInfo.CrystalSkin = ClickID;
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(471));
                    }
                }
                // Bed and crystal changes are pushed to HomePanel only while that panel is active.
                if (LoadPanel.PanelIsActive("HomePanel"))
                {
                    HomePanel.Me.InitBuildList();
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(470));
            }
        }

        // A full redraw keeps the tab and the selection, and updates the hints, locks and use
        // label.
        Init();
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickGoToShop()
    {

        LoadPanel.AddPanel("ShopPanel");
        // The shop opens with 4 and ClickTips + 2, so tab 1 passes 3 and tab 2 passes 4.
        ShopPanel.Me.Init(4, ClickTips + 2);
    }

    /// <summary>
    /// Clears the equipped slot without showing a hint. For decorations, the slot is chosen by the
    /// selected item's device type, not by what is equipped: selecting a type 7 item clears
    /// CrystalSkin.
    /// </summary>
    void OnClickDefault()
    {
        if (ClickTips == 1)
        {
            if (ThisSkinInfo.HomeSkinID != 0) //取消使用
            {
                ThisSkinInfo.HomeSkinID = 0;
            }
            if(HomePanel.Me!=null) //更新主页背景
                HomePanel.Me.SetHomeMap();
        }
        else
        {
            CSV.system_mall_home_decorate_def tmp = CSV.system_mall_home_decorate_def.Get(ClickID);
            if (tmp.decorate_to_device_type == 1)
            {
                ThisSkinInfo.BedSkin = 0;

            }
            else if (tmp.decorate_to_device_type == 7)
            {
                ThisSkinInfo.CrystalSkin = 0;
            }
            if (LoadPanel.PanelIsActive("HomePanel"))
            {
                HomePanel.Me.InitBuildList();
            }
        }
        Init();
    }

    /// <summary>
    /// Reads the build id from the shown sprite name and steps it down by 100 only when it is at
    /// least 1100, so ids below 1100 are the floor. For example "1205_1" becomes "1105_1" and
    /// DecorateLv goes from 3 to 2, while the part after '_' is kept.
    /// </summary>
    public void OnClickDecorateLeft()
    {
        if (RightTrans.FindChild("2").gameObject.activeSelf)
        {
            Image _image = RightTrans.FindChild("2/Image").GetComponent<Image>();

            int PropID = int.Parse(_image.sprite.name.Split('_')[0]);
            if (PropID >= 1100)
            {
                PropID -= 100;
                DecorateLv--;
            }
            _image.sprite = LoadSprite.GetDeviceSkin(PropID + "_" + _image.sprite.name.Split('_')[1]); 

            string BuildName = DescFormat.GetDesc(CSV.device_def.Get(PropID).device_name);
            RightTrans.FindChild("2/Name").GetComponent<Text>().text = BuildName;
        }
        else
        {
            Image _image = RightTrans.FindChild("3/Image").GetComponent<Image>();

            int PropID = int.Parse(_image.sprite.name.Split('_')[0]);
            if (PropID >= 1100)
            {
                PropID -= 100;
                DecorateLv--;
            }
            _image.sprite = LoadSprite.GetDeviceSkin(PropID + "_" + _image.sprite.name.Split('_')[1]);

            string BuildName = DescFormat.GetDesc(CSV.device_def.Get(PropID).device_name);
            RightTrans.FindChild("3/Name").GetComponent<Text>().text = BuildName;
        }
        // The device name goes on the preview's own Name child, and the pane's main Name is set
        // back to the selected decoration's name.
        CSV.system_mall_home_decorate_def tmpData = CSV.system_mall_home_decorate_def.Get(ClickID);
        string DecorateName = DescFormat.GetDesc(tmpData.name);
        RightTrans.FindChild("Name").GetComponent<Text>().text = DecorateName;


     }

    /// <summary>
    /// Steps the build id up by 100 while DecorateLv is below disp_lvl. The cap is read from
    /// decoration row 1 for preview "2" and from row 2 for preview "3", which matches how InitRight
    /// maps ids 1 and 2 to those previews.
    /// </summary>
    public void OnClickDecorateRight()
    {
        if (RightTrans.FindChild("2").gameObject.activeSelf)
        {
            Image _image = RightTrans.FindChild("2/Image").GetComponent<Image>();

            int PropID = int.Parse(_image.sprite.name.Split('_')[0]);
            int MaxLv = CSV.system_mall_home_decorate_def.Get(1).disp_lvl;
            // At the cap nothing changes: with DecorateLv 3 and MaxLv 3 the same sprite id is
            // loaded again.
            if (DecorateLv < MaxLv)
            {
                PropID += 100;
                DecorateLv++;
            }
          
            _image.sprite = LoadSprite.GetDeviceSkin(PropID + "_" + _image.sprite.name.Split('_')[1]);

            string BuildName = DescFormat.GetDesc(CSV.device_def.Get(PropID).device_name);
            RightTrans.FindChild("2/Name").GetComponent<Text>().text = BuildName;
        }
        else
        {
            Image _image = RightTrans.FindChild("3/Image").GetComponent<Image>();

            int PropID = int.Parse(_image.sprite.name.Split('_')[0]);
            int MaxLv = CSV.system_mall_home_decorate_def.Get(2).disp_lvl;
            if (DecorateLv < MaxLv)
            {
                PropID += 100;
                DecorateLv++;
            }



            _image.sprite = LoadSprite.GetDeviceSkin(PropID + "_" + _image.sprite.name.Split('_')[1]);

            string BuildName = DescFormat.GetDesc(CSV.device_def.Get(PropID).device_name);
            RightTrans.FindChild("3/Name").GetComponent<Text>().text = BuildName;
        }
        CSV.system_mall_home_decorate_def tmpData = CSV.system_mall_home_decorate_def.Get(ClickID);
        string DecorateName = DescFormat.GetDesc(tmpData.name);
        RightTrans.FindChild("Name").GetComponent<Text>().text = DecorateName;
    }

    /// <summary>
    /// Opens the full-size view by parsing preview "1"'s sprite name as an int. This relies on
    /// InitRight having loaded that sprite by the skin id.
    /// </summary>
    public void OnClickHomeSkinImage()
    {
        LoadPanel.AddPanel("DisplayImagePanel");
        DisplayImagePanel.Me.Init(LoadSprite.GetHomeSkin(int.Parse(RightTrans.FindChild("1").GetComponent<Image>().sprite.name)));
    }

    /// <summary>
    /// Running every frame means a row loses its lock as soon as its id appears in the owned list,
    /// without a full rebuild.
    /// </summary>
    void Update()
    {
        UpdateLock();
    }


}
