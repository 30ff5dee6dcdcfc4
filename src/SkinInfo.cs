/// <summary>
///     The looks chosen in this save: item ids of the skins and frames in use, 0 for the default
///     look. Owning them is GameProperty's (every save) or FileShopInfo's (this save) business.
/// </summary>
public class SkinInfo
{
    /// <summary>
    ///     Hero skin in use
    /// </summary>
    public int HeroSkinID;

    /// <summary>
    ///     Hero head frame in use
    /// </summary>
    public int HeroHeadFrameID;

    /// <summary>
    ///     Home map skin in use
    /// </summary>
    public int HomeSkinID;

    /// <summary>
    ///     Decoration on the bed (device_type 1)
    /// </summary>
    public int BedSkin;

    /// <summary>
    ///     Decoration on the home crystal (device_type 7)
    /// </summary>
    public int CrystalSkin;

    public void Save(LitJson.JsonData json)
    {
        json["HeroSkinID"] = HeroSkinID;
        json["HeroHeadFrameID"] = HeroHeadFrameID;
        json["HomeSkinID"] = HomeSkinID;
        json["BedSkin"] = BedSkin;
        json["CrystalSkin"] = CrystalSkin;
    }
}
