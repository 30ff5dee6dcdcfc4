using UnityEngine;

/// <summary>
/// 自动战斗状态改变之前执行的方法之一
/// </summary>
/// <param name="num"></param>
public delegate void AutomaticBattleDelegate(int num);




/// <summary>
/// 状态值改变之前执行的方法之一
/// </summary>
public delegate void PropDealDelegate(int num);




/// <summary>
/// 二次确认的方法
/// </summary>
/// <param name="IsTrue">如果是TRUE则游戏应该继续执行特殊物品操作</param>
public delegate void SecondaryConfirmationDelegate(bool IsTrue);





/// <summary>
/// 该方法代表模态框执行选中/取消操作的方法。
/// </summary>
/// <param name="IsCanUse">如果是TRUE则游戏应该继续执行特殊物品操作</param>
public delegate void UseSpecialPropDelegate(bool IsCanUse);







/// <summary>
/// 当二次确认取消之后，悬浮按钮移动的方法
/// </summary>
public delegate void SuspensionMoveDelegate();



/// <summary>
/// UI按钮没有任何势力交互时调用的方法
/// </summary>
public delegate void ButtonDownDelegate();








/// <summary>
/// 当寻路成功时调用此事件的方法
/// </summary>
/// <param name="IsThrough">如果为真，则战斗结束之后还会跳转，否则停止在战斗开始之前</param>
public delegate void FindWayResluteDelegate(System.Collections.Generic.IList<System.Drawing.Point> FindRoute, bool IsThrough);



/// <summary>
/// 触发事件判断执行之后调用之后的方法
/// </summary>
/// <param name="Result">用于类型判断：MoveStep/ectype/SubTask/5/6/SceneINFO</param>
public delegate void EvenResultDelegate(string Result);







/// <summary>
/// 主角移动时触发的方法
/// </summary>
/// <param name="box">移动现实坐标下A*网格检查后的主角位置</param>
public delegate void ModelMoveDelegate(Vector2 box);









/// <summary>
/// 进入战斗...
/// </summary>
public delegate void FightActiveCallbackDelegate();
