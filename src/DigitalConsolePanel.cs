/*
 * Drives a two-state console panel. In the first state the player loads up to ten of a configured
 * material into each of three slots, and activates a slot when its count matches a digit sum of
 * the stored pocket-watch values. Once all three slots are activated, the second state shows
 * sunshine hints and lets a held prop start a timed dispersal. Start caches the UI nodes and calls
 * Init, which picks and redraws the state; activation attempts and successful prop use call Init
 * again. Update polls the slot buttons and refreshes the countdown, and loading, unloading and
 * prop use require the hero's start place ID to be -4.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DigitalConsolePanel : MonoBehaviour
{
    HeroInfo hero;
    Text TitleText;
    Transform HintTrans;
    Button WatchBtn;
    Button TrueBtn;
	Button RetBtn;

	//第二状态
	Button TrueBtn2;
	Button usePropBtn;


	ExplorationSchedule ThisExplorationSchedule;
	WorldBaseInfo WorldInfo;

	Transform MaterialTrans;
	Transform State_1;
	Transform State_2;

	/// <summary>
	/// Press trackers of Materials/1..3 in that order, so list index i is the slot index that
	/// ClickMaterial and LongClickMaterial receive.
	/// </summary>
	List<OnButtonPressed> ButtonList = new List<OnButtonPressed>();
	/// <summary>
	/// Time.time of the last away-from-place hint shown by a long press, used to show that hint at
	/// most once per second.
	/// </summary>
	float ClickHintST;

    // Use this for initialization
    void Start ()
    {
		// These three references must be set before Init and the handlers run, since they read
		// them without null checks.
		hero = PlayerData.Me.GetHero ();
		WorldInfo = PlayerData.Me.GetWorldInfo ();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule ();

		// Paths under 1 and 2 belong to the two state roots State_1 and State_2 that Init toggles
		// between.
		MaterialTrans = this.transform.FindChild ("1/Materials");
        TitleText = this.transform.FindChild("Title").GetComponent<Text>();
		HintTrans = this.transform.FindChild ("1/Hint");
		RetBtn = this.transform.FindChild("Ret").GetComponent<Button>();
		TrueBtn = this.transform.FindChild ("1/Button").GetComponent <Button>();
		WatchBtn = this.transform.FindChild("1/Watch").GetComponent<Button>();

		TrueBtn2 = this.transform.FindChild ("2/True").GetComponent <Button>();
		usePropBtn = this.transform.FindChild ("2/Prop").GetComponent <Button>();


		State_1 = this.transform.FindChild ("1");
		State_2 = this.transform.FindChild ("2");


		WatchBtn.transform.FindChild ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (609);

		TrueBtn.onClick.AddListener (OnClickBtn);
		TrueBtn2.onClick.AddListener (OnClickBtn);
		usePropBtn.onClick.AddListener (OnClickPropBtn);
		RetBtn.onClick.AddListener(OnClickRet);
		WatchBtn.onClick.AddListener(OnClickWatchBtn);

		// Child names run 1 to 3 while list indices start at 0, so Materials/1 becomes index 0.
		for (int i = 1; i <= 3; i++) {
			ButtonList.Add (MaterialTrans.FindChild (i + "").GetComponent<OnButtonPressed> ());
		}

		// Init uses every cached field above, so it must run after all lookups.
		Init ();
    }

	void Init()
	{
		TitleText.text = DescFormat.GetWorldStockDesc (276);

		// The second state is shown only when all three slots are activated; any unactivated slot
		// keeps the loading view.
		if (ThisExplorationSchedule.IsActivateDigitalDesk_1 && ThisExplorationSchedule.IsActivateDigitalDesk_2 &&
			ThisExplorationSchedule.IsActivateDigitalDesk_3) {
			InitState_2 ();
		} else {
			InitState_1 ();
		}
	}

	void InitState_1()
	{
		State_2.gameObject.SetActive (false);
		State_1.gameObject.SetActive (true);

		//材料名字
		SetMaterialBtnName();

		//材料信息
		SetMaterialInfo ();

		//按钮名字
		if (hero.MoveState.StartPlaceID == -4) {
			// At place -4 the button shows text 111, elsewhere 167; OnClickBtn uses the same test
			// to either just close or also send the hero to place -4.
			TrueBtn.transform.FindChild ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
		} else {
			TrueBtn.transform.FindChild ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (167);
		}

		//提示文字
		HintTrans.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(277);
		HintTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(278);
		HintTrans.FindChild("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(279);
	}

	void InitState_2()
	{
		//第二状态
		State_2.gameObject.SetActive (true);
		State_1.gameObject.SetActive (false);

		//文本
		State_2.FindChild ("1").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (284);

		State_2.FindChild ("2").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (285);

		// Placeholder {0} of description 286 receives the stored Sunshine_Hour.
		State_2.FindChild ("3").GetComponent<Text> ().text = string.Format(DescFormat.GetWorldStockDesc (286),ThisExplorationSchedule.Sunshine_Hour);

		//按钮
		if (hero.MoveState.StartPlaceID == -4) {
			TrueBtn2.transform.FindChild ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
		} else {
			TrueBtn2.transform.FindChild ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (167);
		}


		//驱雾
		if (ThisExplorationSchedule.IsDisperse == true) {
			State_2.FindChild ("4").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (305);

			// Remaining time is the duration in hours times 3600 minus world time elapsed since
			// the start, e.g. 2 hours started at 1000 with world time 4600 gives 7200 - 3600 =
			// 3600; both times are strings parsed here, so a non-numeric value throws
			// FormatException.
			long TheTime = (long)ThisExplorationSchedule.DisperseContinueTime * 3600 - (long.Parse (WorldInfo.WorldTime) - long.Parse (ThisExplorationSchedule.DisperseStartTime));

			State_2.FindChild ("5").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (306) + TimeFormat.GetTimeFormat_2 (TheTime, "时分", string.Empty);
		} else {
			// With no active dispersal both countdown labels are blanked.
			State_2.FindChild ("4").GetComponent<Text> ().text = string.Empty;

			State_2.FindChild ("5").GetComponent<Text> ().text = string.Empty;
		}

		string str = string.Empty;
		// Three cases: no prop (106, 4) held gives 298, a held prop with CollectSunshine_Hour at
		// -1 gives 299, otherwise 300 formatted with that hour.
		int propNum = BackpackModule.GetPropNum (106, 4);
		if (propNum > 0) {
			if (ThisExplorationSchedule.CollectSunshine_Hour == -1) {
				str = DescFormat.GetWorldStockDesc (299);
			} else {
				str = string.Format(DescFormat.GetWorldStockDesc (300),ThisExplorationSchedule.CollectSunshine_Hour);
			}
		} else {
			str = DescFormat.GetWorldStockDesc (298);
		}
		State_2.FindChild ("PropHint").GetComponent<Text> ().text = str;

		usePropBtn.transform.FindChild ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (287);
	}
		
	/// <summary>
	/// Each slot shows text 281 and the Activate sprite once its flag is set, otherwise 280 and
	/// NoActivate; only the flags are read, not the counts.
	/// </summary>
	void SetMaterialBtnName()
	{
		if (ThisExplorationSchedule.IsActivateDigitalDesk_1) {
			MaterialTrans.FindChild ("1/Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (281);
			MaterialTrans.FindChild ("1/Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("Activate");
		} else {
			MaterialTrans.FindChild ("1/Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (280);
			MaterialTrans.FindChild ("1/Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("NoActivate");
		}

		if (ThisExplorationSchedule.IsActivateDigitalDesk_2) {
			MaterialTrans.FindChild ("2/Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (281);
			MaterialTrans.FindChild ("2/Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("Activate");
		} else {
			MaterialTrans.FindChild ("2/Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (280);
			MaterialTrans.FindChild ("2/Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("NoActivate");
		}

		if (ThisExplorationSchedule.IsActivateDigitalDesk_3) {
			MaterialTrans.FindChild ("3/Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (281);
			MaterialTrans.FindChild ("3/Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("Activate");
		} else {
			MaterialTrans.FindChild ("3/Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (280);
			MaterialTrans.FindChild ("3/Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("NoActivate");
		}

	}

	void SetMaterialInfo()
	{
		// Row 1 of digital_operator_def gives the material type and id of each slot; each slot
		// shows that material's icon, description 288 followed by the backpack count, the count
		// loaded into the slot, and the name. It runs after every load or unload so both numbers
		// stay current.
		CSV.digital_operator_def sh = CSV.digital_operator_def.Get (1);
		int materialtype = sh.position_1_material_type;
		int materialid = sh.position_1_material_id;
		MaterialTrans.FindChild ("1").GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (materialtype, materialid);
		MaterialTrans.FindChild ("1/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (288)+ BackpackModule.GetPropNum (materialtype, materialid);
		MaterialTrans.FindChild("1/Num").GetComponent<Text>().text = "" + ThisExplorationSchedule.DigitalDesk_1_num;
		MaterialTrans.FindChild("1/Name").GetComponent<Text>().text = "" + PropModule.GetPropName (materialtype, materialid);

		materialtype = sh.position_2_material_type;
		materialid = sh.position_2_material_id;
		MaterialTrans.FindChild ("2").GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (materialtype, materialid);
		MaterialTrans.FindChild ("2/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (288)+ BackpackModule.GetPropNum (materialtype, materialid);
		MaterialTrans.FindChild("2/Num").GetComponent<Text>().text = "" + ThisExplorationSchedule.DigitalDesk_2_num;
		MaterialTrans.FindChild("2/Name").GetComponent<Text>().text = "" + PropModule.GetPropName (materialtype, materialid);

		materialtype = sh.position_3_material_type;
		materialid = sh.position_3_material_id;
		MaterialTrans.FindChild ("3").GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (materialtype, materialid);
		MaterialTrans.FindChild ("3/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (288)+ BackpackModule.GetPropNum (materialtype, materialid);
		MaterialTrans.FindChild("3/Num").GetComponent<Text>().text = "" + ThisExplorationSchedule.DigitalDesk_3_num;
		MaterialTrans.FindChild("3/Name").GetComponent<Text>().text = "" + PropModule.GetPropName (materialtype, materialid);
	}

	//点击互动
	void ClickMaterial(int MaterialIndex)
	{
		//判断位置
		if (hero.MoveState.StartPlaceID == -4) {
			// A click loads one unit; index 0 and 1 map to slots 1 and 2, and any other index maps
			// to slot 3.
			CSV.digital_operator_def sh = CSV.digital_operator_def.Get (1);

			int MaterialType = 0;
			int MaterialID = 0;
			if (MaterialIndex == 0) {
				MaterialType = sh.position_1_material_type;
				MaterialID = sh.position_1_material_id;
			} else if (MaterialIndex == 1) {
				MaterialType = sh.position_2_material_type;
				MaterialID = sh.position_2_material_id;
			} else {
				MaterialType = sh.position_3_material_type;
				MaterialID = sh.position_3_material_id;
			}

			// The backpack must hold at least one of the slot's material, otherwise hint 191 is
			// shown.
			int PosNum = BackpackModule.GetPropNum (MaterialType, MaterialID);

			//判断数量
			if (PosNum > 0) {
				// An activated slot matches none of these branches, so the click changes no counts
				// but still refreshes the numbers.
				if (MaterialIndex == 0 && ThisExplorationSchedule.IsActivateDigitalDesk_1 == false) {
					// The cap is checked before adding, so a count of 9 still rises to 10 and the
					// next click shows hint 275; each added unit is removed from the backpack
					// first.
					if (ThisExplorationSchedule.DigitalDesk_1_num < 10) {
						BackpackModule.DeleteProp (MaterialType, MaterialID, 1);
						ThisExplorationSchedule.DigitalDesk_1_num +=1;
					} else {
						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (275));
					}
				} else if (MaterialIndex == 1 && ThisExplorationSchedule.IsActivateDigitalDesk_2 == false) {
					if (ThisExplorationSchedule.DigitalDesk_2_num < 10) {
						BackpackModule.DeleteProp (MaterialType, MaterialID, 1);
						ThisExplorationSchedule.DigitalDesk_2_num +=1;
					} else {
						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (275));
					}
				} else if (MaterialIndex == 2 && ThisExplorationSchedule.IsActivateDigitalDesk_3 == false) {
					if (ThisExplorationSchedule.DigitalDesk_3_num < 10) {
						BackpackModule.DeleteProp (MaterialType, MaterialID, 1);
						ThisExplorationSchedule.DigitalDesk_3_num +=1;
					} else {
						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (275));
					}
				}

				SetMaterialInfo ();

			} else {
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (191));
			}
		} else {
			GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (289));
		}
	}

	//长按互动
	void LongClickMaterial(int MaterialIndex)
	{
		//判断位置
		if (hero.MoveState.StartPlaceID == -4) {
			// A long press returns the slot's whole loaded count to the backpack at once.
			CSV.digital_operator_def sh = CSV.digital_operator_def.Get (1);

			int MaterialType = 0;
			int MaterialID = 0;
			int PosNum = 0;
			if (MaterialIndex == 0) {
				MaterialType = sh.position_1_material_type;
				MaterialID = sh.position_1_material_id;
			} else if (MaterialIndex == 1) {
				MaterialType = sh.position_2_material_type;
				MaterialID = sh.position_2_material_id;
			} else {
				MaterialType = sh.position_3_material_type;
				MaterialID = sh.position_3_material_id;
			}

			// Activated slots are skipped, and an empty slot leaves PosNum at 0 so nothing is
			// created.
			if (MaterialIndex == 0 && ThisExplorationSchedule.IsActivateDigitalDesk_1 == false) {
				if (ThisExplorationSchedule.DigitalDesk_1_num > 0) {
					PosNum = ThisExplorationSchedule.DigitalDesk_1_num;
					ThisExplorationSchedule.DigitalDesk_1_num = 0;
				}
			} else if (MaterialIndex == 1 && ThisExplorationSchedule.IsActivateDigitalDesk_2 == false) {
				if (ThisExplorationSchedule.DigitalDesk_2_num > 0) {
					PosNum = ThisExplorationSchedule.DigitalDesk_2_num;
					ThisExplorationSchedule.DigitalDesk_2_num = 0;
				}
			} else if (MaterialIndex == 2 && ThisExplorationSchedule.IsActivateDigitalDesk_3 == false) {
				if (ThisExplorationSchedule.DigitalDesk_3_num > 0) {
					PosNum = ThisExplorationSchedule.DigitalDesk_3_num;
					ThisExplorationSchedule.DigitalDesk_3_num = 0;
				}
			}

			//放入背包
			if (PosNum > 0) {
				// The whole count becomes one prop of that type and id; the slot count was already
				// set to 0 above.
				PropInfo propInfo = PropModule.CreatProp (MaterialType, MaterialID, PosNum);
				if (propInfo != null) {
					BackpackModule.PutInBackpack (propInfo);
				}
			}

			SetMaterialInfo ();
		} else {
			// Update may call this on consecutive frames while a press lasts, so ClickHintST
			// limits the hint to once per second.
			if (Time.time - ClickHintST > 1) 
			{
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (289));
				ClickHintST = Time.time;
			}
		}
	}

	public void OnClickActivateBtn(GameObject btn)
	{
		// The slot comes from the clicked button's parent name minus one, e.g. parent 2 gives
		// index 1, the minutes check; a non-integer name makes int.Parse throw, and no place check
		// is made here.
		int index = int.Parse (btn.transform.parent.name) - 1;
		
		//判断是否满足条件
		if (index == 0) {
			// The target is the sum of the two decimal digits, reduced by 10 when above 10: 23
			// gives 2 + 3 = 5, 19 gives 10 and stays, 59 gives 14 and becomes 4. Minutes and
			// seconds below use the same rule.
			int PocketWatch_Hour = ThisExplorationSchedule.PocketWatch_Hour/10 + ThisExplorationSchedule.PocketWatch_Hour%10;
			if (PocketWatch_Hour > 10) {
				PocketWatch_Hour -= 10;
			}
			
			if (ThisExplorationSchedule.DigitalDesk_1_num == PocketWatch_Hour) {
				ThisExplorationSchedule.IsActivateDigitalDesk_1 = true;
				// An activated slot never holds loaded items.
				ThisExplorationSchedule.DigitalDesk_1_num = 0;
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (282));
			} else {
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (283));
				// On a wrong count this returns the loaded items and clears the count, only at the
				// console; away from it the items stay in the slot.
				LongClickMaterial (index);
			}
		} else if (index == 1) {
			int PocketWatch_Minutes = ThisExplorationSchedule.PocketWatch_Minutes/10 + ThisExplorationSchedule.PocketWatch_Minutes%10;
			if (PocketWatch_Minutes > 10) {
				PocketWatch_Minutes -= 10;
			}

			if (ThisExplorationSchedule.DigitalDesk_2_num == PocketWatch_Minutes) {
				ThisExplorationSchedule.IsActivateDigitalDesk_2 = true;
				ThisExplorationSchedule.DigitalDesk_2_num = 0;
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (282));
			} else {
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (283));
				LongClickMaterial (index);
			}
		} else {
			int PocketWatch_Seconds = ThisExplorationSchedule.PocketWatch_Seconds/10 + ThisExplorationSchedule.PocketWatch_Seconds%10;
			if (PocketWatch_Seconds > 10) {
				PocketWatch_Seconds -= 10;
			}

			if (ThisExplorationSchedule.DigitalDesk_3_num == PocketWatch_Seconds) {
				ThisExplorationSchedule.IsActivateDigitalDesk_3 = true;
				ThisExplorationSchedule.DigitalDesk_3_num = 0;
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (282));
			} else {
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (283));
				LongClickMaterial (index);
			}
		}

		// Taskbar and panel are refreshed after every attempt, pass or fail; Init switches to the
		// second state once the last slot is activated.
		TaskbarModule.UpdateTaskbarState_Type103 ();

		Init ();
	}

	void OnClickBtn()
	{
		// At place -4 the button only closes the panel; elsewhere it clears the player state and
		// sets -4 as the move destination before closing.
		if (hero.MoveState.StartPlaceID == -4) {
			LoadPanel.ClosePanel(this.name) ;
		} else {
			Hero.SetPlayerState (PlayerState.None);
			Hero.SetMoveDestination(-4);
            LoadPanel.ClosePanel(this.name) ;
		}
	}
		
	void OnClickPropBtn()
	{
		// Dispersal needs place -4, at least one prop (106, 4), and a CollectSunshine_Hour that is
		// not -1 and equals Sunshine_Hour; each failed condition shows its own hint (289, 301,
		// 302, 303).
		if (hero.MoveState.StartPlaceID == -4) {
			int propNum = BackpackModule.GetPropNum (106, 4);
			if (propNum > 0) {
				if (ThisExplorationSchedule.CollectSunshine_Hour == -1) {
					GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (302));
				} else {
					if (ThisExplorationSchedule.CollectSunshine_Hour == ThisExplorationSchedule.Sunshine_Hour) {
						// Start time and duration from row 4 of riddle_def feed the countdown in
						// InitState_2 and Update.
						ThisExplorationSchedule.DisperseStartTime = WorldInfo.WorldTime; //成功之日起
						ThisExplorationSchedule.DisperseContinueTime = CSV.riddle_def.Get (4).dispel_mist_time;
						ThisExplorationSchedule.IsDisperse = true;
						// Resetting to -1 means a later attempt is rejected with hint 302 until a
						// new hour is recorded.
						ThisExplorationSchedule.CollectSunshine_Hour = -1;

						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (304));

						TaskbarModule.UpdateTaskbarState_Type104_109 (105);

						// Redraws the second state so the countdown labels appear.
						Init ();
					} else {
						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (303));
					}
				}

			} else {
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (301));
			}
		} else {
			GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (289));
		}

	}

	void OnClickRet()
	{
		LoadPanel.ClosePanel (this.name);
	}

	void OnClickWatchBtn()
	{
		// Adds PocketWatchPanel without closing this panel.
		LoadPanel.AddPanel ("PocketWatchPanel");
	}

    // Update is called once per frame
    void Update()
    {
		// Only the first slot reporting a press is handled each frame; state 1 is a click, 2 a
		// long press, other values are ignored.
		for (int i = 0; i < ButtonList.Count; i++) {
			int state = ButtonList [i].Getstate ();
			if (state == 1) {
				ClickMaterial (i);
				break;
			} else if (state == 2) {
				LongClickMaterial (i);
				break;
			}
		}

		//支线倒计时V1-8
		if (State_2.gameObject.activeSelf == true) {
			// Recomputed every frame with the same formula as InitState_2, only while the second
			// state is visible and a dispersal is active.
			if (ThisExplorationSchedule.IsDisperse == true) {
				long TheTime = (long)ThisExplorationSchedule.DisperseContinueTime * 3600 - (long.Parse (WorldInfo.WorldTime) - long.Parse (ThisExplorationSchedule.DisperseStartTime));

				State_2.FindChild ("5").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (306) + TimeFormat.GetTimeFormat_2 (TheTime, "时分", string.Empty);
			}
		}


    }
}
