/*
 * Save-slot screen with five fixed slots, whose buttons are children named "1" to "5" under
 * SaveFile. Start caches the controls, wires the slots and buttons, then fills the slots. The
 * selected slot index is kept in PlayerData as ReadSaveID, and every action reads it from there. A
 * slot whose file-list entry is "0" is empty: entering it starts character selection. Entering a
 * filled slot loads the save number stored at the same position in the '|'-separated UseFileList.
 * Deleting removes the slot's folders after a confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using System;
public class ReadSavePanel : MonoBehaviour {
    private Button IntoBtn;
    private Button DeleteBtn;
    private Button RetBtn;
    private Text TitleText;
    private Transform SaveFileTrans;


    // Use this for initialization
    void Start() {
        IntoBtn = transform.FindChild("Into").GetComponent<Button>();
        DeleteBtn = transform.FindChild("Delete").GetComponent<Button>();
        RetBtn = transform.FindChild("Ret").GetComponent<Button>();
        SaveFileTrans = transform.FindChild("SaveFile");
        TitleText = transform.FindChild("Title").GetComponent<Text>();
        IntoBtn.onClick.AddListener(OnClickIntoBtn);
        DeleteBtn.onClick.AddListener(OnClickDeletBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        for (int i = 0; i < 5; i++) {
            // btnobj is declared inside the loop body, so each lambda captures its own button
            // rather than the last one.
            GameObject btnobj = SaveFileTrans.FindChild((i + 1) + "").gameObject;
            btnobj.GetComponent<Button>().onClick.AddListener(() => {
                OnClickFileUnit(btnobj);
            });
        }
        Init();
    }

    void Init() {
        TitleText.text = DescFormat.GetWorldStockDesc(187);
        IntoBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(185);
        DeleteBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(186);
        InitFileList();
    }

    private void InitFileList() {
        List<string> list = PlayerData.Me.GetFileList();
        int ChooseID = PlayerData.Me.GetReadSaveID();
        for (int i = 0; i < 5; i++) {
            string Desc = string.Empty;
            // Missing entries are appended to the returned list as "0" so that indexes 0–4 can be
            // read later; those slots show the empty-slot text.
            if (list.Count > i) {
                if (list[i] == "0") {
                    Desc = DescFormat.GetWorldStockDesc(184);
                } else {
                    Desc = list[i];
                }
            } else {
                list.Add("0");
                Desc = DescFormat.GetWorldStockDesc(184);
            }
            SaveFileTrans.FindChild((i + 1) + "/Text").GetComponent<Text>().text = Desc;
            if (ChooseID == i) {
                SaveFileTrans.FindChild((i + 1) + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_2");
            } else {
                SaveFileTrans.FindChild((i + 1) + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_1");
            }
        }
    }

    private void UpdateSaveFileBG() {
        int ChooseID = PlayerData.Me.GetReadSaveID();
        for (int i = 0; i < 5; i++) {
            if (ChooseID == i) {
                SaveFileTrans.FindChild((i + 1) + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_2");
            } else {
                SaveFileTrans.FindChild((i + 1) + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("Save_1");
            }
        }
    }

    #region 文件读取

    private void OnClickFileUnit(GameObject btn) {
        // Button names "1"–"5" map to slot indexes 0–4.
        PlayerData.Me.SetReadSaveID(int.Parse(btn.name) - 1);
        UpdateSaveFileBG();
    }

    private void OnClickIntoBtn() {
        if (PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] == "0") {
            LoadPanel.AddPanel("SelectPeoplePanel");
            LoadPanel.ClosePanel(name);
        } else {
            // The UseFileList entry at the slot's index is parsed as the save number passed to
            // Load; for example, UseFileList "0|7|2" with slot 1 loads save 7.
            int path = int.Parse(PlayerData.Me.UseFileList.Split('|')[PlayerData.Me.GetReadSaveID()]);
            PlayerData.Me.Load(path);
            EnterGameModule.ContinueGame();
            LoadPanel.ClosePanel(name);
        }
        // StartUIPanel is closed on both paths.
        LoadPanel.ClosePanel("StartUIPanel");
    }

    private void OnClickDeletBtn() {
        // Delete is ignored on empty slots, and the removal itself waits for the confirmation
        // callback.
        if (PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] != "0") {
            LoadPanel.AddPanel("SecondaryConfirmationPanel");
            SecondaryConfirmationPanel.Me.Init(DescFormat.GetWorldStockDesc(188), DeleteCallBack);
        }
    }

    private void DeleteCallBack(bool IsTrue) {
        if (IsTrue) {
            // Two folders are removed per slot, one named by the slot index and one by the index
            // plus 10, so slot 2 clears "2" and "12". Each is deleted recursively, and only if it
            // exists.
            string path = GameFilePath.GetFileParPath() + "/" + PlayerData.Me.GetReadSaveID();
            if (Directory.Exists(path)) {
                Directory.Delete(path, true);
            }
            path = GameFilePath.GetFileParPath() + "/" + (PlayerData.Me.GetReadSaveID() + 10);
            if (Directory.Exists(path)) {
                Directory.Delete(path, true);
            }
            // The slot is marked empty and its UseFileList entry is reset to the slot's own index;
            // then the list is redrawn and PlayerData saved.
            PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] = "0";
            string[] strArray = PlayerData.Me.UseFileList.Split('|');
            strArray[PlayerData.Me.GetReadSaveID()] = PlayerData.Me.GetReadSaveID() + "";
            PlayerData.Me.UseFileList = String.Join("|", strArray);
            InitFileList();
            PlayerData.Me.SaveFile();
        }
    }

    #endregion
        private void OnClickRet() {
        LoadPanel.ClosePanel(name);

    }

    // Update is called once per frame
    void Update() {

    }
}
