/*
 * Drives the scene map screen for the hero's start place. On Start it loads the map sprite and
 * builds race, widget and debris markers from the CSV tables filtered by that place, then shifts
 * and clamps the map so the entry point sits near the centre without exposing its edges. Event
 * markers are split into a shown list and a hidden list, and Update re-checks the hidden ones
 * every frame. Update also polls the registered press handlers and sends a click or a long press
 * to the handlers below. Those handlers parse the clone names ("eventID_target" on the nameplate,
 * the model index on each monster item) to open fight, other-event, info or capture flows, and
 * UseSpecialProp arms an elfball capture that the next race or unit click either completes or
 * cancels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

//场景地图
public class SceneMapPanel : MonoBehaviour {

	/// <summary>
	/// Static instance assigned in Awake and exposed through Me; if several panels exist, the last
	/// one to wake wins.
	/// </summary>
	private static SceneMapPanel ms_me;

	//存储有地图事件所需要实例化物体的ID
	List<int> EventIDList = new List<int>();

	//存储有下载物件碎片的ID
	List<int> WidgetIDList = new List<int>();

	//世界的基础数据
	WorldBaseInfo Worldinfo;

	//主角数据
	HeroInfo hero = PlayerData.Me.GetHero();

	//物体碎片预制物体Transform
	Transform MonsterItem,RaceItem,WidgetItem,DebrisItem;
	/// <summary>
	/// Parent for debris clones; the Item transforms above are templates that get cloned, and each
	/// clone is explicitly activated after Instantiate.
	/// </summary>
	Transform DebrisListTrans;

	/// <summary>
	/// Banner for a pending elfball capture; its active state is what switches race and unit clicks
	/// from normal handling to capture handling.
	/// </summary>
	Transform SpecialPropUseUI;


	//存储场景部件对象数据，键为场景ID，值为当前场景地图部件Dic（键为ID，值为MapWidgetNature类）
	Dictionary<string,Dictionary<string,MapWidgetNature>> MapWidgetDic = new Dictionary<string, Dictionary<string, MapWidgetNature>> ();
	//探索进度
	ExplorationSchedule ThisExplorationSchedule;

	Button ExportBtn;
	Button SceneInfoBtn;

	//存储需要按钮点击事件的物件
	List<OnButtonPressed> OnButtonPressedList = new List<OnButtonPressed>();

	//存储通过条件而显示的事件ID
	List<int> HidingEventID = new List<int>();

	/// <summary>
	/// True while the map is being dragged; click handlers return early while it is set, and
	/// SetIsMoveMap forwards changes to MapMove.
	/// </summary>
	private bool IsMoveMap;

	#region 内置

	//安全方式
	public static SceneMapPanel Me{
		get{
			return ms_me;
		}
	}

	//实例化自我
	void Awake(){
		// Assigned in Awake so Me is usable from Start onward, including by this panel's own
		// callers.
		ms_me = this;

		RaceItem = transform.FindChild("Image/RaceItem");
		
		MonsterItem = transform.FindChild ("Image/MonsterItem");

		SpecialPropUseUI = transform.FindChild ("SpecialPropUseUI");

		WidgetItem = transform.FindChild("Image/WidgetItem");
		DebrisItem = transform.FindChild("Image/DebrisItem");
		DebrisListTrans = transform.FindChild("Image/DebrisList");

		// Both buttons are repositioned in Start relative to the canvas size rather than kept at
		// their prefab position.
		ExportBtn = transform.FindChild("FunctionBtn/Export").GetComponent<Button>();
		SceneInfoBtn = transform.FindChild("FunctionBtn/SceneInfo").GetComponent<Button>();

		Worldinfo = PlayerData.Me.GetWorldInfo ();
	}

	void Start () 
	{
		// Init must run after these assignments: SetWidgetIDList writes into MapWidgetDic, and
		// Init reads ThisExplorationSchedule.
		MapWidgetDic = PlayerData.Me.GetMapWidgetDic();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		PlayerHandPanel.Me.ShowIcon(false);

		Init();
		// Must follow Init, because clamping reads the map Image size that Init sets with
		// SetNativeSize.
		SetStartPosition();

		//当进入该场景时刷新属性
		Hero.InitLiftAttrrib();

		float Width = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
		float height = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

		float q = 0;

		// Devices whose model string matches one of these get an extra 50-unit inset from the
		// right edge.
		if(SystemInfo.deviceModel.Contains("iPhone10,3")||SystemInfo.deviceModel.Contains("iPhone10,6")||
			SystemInfo.deviceModel.Contains("iPhone11")||SystemInfo.deviceModel.Contains("iPhone12"))
		{
			q = 50;
		}
			
		// Example: a 1334 by 750 canvas with q = 0 puts Export at x = 667 - 40 = 627 and y = -375
		// + 129 = -246; SceneInfo sits 81 units above it.
		ExportBtn.transform.localPosition = new Vector3(Width/2 - 40 - q,-height/2+129);
		SceneInfoBtn.transform.localPosition = new Vector3(Width/2 - 40 - q,-height/2+210);

		ExportBtn.onClick.AddListener(OnClickExport);
		SceneInfoBtn.onClick.AddListener(OnClickSceneInfoBtn);



	}

	//设置初始位置
	void SetStartPosition()
	{
		Transform MapTran = transform.FindChild ("Image");

		// Negating the place's enter coordinate moves the map so that coordinate lands at the
		// parent's origin.
		CSV.instance_def map = CSV.instance_def.Get(hero.MoveState.StartPlaceID);

		MapTran.localPosition = new Vector3((float)-map.enter_coordinate_x
			,(float)-map.enter_coordinate_y);

		//单位设置不超过适当范围
		float Xx = MapTran.localPosition.x;
		float Xy = MapTran.localPosition.y;
		float Cw = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
		float Ch = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
		// Mw and Mh are how far the map exceeds the canvas, and half of each is the allowed offset
		// per side. Example: a 2000-wide map on a 1334 canvas gives Mw = 666, so x is clamped to
		// [-333, 333] and an entry x of 800 (-800) becomes -333.
		float Mh = (int)MapTran.GetComponent<RectTransform>().sizeDelta.y - Ch;
		float Mw = (int)MapTran.GetComponent<RectTransform>().sizeDelta.x - Cw;
		if (Xx > Mw/2)
		{
			Xx = Mw/2;
		}
		else if (Xx < -Mw/2)
		{
			Xx = -Mw/2;
		}
		if (Xy > Mh/2)
		{
			Xy = Mh/2;
		}
		else if (Xy < -Mh/2)
		{
			Xy = -Mh/2;
		}
		MapTran.localPosition = new Vector3(Xx,Xy);
	}

	//刷新
	void Update () 
	{
		// Only the first handler in list order with a non-zero state is served each frame, because
		// of the breaks.
		for(int i = 0; i < OnButtonPressedList.Count ; i++)
		{
			int State = OnButtonPressedList[i].Getstate();
			if(State == 1)//单击
			{
				OnClickUnit(OnButtonPressedList[i].gameObject);
				break;
			}
			else if(State == 2)//长按
			{
				LongClickUnit(OnButtonPressedList[i].gameObject);
				break;
			}
		}

		// Runs every frame, so hidden events appear as soon as their display condition passes.
		UpdateEvent();
	}

	//初始化
	void Init()
	{
		CSV.instance_def Instance= CSV.instance_def.Get(hero.MoveState.StartPlaceID);
		// Records the scene in the visited list only once.
		if(!ThisExplorationSchedule.IntoSceneID.Contains(Instance.id))
		{
			ThisExplorationSchedule.IntoSceneID.Add(Instance.id);
		}

		// The Image rect is sized to the sprite, which SetStartPosition relies on when clamping.
		transform.FindChild ("Image").GetComponent<Image> ().sprite = LoadSprite.GetMap (CSV.instance_def.Get (hero.MoveState.StartPlaceID).instance_resource + "");
		transform.FindChild ("Image").GetComponent<Image> ().SetNativeSize ();

		// The ID lists must be filled before the Init*List calls build markers from them.
		SetEventIDList();
		SetWidgetIDList();
		InitEventList();
		InitWidgetList();
		InitDebris();

		SpecialPropUseUI.gameObject.SetActive (false);
		float Height = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
		// Places the banner 184 units below the canvas top; for example, a height of 750 gives y =
		// 191.
		SpecialPropUseUI.localPosition = new Vector3 (0,Height/2 - 184);
	}



	/// <summary>
	/// Returns a world position for guide steps 11, 18 and 21. The paths follow CloneItem's naming,
	/// "eventID_target/modelIndex/Image". Any other ID, or a child that is not found, returns the
	/// sentinel (-20000, -1000).
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID)
	{
		Transform Tran = null;
		if(GuideID == 11)
		{
			Tran = transform.FindChild("Image/MonsterList/9_50000/0/Image");
		}
		else if(GuideID == 18)
		{
			Tran = transform.FindChild("Image/MonsterList/14_20002/0/Image");
		}
		else if(GuideID == 21 && ExportBtn != null)
		{
			Tran = ExportBtn.transform;
		}

		if(Tran != null)
		{
			return Tran.position;
		}
		return new Vector3(-20000,-1000);
	}

	#region 场景事件

	//存储有该事件的事件ID
	void SetEventIDList()
	{
		// Takes the rows of the start place with happen type 2. Each row goes to EventIDList if it
		// can be shown now, or to HidingEventID to be re-checked by UpdateEvent.
		foreach(KeyValuePair<int , CSV.instance_event_def> temp in CSV.instance_event_def.ms_table)
		{
			if(temp.Value.instance_id == hero.MoveState.StartPlaceID 
				&& temp.Value.event_happen_type == 2)
			{
				if(EventDispCondition.EventIsDisp(temp.Value))//判断事件是否满足获取事件条件
				{
					EventIDList.Add(temp.Value.id);
				}
				else
				{
					HidingEventID.Add(temp.Value.id);
				}
			}
		}
	}

	//更新事件显示
	void UpdateEvent()
	{
		for(int i = 0 ; i < HidingEventID.Count ; i ++)
		{
			// IDs stay in HidingEventID after being shown, so this check keeps their markers from
			// being cloned twice.
			if(!EventIDList.Contains(HidingEventID[i]))
			{
				CSV.instance_event_def Event = CSV.instance_event_def.Get(HidingEventID[i]);
				if(Event != null)
				{
					if(EventDispCondition.EventIsDisp(Event))
					{
						EventIDList.Add(Event.id);
						// CloneItem appends the new markers' press handlers, so Update starts
						// polling them immediately.
						CloneItem(Event.id);
					}
				}
			}
		}
	}
		
	//存储有部件的事件ID
	public void SetWidgetIDList()
	{
		// Clearing first makes repeated calls rebuild the list instead of appending to it.
		WidgetIDList.Clear ();
		foreach (KeyValuePair<int,CSV.part_respond_event_def> temp in CSV.part_respond_event_def.ms_table) {
			if (temp.Value.instance_id == hero.MoveState.StartPlaceID) {
				//随后按规则添加表格中的值
				if (!MapWidgetDic.ContainsKey (temp.Value.instance_id + "")) {
					// Keys are the string forms of the int IDs; the scene bucket is created on
					// first use.
					MapWidgetDic [temp.Value.instance_id + ""] = new Dictionary<string, MapWidgetNature> ();
				}
				// Existing entries are left untouched, so stored state such as IsUse survives;
				// only missing widgets are created, with the table's ID and position.
				if (!MapWidgetDic [temp.Value.instance_id + ""].ContainsKey (temp.Value.id + "")) {
					MapWidgetNature Info = new MapWidgetNature ();
					Info.ID = temp.Value.id;
					Info.x = temp.Value.instance_position_x;
					Info.y = temp.Value.instance_position_y;
					MapWidgetDic [temp.Value.instance_id + ""] [temp.Value.id + ""] = Info;
				}

				// A widget is listed only when WidgetIsDisp passes, and only once.
				if (EventDispCondition.WidgetIsDisp (temp.Value) && !WidgetIDList.Contains (temp.Value.id)) {
					WidgetIDList.Add (temp.Value.id);
				}
			}
		}
	}

	//初始化事件列表
	void InitEventList()
	{
		// Removes the old marker clones and drops their handlers before re-cloning, so Update
		// never polls destroyed objects.
		DeleteNoUsePanel.DeleteChild(transform.FindChild("Image/MonsterList"),"");
		OnButtonPressedList.Clear();
		for(int i = 0; i < EventIDList.Count ; i++)
		{

			CloneItem(EventIDList[i]);

		}
	}

	//初始化部件列表
	public void InitWidgetList()
	{
		// Each clone is named by its widget ID so ResetWidgetName and OnClickWidget can parse it
		// back.
		DeleteNoUsePanel.DeleteChild(transform.FindChild("Image/WidgetList"),"");
		for(int i = 0;i<WidgetIDList.Count ;i ++)
		{
			CSV.part_respond_event_def Widget = CSV.part_respond_event_def.Get(WidgetIDList[i]);
			
			Transform WidgetTran = GameObject.Instantiate(WidgetItem);
			WidgetTran.gameObject.SetActive(true);
			WidgetTran.SetParent(transform.FindChild("Image/WidgetList"));
			WidgetTran.localScale = Vector3.one;
			WidgetTran.localPosition = new Vector3(Widget.instance_position_x,Widget.instance_position_y); 
			Sprite Pict=  LoadSprite.GetPartRespond(Widget.resource_id + "");
			
			WidgetTran.name = WidgetIDList[i]+"";
			WidgetTran.FindChild("Image").GetComponent<Image>().sprite = Pict;
			WidgetTran.FindChild("Image").GetComponent<Image>().SetNativeSize();
			WidgetTran.FindChild("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(Widget.name);
			// Puts the label 20 units above the sprite's top edge; a 100-pixel-high texture gives
			// y = 70.
			WidgetTran.FindChild("Image/Name").localPosition = new Vector3(0,Pict.texture.height/2+20);
		}
	}

	//重设部件名称
	public void ResetWidgetName()
	{
		Transform Trans = transform.FindChild("Image/WidgetList");
		for (int i = 0; i < Trans.childCount; i++) {
			// Relies on each child being named with an int ID by InitWidgetList; int.Parse throws
			// on any other name.
			int ID = int.Parse (Trans.GetChild(i).name);
			CSV.part_respond_event_def Widget = CSV.part_respond_event_def.Get(ID);
			Trans.GetChild(i).FindChild("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(Widget.name);
		}
	}

	//初始化碎片
	void InitDebris()
	{
		//当前场景的碎片ID
		List<int> IDList = PlayerData.Me.GetVolumeIDList();
		// A debris piece is shown only when its display condition holds and its ID is not already
		// in the player's volume ID list.
		foreach (KeyValuePair<int,CSV.record_content_def> loop in CSV.record_content_def.ms_table) {
			if (loop.Value.instance_id == hero.MoveState.StartPlaceID) {
				//判断该碎片是否已经取得激活以及可用判断
				if (EventDispCondition.DebirsWidgetIsDisp (loop.Value) && !IDList.Contains (loop.Value.id)) {
					//添加实例化
					Transform DebrisTran = GameObject.Instantiate(DebrisItem);
					DebrisTran.gameObject.SetActive(true);
					DebrisTran.SetParent(DebrisListTrans);
					DebrisTran.localScale = Vector3.one;
					DebrisTran.localPosition = new Vector3(loop.Value.instance_position_x,loop.Value.instance_position_y); 
					// OnClickDebris parses this name back to the record ID.
					DebrisTran.name = loop.Value.id+"";
				}
			}
		}
	}

	//克隆事件实例化物件
	void CloneItem(int EventID)
	{
		CSV.instance_event_def Event = CSV.instance_event_def.Get(EventID);

		// A nameplate is built only when the player's race dictionary has an entry for the event
		// target; otherwise the event gets no marker.
		CSV.monster_nameplate Monster = CSV.monster_nameplate.Get(Event.event_target);
		Dictionary<string,RaceInfo> RaceDic = PlayerData.Me.GetRaceDic();
		if(RaceDic.ContainsKey(Event.event_target+""))
		{
			Transform RaceNameplateTran = GameObject.Instantiate(RaceItem);
			RaceNameplateTran.SetParent(transform.FindChild("Image/MonsterList"));
			// The nameplate root stays at the origin, and its Image child carries the position
			// from the nameplate table. Monster items are positioned by their race model
			// coordinates.
			RaceNameplateTran.localPosition = Vector3.zero;
			RaceNameplateTran.gameObject.SetActive(true);
			RaceNameplateTran.FindChild("Image").localPosition = new Vector2(Monster.coordinate_x,Monster.coordinate_y);
			RaceNameplateTran.localScale = Vector3.one;
			// Click handlers split this name on '_', and its second part is the key into the race
			// dictionary.
			RaceNameplateTran.name = EventID+"_"+Event.event_target;
			RaceNameplateTran.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetUnitTips(Monster.res_id + "");
			RaceNameplateTran.FindChild("Image").GetComponent<Image>().SetNativeSize();

			for(int i = 0 ; i < RaceDic[Event.event_target+""].RaceModelList.Count;i++)
			{
				Transform MonsterTran = GameObject.Instantiate(MonsterItem);
				MonsterTran.SetParent(RaceNameplateTran);
				Vector2 MonsterPosition = new Vector2(RaceDic[Event.event_target+""].RaceModelList[i].x,RaceDic[Event.event_target+""].RaceModelList[i].y);
				MonsterTran.localPosition = MonsterPosition;
				MonsterTran.localScale = Vector3.one;
				MonsterTran.gameObject.SetActive(true);
				// The model index, used by OnClickUnit to pick the RaceModelList entry.
				MonsterTran.name = i+"";
				MonsterTran.FindChild("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.monster_def.Get(Event.event_target).monster_name);
				// Shows remaining over maximum, for example "3/5".
				MonsterTran.FindChild("Num").GetComponent<Text>().text = RaceDic[Event.event_target+""].RaceModelList[i].Num 
					+ "/" + RaceDic[Event.event_target+""].RaceModelList[i].MaxNum;

				Sprite Pic= LoadSprite.GetUnitPicture(CSV.monster_def.Get(Event.event_target).res_id+"");
				MonsterTran.FindChild("Image").GetComponent<Image>().sprite = Pic;
				MonsterTran.FindChild("Image").GetComponent<Image>().SetNativeSize();

				// Registers the Image's press handler so Update can poll it for clicks and long
				// presses.
				OnButtonPressedList.Add (MonsterTran.FindChild("Image").GetComponent<OnButtonPressed>());

				// The name goes 20 units above the sprite top, and the count sits right at the
				// top.
				MonsterTran.FindChild("Name").localPosition = new Vector3(0,Pic.textureRect.height/2+20);
				MonsterTran.FindChild("Num").localPosition = new Vector3(0,Pic.textureRect.height/2);

				//判断级别显示
				if(CSV.monster_grow.Get(Event.event_target).monster_grow_name_color == 2)
				{
					// Grow colour 2 tints the name dark red (171, 14, 14).
					MonsterTran.FindChild("Name").GetComponent<Text>().color = new Color(171.0f/255.0f,14.0f/255.0f,14.0f/255.0f);
				}
			}
		}
	}

	//当按到种族铭牌
	public void OnClickRaceNameplate(GameObject btn)
	{

		//当时间结束时不进行刷新
		if(TimeSchedule.Me.GetIsTimeOut())
			return ;
		//如果触摸合理则继续。
		if(!ListenMouseClick.Me.GetButtonIsCanClick()||IsMoveMap)
			return ;



		// btn is the nameplate Image, so its parent carries "eventID_target"; for example, "7_300"
		// gives EventID 7 and RaceInstanceID 300.
		string Name = btn.transform.parent.name;
		int EventID = int.Parse(Name.Split('_')[0]);
		int RaceInstanceID = int.Parse(Name.Split('_')[1]);
		CSV.instance_event_def Event = CSV.instance_event_def.Get(EventID);
		
		if(SpecialPropUseUI.gameObject.activeSelf)
		{
			// The elfball's type_para1 is the monster it can catch, and type_para2 is the pet ID
			// passed to CreatPet.
			int MonsterID = (int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
			if(Event.event_target == MonsterID)
			{
				Pet pet = PetData.CreatPet((int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para2);
				if(pet!= null)
				{
					PlayerData.Me.GetPetHouse().Add(pet);
				}
				//种族数量减少
				if(PlayerData.Me.GetRaceDic()[RaceInstanceID+""].Num >0)
				{
					// The race total drops only when positive, and then the first model with a
					// positive count loses one.
					PlayerData.Me.GetRaceDic()[RaceInstanceID+""].Num --;

					for(int k = 0; k < PlayerData.Me.GetRaceDic()[RaceInstanceID+""].RaceModelList.Count ; k ++)
					{
						if(PlayerData.Me.GetRaceDic()[RaceInstanceID+""].RaceModelList[k].Num > 0)
						{
							PlayerData.Me.GetRaceDic()[RaceInstanceID+""].RaceModelList[k].Num --;
							break;
						}
					}
				}
				// On a match, capture mode ends, one elfball of the stored type and ID is deleted
				// and hint 352 is shown.
				SpecialPropUseUI.gameObject.SetActive(false);
				hero.heroState.IsUseElfball = false;
				BackpackModule.DeleteProp(hero.heroState.ElfballType,hero.heroState.ElfballID,1);
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(352));
			}
			else
			{
				// A non-matching target cancels capture mode without using the item.
				SpecialPropUseUI.gameObject.SetActive(false);
				hero.heroState.IsUseElfball = false;
			}
		}
		else
		{
			//打开显示种族信息
			LoadPanel.AddPanel("RaceInfoPanel");
    		RaceInfoPanel.Me.Init(PlayerData.Me.GetRaceDic()[RaceInstanceID + ""]);
		}

	}

	//实例化物体长按
	public void LongClickUnit(GameObject btn)
	{
		// Unlike the click handlers, this checks neither the timeout nor the click gate; it is
		// blocked only by the guide panel or by dragging.
		if(LoadPanel.PanelIsActive("GuidePanel") || IsMoveMap)
			return ;
		// btn is the monster Image, so parent.parent is the nameplate named "eventID_target".
		string Name = btn.transform.parent.parent.name;
		int EventID = int.Parse(Name.Split('_')[0]);
		int RaceInstanceID = int.Parse(Name.Split('_')[1]);
		
		LoadPanel.AddPanel("RaceInfoPanel");
    	RaceInfoPanel.Me.Init(PlayerData.Me.GetRaceDic()[RaceInstanceID + ""]);
	}

	public void SetIsMoveMap(bool info)
	{
		// MapMove is notified only on a real transition; setting the same value again does
		// nothing.
		if(IsMoveMap != info)
		{
			IsMoveMap = info;
			if(IsMoveMap)//进入
			{
				transform.FindChild("Image").GetComponent<MapMove>().MoveStart();
			}
			else//退出
			{
				transform.FindChild("Image").GetComponent<MapMove>().MoveEnd();
			}
		}
	}

	//实例化物体点击
	public void OnClickUnit(GameObject btn)
	{
		//当时间结束时不进行刷新
		if(TimeSchedule.Me.GetIsTimeOut())
			return ;
		//如果触摸合理则继续。
		if(!ListenMouseClick.Me.GetButtonIsCanClick() || IsMoveMap)
			return ;
		// The grandparent gives the event and race, and the parent name gives the model index.
		string Name = btn.transform.parent.parent.name;
		int EventID = int.Parse(Name.Split('_')[0]);
		int RaceInstanceID = int.Parse(Name.Split('_')[1]);
		CSV.instance_event_def Event = CSV.instance_event_def.Get(EventID);
		if(SpecialPropUseUI.gameObject.activeSelf)
		{
			int MonsterID = (int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
			// A capture also requires the clicked model to have a positive count, and that
			// specific model is decremented rather than the first non-empty one.
			if(Event.event_target == MonsterID
				&& PlayerData.Me.GetRaceDic()[RaceInstanceID+""].RaceModelList[int.Parse(btn.transform.parent.name)].Num > 0)
			{
				Pet pet = PetData.CreatPet((int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para2);
				if(pet!= null)
				{
					PlayerData.Me.GetPetHouse().Add(pet);
				}
				PlayerData.Me.GetRaceDic()[RaceInstanceID+""].Num --;

				PlayerData.Me.GetRaceDic()[RaceInstanceID+""].RaceModelList[int.Parse(btn.transform.parent.name)].Num --;

				SpecialPropUseUI.gameObject.SetActive(false);
				hero.heroState.IsUseElfball = false;
				BackpackModule.DeleteProp(hero.heroState.ElfballType,hero.heroState.ElfballID,1);
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(352));

			}
			else
			{
				SpecialPropUseUI.gameObject.SetActive(false);
				hero.heroState.IsUseElfball = false;
			}
		}
		else
		{
			//判断该物体剩余数量 如果是0则中断
			if(PlayerData.Me.GetRaceDic()[RaceInstanceID+""].RaceModelList[int.Parse(btn.transform.parent.name)].Num > 0)
			{
				//场景主事件为战斗的时候
				if(Event.event_type == 1)
				{
					
					//当有宠物存在并且宠物出剩余食物值0时,弹出消耗宠物食物值选择界面
					if(hero.pet.ID != 0 && hero.pet.FoodValue <= 0)
					{
						// With a pet present (ID not 0) and its food at or below zero, the fight
						// goes through IntoEventHintPanel first; otherwise it goes straight to
						// FightEventPanel. Both get the same monster built from race and model
						// index.
						LoadPanel.AddPanel("IntoEventHintPanel");
    					IntoEventHintPanel.Me.Init(
    					    EventID,
    					    Monster.CreateMonster(
    					        RaceInstanceID,
    					        int.Parse(btn.transform.parent.name),
    					        false
    					    )
    					);
					}
					else
					{
						LoadPanel.AddPanel("FightEventPanel");
    					FightEventPanel.Me.Init(
    					    EventID,
    					    Monster.CreateMonster(
    					        RaceInstanceID,
    					        int.Parse(btn.transform.parent.name),
    					        false
    					    )
    					);
					}
					
				}
				//场景主事件为其它的时候
				else if(Event.event_type == 2 
					|| Event.event_type == 3
					|| Event.event_type == 4 
					|| Event.event_type == 5
					)
				{
					// Types 2, 3 and 4 need an equipped wing, fish or stealth item respectively,
					// where null or ID 0 counts as none, and show hint 575, 576 or 577 when it is
					// missing. Type 5 needs nothing, and other types do nothing.
					bool IsCanEvent = true;
					if(Event.event_type == 2)
					{
						if(hero.EquipArray[(int)EquipType.wing] == null || hero.EquipArray[(int)EquipType.wing].ID == 0)
						{
							IsCanEvent = false;
							GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(575));
						}
					}
					else if(Event.event_type == 3)
					{
						if(hero.EquipArray[(int)EquipType.Fish] == null || hero.EquipArray[(int)EquipType.Fish].ID == 0)
						{
							IsCanEvent = false;
							GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(576));
						}
					}
					else if(Event.event_type == 4)
					{
						if(hero.EquipArray[(int)EquipType.stealth] == null || hero.EquipArray[(int)EquipType.stealth].ID == 0)
						{
							IsCanEvent = false;
							GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(577));
						}
					}

					if(IsCanEvent)
					{
						LoadPanel.AddPanel("OtherEventPanel");
    					OtherEventPanel.Me.Init(
    					    EventID,
    					    Monster.CreateMonster(
    					        RaceInstanceID,
    					        int.Parse(btn.transform.parent.name),
    					        false
    					    )
    					);
					}
				}
			}
			else
			{
				// A model with no remaining count opens no panel and shows hint 353.
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(353));
			}
		}

	}

	//使用特殊道具：妖精球
	public void UseSpecialProp(int pType,int pID,UseSpecialPropDelegate UseSpecialPropCallBack)
	{
		// Stores the item and arms capture. A first check fails when no shown event targets the
		// item's monster; a second fails when the pet count is already at or above hero attribute
		// 36. The second is skipped once the first fails, so only one hint appears.
		hero.heroState.ElfballType = pType;
		hero.heroState.ElfballID = pID;
		hero.heroState.IsUseElfball = true;
		//判断本场景是否含有对应ID种族
		if(!FindMonsterID((int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1))
		{
			hero.heroState.IsUseElfball = false;
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(342));
		}
		//判断宠物存储是否达到上限
		if(hero.heroState.IsUseElfball && PetData.GetPetNum()>= Hero.GetHeroAttrib(36))
		{
			hero.heroState.IsUseElfball = false;
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(354));
		}

		// The callback gets the final flag before the banner is shown.
		UseSpecialPropCallBack(hero.heroState.IsUseElfball);

		if(hero.heroState.IsUseElfball)
		{
			InitSpecialPropUseUI();
		}
	}

	//寻找场景中是否含有对应ID的种族
	public bool FindMonsterID(int MonsterID)
	{
		// Searches only the shown events, so a monster in a still-hidden event does not count.
		for(int i = 0 ; i < EventIDList.Count ;i++)
		{
			CSV.instance_event_def Event = CSV.instance_event_def.Get(EventIDList[i]);
			if(MonsterID == Event.event_target)
			{
				return true;
			}
		}
		return false;
	}

	//初始化特殊道具使用界面
	void InitSpecialPropUseUI()
	{
		SpecialPropUseUI.gameObject.SetActive(true);
		int MonsterID = (int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
		SpecialPropUseUI.FindChild("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(373),DescFormat.GetDesc(CSV.monster_def.Get(MonsterID).monster_name))+ "\n" +
			DescFormat.GetWorldStockDesc(374);
		SpecialPropUseUI.FindChild("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
	}

	//点击使用特殊道具取消
	public void OnClcikSpecialPropUseUICancel()
	{
		SpecialPropUseUI.gameObject.SetActive(false);
		hero.heroState.IsUseElfball = false;
	}

	//点按场景部件
	public void OnClickWidget(GameObject btn)
	{
		//当时间结束时不进行刷新
		if(TimeSchedule.Me.GetIsTimeOut())
			return ;
		//如果触摸合理则继续。
		if(!ListenMouseClick.Me.GetButtonIsCanClick()|| IsMoveMap)
			return ;
		// btn is the widget Image, so its parent carries the widget ID.
		int ID = int.Parse(btn.transform.parent.name);
		//添加提示界面

		MapWidgetNature widget = PlayerData.Me.GetMapWidgetDic()[PlayerData.Me.GetHero().MoveState.MapID+""][ID+""];

		// Widgets already marked as used ignore clicks.
		if(!widget.IsUse)
		{
			CSV.part_respond_event_def Event = CSV.part_respond_event_def.Get(ID);
			// Types 1 and 2 open MapWidgetPanel_1, and every other type opens MapWidgetPanel_2.
			if(Event.type == 1 || Event.type == 2)
			{
				LoadPanel.AddPanel("MapWidgetPanel_1");
    			MapWidgetPanel_1.Me.Init(ID);
			}
			else
			{
				LoadPanel.AddPanel("MapWidgetPanel_2");
    			MapWidgetPanel_2.Me.Init(ID);
			}
		}
	}

	//点按碎片
	public void OnClickDebris(GameObject btn)
	{
		// btn is the debris clone itself, named with its record ID by InitDebris.
		int VolumeID_Debris = int.Parse(btn.name);
		//当时间结束时不进行刷新
		if(TimeSchedule.Me.GetIsTimeOut())
			return ;
		//如果触摸合理则继续。
		if(!ListenMouseClick.Me.GetButtonIsCanClick()|| IsMoveMap)
			return ;

		LoadPanel.AddPanel("DebrisInfoPanel");
		DebrisInfoPanel.Me.Init(VolumeID_Debris);
		
	}

	//退出按钮
	void OnClickExport()
	{
		//当时间结束时不进行刷新
		if (TimeSchedule.Me.GetIsTimeOut ())
			return;
		//如果触摸合理则继续。
		if (!ListenMouseClick.Me.GetButtonIsCanClick ())
			return;
			
		// Unlike the map element clicks, this does not check IsMoveMap.
		LoadPanel.AddPanel("ExitPanel");
	}

	//场景信息栏
	void OnClickSceneInfoBtn()
	{
		//当时间结束时不进行刷新
		if (TimeSchedule.Me.GetIsTimeOut ())
			return;
		//如果触摸合理则继续。
		if (!ListenMouseClick.Me.GetButtonIsCanClick ())
			return;

		LoadPanel.AddPanel("SceneInfoPanel");
		SceneInfoPanel.Me.Init(hero.MoveState.MapID);
	}
	#endregion 场景事件
	#endregion 内置
}
