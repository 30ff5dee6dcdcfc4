/*
 * Shows one scene from the instance_def table: its distance from the hero's current place and the
 * conditions for passing it. Its main button drives travel or entry. Awake caches controls and the
 * hero, and Start sets the player state to SceneInfo and wires Ret. Init must be called with a
 * scene ID before the main or help buttons are used, since they read DestinationSceneID. The main
 * button's label and action follow the same three cases: scene map open, hero already at the
 * scene, or hero elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneInfoPanel : MonoBehaviour {
    private static SceneInfoPanel ms_me;

    private Text TitleText;
    private Text DescText;
    private Image SceneImage;
    private Button Btn;
    private Button Ret;

    private HeroInfo hero;
    private int DestinationSceneID;

    public static SceneInfoPanel Me {
        get {
            return ms_me;
        }
    }

    void Awake() {
        ms_me = this;
        // The hero object is captured once here, and Init and OnClickBtn read its MoveState at the
        // time of use.
        hero = PlayerData.Me.GetHero();
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        DescText = transform.FindChild("Desc").GetComponent<Text>();
        SceneImage = transform.FindChild("Image").GetComponent<Image>();
        Btn = transform.FindChild("Button").GetComponent<Button>();
        Ret = transform.FindChild("Ret").GetComponent<Button>();

    }

    // Use this for initialization
    void Start() {
        Hero.SetPlayerState(PlayerState.SceneInfo);
        Ret.onClick.AddListener(OnClickRet);
    }

    public void Init(int SceneID) {
        DestinationSceneID = SceneID;
        CSV.instance_def instance = CSV.instance_def.Get(SceneID);
        TitleText.text = DescFormat.GetDesc(instance.instance_name);
        DescText.text = DescFormat.GetDesc(instance.instance_desc);
        SceneImage.sprite = LoadSprite.GetMapView(instance.instance_resource + "");
        SceneImage.SetNativeSize();
        if (instance.drop_desc != "0") {
            DescText.text += "\n" + DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(instance.drop_desc);
        }

        if (hero.MoveState.StartPlaceID != SceneID) {
            // The map distance is scaled by distance_para / 100, so a raw distance of 250 with
            // distance_para 40 shows "100.0km".
            float Distance = GetSceneInfo.GetDistance(GetSceneInfo.GetPosition(hero.MoveState.StartPlaceID), GetSceneInfo.GetPosition(SceneID)) * instance.distance_para / 100f;
            transform.FindChild("Distation").gameObject.SetActive(true);
            transform.FindChild("Distation/Desc").GetComponent<Text>().text = Distance.ToString("f1") + "km";
        } else {
            transform.FindChild("Distation/Desc").GetComponent<Text>().text = "0.0km";
        }

        Transform tf = transform.FindChild("PassCondition");
        // Scene 1000 hides the pass-condition block entirely.
        if (SceneID != 1000) {
            // A first mark_event of 0 means no listed events: the Info rows are hidden and the
            // first description goes into Null instead.
            if (instance.mark_event[0] == 0) {
                tf.FindChild("Info").gameObject.SetActive(false);
                tf.FindChild("Null").GetComponent<Text>().text = DescFormat.GetDesc(instance.mark_event_desc[0]);
            } else {
                tf.FindChild("Null").GetComponent<Text>().text = string.Empty;
                tf.FindChild("Info").gameObject.SetActive(true);
                tf.gameObject.SetActive(true);
                tf.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(165);
                List<string> list = PassCondtionString();
                // Only four rows exist, so entries past the fourth are skipped; a row shows its
                // Help icon when mark_event_desc2 at that index is not "0".
                for (int i = 0; i < list.Count; i++) {
                    if (i < 4) {
                        tf.FindChild("Info/" + (i + 1)).GetComponent<Text>().text = list[i];
                        if (instance.mark_event_desc2[i] != "0") {
                            tf.FindChild("Info/" + (i + 1) + "/Help").gameObject.SetActive(true);
                        } else {
                            tf.FindChild("Info/" + (i + 1) + "/Help").gameObject.SetActive(false);
                        }
                    }
                }
                // Unused rows are blanked and their Help icons hidden, so text from an earlier
                // Init does not remain.
                for (int i = list.Count; i < 4; i++) {
                    tf.FindChild("Info/" + (i + 1)).GetComponent<Text>().text = string.Empty;
                    tf.FindChild("Info/" + (i + 1) + "/Help").gameObject.SetActive(false);
                }
            }
        } else {
            tf.gameObject.SetActive(false);
        }

        // The label matches the case OnClickBtn will take.
        if (LoadPanel.PanelIsActive("SceneMapPanel")) {
            Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        } else {
            if (hero.MoveState.StartPlaceID == SceneID) {
                Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);
            } else {
                Btn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
            }
        }
        // Each Init replaces the previous listener, so OnClickBtn runs once per click.
        Btn.onClick.RemoveListener(OnClickBtn);
        Btn.onClick.AddListener(OnClickBtn);
    }

    public Vector3 GetGuidePosition(int GuideID) {
        // Before Awake has cached Btn, a fixed far point is returned instead of the button
        // position.
        if (Btn != null) {
            return Btn.transform.position;
        } else {
            return new Vector3(-20000, -1000);
        }
    }

    private List<string> PassCondtionString() {
        List<string> list = new List<string>();
        CSV.instance_def info = CSV.instance_def.Get(DestinationSceneID);
        ExplorationSchedule schedule = PlayerData.Me.GetexplorationSchedule();

        if (info.mark_event[0] == 0) {
            list.Add(DescFormat.GetDesc(info.mark_event_desc[0]));
        } else {
            // Each event line is numbered from 1. It ends with one stock suffix when its ID is
            // among the player's passed events; otherwise it ends with another suffix inside a red
            // color tag.
            for (int i = 0; i < info.mark_event.Length; i++) {
                if (schedule.PassEventID.Contains(info.mark_event[i])) {
                    list.Add(DescFormat.GetDesc((i + 1) + "、" + info.mark_event_desc[i]) + DescFormat.GetWorldStockDesc(544));
                } else {
                    list.Add("<color=#ab0e0e>"+DescFormat.GetDesc((i + 1) + "、" + info.mark_event_desc[i]) + DescFormat.GetWorldStockDesc(545)+"</color>");
                }
            }
        }

        return list;
    }

    private void OnClickBtn() {
        if (!LoadPanel.PanelIsActive("SceneMapPanel")) {
            // At the destination the hero jumps into the scene. Elsewhere the panel closes first
            // and the scene becomes the move target. With the scene map open, the button only
            // closes the panel.
            if (hero.MoveState.StartPlaceID == DestinationSceneID) {
                MapJumpModule.MapJump(DestinationSceneID);
                LoadPanel.ClosePanel(name);
            } else {
                LoadPanel.ClosePanel(name);
                Hero.SetMoveDestination(DestinationSceneID);
            }
        } else {
            LoadPanel.ClosePanel(name);
        }
        if (ListenMouseClick.Me.GetButtonIsCanClick()) {

        }
    }

    private void OnClickRet() {
        // Closing is gated on ListenMouseClick; when it passes, the player state set in Start is
        // reset to None.
        if (ListenMouseClick.Me.GetButtonIsCanClick()) {
            LoadPanel.ClosePanel(name);
            Hero.SetPlayerState(PlayerState.None);
        }
    }

    /// <summary>
    /// Bound to the Help icons. The icon's parent row name "1"–"4" picks the mark_event_desc2
    /// entry, so Info/3/Help shows index 2 in ShowHintInfoPanel.
    /// </summary>
    public void OnClickHelp(GameObject btn) {
        CSV.instance_def info = CSV.instance_def.Get(DestinationSceneID);
        LoadPanel.AddPanel("ShowHintInfoPanel");
        ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), DescFormat.GetDesc(info.mark_event_desc2[int.Parse(btn.transform.parent.name)-1]),false);
    }
}
