/*
 * Singleton that sends each analytics call to every registered backend. Start registers the
 * Facebook backend and initialises each one. Events and pause changes are then forwarded to all
 * backends in list order.
 */
using UnityEngine;
using System.Collections.Generic;
using RalraLia.Analytics;
using UnityEngine.UI;

public class TrackingManager :  SingletonMono<TrackingManager>
{
	/// <summary>
	/// Empty until Start runs, so events tracked before then reach no backend.
	/// </summary>
	private List<IAnalytic> analytics = new List<IAnalytic>();

    public void TrackEvent(string eventName)
    {
        foreach (IAnalytic analytic in analytics)
        {
            analytic.TrackEvent(eventName);
        }
    }

    public void TrackEvent(string eventName,string Key, string value)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Wraps a single key/value pair in a parameter dictionary for the overload below.
        parameters[Key] = value;
        TrackEvent(eventName, parameters);
    }

    public void TrackEvent(string eventName, Dictionary<string, object> parameters)
    {
        foreach (IAnalytic analytic in analytics)
        {
            analytic.TrackEvent(eventName, parameters);
        }
    }

    /// <summary>
    /// Forwards both pausing and resuming, and each backend decides what to do with either.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        foreach (IAnalytic analytic in analytics)
        {
            analytic.ApplicationOnPause(pauseStatus);
        }
    }

    void OnApplicationQuit()
    {
        // Logs a fixed message at error level when the application quits.
        Debug.LogError(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("115,214,103,108,177,142,186,60,59,76,55,181,93,190,216,138,11,121,83,219,182,10,11,136,42,128,16,203,100,38,147,60,42,6,179,122,81,149,97,28,148,128,142,26,86,45,86,119,118,4,213,112,218,197,37,172,134,133,234,120,34,1,226,243,239,146,90,50,201,201,23,188,39,72,162,29,215,245,140,65,191,57,75,169,76,254,150,161,213,3,162,226,151,141,119,207,170,179,90,109,224,255,15,66,169,135,13,250,242,113,18,157,36,178,31,172,4,96,228,13,171,89,56,190,18,121,244,158", true));
    }

    void Start()
    {
        analytics.Add(new FacebookAnalytics());
        foreach (IAnalytic analytic in analytics)
        {
            analytic.Init();
        }
    }
}
