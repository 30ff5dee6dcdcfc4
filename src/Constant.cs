/// <summary>
/// Fixed values of the game's clock.
/// </summary>
public class Constant
{
    /// <summary>
    /// Seconds of one game day; WorldTime counts game seconds, so WorldTime / DAY_SECOND is the
    /// number of whole days.
    /// </summary>
    public const int DAY_SECOND = 86400;
}
