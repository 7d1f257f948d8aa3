// Stand-in for Firebase Analytics (a tracking service): each call prints an [analytics] line.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("[analytics] " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            string line = "[analytics] screen " + screenName;
            if (!string.IsNullOrEmpty(screenClass))
            {
                line += " (" + screenClass + ")";
            }
            Debug.Log(line);
        }
    }
}
