// Stand-in for the analytics service: each event is written to the engine's log.
using UnityEngine;

public static class AnalyticsIntegration
{
    public static void Init()
    {
        Debug.Log("Analytics: Init");
    }

    public static void LogEvent(string name)
    {
        Debug.Log("Analytics event: " + name);
    }
}
