/*
 * Calls methods on the current Unity Android activity through JNI, reached through a lazily
 * created shared instance.
 */
using UnityEngine;

public class CallAndroidUtil
{
    static CallAndroidUtil getInstance;
    /// <summary>
    /// Created on first read; the setter can replace or clear it, and a null value is rebuilt on
    /// the next read.
    /// </summary>
    public static CallAndroidUtil GetInstance
    {
        get
        {
            if (getInstance == null)
            {
                getInstance = new CallAndroidUtil();
            }
            return getInstance;
        }
        set
        {
            getInstance = value;
        }
    }
    public void CallAndroid(string method, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(method, args);
            }
        }
    }

    /// <summary>
    /// The result comes back as an AndroidJavaObject boxed in object; only the class and activity
    /// handles are disposed here.
    /// </summary>
    public object CallAndroidReturn(string method, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<AndroidJavaObject>(method, args);
            }
        }
    }
}
