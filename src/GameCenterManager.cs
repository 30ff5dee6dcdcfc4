using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Lazy singleton wrapping the Social API: signs in, reports scores, and loads the top fifty
/// entries plus the local player's own rank.
/// </summary>
public class GameCenterManager {

    private static GameCenterManager instance;
    private string[] m_UserID;
	private long[] m_scores;
	private string[] m_UserName;
    private long[] m_Bestscores;
	private int UserRank;
	private IScore[] UserScore = new IScore[5];
	private string[] BestUserName = new string[5];

	private GameCenterManager() {}
     
	//单类的实现
    public static GameCenterManager GetInstance()
    {
		// Double-checked lock so only one instance is created when several threads call
		// GetInstance at once.
		if (instance == null) {
				lock (_lock) {
					if (instance == null) {
							instance = new GameCenterManager ();
						}
		}
        }
        return instance;
    }

	private static object _lock = new object();
	
	/// <summary>
	/// 初始化
	/// </summary>
	public void Start ()
	{
		// Authentication is asynchronous; score reports made before it succeeds are skipped by
		// ReportScore.
		Social.localUser.Authenticate (HandleAuthenticated);
	}
	void HandleAuthenticated (bool success)
	{
		Debug.Log ("*** HandleAuthenticated: success = " + success);
		if (success) {
			Social.localUser.LoadFriends (HandleFriendsLoaded);	
		}
	}
	/// <summary>
	/// 加载好友列表的回调函数
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	void HandleFriendsLoaded (bool success)
	{
		Debug.Log ("*** HandleFriendsLoaded: success = " + success);
		foreach (IUserProfile friend in Social.localUser.friends) {
			Debug.Log ("* friend = " + friend);			
		}
	}
	
	/// <summary>
    /// 文档显示，记分操作只会提交到服务器，记分列表中的显示会有延时，至于延时多久，文档没有给出
    /// 这里有个标识问题，就是记分列表中的，是ITUnes-connect中的 Leaderboard ID 
    /// 用户上传记分，传入记分列表的id以及记录  
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	/// <param name="score">Score.</param>
	public void ReportScore ( string leaderboardId , long score)
	{
		// Unauthenticated players' scores are dropped rather than queued.
		if (Social.localUser.authenticated) {
			Social.ReportScore (score, leaderboardId, HandleScoreReported);
		}
	}
	
	public void HandleScoreReported (bool success)
	{
		Debug.Log ("*** HandleScoreReported: success = " + success);
	}  

   	// 回调函数，存储每个用户的userName  
    public void callback( IUserProfile[] success) 
    {
        // Names keep the same index as m_UserID and m_scores; profiles that come back null leave a
        // null name in that slot.
        string[] UserName = new string[success.Length];
        for (int i = 0; i < success.Length; i++)
        {
            if (success [i] != null) {
                    UserName [i] = success [i].userName;
                }
        }
        m_UserName = UserName;
    }
  
    // 得到记分的最高排名  
	public void ShowScore(string ListID)
    {
		//重置数据
		m_UserID = null;
		// The getters return null until the new load completes, so the panel can tell stale data
		// from fresh.
		m_scores = null;
		m_UserName = null;
        UserScore = null;
		ILeaderboard LeaderboardList = Social.CreateLeaderboard();
        LeaderboardList.id = ListID;// 这里初始化“Leaderboard ID”，需要从itunes connect中获取     
        // Ranks 1 to 50 inclusive.
        LeaderboardList.range = new Range(1,50);
        LeaderboardList.LoadScores(delegate(bool result) {
            if(LeaderboardList.scores.Length > 0)
            {
                List<string> myList = new List<string>();  
                long[] Scores = new long[LeaderboardList.scores.Length];
                string[] UserID = new string[LeaderboardList.scores.Length];
                for (int i = 0;i < LeaderboardList.scores.Length;i++)
                {
                    myList.Add(LeaderboardList.scores[i].userID); // 获取用户ID  
                    Scores[i] = LeaderboardList.scores[i].value;
                    UserID[i] = LeaderboardList.scores[i].userID;
                }
                m_scores = Scores;
                m_UserID = UserID;
				Social.LoadUsers(UserID, new Action<IUserProfile[]>(callback));
            }
			// Runs even when the board is empty, so the panel is still told that loading finished.
			SetUserRank(ListID);
        });
    } 


    // 回调函数，存储每个用户的userName  
    public void callBestback(IUserProfile[] success)
    {
		string[] UserName = new string[success.Length];
        for (int i = 0; i < success.Length; i++)
        {
            if (success[i] != null) {
                UserName[i] = success[i].userName;
            }
        }
        BestUserName = UserName;
    }

	/// <summary>
	/// Sets the user rank.
	/// </summary>
    public void SetUserRank(string ListID)
    {
		//重置数据
		UserScore = new IScore[5];
		// Slot 0 is filled with the local player's entry and name; the other four slots stay
		// empty.
		BestUserName = new string[5];
        //用户自己的 ID 
        string[] findUserID = new string[] {""+Social.localUser.id};
        ILeaderboard myLeaderboard =  Social.CreateLeaderboard ();  
        myLeaderboard.id = ListID; // 记分列表的 id  
        // Filtering by the player's own id returns that player's row with their global rank.
        myLeaderboard.SetUserFilter(findUserID);
		myLeaderboard.LoadScores (delegate(bool result)
        {
			if (myLeaderboard.scores.Length > 0)
            {
				UserRank = myLeaderboard.scores[0].rank;
                UserScore[0] = myLeaderboard.scores[0];//显示用户信息
				BestUserName[0] = Social.localUser.userName;
			}
			// Called after every load, whether it succeeded or not, so the panel never waits
			// forever.
			LeaderboardPanel.Me.SetIsLoad();
		});
    }  



    /// <summary>
    /// Gets the m user I.
    /// </summary>
    /// <returns>The m user I.</returns>
    public string[] GetUserID()
    {
        return m_UserID;
    }

    /// <summary>
    /// Gets the m best score.
    /// </summary>
    /// <returns>The m best score.</returns>
    public long[] GetBestScore()
    {
        return m_Bestscores;
    }

    /// <summary>
    /// Gets the m user name.
    /// </summary>
    /// <returns>The m user name.</returns>
    public string[] GetUserName()
    {
        return m_UserName;
    }

    /// <summary>
    /// Gets the m scores.
    /// </summary>
    /// <returns>The m scores.</returns>
    public long[] GetUserScore()
    {
        return m_scores;
    }

    /// <summary>
    /// Gets the user score.
    /// </summary>
    /// <returns>The user score.</returns>
    public IScore[] GetUserScores()
    {
        return UserScore;
    }

    /// <summary>
    /// Gets the best name of the user.
    /// </summary>
    /// <returns>The best name of the user.</returns>
    public string[] GetBestUserName()
    {
        return BestUserName;
    }  
  
} 
