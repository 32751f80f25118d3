/// <summary>
/// 单例：第一次使用时创建唯一的实例
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T GetInstance
    {
        get
        {
            // The first read builds the instance with new T(); every later read returns that same
            // object.
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
