/// <summary>
/// 游戏玩法
/// </summary>
public enum GameType
{
    CLASSIC,
    TERMINATION,
    EXPANSION,
    ROUND,
    Count,
}
