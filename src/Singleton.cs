/// <summary>
/// A plain singleton: Instance makes the one T at first use and calls its Init().
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
    static T _instance;

    public static T Instance {
        get {
            if (_instance == null) {
                _instance = new T();
                _instance.Init();
            }
            return _instance;
        }
    }

    protected virtual void Init()
    {
    }
}
