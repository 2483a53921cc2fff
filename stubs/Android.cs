// Stand-in of Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) with the game's Android
// activity and its ad SDK behind it: it prints each call and sends nothing back by itself.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(methodName == "showToast" ? "Android toast: " + args[0] : "Android: " + methodName + "(" + string.Join(", ", args) + ")");
        }

        /// <summary>
        /// Answers as if no ad is on screen: isInterstitialAdHide gives true.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            object answer = typeof(T) == typeof(bool) ? true : null;
            return answer is T t ? t : default(T);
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

        /// <summary>
        /// UnityPlayer.currentActivity: the game's activity.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
