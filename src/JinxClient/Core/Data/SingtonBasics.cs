public class SingtonBasics<T> where T : new()
{
    private static T _sharedInstance;
    public static T sharedInstance => _sharedInstance ??= new T();
}
