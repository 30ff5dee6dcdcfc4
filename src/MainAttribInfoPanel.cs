/*
 * Shows a detail panel for one of seven hero or world attributes, chosen by the integer passed to
 * Init. Types 1 to 3 draw the Type_2 layout: a value readout, a list of active buffs and a row of
 * quick-use food and drug icons. Types 4 to 7 draw the Type_1 layout: season, weather, temperature
 * or clock text. Awake must run before Init, because it caches the child transforms and the player
 * data references that every draw method reads. Clicking an icon opens PropInfoPanel with
 * UsePropCallback, which consumes one unit and redraws through Init, while Update redraws the
 * season, weather and clock views every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class MainAttribInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so Me returns the most recently awakened instance and null before any
	/// Awake has run.
	/// </summary>
	static private MainAttribInfoPanel ms_me;

	/// <summary>
	/// Stored by Init so that Update, ResetInfo and UsePropCallback can redraw the same view; it
	/// stays 0 until Init is called, so Update draws nothing before then.
	/// </summary>
	private int m_AttribType;

	private Transform Type_1;
	private Transform Type_2;

	private ScrollRect ScrollViewTrans;
	private Transform ContentTrans;

	private HeroInfo hero;
	private Backpack MyBackpack;

	private WorldBaseInfo WorldInfor;

	/// <summary>
	/// Entries are "class_id" strings such as "100_5": PropList holds props with a backpack count
	/// above zero and NullPropList those with zero, and InitPropList rebuilds both.
	/// </summary>
	private List<string> PropList = new List<string>();
	private List<string> NullPropList = new List<string>();
	/// <summary>
	/// Name of the last clicked icon, kept so UsePropCallback knows which prop the info panel was
	/// opened for.
	/// </summary>
	private string ClickPropName = string.Empty;
	//----------------------------------------------------------------------------
	static public MainAttribInfoPanel Me
	{
		get { return ms_me; }
	}

	void Awake()
	{
		ms_me = this;
		Type_1 = transform.FindChild("Type_1");
		Type_2 = transform.FindChild("Type_2");
		ScrollViewTrans = Type_2.FindChild("Scroll View").GetComponent<ScrollRect>();
		// Parent that InitType2BuffInfo clears and refills with cloned buff rows.
		ContentTrans = Type_2.FindChild("Scroll View/Viewport/Content");			
		// PlayerData is read once here, so every later draw goes through these cached references.
		hero = PlayerData.Me.GetHero();
		MyBackpack = PlayerData.Me.GetbackpackInfo();
		WorldInfor = PlayerData.Me.GetWorldInfo();
	}
//----------------------------------------------------------------------------------------------
	private void InitPropList(int type)
	{
		// Both lists are cleared first, so each call reflects only the current type and current
		// counts.
		PropList.Clear();
		NullPropList.Clear();
		foreach (KeyValuePair<int, CSV.food_def> _food_Info in CSV.food_def.ms_table)
		{
			// type is 1-based, so type 1 reads quick_use_type[0]; a row appears for every type
			// where its flag equals 1.
			if (_food_Info.Value.quick_use_type[type - 1] == 1)	//health_1  qucik_use
			{
				int Num = BackpackModule.GetPropNum(100, _food_Info.Value.id);
				if (Num > 0)
				{
					// Food rows are tagged with class 100 and drug rows with class 101; entries
					// follow table enumeration order, foods before drugs.
					PropList.Add(100 + "_" + _food_Info.Value.id);
				}
				else
				{
					NullPropList.Add(100 + "_" + _food_Info.Value.id);
				}
			}
		}

		foreach (KeyValuePair<int, drug_def> _drug_Info in drug_def.ms_table)
		{
			if (_drug_Info.Value.quick_use_type[type - 1] == 1)	//health_1  qucik_use
			{
				int Num = BackpackModule.GetPropNum(101, _drug_Info.Value.id);
				if (Num > 0)
				{
					PropList.Add(101 + "_" + _drug_Info.Value.id);
				}
				else
				{
					NullPropList.Add(101 + "_" + _drug_Info.Value.id);
				}
			}
		}
	}
	//创建快捷栏图标
	private void CreatePropIcon()
	{
		// Old icons are removed before cloning so repeated Init calls do not stack duplicates;
		// in-stock props are cloned first, then out-of-stock ones.
		DeleteNoUsePanel.DeleteChild(Type_2.FindChild("Prop/Scroll View/Viewport/Content"));
		for (int i = 0; i < PropList.Count; i++)
		{
			// Splits the key back apart, so "101_7" yields class 101 and prop 7.
			int ClassID = int.Parse(PropList[i].Split('_')[0]);
			int PropID = int.Parse(PropList[i].Split('_')[1]);
			ClonePropItem(ClassID, PropID);
		}

		for (int i = 0; i < NullPropList.Count; i++)
		{
			int ClassID = int.Parse(NullPropList[i].Split('_')[0]);
			int PropID = int.Parse(NullPropList[i].Split('_')[1]);
			ClonePropItem(ClassID, PropID);
		}
	}
	//创建道具
	private void ClonePropItem(int propType, int propID)
	{
		// The clone is named "type_id", which is the format OnClickPropIcon parses back; its Num
		// label shows the live count, 0 for NullPropList entries.
		Transform newPropItem = Instantiate(Type_2.FindChild("Prop/PropItem"));
		newPropItem.SetParent(Type_2.FindChild("Prop/Scroll View/Viewport/Content"));
		newPropItem.gameObject.SetActive(true);
		newPropItem.localScale = Vector3.one;
		newPropItem.name = "" + propType + "_" + propID;
		newPropItem.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(propType, propID);
		newPropItem.FindChild("Image/Num").GetComponent<Text>().text = "" + BackpackModule.GetPropNum(propType, propID);
	}
//----------------------------------------------------------------------------------------------------
	public void Init(int AttribType)
	{
		// Stored before dispatch; a value outside 1 to 7 is still stored but draws nothing.
		m_AttribType = AttribType;
		if (AttribType == 1)
			InitHpInfo();
		else if (AttribType == 2)
			InitVigorInfo();
		else if (AttribType == 3)
			InitFoodInfo();
		else if (AttribType == 4)
			InitSeasonInfo();
		else if (AttribType == 5)
			InitWeatherInfo();
		else if (AttribType == 6)
			InitTempInfo();
		else if (AttribType == 7)
			InitTimeInfo();
	}

	public void InitHpInfo()
	{
		Type_1.gameObject.SetActive(false);
		Type_2.gameObject.SetActive(true);

		Type_2.FindChild("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Hp_Full");
		Type_2.FindChild("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_2.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27);
		// The cast truncates, so an Hp of 73.6 shows as "73/" followed by Hero.GetHeroAttrib(1).
		Type_2.FindChild("Info/Text").GetComponent<Text>().text = ((int)(hero.Hp)) + "/" + Hero.GetHeroAttrib(1);
		Type_2.FindChild("Desc/Desc").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(1).main_tips);

		InitPropList(1);
		Type_2.FindChild("Prop").gameObject.SetActive(true);
		CreatePropIcon();

		// Both injury states are passed; entries of 0 are skipped by InitType2BuffInfo.
		List<int> BuffID = new List<int>();
		BuffID.Add(hero.lifeAttribState.Inner_injuryState);
		BuffID.Add(hero.lifeAttribState.Outer_injuryState);
		InitType2BuffInfo(BuffID);
	}
	public void InitVigorInfo()
	{
		Type_1.gameObject.SetActive(false);
		Type_2.gameObject.SetActive(true);

		Type_2.FindChild("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Vigor_Full");
		Type_2.FindChild("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_2.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(28);
		// Appends the current vigor state's buff name, wrapped between stock texts 49 and 50.
		Type_2.FindChild("Info/Text").GetComponent<Text>().text = (int)(hero.Vigor) + "/" + Hero.GetHeroAttrib(2)
															  + DescFormat.GetWorldStockDesc(49) + 
															  DescFormat.GetDesc(role_attribute_buff.Get(hero.lifeAttribState.VigorState).attri_buff_name) 															  
															  + DescFormat.GetWorldStockDesc(50);
		Type_2.FindChild("Desc/Desc").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(2).main_tips);

		// Desc/Desc is set above, before this call, because InitType2BuffInfo blanks it whenever a
		// buff row is shown; reversing the order would lose that blanking.
		List<int> BuffID = new List<int>(); 
		BuffID.Add(hero.lifeAttribState.VigorState);
		InitType2BuffInfo(BuffID);

		InitPropList(2);
		Type_2.FindChild("Prop").gameObject.SetActive(true);
		CreatePropIcon();
	}
	public void InitFoodInfo()
	{
		Type_1.gameObject.SetActive(false);
		Type_2.gameObject.SetActive(true);

		Type_2.FindChild("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Food_Full");
		Type_2.FindChild("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_2.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(29);
		Type_2.FindChild("Info/Text").GetComponent<Text>().text = (int)(hero.Food) + "/" + Hero.GetHeroAttrib(3)
															  + DescFormat.GetWorldStockDesc(49) +
															  DescFormat.GetDesc(role_attribute_buff.Get(hero.lifeAttribState.FoodState).attri_buff_name)
															  + DescFormat.GetWorldStockDesc(50);
		Type_2.FindChild("Desc/Desc").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(3).main_tips);

		List<int> BuffID = new List<int>();
		BuffID.Add(hero.lifeAttribState.FoodState);
		InitType2BuffInfo(BuffID);

		InitPropList(3);
		Type_2.FindChild("Prop").gameObject.SetActive(true);
		CreatePropIcon();
	}

	public void InitWeatherInfo()
	{
		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);

		Text Content = Type_1.FindChild("Desc_1/Text").GetComponent<Text>();
		Type_1.FindChild("Desc_1").gameObject.SetActive(true);
		Type_1.FindChild("Desc_2").gameObject.SetActive(false);
		Type_1.FindChild("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Weather_" + WorldInfor.WeatherID);
		Type_1.FindChild("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_1.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(40);
		Type_1.FindChild("Info/Text").GetComponent<Text>().text = DescFormat.GetDesc(weather.Get(WorldInfor.WeatherID).weather_name);
		Content.text = DescFormat.GetDesc(weather.Get(WorldInfor.WeatherID).weather_desc);
		// Duration is in hours, and the elapsed seconds come from the parsed time strings: 2 hours
		// gives 7200, and 3000 elapsed seconds leaves 4200.
		long LeaveTime = WorldInfor.WeatherContinueTime * 60 * 60 - (long.Parse(WorldInfor.WorldTime) - long.Parse(WorldInfor.WeatherStartTime));
		if (LeaveTime < 0)
			LeaveTime = 0;
		// Appends the remaining time to the weather name written above.
		Type_1.FindChild("Info/Text").GetComponent<Text>().text = Type_1.FindChild("Info/Text").GetComponent<Text>().text
															  + DescFormat.GetWorldStockDesc(49) +
															   DescFormat.GetWorldStockDesc(662)+ TimeFormat.GetTimeFormat_2(LeaveTime,"时分")
															  + DescFormat.GetWorldStockDesc(50);
		// When no next weather is set (0), the current weather and its duration are written into
		// the shared WorldInfor, so the next-weather line shows the current weather.
		if (WorldInfor.NextWeatherID == 0)
		{
			WorldInfor.NextWeatherID = WorldInfor.WeatherID;
			WorldInfor.NextWeatherContinueTime = WorldInfor.WeatherContinueTime;
		}
		Type_1.FindChild("Info/NextInfo").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(661) + DescFormat.GetDesc(weather.Get(WorldInfor.NextWeatherID).weather_name);
	}

	public void InitSeasonInfo()
	{
		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);

		Text Content = Type_1.FindChild("Desc_1/Text").GetComponent<Text>();
		Type_1.FindChild("Desc_1").gameObject.SetActive(true);
		Type_1.FindChild("Desc_2").gameObject.SetActive(false);
		Type_1.FindChild("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("SeasonIcon_" + WorldInfor.SeasonID);
		Type_1.FindChild("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_1.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(39);
		Type_1.FindChild("Info/Text").GetComponent<Text>().text = DescFormat.GetDesc(season.Get(WorldInfor.SeasonID).season_name);
		Content.text = DescFormat.GetDesc(season.Get(WorldInfor.SeasonID).season_desc);
		// Duration is in days: 3 days gives 259200 seconds, less the seconds elapsed since
		// SeasonStartTime, clamped at 0 below.
		long LeaveTime = WorldInfor.SeasonContinueTime * 60 * 60 * 24- (long.Parse(WorldInfor.WorldTime) - long.Parse(WorldInfor.SeasonStartTime));
		if (LeaveTime < 0)
			LeaveTime = 0;
		// Ids above 54 wrap to 51, so season 54 is followed by 51.
		int nextID = WorldInfor.SeasonID + 1;
		if (nextID > 54)
			nextID = 51;
		Type_1.FindChild("Info/NextInfo").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(660), DescFormat.GetDesc(season.Get(nextID).season_name))
																	+ TimeFormat.GetTimeFormat_2(LeaveTime, "日时分");
	}
	public void InitTempInfo()
	{
		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);

		Text Content = Type_1.FindChild("Desc_1/Text").GetComponent<Text>();
		Type_1.FindChild("Desc_1").gameObject.SetActive(true);
		Type_1.FindChild("Desc_2").gameObject.SetActive(false);
		Type_1.FindChild("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("TempIcon");
		Type_1.FindChild("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_1.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(38);

		string temp;
		// Map 1000 reads the home temperature and every other map reads the outdoor one.
		if (hero.MoveState.MapID == 1000)
			temp = WorldInfor.Temperature_Home;
		else
			temp = WorldInfor.Temperature_Out;

		Content.text = DescFormat.GetWorldStockDesc(37);

		Type_1.FindChild("Info/Text").GetComponent<Text>().text = temp + "℃";
		// Only one temperature buff is shown, and the high-temperature state takes precedence over
		// the low one.
		if (hero.lifeAttribState.HightTempState != 0)
		{
			Type_1.FindChild("Info/Text").GetComponent<Text>().text = Type_1.FindChild("Info/Text").GetComponent<Text>().text +
															       DescFormat.GetWorldStockDesc(49) + 
																   DescFormat.GetDesc(role_attribute_buff.Get(hero.lifeAttribState.HightTempState).attri_buff_name)
															       + DescFormat.GetWorldStockDesc(50);
			InitType1BuffInfo(hero.lifeAttribState.HightTempState);
		}
		else if (hero.lifeAttribState.DownTempState != 0)
		{
			Type_1.FindChild("Info/Text").GetComponent<Text>().text = Type_1.FindChild("Info/Text").GetComponent<Text>().text +
																   DescFormat.GetWorldStockDesc(49) + 
																   DescFormat.GetDesc(role_attribute_buff.Get(hero.lifeAttribState.DownTempState).attri_buff_name)
															       + DescFormat.GetWorldStockDesc(50);
			InitType1BuffInfo(hero.lifeAttribState.DownTempState);
		}
	}

	/// <summary>
	/// Converts fractional hours to "HH:MM", so 6.5 gives "06:30" and 18.25 gives "18:15"; minutes
	/// are truncated, not rounded.
	/// </summary>
	string FloatToTime(float num)
	{
		int Hour = (int)num;
		int Minute = (int)((num - Hour) * 60);
		string result = string.Empty;
		if (Hour >= 10)
			result = result + string.Empty + Hour;
		else
			result = result + "0" + Hour;
		result = result + ":";
		if (Minute >= 10)
			result = result + string.Empty + Minute;
		else
			result = result + "0" + Minute;
		return result;
	}

	public void InitTimeInfo()
	{
		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);
		Type_1.FindChild("Desc_1").gameObject.SetActive(false);
		Type_1.FindChild("Desc_2").gameObject.SetActive(true);
		// Integer division gives the whole day count, followed by the time of day formatted from
		// the same seconds value.
		string WorldTimeText = string.Format(DescFormat.GetWorldStockDesc(30), long.Parse(WorldInfor.WorldTime) / Constant.DAY_SECOND)
			+ "      " + TimeFormat.GetTimeFormat_1(long.Parse(WorldInfor.WorldTime), "时分");

		season seasonData = season.Get(WorldInfor.SeasonID);

		string DayTime = FloatToTime(seasonData.day_time_begin) +  DescFormat.GetWorldStockDesc(54) + FloatToTime(seasonData.day_time_end);
		// Rows 61 and 62 of the day table supply the day and night texts respectively.
		string DayTitle = DescFormat.GetDesc(day.Get(61).day_name);
		string DayDesc = DescFormat.GetDesc(day.Get(61).day_desc);

		// Night is shown as running from the season's day end back round to its day begin.
		string NightTime = FloatToTime(seasonData.day_time_end) + DescFormat.GetWorldStockDesc(54) + FloatToTime(seasonData.day_time_begin);
		string NightTitle = DescFormat.GetDesc(day.Get(62).day_name);
		string NightDesc = DescFormat.GetDesc(day.Get(62).day_desc);

		Type_1.FindChild("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("TimeIcon");
		Type_1.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(41);
		Type_1.FindChild("Info/Text").GetComponent<Text>().text = WorldTimeText;
		Type_1.FindChild("Desc_2/1/Text").GetComponent<Text>().text = DayTitle + DescFormat.GetWorldStockDesc(45) + DayTime + "\n" + DayDesc;
		Type_1.FindChild("Desc_2/2/Text").GetComponent<Text>().text = NightTitle + DescFormat.GetWorldStockDesc(45) + NightTime + "\n" + NightDesc;
		Type_1.FindChild("Desc_2/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(55);
	}
//-------------------------------------------------------------------------
	private void InitType2BuffInfo(List<int> BuffID)
	{
		// Records whether at least one buff row was created.
		bool IsExist = false;
		DeleteNoUsePanel.DeleteChild(ContentTrans);
		for (int i = 0; i < BuffID.Count; i++)
		{
			// A state of 0, an id missing from the table, or a row whose is_disp is not 1 produces
			// no entry.
			if (BuffID[i] == 0)
				continue;
			role_attribute_buff BuffInfo = role_attribute_buff.Get(BuffID[i]);
			if (BuffInfo == null)
			{
				continue;
			}
			Transform BuffItem = Type_2.FindChild("BuffInfo");
			if (BuffInfo.is_disp == 1)
			{
				Transform newBuff = Instantiate(BuffItem);
				newBuff.gameObject.SetActive(true);
				newBuff.SetParent(ContentTrans);
				newBuff.localScale = Vector3.one;
				newBuff.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetLifeBuffIcon(BuffInfo.id);
				newBuff.FindChild("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(BuffInfo.attri_buff_name) + "    "
					+ DescFormat.GetWorldStockDesc(49) + DescFormat.GetDesc(BuffInfo.clear_tips) + DescFormat.GetWorldStockDesc(50);
				newBuff.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(BuffInfo.effect_desc);
				IsExist = true;
			}
		}
		// When any buff is shown, the general description is cleared so that only the buff text
		// remains.
		if (IsExist)
		{
			Type_2.FindChild("Desc/Desc").GetComponent<Text>().text = string.Empty;
		}
	}
	private void InitType1BuffInfo(int BuffID)
	{
		// Unlike the Type_2 version, this reuses the single BuffInfo object in place instead of
		// cloning it; callers pass only nonzero states.
		role_attribute_buff BuffInfo = role_attribute_buff.Get(BuffID);
		Transform BuffItem = Type_1.FindChild("BuffInfo");
		if (BuffInfo.is_disp == 1)
		{
			BuffItem.gameObject.SetActive(true);
			BuffItem.FindChild("Image").GetComponent<Image>().sprite = LoadSprite.GetLifeBuffIcon(BuffInfo.id);
			BuffItem.FindChild("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(BuffInfo.attri_buff_name) + "    "
				+ DescFormat.GetWorldStockDesc(49) + DescFormat.GetDesc(BuffInfo.clear_tips) + DescFormat.GetWorldStockDesc(50);
			BuffItem.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetDesc(BuffInfo.effect_desc);
			Type_1.FindChild("Desc_1/Text").GetComponent<Text>().text = string.Empty;
		}
	}
	//-------------------------------------------------------
	public void OnClickRet()
	{
		// The panel is closed by this GameObject's own name.
		LoadPanel.ClosePanel(name);
	}
//++++++++++++++++++++++++++++++++++
	public void OnClickPropIcon(GameObject btn)
	{
		// The clicked object's name is the "class_id" key that ClonePropItem assigned.
		ClickPropName = btn.name;
		int ClassID = int.Parse(ClickPropName.Split('_')[0]);
		int PropID = int.Parse(ClickPropName.Split('_')[1]);

		LoadPanel.AddPanel("PropInfoPanel");
		// Opens the info panel with the current count and routes its result back to
		// UsePropCallback.
		PropInfoPanel.Me.InitAttribProp(ClassID, PropID, BackpackModule.GetPropNum(ClassID, PropID), UsePropCallback);
	}
	void UsePropCallback(int info)
	{
		// Only result 1 acts; any other value is ignored.
		if (info == 1)//使用
		{
			int ClassID = int.Parse(ClickPropName.Split('_')[0]);
			int PropID = int.Parse(ClickPropName.Split('_')[1]);

			PropInfo Data = BackpackModule.GetProp(ClassID, PropID);
			// A missing prop or a zero count shows stock hint 564 instead of using the item.
			if (Data != null && Data.Num > 0)
			{

				PropModule.UseProp(Data);

				// With one unit left, using it empties the stack, so the key is dropped and the
				// info panel closed; otherwise the panel is refreshed with the count minus one,
				// because DeleteProp has not run yet.
				if (Data.Num == 1)
				{
					PropList.Remove(ClickPropName);
					LoadPanel.ClosePanel("PropInfoPanel");
				}
				else 
				{
					if (LoadPanel.PanelIsActive("PropInfoPanel"))
					{
						PropInfoPanel.Me.InitAttribProp(Data.Type, Data.ID, (BackpackModule.GetPropNum(ClassID, PropID) - 1), UsePropCallback);
					}
				}
				// The unit is removed only after UseProp, and Init then rebuilds the lists, icons
				// and readout from the new backpack counts.
				BackpackModule.DeleteProp(ClassID, PropID, 1);
				Init(m_AttribType);
			}
			else
			{
				//物品不足
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(564));
			}
		}
	}
//++++++++++++++++++++++++++++++++++++++++++

	public void ResetInfo()
	{
		// The four states are recomputed first, so both MainPanel's buff hints and this panel
		// redraw from fresh values.
		Hero.GetFoodState();
		Hero.GetVigorState();
		Hero.GetInterInjureState();
		Hero.GetOutInjureState();
		MainPanel.Me.InitBuffHint();
		Init(m_AttribType);
	}

	void Update()
	{
		// Season and weather views are rebuilt in full every frame, so their remaining-time text
		// keeps counting down.
		if (m_AttribType == 4)
		{
			InitSeasonInfo();
		}
		else if (m_AttribType == 5)
		{
			InitWeatherInfo();
		}
		else if (m_AttribType == 7)
		{
			// For the time view, only the clock text is refreshed; the day and night texts from
			// InitTimeInfo are left as they were.
			string WorldTimeText = string.Format(DescFormat.GetWorldStockDesc(30), long.Parse(WorldInfor.WorldTime) / Constant.DAY_SECOND)
			+ "    " + TimeFormat.GetTimeFormat_1(long.Parse(WorldInfor.WorldTime), "时分");
			Type_1.FindChild("Info/Text").GetComponent<Text>().text = WorldTimeText;
		}
	}
}
