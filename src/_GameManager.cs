public enum eGameState
{
    Gameplay,
    GamePause
}

/// <summary>
/// Holds the state of the game that the UI reads.
/// </summary>
public class _GameManager
{
    static _GameManager instance;
    public static _GameManager Instance
    {
        get { return instance ?? (instance = new _GameManager()); }
    }

    public eGameState currentGameState;
}
