/*
 * Contract for an analytics backend: initialize, track named events with optional parameters,
 * react to pause.
 */
namespace RalraLia.Analytics
{
	public interface IAnalytic
	{
		void TrackEvent(string eventName, System.Collections.Generic.Dictionary<string, object> parameters);

		void TrackEvent(string eventName);

		void Init();

		void ApplicationOnPause(bool Paused);
	}
}
