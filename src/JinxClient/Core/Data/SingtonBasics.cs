/// <summary>
/// Creates one T with new T() on the first read of sharedInstance, then returns that same object.
/// </summary>
public class SingtonBasics<T> where T : new()
{
    private static T _sharedInstance;
    public static T sharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new T();
            }
            return _sharedInstance;
        }
    }
}
