/*
 * Advances the world clock from real time and triggers the game's periodic updates. Update turns
 * Time.time into world seconds through the world's TimeSpeed and adds the elapsed whole units to
 * WorldTime. When the day or hour part of the clock changes, it fires the day or hour update. Each
 * update runs as a coroutine that yields between steps, spreading the work over several frames.
 * The clock runs only after TimeStartRun has been called, and a timeout flag pauses it.
 */
using UnityEngine;
using System.Collections;

public class TimeSchedule : MonoBehaviour {
    private static TimeSchedule ms_me;
    [SerializeField]
    private float TimeSpeedPara = 1f;
    private float UITimeSpeedPara = 1f;

    private bool IsTimeOut = false;
    /// <summary>
    /// Prevents a second every-time update chain from starting before the current one finishes.
    /// </summary>
    private bool IsWaitEveryTimeUpdate = false; 

    void Awake() {
        ms_me = this;
    }
    
    public static TimeSchedule Me {
        get {
            return ms_me;
        }
    }
    /// <summary>
    /// 脚本外改变时间流逝速率参量
    /// </summary>
    /// <param name="para"></param>
    public void SetUITimeSpeedPara(float para){
        UITimeSpeedPara = para;
    }


    /// <summary>
    /// 设置是否得到时间流逝速度
    /// </summary>
    /// <param name="info"></param>
    public void SetIsTimeOut(bool info){
        IsTimeOut = info;
    }

    public bool GetIsTimeOut(){
        return IsTimeOut;
    }

    /// <summary>
    /// 每小时更新一次
    /// </summary>
    public void UpdateForHour() {
        StartCoroutine(WaitHourUpdate());
    }
    IEnumerator WaitHourUpdate() {
        // WaitForSeconds(0) still waits for the next frame, so the steps run on separate frames.
        // Season, weather and temperatures share one frame, with season updated before weather.
        yield return new WaitForSeconds(0);
        Hero.EnvironmentEffectForUpdate();
        yield return new WaitForSeconds(0);
        Hero.UpdateMapEffect();
        yield return new WaitForSeconds(0);
        WeatherMoudle.UpdateSeason();
        WeatherMoudle.UpdateWeather();
        WeatherMoudle.GetTempIn();
        WeatherMoudle.GetTempOut();
        yield return new WaitForSeconds(0);
        MainPanel.Me.InitBuffHint();
        yield return new WaitForSeconds(0);
        ShopModule.UpdateDayShop();
        yield return new WaitForSeconds(0);
        ShopModule.UpdateWeekShop();
    }



    /// <summary>
    /// 每次时间更新一次
    /// </summary>
    public void UpateForEveryTime() {
        if (!IsWaitEveryTimeUpdate) {
            IsWaitEveryTimeUpdate = true;
            // Update calls this every frame, so a new chain starts on the frame after the previous
            // one clears the flag.
            StartCoroutine(WaitEveryTimeUpdate());
        }
    }
    IEnumerator WaitEveryTimeUpdate() {
        yield return new WaitForSeconds(0);
        BuffModule.BuffSetUp();
        yield return new WaitForSeconds(0);
        HomeInvasionModule.UpdateHomeInvasion();
        yield return new WaitForSeconds(0);
        WeatherMoudle.FullMoonHappen();
        yield return new WaitForSeconds(0);
        SetTimeInterval();
        yield return new WaitForSeconds(0);
        HomeInvasionInfo IInfo = PlayerData.Me.GethomeInvasion();
        WorldBaseInfo WInfo = PlayerData.Me.GetWorldInfo();
        CSV.animal_attack_def ADef = CSV.animal_attack_def.Get(1);
        if (PlayerData.Me.GetexplorationSchedule().GuideID < 36) {
            // World time is in seconds, so hours are multiplied by 3600. While GuideID is below
            // 36, every pass keeps the first invasion first_happen_time hours ahead of now; for
            // example, WorldTime 1000 and 2 hours gives 8200.
            IInfo.NextHappenTime = "" + (long.Parse(WInfo.WorldTime) + ADef.first_happen_time * 3600);//初次入侵时间重定义
        }
        yield return new WaitForSeconds(0);
        Monster.MonsterReLive();
        yield return new WaitForSeconds(0);
        ShopModule.UpdateVIPGiftNum();
        yield return new WaitForSeconds(0);
        ShopModule.UpdateLimitShop();
        yield return new WaitForSeconds(0);
        UpdateInvasiontime();
        // Cleared only after the last step, so the next Update can start a new chain.
        IsWaitEveryTimeUpdate = false;
    }

    private void UpdateInvasiontime() {
        HomeInvasionInfo invasionInfo = PlayerData.Me.GethomeInvasion();
        WorldBaseInfo WorldInfo = PlayerData.Me.GetWorldInfo();
        // Applies only when no invasion is happening, the invasion count is 2 to 4, and the task
        // tip for the previous count is unfinished. In that case the next invasion is held CDTime
        // hours ahead of now.
        if (!invasionInfo.InvasionIsHappen && invasionInfo.InvasionTimes > 1 && invasionInfo.InvasionTimes < 5 && !TaskbarModule.TaskTipsIsFinish(invasionInfo.InvasionTimes - 1)) {
            invasionInfo.NextHappenTime = "" + (long.Parse(WorldInfo.WorldTime) + invasionInfo.CDTime * 3600);//入侵时间重定义，离下一次入侵本门入侵时间为CD时间
        }
    }

    /// <summary>
    /// 每日更新一次
    /// </summary>
    public void UpdateForDay() {
        StartCoroutine(WaitDayUpdate());
    }

    IEnumerator WaitDayUpdate() {
        yield return new WaitForSeconds(0);
        // MainPanel is refreshed only when it is open.
        if (LoadPanel.PanelIsActive("MainPanel")) {
            MainPanel.Me.StartTurnThepage();
            MainPanel.Me.InitTime();
        }
        yield return new WaitForSeconds(0);
        Monster.MonsterGrow();
        yield return new WaitForSeconds(0);
        PetData.ReduceFoodForDay();
        yield return new WaitForSeconds(0);
        PlayerTipsModule.UpdateTurtlesInfo(); 
        yield return new WaitForSeconds(0);
        // Saving comes last, after the day's changes to monsters, pets and turtles.
        MainApp.Me.SaveFile();
    }

    public int GetHour() {
        WorldBaseInfo IWorldInfo = PlayerData.Me.GetWorldInfo();
        // The hour is the second field of the day|hour|minute string.
        string[] times = TimeFormat.GetTimeFormat_1(long.Parse(IWorldInfo.WorldTime), "日时分", "|").Split('|');
        int hour = int.Parse(times[1]);
        return hour;
    }

    /// <summary>
    /// 设置世界时间参量 0为夜 1为白天
    /// </summary>
    public void SetTimeInterval() {
        WorldBaseInfo IWorldInfo = PlayerData.Me.GetWorldInfo();

        string[] times = TimeFormat.GetTimeFormat_1(long.Parse(IWorldInfo.WorldTime),"日时分","|").Split('|');
        int hour = int.Parse(times[1]);
        CSV.season sdef = CSV.season.Get(IWorldInfo.SeasonID);
        // The comparisons are strict, so with begin 6 and end 18 only hours 7 to 17 count as day.
        if (hour > sdef.day_time_begin && hour < sdef.day_time_end) {
            IWorldInfo.TimeInterval = 1;
        }
        else {
            IWorldInfo.TimeInterval = 0;
        }
    }

    
    /// <summary>
    /// 时间流逝处理
    /// </summary>
    float St = 0, Et = 0;
    int TimePassVaule = 0;
    public void CountTime() {
        WorldBaseInfo IWorldInfo = PlayerData.Me.GetWorldInfo();
        HeroInfo IHero = PlayerData.Me.GetHero();
        TimeUpadteInfo IUpdateInfo = PlayerData.Me.GetTimeUpadteInfo();
        // Sleeping makes world time pass ten times faster.
        if (IHero.heroState.IsSleep) {
            TimePassVaule = 10;
        }
        else {
            TimePassVaule = 1;
        }
        // The elapsed amount is truncated to whole units and then scaled. For example, TimeSpeed
        // 60 with Et - St = 30 while sleeping adds 30 × 10 = 300 seconds.
        Et = (long)(Time.time * IWorldInfo.TimeSpeed);
        if ((long)((long)(Et - St) * TimePassVaule * TimeSpeedPara * UITimeSpeedPara) > 0) {
            IWorldInfo.WorldTime = "" + (long.Parse(IWorldInfo.WorldTime) + (long)((long)(Et - St) * TimePassVaule * TimeSpeedPara * UITimeSpeedPara));
            string[] times = TimeFormat.GetTimeFormat_2(long.Parse(IWorldInfo.WorldTime), "日时分", "|").Split('|');
            int day = int.Parse(times[0]);
            // Changes are detected against the last recorded day and hour, so a large jump
            // triggers each update once.
            if (day != IUpdateInfo.LastUpdateDay) {
                IUpdateInfo.LastUpdateDay = day;
                // The survival record only grows, and the leaderboard is sent the new value only
                // when it does.
                if (PlayerData.Me.GetGAchievement().SurvivalDays < day) {
                    PlayerData.Me.GetGAchievement().SurvivalDays = day;
                    LeaderboardMoudle.SubmitDaysScore(PlayerData.Me.GetGAchievement().SurvivalDays);
                }
                UpdateForDay();
            }
            if (int.Parse(times[1]) != IUpdateInfo.LastUpdateHour) {
                IUpdateInfo.LastUpdateHour = int.Parse(times[1]);
                UpdateForHour();
            }
            // St advances only when time was added, so amounts below one unit build up across
            // frames instead of being lost.
            St = Et;
        }
    }
    bool TimeIsRun = false;

    public void TimeStartRun() {
        TimeIsRun = true;
    }
    public bool GetTimeIsRun() {
        return TimeIsRun;
    }

    /// <summary>
    /// 死亡处理
    /// </summary>
    private void DeadState() {
        HeroInfo IHero = PlayerData.Me.GetHero();
        // The dead panel waits until the fight and other-event panels are closed.
        if (IHero.Hp <= 0 && !LoadPanel.PanelIsActive("FightEventPanel") && !LoadPanel.PanelIsActive("OtherEventPanel")) {
            LoadPanel.AddPanel("DeadPanel");
        }
    }

    void Update () {
        if (!IsTimeOut) {
            if (TimeIsRun) {
                // St of 0 marks an unstarted clock, so the first running frame sets it to now
                // instead of counting all the time since startup.
                if (St == 0) {
                    WorldBaseInfo IWorldInfo = PlayerData.Me.GetWorldInfo();
                    St = Time.time * IWorldInfo.TimeSpeed;
                }
                // Order matters: the clock advances first, then the every-time updates, then the
                // death check.
                CountTime();
                UpateForEveryTime();
                DeadState();
            }
        }
        else {
            WorldBaseInfo IWorldInfo = PlayerData.Me.GetWorldInfo();
            // While paused, St keeps following the current time, so the pause is not counted when
            // the clock resumes.
            St = Time.time * IWorldInfo.TimeSpeed;
        }
    }
}
