namespace BrireRel
{
    public class SingleTon<T> where T : new()
    {
        private static T _shareSingleTon;
        public static T ShareSingleTon => _shareSingleTon ??= new T();
    }
}
