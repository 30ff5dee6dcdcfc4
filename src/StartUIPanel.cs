/*
 * Runs the title screen. Awake registers the instance and finds the login, start and agreement
 * roots. Start localizes the labels, lays out buttons against the canvas size, counts launch days,
 * rewrites some saved item IDs and picks the login or start view. Most buttons only open another
 * panel through LoadPanel. The Start button moves on only after the agreement is accepted, which
 * is persisted in GSystem.IsLookAgree. Update animates looping rain and occasional thunder, keeps
 * rain audio in line with the music settings and mirrors the agreement tick box.
 */
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using System;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using CSV;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class StartUIPanel : MonoBehaviour
{
    /// <summary>
    /// Static instance set in Awake. Me is null until an instance has woken, and each later Awake
    /// replaces the earlier instance.
    /// </summary>
    private static StartUIPanel ms_me;
    public static StartUIPanel Me { get { return ms_me; } }

    Transform AgreementTrans;
    Button AgreeTrueBtn;
    Button AgreeFalseBtn;
    Button AgreeRetBtn;
    Button AgreeGouBtn;
    Transform AgreeDescContent;

    Transform FunctionBtnTrans;

    /// <summary>
    /// Settings object from PlayerData. Update reads it every frame for sound, music and agreement
    /// state.
    /// </summary>
    GameSystem GSystem;
    Button StartBtn;
    Button AchievementBtn;
    Button RankListBtn;
    Button AccountInfoBtn;
    Button BugBtn;
    Button CloudBtn;
    Button SystemBtn;
    Button AnnouncementBtn;
    Button GMBtn;
    Button AgreeInfoBtn;
    Button QQLoginBtn;
    Button WXLoginBtn;
    Button SwitchAccountsBtn;

    Image RainImage;
    Image ThunderImage;
    AudioSource ThunderAudio;
    AudioSource RainAudio;

    /// <summary>
    /// Time.time when Start ran. SetThunder compares the elapsed time since then with ThunderTime.
    /// </summary>
    float StartTime;
    Transform StartUI;
    Transform LoginUI;

    /// <summary>
    /// Time.time of the last rain frame change. Rain advances only once more than CDTime has passed
    /// since then.
    /// </summary>
    float RainST;
    float ThunderST;

    /// <summary>
    /// Seconds after StartTime at which the next thunder fires. It starts at 7 and SetThunder moves
    /// it later after each strike.
    /// </summary>
    float ThunderTime = 7;
    /// <summary>
    /// Seconds between animation frames, shared by rain and thunder, so each steps at most about
    /// ten frames per second.
    /// </summary>
    float CDTime = 0.1f;
    /// <summary>
    /// Highest frame number for both the rain loop and the thunder sequence, whose sprites run from
    /// 1 up to this value.
    /// </summary>
    float MaxRainNum = 12;

    void Awake()
    {
        ms_me = this;

        // These roots must exist before Start, which reads them in InitLoginUI, InitStartUI and
        // the agreement setup.
        LoginUI = transform.FindChild("LoginUI");
        StartUI = transform.FindChild("StartUI");
        AgreementTrans = transform.FindChild("AgreementUI");
    }

    // Use this for initialization
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        PlayerData.Me.SetIsStartGame(true);

        // On first launch the device language is stored, the data is saved and reloaded, and the
        // font is switched. GSystem is fetched again after the reload so later code reads the
        // object PlayerData now returns.
        if (!GSystem.IsSetLanguage)
        {
            GSystem.language = SetLanguage.GetLanguage();
            GSystem.IsSetLanguage = true;
            PlayerData.Me.SaveFile();
            PlayerData.Me.LoadFile();
            GSystem = PlayerData.Me.GetGSystem();
            SetFont.Me.SetNowFont();
        }

        // InitStartUI must run before the layout below, because it assigns FunctionBtnTrans,
        // RankListBtn, SwitchAccountsBtn and AchievementBtn.
        InitLoginUI();
        InitStartUI();

        RainImage = transform.FindChild("Rain").GetComponent<Image>();
        ThunderImage = transform.FindChild("Thunder").GetComponent<Image>();
        ThunderAudio = transform.FindChild("ThunderAudio").GetComponent<AudioSource>();
        RainAudio = transform.FindChild("RainAudio").GetComponent<AudioSource>();
        // Canvas width and height. The positions below are offsets from the canvas centre, so
        // -wmax/2 is the left edge and hmax/2 the top.
        float wmax = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float hmax = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        float iphoneoffset = 0;
        // On these device models the function column is moved 50 units further right.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            iphoneoffset = 50;
        }
        // Example: on a 1334-wide canvas with no offset, x = -667 + 92 = -575, which is 92 units
        // in from the left edge. The column's y sits 384 below the top.
        FunctionBtnTrans.localPosition = new Vector3(-wmax/2 + (92 + iphoneoffset), -384 + hmax/2, 0);
        // SwitchAccountsBtn and RankListBtn share this spot, and InitStartUI leaves at most one of
        // them visible.
        SwitchAccountsBtn.transform.localPosition = new Vector3(wmax / 2 - 214, 96 - hmax / 2, 0);
        RankListBtn.transform.localPosition = new Vector3(wmax / 2 - 214, 96 - hmax / 2, 0);
        AchievementBtn.transform.localPosition = new Vector3(wmax / 2 - 292, 96 - hmax / 2, 0);
        // The agreement controls are looked up here, after InitStartUI. Init and InitAgreementUI
        // use them, so neither works before this point.
        AgreeDescContent = AgreementTrans.FindChild("Scroll View/Viewport/Content");
        AgreeTrueBtn = AgreementTrans.FindChild("True").GetComponent<Button>();
        AgreeFalseBtn = AgreementTrans.FindChild("False").GetComponent<Button>();
        AgreeRetBtn = AgreementTrans.FindChild("Ret").GetComponent<Button>();
        AudioPanel.Me.SetGSystem();
        AudioPanel.Me.SetBGAudio("BG");
        StartTime = Time.time;
        UpdateCumulative();
        BugPatch();
        // On the YYB platform the player first sees the QQ and WX login buttons. On other
        // platforms the start view is shown directly.
        if(PlayerData.Me.GetPlatform()=="YYB")
        {
            ShowLoginUI();
        }
        else
        {
            ShowStartUI();
        }

        // Accepting hides the dialog and saves the acceptance. The False and Ret buttons only hide
        // it, so IsLookAgree stays false and the Start button reopens it.
        AgreeTrueBtn.onClick.AddListener(OnClickAgreeTrue);
        AgreeFalseBtn.onClick.AddListener(OnClickAgreeRet);
        AgreeRetBtn.onClick.AddListener(OnClickAgreeRet);
        // The agreement dialog opens by itself on every Start until it has been accepted once.
        if(!GSystem.IsLookAgree)
        {
            InitAgreementUI();
        }
        else
        {
            AgreementTrans.gameObject.SetActive(false);
        }
    }

    void InitLoginUI()
    {
        QQLoginBtn = LoginUI.Find("QQ").GetComponent<Button>();
        WXLoginBtn = LoginUI.Find("WX").GetComponent<Button>();
        QQLoginBtn.onClick.AddListener(OnClickQQLogin);
        WXLoginBtn.onClick.AddListener(OnClickWXLogin);
        QQLoginBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(729);
        WXLoginBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(730);
    }

    void InitStartUI()
    {
        StartBtn = StartUI.FindChild("Start").GetComponent<Button>();
        FunctionBtnTrans = StartUI.FindChild("FunctionBtn");
        AchievementBtn = StartUI.FindChild("Achievement").GetComponent<Button>();
        RankListBtn = StartUI.FindChild("RankList").GetComponent<Button>();
        SwitchAccountsBtn = StartUI.FindChild("SwitchAccounts").GetComponent<Button>();
        AgreeInfoBtn = StartUI.FindChild("AgreeInfoBtn").GetComponent<Button>();
        AgreeGouBtn = StartUI.FindChild("AgreeTrueBtn").GetComponent<Button>();
        StartBtn.onClick.AddListener(OnClickStartBtn);
        StartBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(183);
        AchievementBtn.onClick.AddListener(OnClickAchievement);
        AchievementBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(388);
        RankListBtn.onClick.AddListener(OnClickRankListBtn);
        RankListBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(401);
        SwitchAccountsBtn.onClick.AddListener(OnClickDeleteLogin);
        SwitchAccountsBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(735);
        AgreeGouBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(677);
        AgreeInfoBtn.transform.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(678);
        AgreeInfoBtn.onClick.AddListener(OnClickAgree);
        AgreeGouBtn.onClick.AddListener(OnClickAgreeTrue);
        InitStartFunctionBtn();

        // In the Windows editor the cloud and rank-list buttons are hidden, and the other function
        // buttons move up to close the gap: Bug 235, System 155, Announcement 75, GM -5. On other
        // platforms Cloud takes 235 and each later button sits 80 lower, ending with GM at -85.
        // AccountInfo keeps its scene position in both cases.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            CloudBtn.gameObject.SetActive(false);
            RankListBtn.gameObject.SetActive(false);
            int btnoffset = 235;

            BugBtn.transform.localPosition = new Vector3(0, btnoffset);
            SystemBtn.transform.localPosition = new Vector3(0, btnoffset - 80);
            AnnouncementBtn.transform.localPosition = new Vector3(0, btnoffset - 160);
            GMBtn.transform.localPosition = new Vector3(0, btnoffset - 240);
            if(PlayerData.Me.GetPlatform()=="YYB")
            {
                SwitchAccountsBtn.gameObject.SetActive(true);
            }
            else
            {
                SwitchAccountsBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            CloudBtn.gameObject.SetActive(true);
            RankListBtn.gameObject.SetActive(true);
            SwitchAccountsBtn.gameObject.SetActive(false);
            int btnoffset = 235;
            CloudBtn.transform.localPosition = new Vector3(0, btnoffset);
            BugBtn.transform.localPosition = new Vector3(0, btnoffset - 80);
            SystemBtn.transform.localPosition = new Vector3(0, btnoffset - 160);
            AnnouncementBtn.transform.localPosition = new Vector3(0, btnoffset - 240);
            GMBtn.transform.localPosition = new Vector3(0, btnoffset - 320);
        }
    }

    /// <summary>
    /// Finds the six buttons under FunctionBtn, wires their handlers and sets their captions.
    /// InitStartUI needs BugBtn, CloudBtn and the others from here before it can position them.
    /// </summary>
    void  InitStartFunctionBtn()
    {
        AccountInfoBtn = StartUI.FindChild("FunctionBtn/AccountInfo").GetComponent<Button>();
        BugBtn = StartUI.FindChild("FunctionBtn/Bug").GetComponent<Button>();
        CloudBtn = StartUI.FindChild("FunctionBtn/iCloud").GetComponent<Button>();
        SystemBtn = StartUI.FindChild("FunctionBtn/System").GetComponent<Button>();
        AnnouncementBtn = StartUI.FindChild("FunctionBtn/Announcement").GetComponent<Button>();
        GMBtn = StartUI.FindChild("FunctionBtn/GM").GetComponent<Button>();
        AccountInfoBtn.onClick.AddListener(OnClickAccountInfoBtn);
        BugBtn.onClick.AddListener(OnClickBug);
        CloudBtn.onClick.AddListener(OnClickiCloud);
        SystemBtn.onClick.AddListener(OnClickSystemBtn);
        AnnouncementBtn.onClick.AddListener(OnClickAnnouncementBtn);
        GMBtn.onClick.AddListener(OnClickGM);
        AccountInfoBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(526);
        BugBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(493);
        CloudBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(519);
        SystemBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(529);
        AnnouncementBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(533);
        GMBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(724);
    }

    public void ShowLoginUI()
    {
        LoginUI.gameObject.SetActive(true);
        StartUI.gameObject.SetActive(false); ;
    }

    public void ShowStartUI()
    {
        LoginUI.gameObject.SetActive(false);
        StartUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Counts distinct launch days. Whole days since the epoch below are compared with the last
    /// recorded day, so several launches on the same day add only 1.
    /// </summary>
    void UpdateCumulative()
    {
        GameAchievement ThisGAchievement = PlayerData.Me.GetGAchievement();
        DateTime bjTime = TimeFormat.GetBeijingTime();
        DateTime begintime = new DateTime(1970, 1, 1);
        TimeSpan sp = new TimeSpan(bjTime.Ticks - begintime.Ticks);
        // The day count is truncated. For example, 3 days and 100 seconds is 259300 seconds, which
        // gives day 3.
        int day = (int)(sp.TotalSeconds / (24 * 60 * 60));
        if (day > ThisGAchievement.LastStartDay)
        {
            ThisGAchievement.Cumulative += 1;
            ThisGAchievement.LastStartDay = day;
        }
        // Each call adds the awards of every type-4 entry whose para_1 is at or below the
        // cumulative count. award_type, award_id and award_num are read as parallel arrays,
        // indexed up to the length of award_type.
        foreach (KeyValuePair<int, achievement_start_game_def> item in achievement_start_game_def.ms_table)
        {
            if (item.Value.type == 4)
            {
                if (ThisGAchievement.Cumulative >= item.Value.para_1)
                {
                    for (int i = 0; i < item.Value.award_type.Length; i++)
                    {
                        DropModule.AddDropProp(item.Value.award_type[i], item.Value.award_id[i], item.Value.award_num[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Re-applies the localized captions from the current language. Start must have run first,
    /// because AgreeTrueBtn and AgreeFalseBtn are assigned there.
    /// </summary>
    public void Init()
    {
        StartBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(183);
        AchievementBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(388);
        RankListBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(401);
        AgreeTrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(676);
        AgreeFalseBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        AccountInfoBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(526);
        BugBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(493);
        CloudBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(519);
        SystemBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(529);
        AnnouncementBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(533);
        AgreeGouBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(677);
        AgreeInfoBtn.transform.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(678);
    }
    /// <summary>
    /// Runs every frame, so the tick image under AgreeGouBtn follows IsLookAgree wherever that
    /// value is changed.
    /// </summary>
    void SetAgreeState()
    {
        if (GSystem.IsLookAgree)
        {
            AgreeGouBtn.transform.FindChild("Image").gameObject.SetActive(true);
        }
        else
        {
            AgreeGouBtn.transform.FindChild("Image").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Until the agreement is accepted, this button only reopens the dialog. After that,
    /// IsFirstGame chooses between SelectPeoplePanel and ReadSavePanel.
    /// </summary>
    void OnClickStartBtn()
    {
        if (GSystem.IsLookAgree)
        {
            if (GSystem.IsFirstGame)
            {
                LoadPanel.AddPanel("SelectPeoplePanel");
            }
            else
            {
                LoadPanel.AddPanel("ReadSavePanel");
            }
        }
        else
        {
            InitAgreementUI();
        }
    }

    void OnClickAchievement()
    {
        LoadPanel.AddPanel("GameAchievementPanel");
    }

    void OnClickRankListBtn()
    {
        LoadPanel.AddPanel("LeaderboardPanel");
        LeaderboardPanel.Me.Init(1);
    }

    void OnClickAccountInfoBtn()
    {
        LoadPanel.AddPanel("AccountInformationPanel");
    }

    void OnClickBug()
    {
        LoadPanel.AddPanel("BugPanel");
    }

    void OnClickiCloud()
    {
        LoadPanel.AddPanel("iCloudUploadPanel");
    }

    void OnClickSystemBtn()
    {
        LoadPanel.AddPanel("SystemPanel");
    }

    void OnClickAnnouncementBtn()
    {
        LoadPanel.AddPanel("AnnouncementPanel");
    }

    void OnClickGM()
    {
        LoadPanel.AddPanel("GMPanel");
    }

    public void OnSwitchQQAccount()
    {
        ShowLoginUI();
    }

    /// <summary>
    /// The current frame number comes from the sprite's name, which must parse as an integer. Every
    /// CDTime seconds the frame advances by one and wraps from 12 back to 1. On the first call the
    /// image is activated and starts at frame 1.
    /// </summary>
    void Rain()
    {
        if (RainImage.gameObject.activeSelf)
        {
            if (Time.time - RainST > CDTime)
            {
                if (int.Parse(RainImage.sprite.name) < MaxRainNum)
                {
                    RainImage.sprite = LoadSprite.GetRain(int.Parse(RainImage.sprite.name) + 1);
                }
                else
                {
                    RainImage.sprite = LoadSprite.GetRain(1);
                }
                RainST = Time.time;
            }
        }
        else
        {
            RainImage.gameObject.SetActive(true);
            RainImage.sprite = LoadSprite.GetRain(1);
            RainST = Time.time;
            CDTime = 0.1f;
        }
    }

    /// <summary>
    /// Steps through the thunder frames the same way Rain does. After frame 12 the image is hidden
    /// instead of wrapping, and that stops further steps until SetThunder shows it again.
    /// </summary>
    void Thunder()
    {
        if (ThunderImage.gameObject.activeSelf && Time.time - ThunderST > CDTime)
        {
            if (int.Parse(ThunderImage.sprite.name) < MaxRainNum)
            {
                ThunderImage.sprite = LoadSprite.GetThunder(int.Parse(ThunderImage.sprite.name) + 1);
            }
            else
            {
                ThunderImage.gameObject.SetActive(false);
            }
            ThunderST = Time.time;
        }
    }

    void SetThunder()
    {
        if (Time.time - StartTime > ThunderTime)
        {
            ThunderImage.gameObject.SetActive(true);
            if (GSystem.IsOpenSound)
            {
                ThunderAudio.Play();
            }
            ThunderImage.sprite = LoadSprite.GetThunder(1);

            // The next strike is pushed 9 seconds later per pass, and each pass stops with even
            // odds because Random.Range(0, 10000) excludes 10000. The gap is therefore 9 to 90
            // seconds. For example, two passes move 7 to 25.
            for (int i = 0; i < 10; i++)
            {
                ThunderTime += 9;
                if (UnityEngine.Random.Range(0, 10000) < 5000)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Volumes are stored as strings in GSystem and parsed every frame. Rain audio starts or stops
    /// with the music switch, while thunder audio plays only when SetThunder fires with sound on.
    /// </summary>
    void SetAudio()
    {
        RainAudio.volume = float.Parse(GSystem.MusicVolume);
        ThunderAudio.volume = float.Parse(GSystem.SoundVolume);
        if (GSystem.IsOpenMusic)
        {
            if (!RainAudio.isPlaying)
            {
                RainAudio.Play();
            }
        }
        else
        {
            if (RainAudio.isPlaying)
            {
                RainAudio.Stop();
            }
        }
    }

    void OnClickQQLogin()
    {
        Android_YYB.Me.LogInQQ();
    }

    void OnClickWXLogin()
    {
        Android_YYB.Me.LogINWX();
    }

    void OnClickDeleteLogin()
    {
        ShowLoginUI();
    }

    void OnClickAgree()
    {
        InitAgreementUI();
    }

    void InitAgreementUI()
    {
        AgreementTrans.gameObject.SetActive(true);
        AgreementTrans.FindChild("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        AgreementTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(675);
        AgreeTrueBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(676);
        AgreeFalseBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        // Only the content child whose name matches the current language, compared as text, is
        // shown.
        for (int i = 0; i < AgreeDescContent.childCount; i++)
        {
            if (AgreeDescContent.GetChild(i).name == string.Empty + GSystem.language)
            {
                AgreeDescContent.GetChild(i).gameObject.SetActive(true);
                Text descstring = AgreeDescContent.GetChild(i).GetComponent<Text>();
                if (descstring.text.Contains(" "))
                {
                    // Spaces become non-breaking spaces so the Text component does not wrap lines
                    // at them. The change is written back, so later calls find nothing to replace.
                    descstring.text = descstring.text.Replace(" ", "\u00a0");
                }
            }
            else
            {
                AgreeDescContent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void OnClickAgreeRet()
    {
        AgreementTrans.gameObject.SetActive(false);
    }

    void OnClickAgreeTrue()
    {
        AgreementTrans.gameObject.SetActive(false);
        GSystem.IsLookAgree = true;
        PlayerData.Me.SaveFile();
    }

    /// <summary>
    /// Rewrites saved IDs in place: headframe 1501 becomes 2, 1502 becomes 3, and home skin 1601
    /// becomes 2. Nothing is saved here, so the change lasts only if a later SaveFile runs.
    /// </summary>
    void BugPatch()
    {
        GameProperty ThisGameProperty = PlayerData.Me.GetGProperty();
        for (int i = 0; i < ThisGameProperty.HeadframeList.Count; i++)
        {
            if (ThisGameProperty.HeadframeList[i] == 1501)
            {
                ThisGameProperty.HeadframeList[i] = 2;
            }
            else if (ThisGameProperty.HeadframeList[i] == 1502)
            {
                ThisGameProperty.HeadframeList[i] = 3;
            }
        }
        for (int i = 0; i < ThisGameProperty.HomeSkinList.Count; i++)
        {
            if (ThisGameProperty.HomeSkinList[i] == 1601)
            {
                ThisGameProperty.HomeSkinList[i] = 2;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        Rain();
        SetThunder();
        // Thunder runs after SetThunder, so a strike started in this frame can be stepped in the
        // same Update.
        Thunder();
        SetAudio();
        SetAgreeState();
    }
}
