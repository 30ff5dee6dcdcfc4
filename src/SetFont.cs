using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives every Text the font of the chosen language (GameSystem.language), whose glyphs differ:
/// simplified Chinese, traditional Chinese, English. The fonts are loaded from Resources, so this
/// is a plain class and needs no place in the scene.
/// </summary>
public class SetFont
{
    static private SetFont ms_me = new SetFont();
    static public SetFont Me { get { return ms_me; } }

    private Font NowFont;
    private int NowLanguage = -1;

    /// <summary>
    /// Takes the font of the language now chosen and puts it on every panel already open, as the
    /// language may have just changed under them.
    /// </summary>
    public void SetNowFont()
    {
        LoadFont();
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            SetText(canvas.transform);
        }
    }

    /// <summary>
    /// Puts the font on every Text under the panel, hidden ones too, as they may be shown later.
    /// </summary>
    public void SetText(Transform PanelTrans)
    {
        if (NowFont == null)
        {
            LoadFont();
        }
        Text[] texts = PanelTrans.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].font = NowFont;
        }
    }

    private void LoadFont()
    {
        int language = PlayerData.Me.GetGSystem().language;
        if (NowFont == null || language != NowLanguage)
        {
            NowFont = Resources.Load<Font>("Font/Font_" + language);
            NowLanguage = language;
        }
    }
}
