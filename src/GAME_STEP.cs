//逻辑层和UI层使用，游戏各个阶段
public enum GAME_STEP
{
    /// <summary>
    /// UPDATE is first, so it is GAME_STEP's default (zero) value.
    /// </summary>
    UPDATE,
    LOGIN,
    PREVIEW,
    LOAD,
    CREATE,
    PLAY,
}
