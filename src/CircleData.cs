/// <summary>
/// 一个关卡的数据
/// </summary>
public class CircleData
{
    /// <summary>
    /// The level's number as text.
    /// </summary>
    public string id;
}
