/*
 * Gives one lazily made instance per type T, built with new T() on the first read of
 * ShareSingleTon.
 */
namespace BrireRel
{
    public class SingleTon<T> where T : new()
    {
        private static T _shareSingleTon;
        public static T ShareSingleTon
        {
            get
            {
                if (_shareSingleTon == null)
                {
                    _shareSingleTon = new T();
                }
                return _shareSingleTon;
            }
        }
    }
}
