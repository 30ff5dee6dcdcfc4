/*
 * Moves the hero between map places each frame, stepping a stored position toward the destination
 * at the hero's move speed. While travelling, it rolls for move events at the quarter, half and
 * three-quarter marks; an event of a handled type stops the hero and opens a fall or fight panel.
 * On reaching the destination it snaps to the end point, reports arrival and opens the panel that
 * matches the destination ID. The position is kept as strings in the hero's move state, and
 * nothing moves while TimeSchedule reports a timeout.
 */
using UnityEngine;

/// <summary>
/// 角色测试脚本
/// </summary>
public class PlayerMove : MonoBehaviour {
    private HeroInfo hero;
    private ExplorationSchedule ThisExplorationSchedule;

	void Start () {
        // Fetched in Start, so PlayerData must be ready by then.
        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
	}

    public void Init() {
    }

    private void SetUpMoveEvent(int EventID) {
        // Types below 6 open the fight panel and type 6 opens the fall panel, both after halting
        // movement. Any higher type does nothing, and the hero keeps moving.
        CSV.instance_event_def EDef = CSV.instance_event_def.Get(EventID);
        if (EDef.event_type == 6) {
            hero.MoveState.IsMoving = false;
            LoadPanel.AddPanel("MoveEventPanel_Fall");
            MoveEventPanel_Fall.Me.Init(EventID);
        }
        else if (EDef.event_type < 6) {
            hero.MoveState.IsMoving = false;
            LoadPanel.AddPanel("MoveEventPanel_Fight");
            MoveEventPanel_Fight.Me.Init(EventID);
        }
    }

    /// <summary>
    /// 检测并获取当前路程是否有移动时间
    /// </summary>
    private void FindMoveEvent(float nextDistance) {
        // distance is the whole trip length, so (distance - nextDistance) / distance is the
        // fraction travelled. For example, a 200-unit trip with 140 units left gives 0.3, which is
        // past the first 0.25 checkpoint.
        float distance = GetSceneInfo.GetDistance(GetSceneInfo.GetPosition(hero.MoveState.StartPlaceID), GetSceneInfo.GetPosition(hero.MoveState.DestinationID));
        // Checkpoints are tested in order, at most one per call. Each flag is set once its
        // threshold is passed, whether or not an event was found, so each checkpoint rolls only
        // once.
        if (!hero.MoveState.IsDetectionMoveEvent_1) {
            if ((distance - nextDistance) / distance > 0.25f) {
                int EventID = MoveEventModule.GetMoveEventID(hero.MoveState.DestinationID);
                if (EventID != 0) {
                    SetUpMoveEvent(EventID);
                }
                hero.MoveState.IsDetectionMoveEvent_1 = true;
            }
        }
        else if (!hero.MoveState.IsDetectionMoveEvent_2) {
            if ((distance - nextDistance) / distance > 0.5f) {
                int EventID = MoveEventModule.GetMoveEventID(hero.MoveState.DestinationID);
                if (EventID != 0) {
                    SetUpMoveEvent(EventID);
                }
                hero.MoveState.IsDetectionMoveEvent_2 = true;
            }
        }
        else if (!hero.MoveState.IsDetectionMoveEvent_3) {
            if ((distance - nextDistance) / distance > 0.75f) {
                int EventID = MoveEventModule.GetMoveEventID(hero.MoveState.DestinationID);
                if (EventID != 0) {
                    SetUpMoveEvent(EventID);
                }
                hero.MoveState.IsDetectionMoveEvent_3 = true;
            }
        }
    }

    /// <summary>
    /// 到达
    /// </summary>
    private void Arrive() {
        // Positive IDs are scene places; zero and negative IDs select special locations below.
        if (hero.MoveState.DestinationID > 0) {
            //在此打开sceneInfoPanel
            LoadPanel.AddPanel("SceneInfoPanel");
            SceneInfoPanel.Me.Init(hero.MoveState.DestinationID);
        }
        else if (hero.MoveState.DestinationID == -1) {
            // The tips panel takes priority over the tracker when the tracker result was viewed
            // and the world map shows a red point.
            if (ThisExplorationSchedule.IsViewTrackerResult && WorldMapPanel.Me.IsShowRedPoint()) {
                LoadPanel.AddPanel("PlayTipsPanel");
                PlayTipsPanel.Me.Init(DescFormat.GetWorldStockDesc(269), DescFormat.GetWorldStockDesc(265));
            }
            else {
                LoadPanel.AddPanel("TrackerPanel");
            }
        }
        else if (hero.MoveState.DestinationID == -2) {
            LoadPanel.AddPanel("EnergyLockPanel");
            EnergyLockPanel.Me.Init(1);
        }
        else if (hero.MoveState.DestinationID == -3) {
            LoadPanel.AddPanel("EnergyLockPanel");
            EnergyLockPanel.Me.Init(2);
        }
        else if (hero.MoveState.DestinationID == -4) {
            LoadPanel.AddPanel("DigitalConsolePanel");
        }
        else if (hero.MoveState.DestinationID == -5) {
            LoadPanel.AddPanel("BridgePanel");
        }
        else if (hero.MoveState.DestinationID <= -6 && hero.MoveState.DestinationID >= -9) {
            LoadPanel.AddPanel("TurtlesPanel");
            // IDs -6 to -9 map to turtle indices 1 to 4; for example, -7 gives 7 - 5 = 2.
            TurtlesPanel.Me.Init(-hero.MoveState.DestinationID - 5);
        }
        else if (hero.MoveState.DestinationID == -10) {
            LoadPanel.AddPanel("AltarsPanel");
        }
        else {
            //到达boss地点
            LoadPanel.AddPanel("BossInfoPanel");
            // Every other ID, such as -11, counts as a boss location and passes its negation, here
            // 11.
            BossInfoPanel.Me.Init(-hero.MoveState.DestinationID);
        }
    }

    void Update () {
        // Everything, including syncing the transform, is skipped while time is paused.
        if (!TimeSchedule.Me.GetIsTimeOut()) {
            if (hero.MoveState.IsMoving) {
                AudioPanel.Me.PlayMovAudio();
                if (!LoadPanel.PanelIsActive("ScreenPanel")) {
                    LoadPanel.AddPanel("ScreenPanel");
                }
                Vector2 endPos = GetSceneInfo.GetPosition(hero.MoveState.DestinationID);
                Vector2 endvPos = new Vector2(float.Parse(hero.MoveState.Position_x), float.Parse(hero.MoveState.Position_y));
                // The hero's move-speed attribute is scaled by game parameter 9 to get the
                // distance per second.
                float speed = Hero.GetHeroAttrib((int)enumAttrType.heroAttrMoveSpeed) * CSV.game_para.Get(9).para;
                // direction points from the destination back to the start, so subtracting it moves
                // the hero toward the destination.
                Vector2 direction = (GetSceneInfo.GetPosition(hero.MoveState.StartPlaceID) - endPos).normalized;
                Vector2 nextPos = endvPos - direction * speed * Time.deltaTime;
                float distance = GetSceneInfo.GetDistance(endvPos, endPos);
                float nextDistance = GetSceneInfo.GetDistance(nextPos, endPos);
                // No move events are rolled while the guide panel shows, but the hero still moves.
                if (!LoadPanel.PanelIsActive("GuidePanel")) {
                    FindMoveEvent(nextDistance);
                }

                // If the step doesn't bring the hero closer, it overshot. For example, 2 units
                // from the end with a 5-unit step lands 3 units past it, so the position snaps to
                // the end and arrival runs.
                if (distance > nextDistance) {
                    hero.MoveState.Position_x = "" + nextPos.x;
                    hero.MoveState.Position_y = "" + nextPos.y;
                }
                else {
                    hero.MoveState.Position_x = "" + endPos.x;
                    hero.MoveState.Position_y = "" + endPos.y;
                    Hero.PlayerIsArrive();
                    Arrive();
                }
            }
            else {
                // Runs on every idle frame, so ClosePanel and StopMoveAudio are called repeatedly.
                LoadPanel.ClosePanel("ScreenPanel");
                AudioPanel.Me.StopMoveAudio();
            }
            // The transform follows the stored string position every frame, moving or not.
            transform.localPosition = new Vector2(float.Parse(hero.MoveState.Position_x), float.Parse(hero.MoveState.Position_y));
        }
    }
}
