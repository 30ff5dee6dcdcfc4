/*
 * Opens, queries and closes UI panels that live as direct children of the scene object named
 * Canvas, each found by the path "Canvas/" plus its name. AddPanel instantiates a prefab from
 * Resources "UIPanel/", stretches it over the canvas and places it in the sibling order just below
 * a marker panel chosen by a fixed priority. ClosePanel destroys an active panel, unloads unused
 * assets at most once every two seconds through the shared ST timestamp, and runs follow-up calls
 * for certain panels. Opening some listed panels sets the UI time speed parameter, and closing
 * them sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using ICSharpCode.SharpZipLib.Zip;

public class LoadPanel : MonoBehaviour
{
    /// <summary>
    /// Time.time of the last asset unload, shared by all calls to ClosePanel; it starts at zero, so
    /// no unload happens during the first two seconds of play.
    /// </summary>
    static float ST = 0;

    void Start()
    {

    }
    public static void AddPanel(string PanelName)
    {
        // GameObject.Find returns only active objects, so an inactive panel with this name is not
        // found here and a new copy is instantiated.
        if (GameObject.Find("Canvas/" + PanelName) == null)//判断是否已经有面板存在
        {
            //添加面板回应
            List<string> NoAudio = new List<string>(new string[] { "StatementPanel", "StartUIPanel", "MainPanel", "SceneMapPanel", "HomePanel", "WorldMapPanel", "ThunderPanel" });
            // Panels in NoAudio open without the AudioPanel UI sound; every other newly created
            // panel triggers it.
            if (!NoAudio.Contains(PanelName))
            {
                AudioPanel.Me.SetUIOverAudio();
            }

            GameObject CanvasSon = GameObject.Instantiate(Resources.Load<GameObject>("UIPanel/" + PanelName));
            // Renaming drops the "(Clone)" suffix that Instantiate adds, so later "Canvas/" + name
            // lookups and ClosePanel find this instance.
            CanvasSon.name = PanelName;
            CanvasSon.gameObject.SetActive(true);
            CanvasSon.transform.SetParent(GameObject.Find("Canvas").transform);
            CanvasSon.transform.localScale = Vector3.one;
            int Num = 0;
            CanvasSon.transform.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, Num, -Num);//自适应全屏幕
            CanvasSon.transform.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);//自适应全屏幕
            CanvasSon.transform.GetComponent<RectTransform>().anchorMin = Vector3.zero;
            CanvasSon.transform.GetComponent<RectTransform>().anchorMax = Vector3.one;
            SetFont.Me.SetText(CanvasSon.transform);

            //面板层级设置
            if (PanelName != "HomeInvasionHintPanel" && PanelName != "DeadPanel" && PanelName != "GuidePanel")
            {
                // SetParent made the panel the last child, which draws on top; each
                // SetSiblingIndex below moves it to a marker's index and pushes that marker up by
                // one. For example, with GameHintPanel at index 5 the new panel takes 5,
                // GameHintPanel moves to 6 and stays drawn above it.
                if (!PanelIsActive("DeadPanel"))
                {
                    //按照出现的优先级决定的
                    if (PanelName == "EscapeInfoPanel" && PanelIsActive("StoneDropPanel"))
                    {
                        CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/StoneDropPanel").transform.GetSiblingIndex());
                    }
                    else if (PanelName == "WorldMapPanel" || PanelName == "SceneMapPanel" || PanelName == "HomePanel")
                    {
                        CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/PlayerHandPanel").transform.GetSiblingIndex());
                    }
                    else if (PanelName == "ScreenPanel" || PanelName == "PausePanel" || PanelName == "DisplayImagePanel")
                    {
                        CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/GameHintPanel").transform.GetSiblingIndex());
                    }
                    else if (PanelName == "PropInfoPanel")
                    {    //优先设置为在家园革命窗口上面一层
                        if (PanelIsActive("HomeInvasionHintPanel"))
                        {
                            CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/GameHintPanel").transform.GetSiblingIndex());
                        }
                        else
                        {
                            CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/AudioPanel").transform.GetSiblingIndex());
                        }
                    }
                    else
                    {    //优先设置为在家园革命窗口下面一层
                        // While HomeInvasionHintPanel is active no index is set, so the panel
                        // stays last and draws above everything else.
                        if (!PanelIsActive("HomeInvasionHintPanel"))
                            CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/AudioPanel").transform.GetSiblingIndex());
                    }
                }
                else
                {
                    CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/GameHintPanel").transform.GetSiblingIndex());
                }

            }
            else
            {
                // For GuidePanel itself this check finds the instance just added, so it is moved
                // to its own index and stays on top.
                if (PanelIsActive("GuidePanel"))
                {
                    CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/GuidePanel").transform.GetSiblingIndex());
                }
                else
                {
                    CanvasSon.transform.SetSiblingIndex(GameObject.Find("Canvas/GameHintPanel").transform.GetSiblingIndex());
                }
            }

        }
        else
        {
            // Reached only when an active panel with this name already exists, so the panel stays
            // as it is, but the time-speed step below still runs.
            GameObject.Find("Canvas/" + PanelName).gameObject.SetActive(true);
        }

        //设置大窗口刷新时间
        List<string> BigPanel = new List<string>(new string[] { "MainTargetPanel", "PlayerInfoPanel", "DebrisPanel", "AchievementPanel", "SystemPanel", "ShopPanel", "HomeAdornmentPanel", "MapWidgetPanel_1", "MapWidgetPanel_2", "WalkerBusinessmanPanel", "MysteriousOldManPanel", "HomeInvasionHintPanel" });
        List<string> MidPanel = new List<string>(new string[] { "FightEventPanel", "OtherEventPanel" });
        // The para values from rows 13 and 14 of CSV.game_para are passed through unchanged.
        if (BigPanel.Contains(PanelName))
        {
            TimeSchedule.Me.SetUITimeSpeedPara(CSV.game_para.Get(13).para);
        }
        else if (MidPanel.Contains(PanelName))
        {
            TimeSchedule.Me.SetUITimeSpeedPara(CSV.game_para.Get(14).para);
        }
    }

    public static bool PanelIsActive(string PanelName)//判断窗口是否正在
    {
        GameObject panel = GameObject.Find("Canvas/" + PanelName);
        if (panel != null && panel.activeSelf == true)
        {
            return true;
        }
        return false;
    }
    public static void ClosePanel(string PanelName)
    {
        GameObject panel = GameObject.Find("Canvas/" + PanelName);
        // When the panel is absent or inactive nothing is destroyed, but the red hint refresh and
        // the time-speed reset below still run.
        if (panel != null && panel.activeSelf == true)
        {
            // Deactivating first hides the panel right away, because Destroy only takes effect at
            // the end of the frame.
            panel.SetActive(false);
            GameObject.Destroy(panel);
            // With ST at 10, a close at Time.time 11.5 skips the unload, while a close at 12.1
            // unloads and sets ST to 12.1.
            if (Time.time - ST > 2)
            {
                UnLoadAssets();
                ST = Time.time;
            }

            //面板关闭，怪物随境界类型随机刷新位置
            if (PanelName == "FightEventPanel" || PanelName == "OtherEventPanel" || PanelName == "MoveEventPanel_Fall" || PanelName == "DeadPanel")
            {
                //若面板关闭的时候玩家死了就不执行切换切换状态的操作
                if (PlayerData.Me.GetHero().Hp > 0)
                    Hero.SetMoveState();

                if (PanelIsActive("HomePanel"))
                    HomePanel.Me.SetIsOpenRoundModule(false);
            }

            //战斗/炼剑小游戏关闭界面，切换背景音乐
            if (PanelName == "FightEventPanel" || PanelName == "OtherEventPanel")
            {
                AudioPanel.Me.SetBGAudio("BG");
                AudioPanel.Me.SetWeatherAudio(PlayerData.Me.GetWorldInfo().WeatherID);
            }

        }

        //玩家面板红点提示
        if (PanelIsActive("MainPanel"))
        {
            MainPanel.Me.SetRedHint();
        }

        // This list also holds FightEventPanel and OtherEventPanel, which AddPanel sets from row
        // 14, so closing them also restores the speed to 1.
        List<string> BigPanel = new List<string>(new string[] { "MainTargetPanel", "PlayerInfoPanel", "DebrisPanel", "AchievementPanel", "SystemPanel", "ShopPanel", "HomeAdornmentPanel", "FightEventPanel", "OtherEventPanel", "MapWidgetPanel_1", "MapWidgetPanel_2", "WalkerBusinessmanPanel", "MysteriousOldManPanel", "HomeInvasionHintPanel" });
        if (BigPanel.Contains(PanelName))
        {
            TimeSchedule.Me.SetUITimeSpeedPara(1);
        }
    }

    public static Transform GetPanelTrans(string PanelName)
    {
        GameObject panel = GameObject.Find("Canvas/" + PanelName);
        if (panel != null && panel.activeSelf == true)
        {
            return panel.transform;
        }
        return null;
    }

    public static Transform GetCanvasTrans()//得到Canvas 的Transfrom
    {
        return GameObject.Find("Canvas").transform;
    }

    public static void UnLoadAssets()
    {
        Resources.UnloadUnusedAssets();
        //释放掉之后立即执行一次回收操作
        System.GC.Collect();
    }

    public static void ClearPanel()
    {
        List<string> InitPanel = new List<string>(new string[] { "PlayerHandPanel", "WeatherEffectPanel", "GameHintPanel", "HomePanel", "SceneMapPanel", "WorldMapPanel", "HomeBuildPlacePanel", "MainPanel", "DeadPanel", "AudioPanel", "GuidePanel" });
        Transform tf = GameObject.Find("Canvas").transform;
        // Destroy is deferred to the end of the frame, so child indices do not shift during the
        // loop and every child is visited.
        for (int i = 0; i < tf.childCount; i++)
        {
            //做清除操作时，除了界面中初始有的界面需要保留
            if (!InitPanel.Contains(tf.GetChild(i).name))
            {
                GameObject.Destroy(tf.GetChild(i).gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
