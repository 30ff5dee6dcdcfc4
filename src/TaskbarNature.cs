/// <summary>
///     One achievement task (achievement_role_function) of the save, kept in PlayerData's task
///     dictionary under its id as a string.
/// </summary>
public class TaskbarNature
{
    /// <summary>
    ///     achievement_role_function id
    /// </summary>
    public int TaskbarID;

    /// <summary>
    ///     1 in progress, 2 finished but its reward not taken, 3 reward taken. A new task is in
    ///     progress: TaskbarModule finishes a task only from state 1.
    /// </summary>
    public int FinishState = 1;

    /// <summary>
    ///     Items gathered so far by a counting task (types 3 and 5), against type_para4.
    /// </summary>
    public int FinishNum;

    public void Save(LitJson.JsonData json)
    {
        json["TaskbarID"] = TaskbarID;
        json["FinishState"] = FinishState;
        json["FinishNum"] = FinishNum;
    }
}
