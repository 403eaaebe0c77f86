/// <summary>
/// How each side is controlled, and which kind of match is played.
/// </summary>
public enum PLAYER_MODE
{
    INPUT,
    INPUT_AI,
    AI
}

public enum GAME_MODE
{
    LEVEL,
    CUSTOM,
    COMBAT_PVE,
    COMBAT_PVP
}
