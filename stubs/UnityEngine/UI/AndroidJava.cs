// Engine stand-in: the Android bridge as a plain device that records the Java objects made and the calls made on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

        public (string method, object[] args) origin;
        public List<(string method, object[] args)> calls = new List<(string method, object[] args)>();

        public AndroidJavaObject(string className) { }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            // Any string static gives back the field's own name here, and every other static but
            // currentActivity is default; Unity reads the Java field's value.
            if (typeof(T) == typeof(string))
                return (T)(object)fieldName;
            return fieldName == "currentActivity" ? (T)(object)currentActivity : default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            if (typeof(T) != typeof(AndroidJavaObject))
                return default(T);
            return (T)(object)new AndroidJavaObject(null) { origin = (methodName, args) };
        }
    }
}
