// Stand-in for the TalkingData analytics SDK's Unity bridge. No SDK here: sessions and events
// are logged.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataPlugin
{
    private static bool s_reportExceptions;

    /// <summary>
    /// Here the flag only changes the session log line; no exceptions are caught or reported.
    /// </summary>
    public static void SetExceptionReportEnabled(bool enable)
    {
        s_reportExceptions = enable;
    }

    public static void SessionStarted()
    {
        Debug.Log("TalkingData: session started" + (s_reportExceptions ? " (exception reports on)" : ""));
    }

    public static void SessionStoped()
    {
        Debug.Log("TalkingData: session stopped");
    }

    public static void TrackEventWithParameters(string eventId, string eventLabel, Dictionary<string, object> parameters)
    {
        List<string> pairs = new List<string>();
        if (parameters != null)
            foreach (KeyValuePair<string, object> pair in parameters)
                pairs.Add(pair.Key + "=" + pair.Value);
        Debug.Log("TalkingData: event " + eventId + " [" + eventLabel + "] " + string.Join(", ", pairs));
    }
}
