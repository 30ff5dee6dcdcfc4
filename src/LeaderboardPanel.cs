/*
 * Shows a Game Center leaderboard, switchable between four rank types by tab buttons. Init picks
 * the type, fills the titles, and starts a load. A load only runs on an iPhone with network: it
 * signs in if needed and asks GameCenterManager for scores. Some caller then sets IsLoad through
 * SetIsLoad. Update sees the flag and runs the wait coroutine, which builds the list rows and the
 * player's own row. While the overlay is up, Update animates its dots and marks a timeout after 30
 * seconds. The IsLoad and isTimeOut flags and the PST and ST timestamps are shared between these
 * steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class LeaderboardPanel : MonoBehaviour {

    private static LeaderboardPanel ms_me;

    public static LeaderboardPanel Me
    {
        get { return ms_me; }
    }

    private float PST;   //加载经过的时间
    /// <summary>
    /// Time of the last loading-dot step, so Update advances the dots at most every 0.2 seconds.
    /// </summary>
    private float ST;
    private bool IsAuthenticated = false;
    private bool IsLoad = false;
    private int JoinType;

    private int RankType = 1;   //1生存天数、2捕猎动物（K杀）、3工具制作、4教学操作任务
    private string RankName = string.Empty;

    private Transform LoadTrans;
    private Transform ContentTrans;
    private Transform ItemTrans;
    private Transform MyRankTrans;
    private Transform RankTitleTrans;
    private Transform RankTipsTrans;
    private Transform HelpUI;
    private Text TitleText;
    private Button RetBtn;
    private Button HelpBtn;
    private Button HelpRetBtn;
    private Button loadbgBtn;

    private string[] UserID;     //排行榜上所有玩家的ID
    private string[] UserName;   //排行榜上所有玩家的名字
    private long[] Scores;      //排行榜上所有玩家的对应名次的数据数值
    /// <summary>
    /// Dot counter for SetLoad, cycling through 0 to 4.
    /// </summary>
    private int num;

    /// <summary>
    /// Set by the 30 second timeout or a failed sign-in. While it is set, Update does not act on
    /// IsLoad, and a tap on the overlay background is allowed to close it.
    /// </summary>
    private bool isTimeOut = false;

    private void Awake()
    {
        ms_me = this;
        HelpUI = transform.FindChild("HelpUI");
        LoadTrans = transform.FindChild("Load");
        ContentTrans = transform.FindChild("Scroll View/Viewport/Content");
        ItemTrans = transform.FindChild("Item");
        MyRankTrans = transform.FindChild("MyRank");
        RankTitleTrans = transform.FindChild("RankTitle");
        RankTipsTrans = transform.FindChild("Tips");
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        HelpBtn = transform.FindChild("Help").GetComponent<Button>();
        HelpRetBtn = HelpUI.FindChild("Ret").GetComponent<Button>();
        loadbgBtn = LoadTrans.FindChild("Image").GetComponent<Button>();
    }

	// Use this for initialization
	void Start () {
        HelpRetBtn.onClick.AddListener(OnClickHelpRet);
        RetBtn.onClick.AddListener(OnClickRetBtn);
        HelpBtn.onClick.AddListener(OnClickHelpBtn);
        loadbgBtn.onClick.AddListener(OnClickBG);

        // The tab children are named "1" to "4", matching RankType values, and OnClickTipsBtn
        // parses that name back. tipsBtn is declared inside the loop, so each lambda keeps its own
        // button. Labels use descriptions 395 to 398 (i=3 gives 397), except that tab 4 is
        // overwritten with 652.
        for (int i = 1; i <= 4; i++ )
        {
            Button tipsBtn = RankTipsTrans.FindChild(i + "").GetComponent<Button>();
            tipsBtn.onClick.AddListener(() => OnClickTipsBtn(tipsBtn.name));

            RankTipsTrans.FindChild(i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(395 + (i - 1));
            if (i == 4)
            {
                RankTipsTrans.FindChild(i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(652);
            }
        }
    }   

    /// <summary>
    /// Called both on first open and on every tab switch. It resets the title texts, restarts the
    /// load, hides help, and re-highlights the tabs.
    /// </summary>
    public void Init(int ID)
    {
        RankType = ID;
        RankName = LeaderboardMoudle.GetRankName(RankType);
        TitleText.text = DescFormat.GetWorldStockDesc(394);
        MyRankTrans.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(398);
        MyRankTrans.FindChild("NoMyRank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(399);//"暂无排名";

        ToLoadRank();
        HelpUI.gameObject.SetActive(false);
        InitRankTitle();
        SetTipsBtnImage();
    }

    /// <summary>
    /// Gives the selected tab the Btn_2 sprite and all other tabs Btn_1.
    /// </summary>
    private void SetTipsBtnImage()
    {
        for (int i = 1; i <= 4; i++)
        {
            if (i == RankType)
            {
                RankTipsTrans.FindChild(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                RankTipsTrans.FindChild(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }

    /// <summary>
    /// Resets both flags and both timestamps before each load. When offline or not on iPhone, the
    /// overlay is hidden at once, and no list or own-rank row is filled in.
    /// </summary>
    private void ToLoadRank()
    {
        LoadTrans.gameObject.SetActive(true);
        IsAuthenticated = false;
        IsLoad = false;
        PST = Time.time;
        ST = Time.time;
        LoadTrans.FindChild("Text").GetComponent<Text>().text = "";
        //Login
        if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LogIn();
        }
        else
        {
            LoadTrans.gameObject.SetActive(false);
        }
    }

    private void LogIn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // If the user is already signed in, the score request goes out directly, with no sign-in
        // callback.
        if (Social.localUser.authenticated)
        {
            IsAuthenticated = true;
            GameCenterManager.GetInstance().ShowScore(RankName);
        }
        else
        {
            Social.localUser.Authenticate(AuthenticateCallBack);
        }
    }

    private void AuthenticateCallBack(bool Success)
    {
        if (Success)
        {
            IsAuthenticated = true;
            GameCenterManager.GetInstance().ShowScore(RankName);
        }
        else
        {
            // A failed sign-in is not retried; the overlay can be dismissed, and the 30 second
            // timeout in Update shows the failure text.
            isTimeOut = true;
        }
    }

    private void InitRankTitle()
    {
        RankTitleTrans.FindChild("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(389);//名次
        RankTitleTrans.FindChild("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(390);//玩家
        // Column header offset by rank type, for example type 2 gives 392. Type 4 is replaced on
        // the next lines.
        RankTitleTrans.FindChild("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(391 + (RankType - 1));//生存天数、已捕获动物、已制作工具、已完成任务
        if (RankType == 4)
        {
            RankTitleTrans.FindChild("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(653);  //已完成问题
        }
    }

    /// <summary>
    /// Reads three parallel arrays. InitRankList indexes UserName and Scores with UserID's
    /// positions, so they need to be at least as long as UserID.
    /// </summary>
    private void GetRankInfo()
    {
        UserID = GameCenterManager.GetInstance().GetUserID();
        UserName = GameCenterManager.GetInstance().GetUserName();
        Scores = GameCenterManager.GetInstance().GetUserScore();
    }

    private void InitRankList()
    {
        // Removes rows from any earlier load before building new ones.
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        if (UserID != null)
        {
            for (int i = 0; i < UserID.Length; i++)
            {
                Transform item = Instantiate(ItemTrans);
                item.gameObject.SetActive(true);
                // SetParent keeps world scale by default, so localScale is set back to one
                // afterwards.
                item.SetParent(ContentTrans);
                item.localScale = Vector3.one;
                // The shown rank is the row position plus one, not a value from the data.
                item.FindChild("1").GetComponent<Text>().text = "" + (i + 1);
                item.FindChild("2").GetComponent<Text>().text = "" + UserName[i];
                item.FindChild("3").GetComponent<Text>().text = "" + Scores[i];
            }
        }
    }

    private void GetMyRankInfo()
    {
        IScore[] myscore = GameCenterManager.GetInstance().GetUserScores();
        string[] Name = GameCenterManager.GetInstance().GetBestUserName();
        // Only the first entry is used, and Name[0] is paired with myscore[0].
        if (myscore != null && myscore[0] != null)
        {
            MyRankTrans.FindChild("Info").gameObject.SetActive(true);
            MyRankTrans.FindChild("NoMyRank").gameObject.SetActive(false);
            MyRankTrans.FindChild("Info/1").GetComponent<Text>().text = "" + myscore[0].rank; 
            MyRankTrans.FindChild("Info/2").GetComponent<Text>().text = "" + Name[0];               
            MyRankTrans.FindChild("Info/3").GetComponent<Text>().text = "" + myscore[0].value;
        }
        else
        {
            SetNullMyRank();
        }
    }

    /// <summary>
    /// Fallback used when no score came back. It still shows the Info row, with placeholder rank
    /// text, the local user name, and a value computed from local PlayerData.
    /// </summary>
    private void SetNullMyRank()
    {
        MyRankTrans.FindChild("Info").gameObject.SetActive(true);
        MyRankTrans.FindChild("NoMyRank").gameObject.SetActive(false);
        MyRankTrans.FindChild("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(399);//"暂无排名";
        MyRankTrans.FindChild("Info/2").GetComponent<Text>().text = "" + Social.localUser.userName;             

        GameAchievement achievement = PlayerData.Me.GetGAchievement();
        int i = 0;
        if (RankType == 1)
        {
            i = achievement.SurvivalDays;
        }
        else if (RankType == 2)
        {
            i = achievement.KillAnimal;
        }
        else if (RankType == 3)
        {
            i = achievement.MakeProp;
        }
        else if (RankType == 4)
        {
            // Rank type 4 sums the four task integrals, for example 2+0+5+1 gives 8. Any type
            // outside 1 to 4 shows 0.
            i = achievement.TaskTips1Integral + achievement.TaskTips2Integral + achievement.TaskTips3Integral + achievement.TaskTips4Integral;
        }
        MyRankTrans.FindChild("Info/3").GetComponent<Text>().text = "" + i;
    }

    private void InitHintUI()
    {
        HelpUI.gameObject.SetActive(true);
        HelpUI.FindChild("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(402);//排行榜提示
        HelpUI.FindChild("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(408);
    }

    /// <summary>
    /// Started by Update once IsLoad is seen. After a one second delay it reads the results, builds
    /// both the list and the own-rank row, then hides the overlay.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.0f);
        GetRankInfo();
        InitRankList();
        GetMyRankInfo();
        LoadTrans.gameObject.SetActive(false);
    }

    private void OnClickHelpRet()
    {
        HelpUI.gameObject.SetActive(false);
    }

    private void SetLoad()
    {
        Text LoadText = LoadTrans.FindChild("Text").GetComponent<Text>();
        if (num == 0)
            LoadText.text = "Loading.";
        else if (num == 1)
            LoadText.text = "Loading..";
        else if (num == 2)
            LoadText.text = "Loading...";
        else if (num == 3)
            LoadText.text = "Loading....";
        else if (num == 4)
            LoadText.text = "Loading.....";
        // num 0 to 4 shows one to five dots. After num 4 it wraps to 0, so the text cycles every
        // five steps.
        if (num >= 4)
            num = 0;
        else
            num++;
    }

    /// <summary>
    /// Only raises the flag. The UI is built later by Update through the coroutine.
    /// </summary>
    public void SetIsLoad()
    {
        IsLoad = true;
    }

    private void OnClickTipsBtn(string btnName)
    {
        // Clears a previous timeout so the new load's result is not held back.
        isTimeOut = false;
        RankType = int.Parse(btnName);
        RankName = LeaderboardMoudle.GetRankName(RankType);
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        // Shows the placeholder until GetMyRankInfo fills in the new type.
        MyRankTrans.FindChild("Info").gameObject.SetActive(false);
        MyRankTrans.FindChild("NoMyRank").gameObject.SetActive(true);
        Init(RankType);
    }

    private void OnClickRetBtn()
    {
        LoadPanel.ClosePanel(name);
    }

    private void OnClickHelpBtn()
    {
        InitHintUI();
    }

    private void OnClickBG()
    {
        // The overlay can only be dismissed after a timeout or a failed sign-in. IsLoad is not
        // cleared here, so a result that arrived during the timeout can still be applied
        // afterwards.
        if (isTimeOut)
        {
            LoadTrans.gameObject.SetActive(false);
            isTimeOut = false;
        }
    }

	// Update is called once per frame
	void Update () {
        // Same condition as ToLoadRank, so nothing here runs when no load was started.
        if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (LoadTrans.gameObject.activeSelf)
            {
                // PST marks the start of the load. Dots advance roughly five times a second, and
                // from 30 seconds on, each frame sets the failure text and the timeout flag.
                if (Time.time - PST < 30)
                {
                    if (Time.time - ST > 0.2f)
                    {
                        SetLoad();
                        ST = Time.time;
                    }
                }
                else
                {
                    isTimeOut = true;
                    LoadTrans.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(400);//加载失败
                }
            }
            if (!isTimeOut && IsLoad)
            {
                StartCoroutine(wait());
                // Cleared right after starting the coroutine so it starts only once per load.
                IsLoad = false;
            }
        }
    }
}
