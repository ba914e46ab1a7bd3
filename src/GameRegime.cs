/// <summary>
/// Play modes: missions and free play, fixed at 0 and 1.
/// </summary>
public enum GameRegime
{
    Missions = 0,
    Free = 1,
}
