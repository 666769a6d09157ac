/// <summary>
/// Stored in the "mode" pref as an integer: 0 is the story, 1 is survival.
/// </summary>
public enum GameMode
{
    Quest = 0,
    Survival = 1
}
