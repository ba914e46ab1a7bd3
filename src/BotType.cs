/// <summary>
/// Kinds of bot; Dog is the only value, fixed at 0.
/// </summary>
public enum BotType
{
    Dog = 0,
}
