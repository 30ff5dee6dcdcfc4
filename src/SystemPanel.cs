/*
 * Runs a settings panel with two tabs, chosen by the two buttons under Tips. Tab 1 holds game
 * actions: achievements, leaderboard, quit, rating and sharing. Tab 2 holds music and sound
 * toggles, volume sliders and a language list. ClickTips holds the chosen tab, and Init redraws
 * the panel from it. Toggles, sliders and language picks write straight into the shared GameSystem
 * object, and SaveFile is called when the panel closes. A language change also relabels this panel
 * and refreshes several other panels if they are open.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemPanel : MonoBehaviour
{
    private Button languageBtn;
    private Transform languageListTrans;
    private Transform LanguageContent;
    private Transform TipsTrans;
    private Transform MusicTrans;
    private Transform GameTrans;
    private Button RetBtn;
    private Button MusicBtn;
    private Button SoundBtn;
    private Button AchievementBtn;
    private Button LeaderboadBtn;
    private Button QuitBtn;
    private Button EvaluateBtn;
    private Button ShareBtn;
    private Slider MusicVolumeSlider;
    private Slider SoundVolumeSlider;
    /// <summary>
    /// Selected tab, parsed from the clicked tip button's name. A value of 1 shows the game tab,
    /// and any other value shows the audio tab.
    /// </summary>
    private int ClickTips = 1;
    private GameSystem GSystem;

    private void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        TipsTrans = transform.FindChild("Tips");
        MusicTrans = transform.FindChild("Music");
        GameTrans = transform.FindChild("Game");
        AchievementBtn = GameTrans.FindChild("Achievement").GetComponent<Button>();
        LeaderboadBtn = GameTrans.FindChild("Leaderboard").GetComponent<Button>();
        QuitBtn = GameTrans.FindChild("Quit").GetComponent<Button>();
        EvaluateBtn = GameTrans.FindChild("Evaluate").GetComponent<Button>();
        ShareBtn = GameTrans.FindChild("Share").GetComponent<Button>();

        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        MusicBtn = MusicTrans.FindChild("1/Button").GetComponent<Button>();
        SoundBtn = MusicTrans.FindChild("2/Button").GetComponent<Button>();
        MusicVolumeSlider = MusicTrans.FindChild("1/Slider").GetComponent<Slider>();
        SoundVolumeSlider = MusicTrans.FindChild("2/Slider").GetComponent<Slider>();
        languageBtn = MusicTrans.FindChild("Language").GetComponent<Button>();
        languageListTrans = MusicTrans.FindChild("LanguageList");
        LanguageContent = languageListTrans.FindChild("Viewport/Content");

        SetLanguageName();
        languageBtn.onClick.AddListener(OnClickLanguageBtn);
        EvaluateBtn.onClick.AddListener(OnClickEvaluate);
        ShareBtn.onClick.AddListener(OnClickShare);
        RetBtn.onClick.AddListener(OnClose);
        MusicBtn.onClick.AddListener(OnClickMusicBtn);
        SoundBtn.onClick.AddListener(OnClickSoundBtn);
        QuitBtn.onClick.AddListener(OnClickQuitBtn);
        AchievementBtn.onClick.AddListener(OnClickAchievement);
        LeaderboadBtn.onClick.AddListener(OnClickRankListBtn);       

        AchievementBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(388);
        LeaderboadBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(401);
        QuitBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(731);
        EvaluateBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(691);
        ShareBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(699);
        // Slider listeners are attached before Init, so the slider assignments in InitMusic can
        // already fire the volume handlers.
        MusicVolumeSlider.onValueChanged.AddListener(MusicVolumeChange);
        SoundVolumeSlider.onValueChanged.AddListener(SoundVolumeChange);
        SetTipsName();
        Init();
        // The list starts collapsed. InitMusic also collapses it, but InitMusic only runs when tab
        // 2 is selected.
        languageListTrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Language IDs 0 to 2 map to stock texts 680 to 682, and any other ID gives an empty label.
    /// SetLanguageList uses the same 680 + ID rule.
    /// </summary>
    private string GetLanguageName(int ID)
    {
        if (ID == 0) return DescFormat.GetWorldStockDesc(680);
        if (ID == 1) return DescFormat.GetWorldStockDesc(681);
        if (ID == 2) return DescFormat.GetWorldStockDesc(682);
        return string.Empty;
    }

    private void SetLanguageName()
    {
        languageBtn.transform.FindChild("Text").GetComponent<Text>().text = GetLanguageName(GSystem.language);
    }

    private void SetTipsName()
    {
        // Tip buttons are found by the names "1" and "2", and each label uses stock text 649 + i.
        // The listener passes the button's name so OnClickTips can parse it back into the tab
        // number. tipBtn is declared inside the loop, so each lambda captures its own button.
        for (int i = 1; i <= 2; i++)
        {
            TipsTrans.FindChild(string.Empty + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(649 + i);
            var tipBtn = TipsTrans.FindChild(string.Empty + i).GetComponent<Button>();
            tipBtn.onClick.AddListener(() => OnClickTips(tipBtn.name));
        }
    }
    private void SetTipsImage()
    {
        // The selected tab gets the Btn_2 sprite and the other tab gets Btn_1.
        for (int i = 1; i <= 2; i++)
        {
            if (i == ClickTips)
            {
                TipsTrans.FindChild(string.Empty + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                TipsTrans.FindChild(string.Empty + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }

    private void Init()
    {
        SetTipsImage();
        if (ClickTips == 1)
        {
            InitGameinfo();
        }
        else
        {
            InitMusic();
        }
    }

    private void InitGameinfo()
    {
        GameTrans.gameObject.SetActive(true);
        MusicTrans.gameObject.SetActive(false);
        // Android shows Quit and hides Leaderboard, and every other platform does the reverse.
        // Rating and sharing stay hidden while StartUIPanel is active.
        if (Application.platform == RuntimePlatform.Android)
        {
            LeaderboadBtn.gameObject.SetActive(false);
            QuitBtn.gameObject.SetActive(true);
        }else
        {
            LeaderboadBtn.gameObject.SetActive(true);
            QuitBtn.gameObject.SetActive(false);
        }
        if (LoadPanel.PanelIsActive("StartUIPanel"))
        {
            EvaluateBtn.gameObject.SetActive(false);
            ShareBtn.gameObject.SetActive(false);
        }else
        {
            EvaluateBtn.gameObject.SetActive(true);
            ShareBtn.gameObject.SetActive(true);
        }
    }

    private void InitMusic()
    {
        MusicTrans.gameObject.SetActive(true);
        GameTrans.gameObject.SetActive(false);
        MusicTrans.FindChild("1/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(531);
        MusicTrans.FindChild("2/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(532);
        MusicTrans.FindChild("LanguageTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(679);
        languageListTrans.gameObject.SetActive(false);
        languageBtn.transform.FindChild("Down").gameObject.SetActive(true);
        languageBtn.transform.FindChild("Up").gameObject.SetActive(false);
        if (GSystem.IsOpenMusic)
        {
            MusicBtn.transform.FindChild("Image").gameObject.SetActive(true);
        }
        else
        {
            MusicBtn.transform.FindChild("Image").gameObject.SetActive(false);
        }

        if (GSystem.IsOpenSound)
        {
            SoundBtn.transform.FindChild("Image").gameObject.SetActive(true);
        }
        else
        {
            SoundBtn.transform.FindChild("Image").gameObject.SetActive(false);
        }
        // Volumes are stored as strings in GameSystem and parsed here. Assigning a different value
        // fires onValueChanged, which writes the same value back and calls SetVolume. The percent
        // label truncates, so 0.756 shows as 75%.
        MusicVolumeSlider.value = float.Parse(GSystem.MusicVolume);
        SoundVolumeSlider.value = float.Parse(GSystem.SoundVolume);
        MusicVolumeSlider.transform.parent.FindChild("Num").GetComponent<Text>().text = (int)(MusicVolumeSlider.value * 100) + "%";
        SoundVolumeSlider.transform.parent.FindChild("Num").GetComponent<Text>().text = (int)(SoundVolumeSlider.value * 100) + "%";
    }


    private void OnClickMusicBtn()
    {
        // Turning music off also stops playback at once, and turning it on starts it again. The
        // sound toggle below only flips its flag and checkmark.
        if (GSystem.IsOpenMusic)
        {
            GSystem.IsOpenMusic = false;
            MusicBtn.transform.FindChild("Image").gameObject.SetActive(false);
            AudioPanel.Me.StopAudioMusic();
        }
        else
        {
            GSystem.IsOpenMusic = true;
            MusicBtn.transform.FindChild("Image").gameObject.SetActive(true);
            AudioPanel.Me.PlayAudioMusic();
        }
    }

    private void OnClickSoundBtn()
    {
        if (GSystem.IsOpenSound)
        {
            GSystem.IsOpenSound = false;
            SoundBtn.transform.FindChild("Image").gameObject.SetActive(false);
        }
        else
        {
            GSystem.IsOpenSound = true;
            SoundBtn.transform.FindChild("Image").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the slider rather than the argument, which carries the same value. The value is stored
    /// through string concatenation so InitMusic can parse it back with float.Parse.
    /// </summary>
    private void MusicVolumeChange(float info)
    {
        GSystem.MusicVolume = string.Empty + MusicVolumeSlider.value;
        MusicVolumeSlider.transform.parent.FindChild("Num").GetComponent<Text>().text = (int)(MusicVolumeSlider.value * 100) + "%";
        AudioPanel.Me.SetVolume();
    }

    private void SoundVolumeChange(float info)
    {
        GSystem.SoundVolume = string.Empty + SoundVolumeSlider.value;
        SoundVolumeSlider.transform.parent.FindChild("Num").GetComponent<Text>().text = (int)(SoundVolumeSlider.value * 100) + "%";
        AudioPanel.Me.SetVolume();
    }

    private void OnClickTips(string btnName)
    {
        // btnName must parse as an int, or int.Parse throws. Init then redraws the tab images and
        // the chosen tab's contents.
        ClickTips = int.Parse(btnName);
        Init();
    }

    /// <summary>
    /// SaveFile runs on every close and is the only save call in this panel.
    /// </summary>
    private void OnClose()
    {
        LoadPanel.ClosePanel(name);
        PlayerData.Me.SaveFile();
    }
    
    private void OnClickAchievement()
    {
        LoadPanel.AddPanel("GameAchievementPanel");
    }

    private void OnClickRankListBtn()
    {
        LoadPanel.AddPanel("LeaderboardPanel");
        LeaderboardPanel.Me.Init(1);
    }

    private void OnClickLanguageBtn()
    {
        // Toggles the dropdown and swaps the Down and Up arrows. The item labels and the
        // current-language mark are rebuilt each time the list opens.
        if (languageListTrans.gameObject.activeSelf)
        {
            languageListTrans.gameObject.SetActive(false);
            languageBtn.transform.FindChild("Down").gameObject.SetActive(true);
            languageBtn.transform.FindChild("Up").gameObject.SetActive(false);
        }else
        {
            languageListTrans.gameObject.SetActive(true);
            languageBtn.transform.FindChild("Down").gameObject.SetActive(false);
            languageBtn.transform.FindChild("Up").gameObject.SetActive(true);
            SetLanguageList();
        }
    }

    private void SetLanguageList()
    {
        // Each list item's name must parse as an int language ID. It selects stock text 680 + ID
        // and shows the Image mark only on the item whose name matches GSystem.language.
        for (int i = 0; i < LanguageContent.childCount; i++)
        {
            LanguageContent.GetChild(i).FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(680 + int.Parse(LanguageContent.GetChild(i).name));
            if (LanguageContent.GetChild(i).name == string.Empty + GSystem.language)
            {
                LanguageContent.GetChild(i).FindChild("Image").gameObject.SetActive(true);
            }else
            {
                LanguageContent.GetChild(i).FindChild("Image").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Public so each list item can pass in its own GameObject, whose name is parsed as the new
    /// language ID. This panel's labels are rebuilt first, then the font, then each listed panel
    /// that is currently active, since their texts were set in the previous language.
    /// </summary>
    public void OnClickLanguageItem(GameObject btn)
    {
        GSystem.language = int.Parse(btn.name);
        SetLanguageName();
        languageListTrans.gameObject.SetActive(false);
        SetTipsName();
        InitMusic();
        SetFont.Me.SetNowFont();
        if (LoadPanel.PanelIsActive("StartUIPanel"))
        {
            StartUIPanel.Me.Init();
        }
        if (LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.ReSetText();
        }
        if (LoadPanel.PanelIsActive("HomeBuildPlacePanel"))
        {
            HomeBuildPlacePanel.Me.InitTips();
            HomeBuildPlacePanel.Me.InitBuildList();
        }
        if (LoadPanel.PanelIsActive("SceneMapPanel"))
        {
            SceneMapPanel.Me.ResetWidgetName();
        }
    }

    /// <summary>
    /// IsHaveEvaluate decides between the reward panel and the rating panel.
    /// </summary>
    private void OnClickEvaluate()
    {
        if (GSystem.IsHaveEvaluate)
        {
            LoadPanel.AddPanel("EvaluateRewardPanel");
        }else
        {
            LoadPanel.AddPanel("EvaluatePanel");
        }
    }

    private void OnClickShare()
    {
        // Counts whole weeks since the Unix epoch from TimeFormat's time, at 604800 seconds per
        // week; 1,300,000 seconds gives week 2. If that week is not later than the week parsed
        // from GetShareTime, the reward panel opens instead of the share panel.
        System.DateTime dt = TimeFormat.GetBeijingTime();
        System.DateTime Jan1st1970 = new System.DateTime(1970, 1, 1);
        System.TimeSpan diff = new System.TimeSpan(dt.Ticks - Jan1st1970.Ticks);
        int nowWeekNum = (int)(diff.TotalSeconds / 604800d);
        ExplorationSchedule Explor = PlayerData.Me.GetexplorationSchedule();
        if (nowWeekNum <= int.Parse(Explor.GetShareTime))
        {
            LoadPanel.AddPanel("ShareRewardPanel");
        }else
        {
            LoadPanel.AddPanel("SharePanel");
        }
    }

    private void OnClickQuitBtn()
    {
        // Two platform strings send quitting to their own exit calls. Every other platform opens
        // QuitPanel instead.
        if (PlayerData.Me.GetPlatform() == "VIVO")           //vivo退出
        {
            Android_Vivo.Me.QuitGame();
        }
        else if (PlayerData.Me.GetPlatform() == "MI")       //小米退出
        {
            Android_MI.Me.ExitGame();
        }
        else
        {
            LoadPanel.AddPanel("QuitPanel");
        }
    }

    private void Update()
    {
    }
}
