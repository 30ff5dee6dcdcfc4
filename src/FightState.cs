public enum FightState
{
    None,  //回合结束
    GoToFightPosition,  //移动到打击点
    Att,    //攻击中
    GoToStartPostion,  //回位中
    BeInjure,    //怪物攻击中
    OtherEventHeroAtt,  //非当前英雄攻击怪物
    OtherEventMonsterAtt,  //非当前英雄 怪物怪物
    /// <summary>
    /// The order sets the numbers, so inserting a value here changes the number of every value
    /// after it.
    /// </summary>
    Miss,//必须要使用一个别的回合状态标志量去存放当前怪物是否攻击完成
}
