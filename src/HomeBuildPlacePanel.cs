/*
 * Drives the home screen's build-placement panel: a toggle button opens a list with five tabs,
 * where tabs 1 to 4 list buildings of the matching building_type and tab 5 lists pets from the pet
 * house. Choosing an item records its ID in PlaceBuildID and hands it to HomePanel for placement.
 * Pending placements are tallied in PlaceBuildDic and PlacePetIndex so the list shows what
 * remains. Confirming, cancelling or starting recovery clears those tallies and rebuilds the list.
 * Every click handler does nothing while ListenMouseClick blocks clicks or an invasion is
 * happening.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeBuildPlacePanel : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so Me is usable by other objects' Start calls; a later instance overwrites it.
    /// </summary>
    static HomeBuildPlacePanel ms_me;
    Transform BuildListTrans;
    Transform BuildTipsTrans;
    Transform ContentTrans;
    Transform BuildItemTrans;
    /// <summary>
    /// Selected tab, 1 to 5; 5 is the pet tab, and the others also pick the prop type (300 +
    /// ClickTipsID - 1) used for stock counts.
    /// </summary>
    int ClickTipsID = 1;
    /// <summary>
    /// Name of the selected item: a building ID on tabs 1 to 4, but a pet-house list index on tab
    /// 5.
    /// </summary>
    int PlaceBuildID;
    /// <summary>
    /// Building ID to number of that building placed but not yet confirmed; GetBuilNum subtracts it
    /// from backpack stock.
    /// </summary>
    Dictionary<int, int> PlaceBuildDic = new Dictionary<int, int>();
    /// <summary>
    /// Pet-house indexes already placed; InitBuildList leaves these pets out of the list.
    /// </summary>
    List<int> PlacePetIndex = new List<int>();
    Button RecoveryBtn, PlaceBtn, TruePlaceBtn, CancelPlaceBtn;
    HomeInvasionInfo homeInvasionInfo;
    public static HomeBuildPlacePanel Me
    {
        get { return ms_me; }
    }
    void Awake()
    {
        ms_me = this;
    }
    void Start()
    {
        homeInvasionInfo = PlayerData.Me.GethomeInvasion();
        BuildListTrans = transform.FindChild("1/BuildList");
        BuildTipsTrans = BuildListTrans.FindChild("Tips");
        ContentTrans = BuildListTrans.FindChild("Scroll View/Viewport/Content");
        BuildItemTrans = BuildListTrans.FindChild("BuildItem");
        RecoveryBtn = BuildListTrans.FindChild("Recovery").GetComponent<Button>();
        PlaceBtn = transform.FindChild("1/Image").GetComponent<Button>();
        TruePlaceBtn = transform.FindChild("1/True").GetComponent<Button>();
        CancelPlaceBtn = transform.FindChild("1/Cancel").GetComponent<Button>();
		// height takes sizeDelta.x and width sizeDelta.y; below, height feeds the x offsets and
		// width the y offsets.
		float height = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
		float width = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
		float XChange = 0;
		// For the device models listed, every x offset moves 50 units further inward.
		if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") ||
			SystemInfo.deviceModel.Contains("iPhone11")||SystemInfo.deviceModel.Contains("iPhone12"))
			XChange = 50;
        // Anchors the panel body from the canvas's bottom-left corner, e.g. a 1334x750 canvas
        // gives (-667 + 512, -375 + 384) = (-155, 9), or x = -105 with the 50 shift.
        transform.FindChild("1").localPosition = new Vector3(-height / 2 + (512 + XChange), -width / 2 + 384);
        // Confirm and cancel buttons sit near the top-right corner, 78 units apart vertically.
        TruePlaceBtn.transform.localPosition = new Vector3(height / 2 - (112 + XChange), width / 2 - 105);
        CancelPlaceBtn.transform.localPosition = new Vector3(height / 2 - (112 + XChange), width / 2 - 183);
        // Both stay hidden until an item is chosen in OnClickBuildItem.
        TruePlaceBtn.gameObject.SetActive(false);
        CancelPlaceBtn.gameObject.SetActive(false);
        PlaceBtn.onClick.AddListener(OnClickPlace);
        TruePlaceBtn.onClick.AddListener(OnClickTrue);
        CancelPlaceBtn.onClick.AddListener(OnClickCancel);
        RecoveryBtn.onClick.AddListener(OnClickRecovery);
    }
    void Init()
    {
        InitTips();
        InitBuildList();
    }
    public void InitTips()
    {
        BuildTipsTrans.FindChild("1/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(300);
        BuildTipsTrans.FindChild("2/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(301);
        BuildTipsTrans.FindChild("3/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(302);
        BuildTipsTrans.FindChild("4/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(303);
        BuildTipsTrans.FindChild("5/Text").GetComponent<Text>().text = PropModule.GetPropTypeDesc(103);
        InitTipsBG();
        RecoveryBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(228);
        TruePlaceBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelPlaceBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    /// <summary>
    /// Gives the selected tab the BuildTips_2 sprite and the other four BuildTips_1; the tab
    /// children must be named "1" to "5".
    /// </summary>
    void InitTipsBG()
    {
        for (int i = 1; i <= 5; i++)
        {
            if (i == ClickTipsID)
                BuildTipsTrans.FindChild("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildTips_2");
            else
                BuildTipsTrans.FindChild("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildTips_1");
        }
    }
    public void InitBuildList()
    {
        // Clears the old items first so each rebuild does not stack duplicates.
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);
        if (ClickTipsID == 5)
        {
            List<Pet> TmpPetList = PlayerData.Me.GetPetHouse();
            for (int i = 0; i < TmpPetList.Count; i++)
            {
                // Pets whose type is 1 are never listed, nor are ones already placed this session.
                if (CSV.pet_def.Get(TmpPetList[i].ID).type != 1 && !PlacePetIndex.Contains(i))
                    ClonePetItem(i);
            }
        }
        else
        {
            foreach (var v in CSV.building_def.ms_table)
            {
                // Only buildings flagged home_is_disp and matching the current tab are listed.
                if (v.Value.home_is_disp == 1 && v.Value.building_type == ClickTipsID)
                    CloneBuildItem(v.Value.id);
            }
        }
    }
    void CloneBuildItem(int BuildID)
    {
        CSV.building_def cSVBuildData = CSV.building_def.Get(BuildID);
        Transform TmpTransform = Instantiate(BuildItemTrans);
        TmpTransform.gameObject.SetActive(true);
        TmpTransform.SetParent(ContentTrans);
        TmpTransform.localScale = Vector3.one;
        // The clone is named after the building ID; OnClickBuildItem and GetGuidePosition find
        // items by this name.
        TmpTransform.name = string.Empty + BuildID;
        int buildNum = GetBuilNum(BuildID);
        TmpTransform.FindChild("Num").GetComponent<Text>().text = string.Empty + buildNum;
        // With no stock left the Image background is hidden; otherwise the selected building gets
        // BuildBG_2 and the rest BuildBG_1.
        if (buildNum == 0)
            TmpTransform.FindChild("Image").gameObject.SetActive(false);
        else if (BuildID == PlaceBuildID)
            TmpTransform.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_2");
        else
            TmpTransform.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_1");
        TmpTransform.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(cSVBuildData.building_name);
        TmpTransform.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetBuildIcon(string.Empty + cSVBuildData.res_id);
    }
    void ClonePetItem(int PetIndex)
    {
        List<Pet> TmpPetList = PlayerData.Me.GetPetHouse();
        int petID = TmpPetList[PetIndex].ID;
        CSV.pet_def cSVPetData = CSV.pet_def.Get(petID);
        Transform TmpTransform = Instantiate(BuildItemTrans);
        TmpTransform.gameObject.SetActive(true);
        TmpTransform.SetParent(ContentTrans);
        TmpTransform.localScale = Vector3.one;
        // Named by list index, not pet ID, so PlaceBuildID holds an index on the pet tab.
        TmpTransform.name = string.Empty+ PetIndex;
        TmpTransform.FindChild("Num").GetComponent<Text>().text = "1";
        TmpTransform.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(cSVPetData.pet_name);
        TmpTransform.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitIcon(string.Empty + cSVPetData.res_id);
    }
    /// <summary>
    /// Records one placement of the selected item, then rebuilds the list so counts drop or the
    /// placed pet disappears.
    /// </summary>
    public void AddPlaceBuild()
    {
        if (ClickTipsID == 5) PlacePetIndex.Add(PlaceBuildID);
        else if (PlaceBuildDic.ContainsKey(PlaceBuildID))
            PlaceBuildDic[PlaceBuildID]++;
        else
            PlaceBuildDic[PlaceBuildID] = 1;
        InitBuildList();
    }
    public int GetBuilNum(int BuildID)
    {
        int usedNum = 0;
        if (PlaceBuildDic.ContainsKey(BuildID))
            usedNum = PlaceBuildDic[BuildID];
        // Remaining stock: backpack count of this building under prop type 300 + tab - 1, minus
        // pending placements; e.g. tab 2 reads type 301, and 5 owned with 2 placed shows 3.
        return BackpackModule.GetPropNum((300 + ClickTipsID -1), BuildID) - usedNum;
    }
    /// <summary>
    /// Toggles the list; opening always resets to tab 1 and refreshes the tab texts and items.
    /// </summary>
    void OnClickPlace()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && !homeInvasionInfo.InvasionIsHappen)
        {
            if (BuildListTrans.gameObject.activeSelf)
                BuildListTrans.gameObject.SetActive(false);
            else
            {
                ClickTipsID = 1;
                BuildListTrans.gameObject.SetActive(true);
                Init();
            }
        }
    }
    public void CloseBtn()
    {
        BuildListTrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// The tab button's GameObject name is parsed as the tab number, so it must be an integer.
    /// </summary>
    public void OnClickTips(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && !homeInvasionInfo.InvasionIsHappen)
        {
            ClickTipsID = int.Parse(btn.name);
            InitTipsBG();
            InitBuildList();
        }
    }
    public void OnClickBuildItem(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && !homeInvasionInfo.InvasionIsHappen)
        {
            // Restores the previous selection's background if that item is still listed.
            if (ContentTrans.FindChild(string.Empty + PlaceBuildID) != null)
                ContentTrans.FindChild(string.Empty + PlaceBuildID + "/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_1");
            // The clicked button is the item's Image child, so its parent's name is the building
            // ID or pet index.
            PlaceBuildID = int.Parse(btn.transform.parent.name);
            btn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("BuildBG_2");
            HomePanel.Me.OpenOperationModel(ClickTipsID, PlaceBuildID);
            TruePlaceBtn.gameObject.SetActive(true);
            CancelPlaceBtn.gameObject.SetActive(true);
        }
    }
    void OnClickTrue()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && !homeInvasionInfo.InvasionIsHappen)
        {
            HomePanel.Me.TruePlace();
            TruePlaceBtn.gameObject.SetActive(false);
            CancelPlaceBtn.gameObject.SetActive(false);
            // Pending tallies are dropped once HomePanel commits, so counts come from the backpack
            // again.
            PlacePetIndex.Clear();
            PlaceBuildDic.Clear();
            InitBuildList();
            // Only when the guide panel is open at guide step 111 is the scripted invasion
            // started.
            if (LoadPanel.GetPanelTrans("GuidePanel") && PlayerData.Me.GetexplorationSchedule().GuideID == 111)
            {
                StartCoroutine(wait());
            }
        }
    }
    IEnumerator wait()
    {
        // Delays the rest to a later frame instead of running inside the click handler.
        yield return new WaitForSeconds(0);
        FunctionBuild wallBuild = BuildGenerate.GetFunctionBuildByType(7);
        wallBuild.Durable = (int)BuildGenerate.GetBuildAttrib(wallBuild, 1);
        BuildGenerate.RetSetBuidAttrib(wallBuild);

        HomeInvasionInfo homeInvasionInfo = PlayerData.Me.GethomeInvasion();
        WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
        HomePanel.Me.OpenInvasion();
        homeInvasionInfo.HappenTime = worldInfo.WorldTime;
        // Setting this flag makes every guarded click handler in this panel ignore input.
        homeInvasionInfo.InvasionIsHappen = true;
    }
    void OnClickCancel()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && !homeInvasionInfo.InvasionIsHappen)
        {

            HomePanel.Me.CancelPlace();
            TruePlaceBtn.gameObject.SetActive(false);
            CancelPlaceBtn.gameObject.SetActive(false);
            PlacePetIndex.Clear();
            PlaceBuildDic.Clear();
            InitBuildList();

        }
    }
    void OnClickRecovery()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && !homeInvasionInfo.InvasionIsHappen)
        {
            // Recovery shows only the confirm button, so it is ended through OnClickTrue.
            TruePlaceBtn.gameObject.SetActive(true);
            CancelPlaceBtn.gameObject.SetActive(false);
            HomePanel.Me.OpenRecoveryModel();
            PlacePetIndex.Clear();
            PlaceBuildDic.Clear();
            InitBuildList();
        }
    }
    /// <summary>
    /// Returns the world position of the UI element a guide step points at; step 108 looks up the
    /// list item named 2200, which exists only while that building is listed.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform Tmp = null;
        if (GuideID == 106)
        {
            if (PlaceBtn != null)
                Tmp = PlaceBtn.transform;
        }
        else if (GuideID == 107)
        {
            Tmp = BuildTipsTrans.FindChild("3");
        }
        else if (GuideID == 108)
        {
            Tmp = ContentTrans.FindChild("2200");
        }
        else if (GuideID == 110)
        {
            if (TruePlaceBtn != null)
                Tmp = TruePlaceBtn.transform;
        }
        if (Tmp != null)
            return Tmp.position;
        // Fallback for unknown steps or missing targets.
        return new Vector3(-20000, -1000);
    }
    void Update()
    {

    }
}
