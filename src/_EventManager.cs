/// <summary>
/// Carries the level results to their listeners. The instance counts results across levels.
/// </summary>
public class _EventManager
{
    static _EventManager instance;
    public static _EventManager Instance
    {
        get { return instance ?? (instance = new _EventManager()); }
    }

    public int _winCounter;

    public delegate void LevelEvent();
    public static LevelEvent OnLevelPassed;
    public static LevelEvent OnLevelFailed;
}
