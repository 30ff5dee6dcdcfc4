/// <summary>
///     One of the four turtles by the bridge (ExplorationSchedule.TurtlesList, index i for
///     toraton_def row i+1), drawn anew each day by PlayerTipsModule.
/// </summary>
public class TurtlesInfo
{
    /// <summary>
    ///     monster_riddle_def id of the creature
    /// </summary>
    public int Turtles_ID;

    /// <summary>
    ///     Index into the toraton_def row's speak_tips
    /// </summary>
    public int Turtles_TalkIndex;

    /// <summary>
    ///     Index into the toraton_def row's drop_tips
    /// </summary>
    public int Turtles_ColorIndex;

    /// <summary>
    ///     Beaten today
    /// </summary>
    public bool Turtles_IsDead;

    public void Save(LitJson.JsonData json)
    {
        json["Turtles_ID"] = Turtles_ID;
        json["Turtles_TalkIndex"] = Turtles_TalkIndex;
        json["Turtles_ColorIndex"] = Turtles_ColorIndex;
        json["Turtles_IsDead"] = Turtles_IsDead;
    }
}
