/*
 * Plays a six-page opening story before a new game. Each page loads its text and background from
 * the game_start_story row for PageID. It then types that text into whichever text panel the page
 * uses, and sets the panels and buttons from the page number. PageID is the shared state, and Init
 * must run after every change to it, because Init reruns text setup, panel visibility and button
 * visibility in that order. Page 4 ends by revealing a letter that Update slides into place.
 * Leaving from page 6 or through the pass button creates the game, labels the save slot and closes
 * the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StoryPanel : MonoBehaviour
{
    /// <summary>
    /// Current story page, 1 to 6. It is the row key for game_start_story and decides the panel,
    /// the typing sound and the buttons.
    /// </summary>
    private int PageID = 1;
    private int MaxPage = 6;
    private Transform SceneType1;
    private Transform SceneType2;
    private Transform SceneType3;
    private Transform SceneType4;
    private Transform Letter;
    private Text SceneType1Desc;
    private Text SceneType2Desc;
    private Text SceneType3Desc;

    private Transform LetterInfoTrans;

    private Text LetterInfoDesc;
    private Button NextBtn;
    private Button PassBtn;
    private Image StoryBG;
    /// <summary>
    /// Text typed so far, including the added size tags, line breaks and non-breaking spaces.
    /// SetDesc writes out exactly this string.
    /// </summary>
    private string StoryDesc;
    /// <summary>
    /// Characters of the page text, with each &lt;br/&gt; already turned into '|'. arrayindex is
    /// the next one Typing will consume.
    /// </summary>
    private char[] StoryDescArray;
    private int arrayindex;

    private GameSystem GSystem;

    private void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        StoryBG = GetComponent<Image>();
        SceneType1 = transform.FindChild("1");
        SceneType2 = transform.FindChild("2");
        SceneType3 = transform.FindChild("3");
        SceneType4 = transform.FindChild("4");
        SceneType1Desc = SceneType1.FindChild("Text").GetComponent<Text>();
        SceneType2Desc = SceneType2.FindChild("Text").GetComponent<Text>();
        SceneType3Desc = SceneType3.FindChild("Text").GetComponent<Text>();
        Letter = SceneType4.FindChild("Image/Image");
        LetterInfoTrans = transform.FindChild("LetterInfo");
        LetterInfoDesc = LetterInfoTrans.FindChild("Text").GetComponent<Text>();
        NextBtn = transform.FindChild("Next").GetComponent<Button>();
        PassBtn = transform.FindChild("Pass").GetComponent<Button>();

        NextBtn.onClick.AddListener(OnClickNext);
        PassBtn.onClick.AddListener(OnClickPass);

        NextBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(614);
        PassBtn.transform.FindChild("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(480);

        // Buttons are placed relative to the canvas edges. Next keeps its distance of 512 minus x
        // from the right edge, so on a 1280-wide canvas with an x of 400 it moves to 640 - 112 =
        // 528.
        float width = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float height = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        NextBtn.transform.localPosition = new Vector3(width / 2f - (512f - NextBtn.transform.localPosition.x), -height / 2f + (384 + NextBtn.transform.localPosition.y));
        PassBtn.transform.localPosition = new Vector3(-width / 2f + (512f + PassBtn.transform.localPosition.x), -height / 2f + (384 + PassBtn.transform.localPosition.y));

        // The scene panels are pinned to the canvas edges the same way. On a 1280 by 720 canvas,
        // SceneType1 lands at (-128, -24) near the top left, SceneType2 at (-128, 0), and 3 and 4
        // at x 128 on the right.
        SceneType1.localPosition = new Vector3(-width / 2f + 512f, height / 2f - 384f);
        SceneType2.localPosition = new Vector3(-width / 2f + 512f, 0);
        SceneType3.localPosition = new Vector3(width / 2f - 512f, 0);
        SceneType4.localPosition = new Vector3(width / 2f - 512f, 0);

        Init();
    }

    /// <summary>
    /// Order matters here. InitStoryDesc starts Typing, whose first step is a 0.1 s wait, so
    /// SetUIActive has already chosen the active panel before SetDesc first writes to one.
    /// </summary>
    private void Init()
    {
        InitStoryDesc();
        SetUIActive();
        SetBtn();
    }

    private void InitStoryDesc()
    {
        // Only the three scene texts are cleared. The letter text is overwritten by the first
        // typed step on page 5.
        SceneType1Desc.text = string.Empty;
        SceneType2Desc.text = string.Empty;
        SceneType3Desc.text = string.Empty;
        CSV.game_start_story story = CSV.game_start_story.Get(PageID);
        string desc = DescFormat.GetDesc(story.desc);
        // Each <br/> marker becomes a single '|' so Typing can detect a break with one character
        // compare.
        if (desc.Contains("<br/>"))
        {
            desc = desc.Replace("<br/>", "|");
        }

        arrayindex = 0;
        StoryDesc = string.Empty;
        StoryDescArray = desc.ToCharArray();
        StoryBG.sprite = LoadSprite.GetStoryBG(story.picture);
        StartCoroutine(Typing());
    }

    private void SetUIActive()
    {
        // Page 3 uses panel 2 and page 4 uses panel 3; panel 4, the letter, appears only after
        // page 4 finishes typing. Page 5 shows only the letter text, and pages 1, 2 and 6 use
        // panel 1.
        if (PageID == 3)
        {
            SceneType1.gameObject.SetActive(false);
            SceneType2.gameObject.SetActive(true);
            SceneType3.gameObject.SetActive(false);
            SceneType4.gameObject.SetActive(false);
            LetterInfoTrans.gameObject.SetActive(false);
        }
        else if (PageID == 4)
        {
            SceneType1.gameObject.SetActive(false);
            SceneType2.gameObject.SetActive(false);
            SceneType3.gameObject.SetActive(true);
            SceneType4.gameObject.SetActive(false);
            LetterInfoTrans.gameObject.SetActive(false);
        }
        else if (PageID == 5)
        {
            SceneType1.gameObject.SetActive(false);
            SceneType2.gameObject.SetActive(false);
            SceneType3.gameObject.SetActive(false);
            SceneType4.gameObject.SetActive(false);

            LetterInfoTrans.gameObject.SetActive(true);
        }
        else
        {
            SceneType1.gameObject.SetActive(true);
            SceneType2.gameObject.SetActive(false);
            SceneType3.gameObject.SetActive(false);
            SceneType4.gameObject.SetActive(false);
            LetterInfoTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each run waits 0.1 s, appends one step of text, then starts a fresh Typing coroutine, giving
    /// about ten steps per second until the array is used up. StopAllCoroutines in OnClickNext is
    /// what ends an unfinished chain.
    /// </summary>
    private IEnumerator Typing()
    {
        yield return new WaitForSeconds(0.1f);
        if (arrayindex < StoryDescArray.Length)
        {
            if (PageID != 4)
            {
                AudioPanel.Me.SetOtherSound("type");
            }
            else
            {
                AudioPanel.Me.SetOtherSound("Knock");
            }

            var descChar = StoryDescArray[arrayindex];
            // A run of '|' becomes that many newlines inside a size-10 span, consumed in one step
            // together with the character after it. For "a||b", the second step appends
            // <size=10>\n\n</size>b.
            if (descChar == '|')
            {
                StoryDesc += "<size=10>";
                while (descChar == '|')
                {
                    StoryDesc += "\n";
                    arrayindex++;
                    descChar = StoryDescArray[arrayindex];
                }
                StoryDesc += "</size>";
            }
            else if (descChar == ' ')
            {
                while (descChar == ' ')
                {
                    StoryDesc += " ";
                    arrayindex++;
                    descChar = StoryDescArray[arrayindex];
                }
            }

            StoryDesc += descChar;
            arrayindex++;
            // Every plain space in the whole typed string becomes a non-breaking space, so the
            // Text component does not wrap lines at them. The size tags contain no spaces and are
            // left intact.
            if (StoryDesc.Contains(" "))
            {
                StoryDesc = StoryDesc.Replace(" ", "\u00A0");
            }
            SetDesc();
            StartCoroutine(Typing());
        }
        else
        {
            // When the text runs out, page 3 advances itself after one second. Page 4 skips
            // StopOtherSound and instead reveals the letter panel, which LetterMove then animates.
            if (PageID != 4)
            {
                AudioPanel.Me.StopOtherSound();
            }
            if (PageID == 3)
            {
                StartCoroutine(waitNext());
            }
            else if (PageID == 4)
            {
                SceneType4.gameObject.SetActive(true);
            }
        }
    }

    private IEnumerator waitNext()
    {
        yield return new WaitForSeconds(1);
        OnClickNext();
    }

    /// <summary>
    /// Writes to the first active panel, checked in the order 1, 2, 3, letter. SetUIActive leaves
    /// exactly one of these four active per page, so only that panel's text changes.
    /// </summary>
    private void SetDesc()
    {
        if (SceneType1.gameObject.activeSelf)
        {
            SceneType1Desc.text = StoryDesc;
        }
        else if (SceneType2.gameObject.activeSelf)
        {
            SceneType2Desc.text = StoryDesc;
        }
        else if (SceneType3.gameObject.activeSelf)
        {
            SceneType3Desc.text = StoryDesc;
        }
        else if (LetterInfoTrans.gameObject.activeSelf)
        {
            LetterInfoDesc.text = StoryDesc;
        }
    }

    private void SetBtn()
    {
        // Pages 3 and 4 hide both buttons: page 3 moves on by itself, and page 4 gets them back
        // from LetterMove once the letter stops. On other pages, Pass appears only when
        // IsCanPassStory is set.
        if (PageID == 3 || PageID == 4)
        {
            PassBtn.gameObject.SetActive(false);
            NextBtn.gameObject.SetActive(false);
        }
        else
        {
            if (GSystem.IsCanPassStory)
            {
                PassBtn.gameObject.SetActive(true);
            }else
            {
                PassBtn.gameObject.SetActive(false);
            }
            NextBtn.gameObject.SetActive(true);
        }
    }

    private void OnClickPass()
    {
        EnterGameModule.CreateGame();
        AudioPanel.Me.StopOtherSound();
        // The save slot label combines whole in-game days, which is WorldTime divided by
        // DAY_SECOND with long division truncating, and the current local time. WorldTime must
        // parse as a long.
        PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] = "Survivor-" + long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) / Constant.DAY_SECOND + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        AddTextProp();
        LoadPanel.ClosePanel(name);
    }

    private void OnClickNext()
    {
        // Pages below 6 stop the running Typing chain before advancing, so two chains never append
        // to StoryDesc at once. Page 6 ends the story the same way as OnClickPass, but first sets
        // IsCanPassStory so later story runs show the pass button.
        if (PageID < 6)
        {
            StopAllCoroutines();
            PageID++;
            Init();
        }
        else
        {
            GSystem.IsCanPassStory = true;
            EnterGameModule.CreateGame();
            AudioPanel.Me.StopOtherSound();
            PlayerData.Me.GetFileList()[PlayerData.Me.GetReadSaveID()] = "Survivor-" + long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) / Constant.DAY_SECOND + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            AddTextProp();
            LoadPanel.ClosePanel(name);
        }
    }

    /// <summary>
    /// Clicking the flickering letter jumps straight to page 5 and rebuilds the page through Init.
    /// Page 5 hides panel 4, which stops LetterMove.
    /// </summary>
    private void OnClickLetter()
    {
        StopCoroutine(Typing());
        PageID = 5;
        Init();
    }

    /// <summary>
    /// Called every frame from Update. While panel 4 is shown, the letter slides left at 20 units
    /// per second until its x is 3 or less; starting from x 103, that takes about five seconds.
    /// </summary>
    private void LetterMove()
    {
        if (SceneType4.gameObject.activeSelf)
        {
            if (Letter.localPosition.x > 3)
            {
                Letter.localPosition = new Vector3(Letter.localPosition.x - Time.deltaTime * 20, Letter.localPosition.y);
            }
            else
            {
                // This branch runs every frame once the letter has stopped. The null check makes
                // sure the flicker component, with FlickerTimes -1, and the click listener are
                // added only once.
                if (Letter.GetComponent<ImageFlicker>() == null)
                {
                    Letter.gameObject.AddComponent<ImageFlicker>().FlickerTimes = -1;
                    Letter.GetComponent<Button>().onClick.AddListener(OnClickLetter);
                }

                // Buttons are re-shown every frame from here, which undoes the hiding SetBtn does
                // on page 4.
                if (GSystem.IsCanPassStory)
                {
                    PassBtn.gameObject.SetActive(true);
                }
                else
                {
                    PassBtn.gameObject.SetActive(false);
                }
                NextBtn.gameObject.SetActive(true);
            }
        }
    }

    private void AddTextProp()
    {
    }

    private void Update()
    {
        LetterMove();
    }
}
