/*
 * Declares the same four members as IAnalytic: Init, two TrackEvent overloads, and
 * ApplicationOnPause.
 */
namespace RalraLia.Analytics
{
	public interface IAnalyticsService
	{
		void TrackEvent(string eventName, System.Collections.Generic.Dictionary<string, object> parameters);

		void TrackEvent(string eventName);

		void Init();

		void ApplicationOnPause(bool Paused);
	}
}
