/// <summary>
/// Reward kinds for AwardPanel; LoginInterval gives five balls.
/// </summary>
public enum AwardType
{
    LoginInterval,
}
