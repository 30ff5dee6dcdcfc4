/*
 * Drives a Unity hint panel for home invasions, showing one of four child states: a countdown and
 * preview before the invasion (State_1), a warning countdown (State_2), a loss report (State_3)
 * and a win report with rewards (State_4). Awake caches the child transforms and the player's
 * invasion and world info, and Start wires the buttons. Callers then pick a view through Init,
 * InitWin or InitFail, and each InitState_ method activates its own child and hides the other
 * three. Update re-renders the State_1 and State_2 countdowns against world time and calls Init
 * again when one runs out. Times are numeric strings, parsed with long.Parse on every use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class HomeInvasionHintPanel : MonoBehaviour {
  /// <summary>
  /// Singleton slot that Awake fills, so other code and the guide system can reach the live panel
  /// through Me; it stays null until the panel has awoken.
  /// </summary>
  private static HomeInvasionHintPanel ms_me = null;
  public static HomeInvasionHintPanel Me {
    get { return ms_me; }
  }

  private Text TitleText;
  private Transform State_1;
  private Transform State_2;
  private Transform State_3;
  private Transform State_4;
  private Button TrueBtn;
  private Button TargetBtn;
  private Button FormationBtn;

  private Transform HelpUI;
  private Button HelpBtn;
  private Button HelpTrueBtn;

  //家园入侵信息
  private HomeInvasionInfo hInvasionInfo;
  //世界信息
  private WorldBaseInfo WorldInfo;

  //奖励信息列表
  private List<string> DropInfoList;

  /// <summary>
  /// Looks up every child by its fixed name, so renaming any of "1" to "4", "Button", "Target",
  /// "Title", "HelpUI", "HelpBtn" or "Formation" in the prefab breaks the lookups made here.
  /// </summary>
  void Awake() {
    ms_me = this;

    State_1 = transform.FindChild("1");
    State_2 = transform.FindChild("2");
    State_3 = transform.FindChild("3");
    State_4 = transform.FindChild("4");

    TrueBtn = transform.FindChild("Button").GetComponent<Button>();
    TargetBtn = transform.FindChild("Target").GetComponent<Button>();
    TitleText = transform.FindChild("Title").GetComponent<Text>();

    HelpUI = transform.FindChild("HelpUI");
    HelpTrueBtn = HelpUI.FindChild("Button").GetComponent<Button>();
    HelpBtn = transform.FindChild("HelpBtn").GetComponent<Button>();

    // The invasion and world info are fetched once here, and every later method reads these cached
    // references.
    hInvasionInfo = PlayerData.Me.GethomeInvasion();

    WorldInfo = PlayerData.Me.GetWorldInfo();

    FormationBtn = transform.FindChild("Formation").GetComponent<Button>();

    TitleText.text = DescFormat.GetWorldStockDesc(229);
  }

  /// <summary>
  /// USE
  /// 添加监听事件
  /// </summary>
  void Start() {
    // The confirm button and the help dialog's button get the same label text, looked up by the
    // same description id.
    TrueBtn.onClick.AddListener(OnClickBtn);
    TrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

    TargetBtn.onClick.AddListener(OnClickTarget);
    TargetBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(32);

    HelpBtn.onClick.AddListener(OnClickHepBtn);
    HelpTrueBtn.onClick.AddListener(OnClickHelpTrueBtn);
    HelpTrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

    FormationBtn.onClick.AddListener(OnClickFormationBtn);
  }

  /// <summary>
  /// USE
  /// 获取对应类型目标类型名称
  /// </summary>
  /// <returns>The target type name.</returns>
  /// <param name="Type">Type.</param>
  private string GetTargetTypeName(int Type) {
    // Maps a 1-based target type onto consecutive description ids, so type 1 reads id 244 and type
    // 3 reads id 246.
    return DescFormat.GetWorldStockDesc(244 + Type - 1);
  }

  /// <summary>
  /// USE
  /// 初始化提示界面
  /// </summary>
  public void Init() {
    // The help dialog is hidden each time the panel is re-initialised, so it never carries over
    // from an earlier view.
    HelpUI.gameObject.SetActive(false);
    // While no invasion is running, the state is chosen by comparing world time with
    // NextHappenTime, and while one is running State_1 is shown without its countdown.
    if (hInvasionInfo.InvasionIsHappen == false) {
      // If world time is still before NextHappenTime, the invasion is pending and State_1 shows
      // the countdown to it.
      if (long.Parse(WorldInfo.WorldTime) < long.Parse(hInvasionInfo.NextHappenTime)) {
        InitState_1();
      } else if (long.Parse(WorldInfo.WorldTime) < long.Parse(hInvasionInfo.NextHappenTime) + hInvasionInfo.WarnTime * 3600 || hInvasionInfo.WarnTime < 0) {
        InitState_2();
      }
    } else {
        InitState_1();
    }
  }

  /// <summary>
  /// USE
  /// 初始化胜利界面
  /// </summary>
  public void InitWin() {
    // Home obstacles are cleared on both win and fail before the result state is built.
    HelpUI.gameObject.SetActive(false);
    MapLatticeData.ClearHomeObstacles();

    TitleText.text = DescFormat.GetWorldStockDesc(548);
    InitState_4();

    // Runs after InitState_4, then resets the durability of the type-7 build to its attribute-1
    // value, so the next invasion starts from that value.
    FunctionBuild DeforestBuild = BuildGenerate.GetFunctionBuildByType(7);
    DeforestBuild.Durable = (int)BuildGenerate.GetBuildAttrib(DeforestBuild, 1);
  }

  /// <summary>
  /// USE
  /// 初始化失败界面
  /// </summary>
  public void InitFail() {
    // Same sequence as InitWin, but with the fail title and State_3.
    HelpUI.gameObject.SetActive(false);
    MapLatticeData.ClearHomeObstacles();

    TitleText.text = DescFormat.GetWorldStockDesc(549);

    InitState_3();

    // This order matters: InitState_3 reads the damaged Durable to compute losses, so restoring it
    // before that call would always report no loss.
    FunctionBuild DeforestBuild = BuildGenerate.GetFunctionBuildByType(7);
    DeforestBuild.Durable = (int)BuildGenerate.GetBuildAttrib(DeforestBuild, 1);
  }

  /// <summary>
  /// Shows the pre-invasion view: countdown, monster and boss names, monster count, attack order
  /// and a panel that depends on the invasion count.
  /// </summary>
  private void InitState_1() {
    State_1.gameObject.SetActive(true);
    State_2.gameObject.SetActive(false);
    State_3.gameObject.SetActive(false);
    State_4.gameObject.SetActive(false);

    // For the first four invasions the Target button is shown and the confirm button moves to x =
    // 120 beside it; later, the confirm button is centred alone at x = 0.
    if (hInvasionInfo.InvasionTimes <= 4) {
      TargetBtn.gameObject.SetActive(true);
      TrueBtn.transform.localPosition = new Vector3(120, TrueBtn.transform.localPosition.y);
    } else {
      TargetBtn.gameObject.SetActive(false);
      TrueBtn.transform.localPosition = new Vector3(0, TrueBtn.transform.localPosition.y);
    }

    //============================================刷新状态1
    CSV.animal_attack_days_content AnimalContentCSV = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);
    // Row 1 of the attack definition table holds the per-invasion description fields used below.
    CSV.animal_attack_def AnimalAttackCSV = CSV.animal_attack_def.Get(1);

    // Remaining time until the invasion; the same difference is recomputed every frame in Update.
    long time = long.Parse(hInvasionInfo.NextHappenTime) - long.Parse(WorldInfo.WorldTime);

    // The countdown line appears only before the invasion starts, and is blanked while it is
    // running.
    if (hInvasionInfo.InvasionIsHappen == false) {
      State_1.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(230) + TimeFormat.GetTimeFormat_2(time, "日时分");

      // For invasions 2 to 5, when the task tips for the previous invasion are unfinished, an
      // extra description is appended; the same check picks the freeze branch below.
      if (hInvasionInfo.InvasionTimes > 1 && hInvasionInfo.InvasionTimes <= 5 && !TaskbarModule.TaskTipsIsFinish(hInvasionInfo.InvasionTimes - 1))
        State_1.FindChild("1").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(665);
    } else
        State_1.FindChild("1").GetComponent<Text>().text = "";

    // The boss name is appended only when boss_id is non-zero, so 0 means the content row has no
    // boss.
    State_1.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(231) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.monster_id).monster_name);
    if (AnimalContentCSV.boss_id != 0)
      State_1.FindChild("2").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(42) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.boss_id).monster_name) + "(Boss)";
    State_1.FindChild("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + hInvasionInfo.MonsterNum;

    // Joins the attack sequence with ">>", so a sequence of [1, 3] renders as the name for id 244,
    // then ">>", then the name for id 246; an empty sequence leaves the text empty.
    string AtkTargetStr = "";
    for (int i = 0; i < AnimalContentCSV.monster_attack_seq.Length; i++) {
      if (AtkTargetStr != "") AtkTargetStr += ">>";
      AtkTargetStr += GetTargetTypeName(AnimalContentCSV.monster_attack_seq[i]);
    }

    // Row "4" is always blanked in this state.
    State_1.FindChild("4").GetComponent<Text>().text = "";

    // Three exclusive layouts follow: child 7 with freeze text, row 5 with a plain description, or
    // child 6 with task progress.
    if (hInvasionInfo.InvasionTimes > 1 && hInvasionInfo.InvasionTimes <= 5 && !TaskbarModule.TaskTipsIsFinish(hInvasionInfo.InvasionTimes - 1)) {
      State_1.FindChild("5").GetComponent<Text>().text = "";
      State_1.FindChild("6").gameObject.SetActive(false);
      State_1.FindChild("7").gameObject.SetActive(true);

      string FreezeStr = "";
      // Invasion count n picks the freeze description that belongs to invasion n-1, so count 2
      // reads first_happen_freeze_desc.
      if (hInvasionInfo.InvasionTimes == 2) FreezeStr = DescFormat.GetDesc(AnimalAttackCSV.first_happen_freeze_desc);
      else if (hInvasionInfo.InvasionTimes == 3) FreezeStr = DescFormat.GetDesc(AnimalAttackCSV.second_happen_freeze_desc);
      else if (hInvasionInfo.InvasionTimes == 4) FreezeStr = DescFormat.GetDesc(AnimalAttackCSV.third_happen_freeze_desc);
      else if (hInvasionInfo.InvasionTimes == 5) FreezeStr = DescFormat.GetDesc(AnimalAttackCSV.forth_happen_freeze_desc);

      State_1.FindChild("7/Text").GetComponent<Text>().text = FreezeStr;
    }
    //超过4次，此时状态不同
    else if (hInvasionInfo.InvasionTimes > 4) {
      // From the fifth invasion on, the freeze and progress children are hidden and only the
      // content row's attack description is shown; a count of 5 gets here only when the previous
      // task tips are finished.
      State_1.FindChild("7").gameObject.SetActive(false);
      State_1.FindChild("6").gameObject.SetActive(false);
      State_1.FindChild("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(243) + DescFormat.GetDesc(AnimalContentCSV.animal_attack_desc);
    }
    //状态中
    else {
      // Reached for counts 1 to 4 when the freeze branch does not apply, and for counts of 0 or
      // below, which fall through to forth_happen_desc.
      State_1.FindChild("7").gameObject.SetActive(false);
      State_1.FindChild("6").gameObject.SetActive(true);

      string[] StrArray;
      if (hInvasionInfo.InvasionTimes == 1)
        StrArray = AnimalAttackCSV.first_happen_desc;
      else if (hInvasionInfo.InvasionTimes == 2)
        StrArray = AnimalAttackCSV.second_happen_desc;
      else if (hInvasionInfo.InvasionTimes == 3)
        StrArray = AnimalAttackCSV.third_happen_desc;
      else
        StrArray = AnimalAttackCSV.forth_happen_desc;

      // Progress comes back as "done/total", e.g. "2/5", and is split on '/'; index 0 is done and
      // index 1 is total.
      string[] StoarysArray = TaskbarModule.TaskTipsFinshProgress(hInvasionInfo.InvasionTimes).Split('/');
      State_1.FindChild("6/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(579);
      // When done reaches total, e.g. "5/5", a red marker is appended to the title line.
      if (int.Parse(StoarysArray[0]) >= int.Parse(StoarysArray[1]))
        State_1.FindChild("6/1").GetComponent<Text>().text += "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(663) + "</color>";
      State_1.FindChild("6/2").GetComponent<Text>().text = DescFormat.GetDesc(StrArray[0]) + DescFormat.GetWorldStockDesc(49) + StoarysArray[0] + "/" + StoarysArray[1] + DescFormat.GetWorldStockDesc(50);
      State_1.FindChild("6/3").GetComponent<Text>().text = DescFormat.GetDesc(StrArray[1]);
      State_1.FindChild("5").GetComponent<Text>().text = "";
    }

    State_1.FindChild("AttTargetTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(232);
    State_1.FindChild("AttTargetDesc").GetComponent<Text>().text = AtkTargetStr;
  }

  /// <summary>
  /// Shows the warning view; the Target button is hidden and the confirm button is centred.
  /// </summary>
  private void InitState_2() {
    State_1.gameObject.SetActive(false);
    State_2.gameObject.SetActive(true);
    State_3.gameObject.SetActive(false);
    State_4.gameObject.SetActive(false);

    TargetBtn.gameObject.SetActive(false);
    TrueBtn.transform.localPosition = new Vector3(0, TrueBtn.transform.localPosition.y);

    CSV.animal_attack_days_content AnimalContentCSV = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);

    //============================================刷新状态2
    if (hInvasionInfo.WarnTime > 0) {
      // Remaining warning time uses the table's animal_warn_time rather than
      // hInvasionInfo.WarnTime, e.g. next 1000, table value 2 and world time 5000 gives 1000 +
      // 7200 - 5000 = 2200.
      long time = long.Parse(hInvasionInfo.NextHappenTime) + CSV.animal_attack_def.Get(1).animal_warn_time * 3600 - long.Parse(WorldInfo.WorldTime);
      State_2.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(234);
      State_2.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(235) + TimeFormat.GetTimeFormat_2(time, "日时分");
    }
    //不提前提示
    else {
      // With WarnTime of 0 or below there is no countdown; a zero time is formatted and a fixed
      // suffix text is added.
      State_2.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(234);
      State_2.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(235) + TimeFormat.GetTimeFormat_2(0, "日时分") + DescFormat.GetWorldStockDesc(382);
    }

    // State_2 and the result states use description id 383 as the monster label, while State_1
    // uses 231.
    State_2.FindChild("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(383) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.monster_id).monster_name);
    if (AnimalContentCSV.boss_id != 0)
      State_2.FindChild("3").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(42) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.boss_id).monster_name) + "(Boss)";
    State_2.FindChild("4").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + hInvasionInfo.MonsterNum;
  }

  /// <summary>
  /// Builds the loss report: monster summary, attack order, per-building durability percentages and
  /// the item loss computed from the type-7 build.
  /// </summary>
  private void InitState_3() {
    State_1.gameObject.SetActive(false);
    State_2.gameObject.SetActive(false);
    State_3.gameObject.SetActive(true);
    State_4.gameObject.SetActive(false);


    // The result states always hide Target and centre the confirm button.
    TargetBtn.gameObject.SetActive(false);
    TrueBtn.transform.localPosition = new Vector3(0, TrueBtn.transform.localPosition.y);

    CSV.animal_attack_days_content AnimalContentCSV = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);
    State_3.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(383) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.monster_id).monster_name);
    if (AnimalContentCSV.boss_id != 0)
      State_3.FindChild("1").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(42) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.boss_id).monster_name) + "(Boss)";
    State_3.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + hInvasionInfo.MonsterNum;

    string AtkTargetStr = "";
    for (int i = 0; i < AnimalContentCSV.monster_attack_seq.Length; i++) {
      if (AtkTargetStr != "") AtkTargetStr += ">>";
      AtkTargetStr += GetTargetTypeName(AnimalContentCSV.monster_attack_seq[i]);
    }

    State_3.FindChild("AttTargetTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(232);
    State_3.FindChild("AttTargetDesc").GetComponent<Text>().text = AtkTargetStr;

    // Negative durability is clamped to 0 in a local copy, so the loss ratio below stays in [0, 1]
    // when Durable is at most its attribute value.
    FunctionBuild DeforestBuild = BuildGenerate.GetFunctionBuildByType(7);
    int DeforestDurable = DeforestBuild.Durable;
    if (DeforestDurable < 0) DeforestDurable = 0;

    string LostDeforestTxt = "";
    string PropLostTxt = "";

    //计算家园建筑损失
    //遍历家园建筑
    for (int i = 2; i <= 7; i++) {
      // Types 2 to 7 each fill a text child named after the type, "5/2" to "5/7", so the prefab
      // must hold all six.
      FunctionBuild temp = BuildGenerate.GetFunctionBuildByType(i);

      // Built buildings show durability as a truncated percentage of base_abrasion, e.g. Durable
      // 150 of 200 gives 75%.
      if (temp != null && temp.IsBuild == true) {
        CSV.device_def BuildCSV = CSV.device_def.Get(temp.ID);

        // Unlike the local clamp above, this writes 0 back onto the shared build object, so a
        // negative value does not survive this report.
        if (temp.Durable < 0)
          temp.Durable = 0;

        //存储家园的耐久
        State_3.FindChild("5/" + i).GetComponent<Text>().text = DescFormat.GetDesc(BuildCSV.device_name) + DescFormat.GetWorldStockDesc(45) + (int)(temp.Durable * 1.0f / BuildCSV.base_abrasion * 100) + "%";
      } else {
        // Unbuilt types read a placeholder device row at id 1000 + type - 1, e.g. type 2 reads
        // 1001, and always show 0%.
        CSV.device_def NotBuildCSV = CSV.device_def.Get(1000 + i - 1);
        State_3.FindChild("5/" + i).GetComponent<Text>().text = DescFormat.GetDesc(NotBuildCSV.device_name) + DescFormat.GetWorldStockDesc(45) + "0%";
      }
    }

    // Ratio of current to full durability, e.g. 30 of 120 gives 0.25; the divisor comes from the
    // same attribute InitFail restores afterwards.
    float param = DeforestDurable * 1.0f / (int)BuildGenerate.GetBuildAttrib(DeforestBuild, 1);
    // Item loss is computed only when the build is not at full durability, so a full build skips
    // PropLoss.
    if (param != 1.0f) {
      PropLostTxt = HomeInvasionModule.PropLoss(param);
    }

    // A ratio of 0 gets the base loss text alone; full and partial durability both append the same
    // extra text, and only full durability replaces the item loss with a fixed message.
    if (param == 0) {
      LostDeforestTxt = DescFormat.GetWorldStockDesc(237);
      State_3.FindChild("6").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(239) + "\n" + PropLostTxt;
    } else if (param == 1.0f) {
      LostDeforestTxt = DescFormat.GetWorldStockDesc(237) + DescFormat.GetWorldStockDesc(241);
      State_3.FindChild("6").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(239) + "\n" + DescFormat.GetWorldStockDesc(242);
    } else {
      LostDeforestTxt = DescFormat.GetWorldStockDesc(237) + DescFormat.GetWorldStockDesc(241);
      State_3.FindChild("6").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(239) + "\n" + PropLostTxt;
    }

    State_3.FindChild("4").GetComponent<Text>().text = LostDeforestTxt;
  }

  /// <summary>
  /// Builds the win report: monster summary, attack order, then the reward icons, and the rewards
  /// themselves are granted here.
  /// </summary>
  private void InitState_4() {
    State_1.gameObject.SetActive(false);
    State_2.gameObject.SetActive(false);
    State_3.gameObject.SetActive(false);
    State_4.gameObject.SetActive(true);

    TargetBtn.gameObject.SetActive(false);
    TrueBtn.transform.localPosition = new Vector3(0, TrueBtn.transform.localPosition.y);

    CSV.animal_attack_days_content AnimalContentCSV = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);
    State_4.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(383) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.monster_id).monster_name);
    if (AnimalContentCSV.boss_id != 0)
      State_4.FindChild("1").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(42) + DescFormat.GetDesc(CSV.monster_def.Get(AnimalContentCSV.boss_id).monster_name) + "(Boss)";
    State_4.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + hInvasionInfo.MonsterNum;

    string AtkTargetStr = "";
    for (int i = 0; i < AnimalContentCSV.monster_attack_seq.Length; i++) {
      if (AtkTargetStr != "") AtkTargetStr += ">>";
      AtkTargetStr += GetTargetTypeName(AnimalContentCSV.monster_attack_seq[i]);
    }

    State_4.FindChild("AttTargetTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(232);
    State_4.FindChild("AttTargetDesc").GetComponent<Text>().text = AtkTargetStr;
    State_4.FindChild("4").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(240);

    //展示奖励
    
    int DropID = 0;
    // From the fifth invasion on, or when this invasion's task tips are unfinished, the plain
    // drop_id is used; otherwise the charge_drop row is used.
    if (hInvasionInfo.InvasionTimes > 4
        || !TaskbarModule.TaskTipsIsFinish(hInvasionInfo.InvasionTimes))
      DropID = AnimalContentCSV.drop_id;
    else
      DropID = AnimalContentCSV.charge_drop;

    // The parsed list is kept in DropInfoList so OnClickRewardIcon can read the entry behind a
    // clicked icon.
    DropInfoList = DropModule.AnalysisDrop(DropID);

    Transform RewardList = State_4.FindChild("RewardList");
       
    // A null drop result leaves the reward slots as they were and grants nothing.
    if (DropInfoList != null) {
      for (int i = 0; i < DropInfoList.Count; i++) {
        // Slots are named "1" to "5" by 1-based position, so entry i goes to child i + 1.
        RewardList.FindChild("" + (i + 1)).gameObject.SetActive(true);

        // Each entry has '|'-separated key=value parts; the value of the first part is the type
        // and of the second the id, e.g. "a=2|b=15" gives type 2 and id 15.
        string[] StrArray = DropInfoList[i].Split('|');
        int DropType = int.Parse(StrArray[0].Split('=')[1]);
        int DropID2 = int.Parse(StrArray[1].Split('=')[1]);

        RewardList.FindChild("" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(DropType, DropID2);
      }

      // Hides the unused slots up to five, e.g. three rewards hide slots "4" and "5".
      for (int i = DropInfoList.Count; i < 5; i++) {
        RewardList.FindChild("" + (i + 1)).gameObject.SetActive(false);
      }
      // Granting follows display, so each InitWin call adds the drops again.
      DropModule.AddDropProp(DropInfoList);
    }    
  }

  /// <summary>
  /// USE
  /// 确认按钮
  /// </summary>
  private void OnClickBtn() {
    // Every click handler checks the shared click guard first, and a blocked click is dropped.
    if (ListenMouseClick.Me.GetButtonIsCanClick())
      LoadPanel.ClosePanel(name);
  }

  /// <summary>
  /// USE
  /// 前往消灭按钮
  /// </summary>
  private void OnClickTarget() {
    // Opens the achievement panel and moves it to the last sibling so it draws above this panel.
    if (ListenMouseClick.Me.GetButtonIsCanClick()) {
      LoadPanel.AddPanel("AchievementPanel");
      LoadPanel.GetPanelTrans("AchievementPanel").SetAsLastSibling();
    }
  }

  /// <summary>
  /// USE
  /// 图标点击事件
  /// </summary>
  /// <param name="btn">Button.</param>
  public void OnClickRewardIcon(GameObject btn) {
    // Reads DropInfoList from the last InitState_4 call, so it only works after a win view has
    // been built.
    if (ListenMouseClick.Me.GetButtonIsCanClick()) {
      // The clicked icon's name is its 1-based slot, so icon "3" maps to entry 2.
      int LogicID = int.Parse(btn.name) - 1;
      //监听按钮是否可按下
      LoadPanel.AddPanel("PropInfoPanel");

      // Same key=value format as in InitState_4, with the third part's value read as the amount.
      string[] StrArray = DropInfoList[LogicID].Split('|');
      int DropType = int.Parse(StrArray[0].Split('=')[1]);
      int DropID = int.Parse(StrArray[1].Split('=')[1]);
      int DropNum = int.Parse(StrArray[2].Split('=')[1]);

      PropInfoPanel.Me.Init(DropType, DropID, DropNum);
    }
  }

  /// <summary>
  /// Guide 102 points at the formation button and every other id at the confirm button; a missing
  /// button falls through to a far off-screen position.
  /// </summary>
  public Vector3 GetGuidePosition(int GuideID) {
    if (GuideID == 102) {
      if (FormationBtn != null)
        return FormationBtn.transform.position;
    } else {
      if (TrueBtn != null)
        return TrueBtn.transform.position;
    }
    //给了个负数，不让引导显示
    return new Vector3(-20000, -1000);
  }

  /// <summary>
  /// Fills the help dialog with three numbered sections from the current content row, each number
  /// followed by the same separator text.
  /// </summary>
  private void InitHelpUI() {
    CSV.animal_attack_days_content AnimalContentCSV = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);

    HelpUI.gameObject.SetActive(true);
    HelpUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(402);

    string Str = "1" + DescFormat.GetWorldStockDesc(666) + DescFormat.GetDesc(AnimalContentCSV.animal_attack_strategy_desc) +
      "\n\n2" + DescFormat.GetWorldStockDesc(666) + DescFormat.GetDesc(AnimalContentCSV.animal_attack_monster_desc) +
      "\n\n3" + DescFormat.GetWorldStockDesc(666) + DescFormat.GetWorldStockDesc(243) + DescFormat.GetDesc(AnimalContentCSV.animal_attack_desc);
   
    // Ordinary spaces become non-breaking spaces, so the Text component does not wrap lines at
    // them.
    if (Str.Contains(" ")) Str = Str.Replace(" ", "\u00A0");
    HelpUI.FindChild("Desc").GetComponent<Text>().text = Str;
  }

  /// <summary>
  /// Opens the help dialog; it stays until its own button hides it or the panel is re-initialised.
  /// </summary>
  private void OnClickHepBtn() {
    if (ListenMouseClick.Me.GetButtonIsCanClick()) {
      InitHelpUI();
    }
  }

  /// <summary>
  /// Closing the help dialog has no click-guard check, unlike the other handlers.
  /// </summary>
  private void OnClickHelpTrueBtn() {
    HelpUI.gameObject.SetActive(false);
  }

  /// <summary>
  /// Opens the image panel and hands it the formation sprite with index 1.
  /// </summary>
  private void OnClickFormationBtn() {
    if (ListenMouseClick.Me.GetButtonIsCanClick()) {
      LoadPanel.AddPanel("DisplayImagePanel");

      //图片（图集）
      DisplayImagePanel.Me.Init(LoadSprite.GetFormation(1));
    }
  }

  /// <summary>
  /// USER
  /// 更新
  /// </summary>
  void Update() {
    //滚动第1状态
    if (State_1.gameObject.activeSelf) {
      // Only a pending invasion ticks here; once it has started the State_1 text stays as Init
      // left it.
      long time = long.Parse(hInvasionInfo.NextHappenTime) - long.Parse(WorldInfo.WorldTime);
      if (hInvasionInfo.InvasionIsHappen == false) {
        // At zero or below, Init is called to re-evaluate, which moves the panel on to State_2 or
        // beyond.
        if (time > 0) {
          State_1.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(230) + TimeFormat.GetTimeFormat_2(time, "日时分");
          if (hInvasionInfo.InvasionTimes > 1 && hInvasionInfo.InvasionTimes <= 5 && !TaskbarModule.TaskTipsIsFinish(hInvasionInfo.InvasionTimes - 1))
            State_1.FindChild("1").GetComponent<Text>().text += "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(665) + "</color>";
        } else
          Init();
      }
    }
    //滚动第2状态
    else if (State_2.gameObject.activeSelf) {
      // With a positive WarnTime the warning counts down and calls Init at zero; otherwise the
      // fixed zero-time text is rewritten every frame.
      if (hInvasionInfo.WarnTime > 0) {
        long time = long.Parse(hInvasionInfo.NextHappenTime) + CSV.animal_attack_def.Get(1).animal_warn_time * 3600 - long.Parse(WorldInfo.WorldTime);
        if (time > 0)
          State_2.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(235) + TimeFormat.GetTimeFormat_2(time, "日时分");
        else
          Init();
      } else {
        State_2.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(235) + TimeFormat.GetTimeFormat_2(0, "日时分") + DescFormat.GetWorldStockDesc(382);
      }
    }
  }
}
