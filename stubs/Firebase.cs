// Stand-in for Firebase analytics: prints each event; no network.
using UnityEngine;

namespace Firebase.Analytics
{
    /// <summary>
    /// Analytics events, printed
    /// </summary>
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Debug.Log("FirebaseAnalytics.LogEvent(" + name + ")");

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Debug.Log("FirebaseAnalytics.LogEvent(" + name + ", " + parameterName + "=" + parameterValue + ")");
    }
}
