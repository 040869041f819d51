/// <summary>
/// Names game modes; Menu is the only value declared.
/// </summary>
public enum GameMode
{
    Menu
}
