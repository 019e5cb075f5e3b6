// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no Java activity
// here, so each call on it is printed as "Android: NAME(args)" and returns nothing. No ad, store or privacy page
// is shown.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) => Console.WriteLine($"Android: {methodName}({string.Join(", ", args)})");

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        /// <summary>Every static field read gives the activity.</summary>
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }
}
