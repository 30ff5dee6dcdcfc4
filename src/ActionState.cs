public enum ActionState
{
    //所有行为的状态都为：None―思考（不可以被打断）――做动作（可以被打断）。
    none,          //空状态。不做动作，等待决策更新。
    thinking,      //思考阶段,期间播放一些特效(黑烟/闪亮等)。
    Fight,         //战斗状态
}
