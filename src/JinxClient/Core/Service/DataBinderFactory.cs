/// <summary>
/// Keeps one shared instance, made on the first SharedDataBinderFactory call;
/// DestoryDataBinderFactory drops it so the next call makes a new one.
/// </summary>
public class DataBinderFactory
{
    private static DataBinderFactory _sharedFactory;

    public static DataBinderFactory SharedDataBinderFactory()
    {
        if (_sharedFactory == null)
        {
            _sharedFactory = new DataBinderFactory();
        }
        return _sharedFactory;
    }

    public void DestoryDataBinderFactory()
    {
        _sharedFactory = null;
    }
}
