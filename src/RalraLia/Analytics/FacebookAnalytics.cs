/*
 * Analytics backend that forwards events to the Facebook SDK. It initialises the SDK when needed
 * and logs an app activation at start and on every resume.
 */
using Facebook.Unity;
using System.Collections.Generic;

namespace RalraLia.Analytics
{
    public class FacebookAnalytics : IAnalytic
    {
        public void Init()
        {
            if (FB.IsInitialized)
                FB.ActivateApp();
            else
                FB.Init(() =>  FB.ActivateApp());
        }

        public void TrackEvent(string eventName)
        {
            FB.LogAppEvent(eventName);
        }

        public void TrackEvent(string eventName, Dictionary<string, object> parameters)
        {
            // Null is passed as the value to sum, so only the event name and the parameters are
            // logged.
            FB.LogAppEvent(eventName, null , parameters);
        }

        public void ApplicationOnPause(bool Paused)
        {
            if (!Paused)
            {
                if (FB.IsInitialized)
                    FB.ActivateApp();
                else
                    FB.Init(() => FB.ActivateApp());
            }
        }
    }
}
