/*
 * Walks the player through a tracker in three steps kept on the exploration schedule. First an
 * item is put in, which sets IsPutInTracker and PutInTrackerTime. Then bio_track_time must pass,
 * and finally the result is viewed, which sets IsViewTrackerResult. State_1 covers the first two
 * steps and State_2 the viewed result. When the hero has a move destination (StartPlaceID other
 * than -1), the single button cancels the move instead of using the tracker.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrackerPanel : MonoBehaviour
{
    ExplorationSchedule ThisExplorationSchedule;
    WorldBaseInfo winfo;
    HeroInfo hero;
    Text titleText;
    Transform State_1, State_2;
    Button TrueBtn, RetBtn;


    void Start()
    {
        hero = PlayerData.Me.GetHero();
        winfo = PlayerData.Me.GetWorldInfo();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        titleText = transform.FindChild("Title").GetComponent<Text>();
        State_1 = transform.FindChild("1");
        State_2 = transform.FindChild("2"); 
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        TrueBtn = transform.FindChild("Button").GetComponent<Button>();
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        Init();
    }

    void Init()
    {
        titleText.text = DescFormat.GetWorldStockDesc(253);
        if (!ThisExplorationSchedule.IsViewTrackerResult)
        {
            InitState_1();
        }
        else
        {
            InitState_2();
        }
    }
    void InitState_1()
    {
        State_1.gameObject.SetActive(true); State_2.gameObject.SetActive(false);
        State_1.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(254);
        // Both texts are cleared first because only one of them gets new text below, and Update
        // calls this method repeatedly.
        State_1.FindChild("Hint").GetComponent<Text>().text = string.Empty;
        State_1.FindChild("Time").GetComponent<Text>().text = string.Empty;
        if (ThisExplorationSchedule.IsPutInTracker)
        {
            // Remaining time = bio_track_time * 3600 minus the time since the item went in.
            // Example: bio_track_time 2, put in at 1000, now 4000 gives 7200 - 3000 = 4200; from
            // 8200 on it is zero or less and the result is ready.
            long timeNum = CSV.riddle_pattern_def.Get(1).bio_track_time * 3600 - (long.Parse(winfo.WorldTime) - long.Parse(ThisExplorationSchedule.PutInTrackerTime));
            if (timeNum <= 0)
            {
                State_1.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(256);
                TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(262);
            }
            else
            {
                State_1.FindChild("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(255) + DescFormat.GetWorldStockDesc(49) + TimeFormat.GetTimeFormat_2(timeNum, "日时分", string.Empty) + DescFormat.GetWorldStockDesc(50);
                TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            }
        }
        else
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(263);
        }
        // Checked last so that, while the hero is moving, this label replaces whatever label was
        // set above.
        if (hero.MoveState.StartPlaceID != -1)
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
    }
    void InitState_2()
    {
        State_1.gameObject.SetActive(false); State_2.gameObject.SetActive(true);
        State_2.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(257);
        State_2.FindChild("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(258) + "\n" + DescFormat.GetWorldStockDesc(259);
        if (hero.MoveState.StartPlaceID != -1)
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
        else
        {
            TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }
    }

    void OnClickBtn()
    {
        if (hero.MoveState.StartPlaceID == -1)
        {
            if (!ThisExplorationSchedule.IsPutInTracker)
            {
                CSV.riddle_pattern_def csv = CSV.riddle_pattern_def.Get(1);
                int propNum = BackpackModule.GetPropNum(csv.bio_track_item_type, csv.bio_track_item_id);
                if (propNum > 0)
                {
                    // Takes exactly one item and stamps the current WorldTime string as the put-in
                    // time; without an item, only the hint is shown.
                    BackpackModule.DeleteProp(csv.bio_track_item_type, csv.bio_track_item_id, 1);
                    ThisExplorationSchedule.IsPutInTracker = true;
                    ThisExplorationSchedule.PutInTrackerTime = winfo.WorldTime;
                    InitState_1();
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(271));
                }
            }
            else if (!ThisExplorationSchedule.IsViewTrackerResult)
            {
                CSV.riddle_pattern_def TrackerCSV = CSV.riddle_pattern_def.Get(1);
                // Same countdown as InitState_1; the result is shown only once it reaches zero,
                // and an earlier press just closes the panel.
                long timeNum = TrackerCSV.bio_track_time * 3600 - (long.Parse(winfo.WorldTime) - long.Parse(ThisExplorationSchedule.PutInTrackerTime));
                if (timeNum <= 0)
                {
                    InitState_2();
                    // Once this flag is set, Init opens on State_2, and Update stops redrawing
                    // State_1 because InitState_2 has just hidden it.
                    ThisExplorationSchedule.IsViewTrackerResult = true;

                    TaskbarModule.UpdateTaskbarState_Type101();
                }
                else
                {
                    LoadPanel.ClosePanel(gameObject.name);
                }
            }
            else
            {
                LoadPanel.ClosePanel(gameObject.name);
            }
        }
        else
        {
            // Cancels the hero's current move by clearing the player state and setting the
            // destination to -1 before closing.
            Hero.SetPlayerState(PlayerState.None);
            Hero.SetMoveDestination(-1);
            LoadPanel.ClosePanel(gameObject.name);
        }
    }
    void OnClickRet()
    {
        LoadPanel.ClosePanel(gameObject.name);
    }

    void Update()
    {
        // Runs every frame; while State_1 is visible and an item is in, redrawing it keeps the
        // countdown text current and switches the label when time runs out.
        if (State_1.gameObject.activeSelf)
        {
            if (ThisExplorationSchedule.IsPutInTracker)//已放入取样器
            {
                InitState_1();
            }
        }
    }

}
