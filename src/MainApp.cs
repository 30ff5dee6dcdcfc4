/*
 * Starts the game and controls saving. Awake publishes the singleton and caps the frame rate at
 * 30. Start loads the tables and the save data, then opens the first panel. SaveFile runs on pause
 * and on quit, but it writes only after IsStart has been called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class MainApp : MonoBehaviour
{
    //单例
    static private MainApp ms_me;
    static public MainApp Me { get { return ms_me; } }


    bool IsNeedSaveFile;
    bool IsCanStart;
    private float EndTime;
    private bool IsSaveEnd = true;


    void Awake()
    {
        ms_me = this;
        Application.targetFrameRate = 30;
    }

    void Start()
    {
        PlayerData.Me.SetPlatform("MI");
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            try{
                IAPExample.Me.Init();
            }catch(Exception ex){
                Log.Error("MainApp_IAPExample初始化异常：" + ex, new object[]{});
            }
        }

        // A failure while loading the tables or the save data is logged and the application quits,
        // and IsNeedSaveFile stays false.
        try
        {
            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                GameCenterManager.GetInstance().Start();
            }
            
            CSVManager.Me.LoadAll("tab");
            PlayerData.Me.loadFileSaveResult();
            if (File.Exists(GameFilePath.GetfilePath("FileSave.txt")))
            {
                PlayerData.Me.LoadFile();
            }
            IsNeedSaveFile = true;
        }
        catch (Exception ex)
        {
            Log.Error("游戏启动异常：" + ex.Message, new object[] { });
            Application.Quit();
        }

        SetFont.Me.SetNowFont();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LoadPanel.AddPanel("StartUIPanel");
        }
        else
        {
            LoadPanel.AddPanel("StatementPanel");
        }
    }

    public void IsStart()
    {
        IsCanStart = true;
    }

    public void SetLiftTime()
    {
    }

    public float endTime
    {
        get { return EndTime; }
        set { EndTime = value; }
    }

    public bool isSaveEnd
    {
        get { return IsSaveEnd; }
        set { IsSaveEnd = value; }
    }

    /// <summary>
    /// 保存档案
    /// </summary>
    public void SaveFile()
    {
        // A call that arrives while IsSaveEnd is false returns without doing anything. The flag is
        // set back to true whether or not a write happened.
        if (IsSaveEnd)
        {
            IsSaveEnd = false;
            if (IsCanStart)
            {
                int index = PlayerData.Me.GetReadSaveID();
                List<string> Filelist = PlayerData.Me.GetFileList();

                // Saves only when the current slot exists in the list and its entry is neither
                // null nor "0".
                if (Filelist.Count > index && Filelist[index] != null && Filelist[index] != "0")
                {
                    // PlayerData.IsSaveEnd is stored as false before the write and as true after
                    // it, so the stored result reads false for as long as the write is unfinished.
                    PlayerData.Me.IsSaveEnd = false;
                    PlayerData.Me.SaveFileSaveResult();
                    int UseIndex = int.Parse(PlayerData.Me.UseFileList.Split(new char[] { '|' })[PlayerData.Me.GetReadSaveID()]);
                    // Alternates the slot between n and n+10: slot 3 writes to 13, and 13 writes
                    // back to 3. UseFileList is pointed at the new slot only after Save returns.
                    if (UseIndex >= 10)
                        UseIndex -= 10;
                    else
                        UseIndex += 10;

                    // The label is "Survivor-", then the whole days in WorldTime divided by
                    // Constant.DAY_SECOND, then a comma and the current local time.
                    Filelist[index] = "Survivor-" + long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) / Constant.DAY_SECOND + "," + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    PlayerData.Me.Save(UseIndex);
                    string[] UseFiles = PlayerData.Me.UseFileList.Split(new char[] { '|' });

                    UseFiles[index] = "" + UseIndex;
                    PlayerData.Me.UseFileList = String.Join("|", UseFiles);

                    PlayerData.Me.IsSaveEnd = true;
                    PlayerData.Me.SaveFileSaveResult();
                }
            }
            IsSaveEnd = true;
        }
    }

    void OnApplicationQuit()
    {
        SaveFile();
    }

    void OnApplicationPause()
    {
        SaveFile();
    }

    void Update()
    {
    }
}
