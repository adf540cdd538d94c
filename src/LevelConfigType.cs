/// <summary>
/// 关卡难度，与难度开关的顺序一致
/// </summary>
public enum LevelConfigType
{
    Nomal,
    Hard,
}
