/// <summary>
/// 表示玩家所处的业务状态。
/// </summary>
public enum PlayerState
{
	/// <summary>
	/// 空状态。
	/// </summary>
	None = 1,
	/// <summary>
	/// 大地图章节场景选择无人物移动状态。
	/// </summary>
	ChapterSceneList,
	/// <summary>
	/// 大地图移动状态事件列表。（无对话）
	/// </summary>
	MovingEven,
	/// <summary>
	/// 剧情对话触发成功判断。
	/// </summary>
	SceneInfo,
	/// <summary>
	/// 战斗前跳转判断。
	/// </summary>
	Ectype,
	/// <summary>
	/// 战斗触发条件判断且战斗结束跳转判断。
	/// </summary>
	EctypeEven,
	/// <summary>
	/// 剧情对话状态。
	/// </summary>
	ChapterScenario,
	/// <summary>
	/// 任务。
	/// </summary>
	Other,
}
