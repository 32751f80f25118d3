/// <summary>
/// 游戏控制器：整个游戏共用的数据，在所有场景之间保留
/// </summary>
public class GameControler : Singleton<GameControler>
{
    public GameData data = new GameData();

    /// <summary>
    /// Returns the one shared Singleton object, so data is a single GameData for the whole run.
    /// </summary>
    public static GameControler Instance
    {
        get
        {
            return GetInstance;
        }
    }
}
