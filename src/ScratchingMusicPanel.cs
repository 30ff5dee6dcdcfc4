/*
 * Shows the riddle panel for riddle row 1, with its title, the count of its key item and the
 * butterfly progress. Start fills the fields and wires two buttons, both of which only close the
 * panel by its object name. Update rewrites the count with separator text 45 every frame and shows
 * progress as a two-decimal percentage, or 100.00% once IsShowButterfly is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class ScratchingMusicPanel : MonoBehaviour {

	//探索进度
	private ExplorationSchedule ThisExplorationSchedule;

	//世界的基础数据
	WorldBaseInfo winfo;
	
	//主角数据
	HeroInfo hero;

	//标题
	Text titleText;

	//道具数量
	Text PropNumText;

	//进度
	Text ProgressText;

	//鼓按钮
	Button TrueBtn;
	//退出按钮
	Button RetBtn;

	// Use this for initialization
	void Start () {
		hero = PlayerData.Me.GetHero();
		winfo = PlayerData.Me.GetWorldInfo();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		titleText = transform.FindChild("Title").GetComponent<Text>();
		PropNumText = transform.FindChild("PropNum").GetComponent<Text>();
		ProgressText = transform.FindChild("Progress").GetComponent<Text>();
		RetBtn = transform.FindChild("Ret").GetComponent<Button>();
		TrueBtn = transform.FindChild("Button").GetComponent<Button>();
		TrueBtn.onClick.AddListener(OnClickBtn);
		RetBtn.onClick.AddListener(OnClickRet);
		// Init needs the Text and Button references found above, so it runs last.
		Init();
	}

	//初始化
	public void Init()
	{
		titleText.text = DescFormat.GetDesc(CSV.riddle_def.Get(1).riddle_name);
		CSV.riddle_def Riddle = CSV.riddle_def.Get(1);
		// Init writes the name and count with no separator, and the next Update replaces it with
		// the separated form.
		int PropNum = BackpackModule.GetPropNum(Riddle.riddle_key_type,Riddle.riddle_key_id);
		PropNumText.text =PropModule.GetPropName(Riddle.riddle_key_type,Riddle.riddle_key_id) + PropNum;
		TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		TaskbarModule.UpdateTaskbarState_Type100();

	}

	//点击鼓
	void OnClickBtn()
	{
		LoadPanel.ClosePanel(name);
	}

	//点击退出按钮
	void OnClickRet()
	{
		LoadPanel.ClosePanel(name);
	}

	void Update()
	{
		CSV.riddle_def Riddle = CSV.riddle_def.Get(1);
		int PropNum = BackpackModule.GetPropNum(Riddle.riddle_key_type,Riddle.riddle_key_id);
		PropNumText.text =PropModule.GetPropName(Riddle.riddle_key_type,Riddle.riddle_key_id) + DescFormat.GetWorldStockDesc(45) + PropNum;
		if(!ThisExplorationSchedule.IsShowButterfly)
		{
			// ButterflyShowPara is stored as a string and parsed every frame; for example, "37.5"
			// displays as 37.50%.
			ProgressText.text = DescFormat.GetWorldStockDesc(384) + float.Parse(ThisExplorationSchedule.ButterflyShowPara).ToString("F2") + "%";
		}
		else
		{
			ProgressText.text = DescFormat.GetWorldStockDesc(384) + "100.00%";
		}
	}
}
