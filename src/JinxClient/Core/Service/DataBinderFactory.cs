public class DataBinderFactory
{
    private static DataBinderFactory _sharedFactory;

    public static DataBinderFactory SharedDataBinderFactory()
    {
        return _sharedFactory ??= new DataBinderFactory();
    }

    public void DestoryDataBinderFactory()
    {
        _sharedFactory = null;
    }
}
