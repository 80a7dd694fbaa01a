namespace com.bribevex.Common
{
    /// <summary>
    /// One lazily created instance per type, reached as Singleton<T>.Instance or as Derived.Instance.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get { return _instance ?? (_instance = new T()); }
        }
    }
}
