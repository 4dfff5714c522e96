using Firebase.Analytics;

/// <summary>
/// Analytics events, handed on to Firebase
/// </summary>
public class Analytics
{
    // One instance from the start
    public static readonly Analytics instance = new Analytics();

    // Event with no value
    public void LogEvent(string eventName)
    {
        FirebaseAnalytics.LogEvent(eventName);
    }

    // Event with its value
    public void LogEvent(string eventName, string value)
    {
        FirebaseAnalytics.LogEvent(eventName, "value", value);
    }
}
