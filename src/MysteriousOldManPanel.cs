/*
 * Drives a Unity UI panel that shows an exchange offer for a map widget. The player either trades
 * materials for a reward item or advances a training progress that pays the reward on its last
 * step. Init must run after Awake has cached the child transforms. It reads the event row for the
 * widget ID, then the special exchange row named by that row's type_para1, copies the reward type,
 * ID and count into fields, and builds the left, right and material sections. The count controls
 * set ExNum and rebuild the material list, which recomputes IsCanEx; OnClickEx reads both before
 * granting rewards and deleting materials.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 神秘老人面板界面逻辑
/// </summary>
public class MysteriousOldManPanel : MonoBehaviour {
	
	/// <summary>
	/// Backing field for Me, overwritten in each Awake, so Me refers to the most recently awakened
	/// panel.
	/// </summary>
	static MysteriousOldManPanel ms_me;
	public static MysteriousOldManPanel Me
	{
		get{ return MysteriousOldManPanel.ms_me; }
	}
	
	/// <summary>
	/// Reward type, ID and count are copied from SpecialTab in Init and read by every Init method
	/// and by OnClickEx.
	/// </summary>
	private int propType;
	private int propID;
	private int propNum;
	/// <summary>
	/// Upper bound handed to the input helpers when the count is increased or typed.
	/// </summary>
	private int ExMaxNum = 10000;
	/// <summary>
	/// Requested exchange count, starting at 1; in exchange mode it scales both reward and cost.
	/// Example: propNum 2, material need 3, ExNum 4 grants 8 items and deletes 12 materials.
	/// </summary>
	private int ExNum = 1;
	
	/// <summary>
	/// Recomputed by InitMaterial; becomes false as soon as any required amount exceeds what the
	/// backpack holds.
	/// </summary>
	private bool IsCanEx = true;
	
	private Text TitleText;
	private Transform CenterLeftTrans;
	private Transform CenterRightTrans;
	private Transform MaterialTrans;
	private Button ExBtn;
	private Button RetBtn;
	
	private MapWidgetNature ThisMapWidget;
	
	private InputField ExInput;
	
	/// <summary>
	/// Special exchange row chosen in Init; every later method reads it, so Init must run before
	/// them.
	/// </summary>
	private CSV.part_respond_exchange_special SpecialTab;
	
	void Awake()
	{
		ms_me = this;
		
		// These child paths must exist in the prefab; the input field sits inside the left
		// section's quantity group named 1.
		CenterLeftTrans = transform.FindChild("Center/Left");
		CenterRightTrans = transform.FindChild("Center/Right");
		MaterialTrans = transform.FindChild("Material");
		
		ExBtn = transform.FindChild("Button").GetComponent<Button>();
		RetBtn = transform.FindChild("Ret").GetComponent<Button>();
		
		TitleText = transform.FindChild("Title").GetComponent<Text>();
		
		ExInput = CenterLeftTrans.FindChild("1/InputField").GetComponent<InputField>();
	}
	
	// Use this for initialization
	void Start ()
	{
		// Listeners are added in Start, after Awake has already found both buttons.
		ExBtn.onClick.AddListener(OnClickEx);
		RetBtn.onClick.AddListener(OnClickRet);
	}

	//初始化信息
	public void Init(MapWidgetNature info)
	{
		ThisMapWidget = info;
		
		CSV.part_respond_event_def tab = CSV.part_respond_event_def.Get(ThisMapWidget.ID);
		
		TitleText.text = DescFormat.GetDesc(tab.name);
		
		// type_para1 of the event row is cast to int to select the special exchange row.
		SpecialTab = CSV.part_respond_exchange_special.Get((int)tab.type_para1);
		
		propType = SpecialTab.reward_auxiliary_type;
		propID =  SpecialTab.reward_auxiliary_id;
		propNum =  SpecialTab.reward_auxiliary_num;
		
		InitLeft();
		InitRight();
		InitMaterial();
	}
	
	/// <summary>
	/// 初始化左边
	/// </summary>
	private void InitLeft()
	{
		CenterLeftTrans.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(propType,propID);
		
		CenterLeftTrans.FindChild("Name").GetComponent<Text>().text = PropModule.GetPropName(propType,propID);
		
		CenterLeftTrans.FindChild("Type").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(221)+PropModule.GetPropTypeDesc(propType);
		
		CenterLeftTrans.FindChild("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100)+DescFormat.GetWorldStockDesc(45)+propNum;
		
		// exchange_type 1 shows quantity group 1 with the input reset to ExNum; any other value
		// shows training group 2 with its heart slots.
		if(SpecialTab.exchange_type == 1)
		{
			CenterLeftTrans.FindChild("1").gameObject.SetActive(true);
			CenterLeftTrans.FindChild("2").gameObject.SetActive(false);
			
			ExInput.text = ""+ExNum;
			(ExBtn).transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(222);
		}
		else
		{
			CenterLeftTrans.FindChild("1").gameObject.SetActive(false);
			CenterLeftTrans.FindChild("2").gameObject.SetActive(true);
			
			CenterLeftTrans.FindChild("2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(219);
			
			InitCultivationProgress();
			(ExBtn).transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(223);
		}
		
	}
	
	private void InitCultivationProgress()
	{
		// Slots 1 to train_star_num are shown, those at or below the widget Lv get Hearts_2 and
		// the rest Hearts_1. Example: train_star_num 3, Lv 1 gives slot 1 filled, slots 2 and 3
		// empty, slots 4 and 5 hidden by the second loop. Each step above 5 logs an error instead
		// of showing a slot.
		for(int i=1;i<=SpecialTab.train_star_num;i++)
		{
			if(i<=5)
			{
				CenterLeftTrans.FindChild("2/"+i).gameObject.SetActive(true); 
				if(i<=ThisMapWidget.Lv)
				{
					CenterLeftTrans.FindChild("2/"+i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Hearts_2");
				}
				else
				{
					CenterLeftTrans.FindChild("2/"+i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Hearts_1");
				}
			}
			else
			{
				Log.Error("表格数据培养进度大于5");
			}
		}
		
		if(SpecialTab.train_star_num<5)
		{
			for(int i=SpecialTab.train_star_num+1;i<=5;i++)
			{
				CenterLeftTrans.FindChild("2/"+i).gameObject.SetActive(false); 
			}
		}
	}
	

	/// <summary>
	/// 初始化右边
	/// </summary>
	private void InitRight()
	{
		// These reward types use the attribute layout in group 2; all other types use the text
		// description in group 1.
		if(propType == 103 || propType == 300 || propType == 301 || propType == 302 || propType == 303)
		{
			InitRight_2 ();
		}
		else
		{
			InitRight_1();
		}
	}
	
	/// <summary>
	/// 装备界面右边
	/// </summary>
	private void InitRight_1()
	{
		CenterRightTrans.FindChild("1").gameObject.SetActive(true);
		CenterRightTrans.FindChild("2").gameObject.SetActive(false);	
		
		Text desc = CenterRightTrans.FindChild("1/Scroll View/Viewport/Content/Text").GetComponent<Text>();
		
		// Type 102 lists attributes 1 to 35 from GetEquipAttrib, one line per positive value as
		// name plus red value, followed by a separator line and the item description.
		if(propType != 102)
		{
			desc.text = PropModule.GetPropDesc( propType,propID);
			
			if(propType == 100)
			{
				desc.text = desc.text + "\n\n<color=#ab0e0e>"+ DescFormat.GetWorldStockDesc(113)+DescFormat.GetWorldStockDesc(45)+DescFormat.GetDesc(CSV.food_def.Get(propID).food_function_desc)+"</color>";
			}
			else if(propType == 101)
			{
				desc.text = desc.text + "\n\n<color=#ab0e0e>"+ DescFormat.GetWorldStockDesc(113)+DescFormat.GetWorldStockDesc(45)+DescFormat.GetDesc(CSV.drug_def.Get(propID).drug_function_desc)+"</color>";
			}
			else if(propType == 3)
			{
				// For type 3 the auxiliary item's type_para1 names a monster; zero falls back to a
				// fixed text instead of a monster name.
				int monsterid = (int)CSV.item_auxiliary_def.Get(propID).type_para1;
				if(monsterid != 0)
				{
					desc.text = desc.text + "\n\n<color=#ab0e0e>"+ DescFormat.GetWorldStockDesc(97)+DescFormat.GetWorldStockDesc(45)+DescFormat.GetDesc(CSV.monster_def.Get(monsterid).monster_name)+"</color>";
				}
				else
				{
					desc.text = desc.text + "\n\n<color=#ab0e0e>"+ DescFormat.GetWorldStockDesc(97)+DescFormat.GetWorldStockDesc(45)+DescFormat.GetWorldStockDesc(98)+"</color>";
				}
			}
		}
		else
		{
			string ss = string.Empty;
			for(int i=1;i<=35;i++)
			{
				float val = PropModule.GetEquipAttrib(propID,i);
				if(val>0)
				{
					ss = ss+ DescFormat.GetDesc(CSV.role_attribute_def.Get(i).attribute_name)+ "  <color=#ab0e0e>+" +val+"</color>\n";
				}
			}
			ss += "----------------------------";
			
			desc.text = ss+"\n";
			desc.text = desc.text + PropModule.GetPropDesc( propType,propID);
		}
	}

	/// <summary>
	/// Reads a base attribute from PetData for type 103 and from DefendBuildModule for every other
	/// type, then returns the attribute name, separator text and value.
	/// </summary>
	private string GetAttribNumDesc(int AttribID)
	{
		float val = 0;
		
		if(propType == 103)
		{
			val = PetData.GetBaseAttrib(propID,AttribID);
		}
		else
		{
			val = DefendBuildModule.GetDefendBuildAttrib(propID,AttribID);
		}
		
		return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name)+DescFormat.GetWorldStockDesc(45)+val;
	}
	
	/// <summary>
	/// home_attack_type 1 and 2 map to their own texts; any other value, including 0, gets the
	/// third text.
	/// </summary>
	private string GetAttType()
	{
		int val = 0;
		
		if(propType == 103)
		{
			val = CSV.pet_def.Get(propID).home_attack_type;
		}
		else
		{
			val = CSV.building_def.Get(propID).home_attack_type;
		}
		
		if(val == 1)
		{
			return DescFormat.GetWorldStockDesc(86);
		}
		else if(val == 2)
		{
			return DescFormat.GetWorldStockDesc(87);
		}
		return DescFormat.GetWorldStockDesc(88);
	}
	
	/// <summary>
	/// 人物界面右边
	/// </summary>
	private void InitRight_2()
	{
		CenterRightTrans.FindChild("1").gameObject.SetActive(false);
		CenterRightTrans.FindChild("2").gameObject.SetActive(true);	
		
		Transform content = CenterRightTrans.FindChild("2/Scroll View/Viewport/Content");
		
		content.FindChild("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
		content.FindChild("Normal/1").GetComponent<Text>().text = GetAttribNumDesc(4);
		content.FindChild("Normal/2").GetComponent<Text>().text = GetAttribNumDesc(5);
		content.FindChild("Normal/3").GetComponent<Text>().text = GetAttribNumDesc(6);
		content.FindChild("Normal/4").GetComponent<Text>().text = GetAttribNumDesc(7);
		content.FindChild("Normal/5").GetComponent<Text>().text = GetAttribNumDesc(8);
		content.FindChild("Normal/6").GetComponent<Text>().text = GetAttribNumDesc(9);
		content.FindChild("Normal/7").GetComponent<Text>().text = GetAttribNumDesc(10);
		content.FindChild("Normal/8").GetComponent<Text>().text = GetAttribNumDesc(11);
		content.FindChild("Normal/9").GetComponent<Text>().text = GetAttribNumDesc(12);
		content.FindChild("Normal/10").GetComponent<Text>().text = GetAttribNumDesc(13);
		content.FindChild("Normal/11").GetComponent<Text>().text = GetAttribNumDesc(14);
		
		
		content.FindChild("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
		content.FindChild("Top/1").GetComponent<Text>().text = GetAttribNumDesc(15);
		content.FindChild("Top/2").GetComponent<Text>().text = GetAttribNumDesc(16);
		// These rows append Hero.GetHeroAttrib of the following attribute ID, wrapped in
		// description texts 49 and 50.
		content.FindChild("Top/3").GetComponent<Text>().text = GetAttribNumDesc(17)+DescFormat.GetWorldStockDesc(49)+Hero.GetHeroAttrib(18)+DescFormat.GetWorldStockDesc(83)+DescFormat.GetWorldStockDesc(50);
		content.FindChild("Top/4").GetComponent<Text>().text = GetAttribNumDesc(19);
		content.FindChild("Top/5").GetComponent<Text>().text = GetAttribNumDesc(20)+DescFormat.GetWorldStockDesc(49)+Hero.GetHeroAttrib(21)+DescFormat.GetWorldStockDesc(83)+DescFormat.GetWorldStockDesc(50);
		content.FindChild("Top/6").GetComponent<Text>().text = GetAttribNumDesc(22);
		content.FindChild("Top/7").GetComponent<Text>().text = GetAttribNumDesc(23)+DescFormat.GetWorldStockDesc(49)+Hero.GetHeroAttrib(24)+DescFormat.GetWorldStockDesc(83)+DescFormat.GetWorldStockDesc(50);
		content.FindChild("Top/8").GetComponent<Text>().text = GetAttribNumDesc(25);
		
		content.FindChild("Home/1").GetComponent<Text>().text =GetAttribNumDesc(1);
		content.FindChild("Home/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76)+DescFormat.GetWorldStockDesc(45)+GetAttType();
		content.FindChild("Home/3").GetComponent<Text>().text = GetAttribNumDesc(35);
		content.FindChild("Home/4").GetComponent<Text>().text = GetAttribNumDesc(34);
		
		content.FindChild("Desc").GetComponent<Text>().text = PropModule.GetPropDesc( propType,propID);
	}
	
	/// <summary>
	/// 初始化材料
	/// </summary>
	private void InitMaterial()
	{
		// Reset before checking so a count that failed earlier does not keep the button blocked
		// after the count drops.
		IsCanEx = true;
		
		MaterialTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(220);
		
		// A zero in the first required type means no materials; the slots are left untouched and
		// IsCanEx stays true.
		if(SpecialTab.need_auxiliary_type[0] != 0 )
		{
			for(int i=0;i<SpecialTab.need_auxiliary_type.Length;i++)
			{
				MaterialTrans.FindChild((i+1)+"").gameObject.SetActive(true);
				MaterialTrans.FindChild((i+1)+"").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(SpecialTab.need_auxiliary_type[i],SpecialTab.need_auxiliary_id[i]);
				MaterialTrans.FindChild((i+1)+"/Name").GetComponent<Text>().text = PropModule.GetPropName(SpecialTab.need_auxiliary_type[i],SpecialTab.need_auxiliary_id[i]);
				
				int havenum = BackpackModule.GetPropNum(SpecialTab.need_auxiliary_type[i],SpecialTab.need_auxiliary_id[i]);
				int needbidnum = SpecialTab.need_auxiliary_num[i];
				// Only exchange mode multiplies by ExNum; a training step always costs one set of
				// materials.
				if(SpecialTab.exchange_type == 1)
				{
					needbidnum = needbidnum*ExNum;
				}
				
				
				if(needbidnum > havenum)
				{
					IsCanEx = false;
					MaterialTrans.FindChild((i+1)+"/Num").GetComponent<Text>().text = "<color=#ab0e0e>"+havenum+"/"+needbidnum+"</color>";
				}
				else
				{
					MaterialTrans.FindChild((i+1)+"/Num").GetComponent<Text>().text = havenum+"/"+needbidnum;
				}
			}
			
			// Hides the remaining slots up to three when the table lists fewer materials.
			for(int i=SpecialTab.need_auxiliary_type.Length;i<3;i++)
			{
				MaterialTrans.FindChild((i+1)+"").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 兑换栏加
	/// </summary>
	public void SellAdd()
	{
		// Every count change rebuilds the material list so IsCanEx and the red shortfall counts
		// match the new ExNum.
		ExNum = InputStringFormat.Input_Add(ExInput,ExMaxNum);
		
		InitMaterial();
	}
	
	/// <summary>
	/// 兑换栏减
	/// </summary>
	public void SellDelete()
	{
		// Decrease is clamped at 0, which makes an exchange click do nothing.
		ExNum = InputStringFormat.Input_Delete(ExInput,0);
		
		InitMaterial();
	}
	
	/// <summary>
	/// 兑换栏输入
	/// </summary>
	public void SellChange()
	{
		ExNum = InputStringFormat.Input_Change(ExInput,ExMaxNum,0);
		
		InitMaterial();
	}
	
	/// <summary>
	/// 兑换/培养
	/// </summary>
	private void OnClickEx()
	{
		// Relies on IsCanEx from the most recent InitMaterial call.
		if(IsCanEx)
		{
			if(SpecialTab.exchange_type == 1)//可以兑换
			{
				if(ExNum>0)
				{
					// The reward is added and the task bar updated before the scaled materials are
					// deleted, then the list is rebuilt to show the new stock.
					DropModule.AddDropProp(propType,propID,propNum*ExNum);
					
					TaskbarModule.UpdateTaskbarState_Type3(propType,propID,propNum*ExNum);
					
					//消耗材料
					for(int i=0;i<SpecialTab.need_auxiliary_type.Length;i++)
					{
						BackpackModule.DeleteProp(SpecialTab.need_auxiliary_type[i],SpecialTab.need_auxiliary_id[i],SpecialTab.need_auxiliary_num[i]*ExNum);
					}
					
					InitMaterial();
					
					GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(562)+PropModule.GetPropName(propType,propID)+"*"+ExNum);
				}
			}
			else//培养进度
			{
				// Each training click costs one set of materials and raises Lv; when Lv reaches
				// train_star_num the reward is granted and Lv resets to 0. Example: train_star_num
				// 3, the first two clicks show hint 560, the third pays out.
				ThisMapWidget.Lv+=1;
				
				//消耗材料
				for(int i=0;i<SpecialTab.need_auxiliary_type.Length;i++)
				{
					BackpackModule.DeleteProp(SpecialTab.need_auxiliary_type[i],SpecialTab.need_auxiliary_id[i],SpecialTab.need_auxiliary_num[i]);
				}
				
				if(ThisMapWidget.Lv == SpecialTab.train_star_num)
				{
					DropModule.AddDropProp(propType,propID,propNum*ExNum);
					ThisMapWidget.Lv = 0;
					GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(561)+PropModule.GetPropName(propType,propID)+"*"+ExNum);
				}
				else
				{
					GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(560));
				}
				
				// Hearts and materials are redrawn because Lv and backpack counts just changed.
				InitCultivationProgress();
				InitMaterial();
			}
		}
		else
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
		}
	}
	
	/// <summary>
	/// 点击兑换材料
	/// </summary>
	/// <param name="btn"></param>
	public void OnClickMaterial(GameObject btn)
	{
		// Material buttons are named 1 to 3, mapped to array indexes 0 to 2; the name must parse
		// as an integer.
		int bid = int.Parse(btn.name)-1;
		LoadPanel.AddPanel("PropInfoPanel");
		PropInfoPanel.Me.Init(SpecialTab.need_auxiliary_type[bid],SpecialTab.need_auxiliary_id[bid],SpecialTab.need_auxiliary_num[bid],false,null,null,false);
	}
	
	/// <summary>
	/// 关闭界面
	/// </summary>
	private void OnClickRet()
	{
		// Closes the panel by this GameObject's name.
		LoadPanel.ClosePanel(name);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
