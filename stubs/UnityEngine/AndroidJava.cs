// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass: every call, field read or write goes to Handler
// (class name, member, arguments), which a native-SDK stand-in fills. Without one, calls return defaults;
// an object-typed result is an empty AndroidJavaObject so that call chains go on.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static Func<string, string, object[], object> Handler;

        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Handler?.Invoke(className, "<init>", args);
        }

        static T Result<T>(object r)
        {
            if (r is T t) return t;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            if (r == null) return default(T);
            return (T)Convert.ChangeType(r, typeof(T));
        }
        object Ask(string member, object[] args) { return Handler?.Invoke(className, member, args ?? new object[0]); }

        public T Call<T>(string methodName, params object[] args) { return Result<T>(Ask(methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Ask(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Ask(methodName, args)); }
        public T Get<T>(string fieldName) { return Result<T>(Ask(fieldName, null)); }
        public T GetStatic<T>(string fieldName) { return Result<T>(Ask(fieldName, null)); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
