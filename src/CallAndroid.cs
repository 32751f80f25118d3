/*
 * Forwards a name string to the Android host. It fetches the current activity from Unity's player
 * class through JNI, calls that activity's JniInit method with the string, and disposes both Java
 * references when done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

    /// <summary>
    /// 安卓交互
    /// </summary>
    public class CallAndroid :Singleton<CallAndroid>
{
        //方法名——调用方法，参数
        public void CallingAndroid(string callName)
        {
            Debug.Log("--->" + callName);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // 调用Call方法
                    jo.Call("JniInit",callName);
                }
            }

        }

    }
