/*
 * Shows the player's round avatar. ShowIcon sets the sprite from the current hero's ID and toggles
 * the icon's visibility. When the icon is shown, it applies the head frame from the player's skin
 * info.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHandPanel : MonoBehaviour
{
    static PlayerHandPanel ms_me;
    public static PlayerHandPanel Me
    {
        get { return ms_me; }
    }
    void Awake()
    {
        ms_me = this;
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
    }
    SkinInfo ThisSkinInfo;
    public void ShowIcon(bool info)
    {
        transform.FindChild("Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(PlayerData.Me.GetHero().ID);
        transform.FindChild("Icon").gameObject.SetActive(info);
        if (info==true)
        {
            SetHeadFrame();
        }
    }
    /// <summary>
    /// 设置 头像 框
    /// </summary>
    public void SetHeadFrame() {
        // The skin info is read again on each call, so a frame changed after Awake is picked up.
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
        // A frame ID of 0 means no frame, so the child frame image is hidden.
        if (ThisSkinInfo.HeroHeadFrameID == 0)
        {
            transform.FindChild("Icon/Image").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("Icon/Image").gameObject.SetActive(true);
            transform.FindChild("Icon/Image").GetComponent<Image>().sprite = LoadSprite.GetHeadFrame(ThisSkinInfo.HeroHeadFrameID);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
