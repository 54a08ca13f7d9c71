// Stand-in for the analytics service (Firebase.Analytics): events are printed while collection is on.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		static bool sbEnabled;

		public static void SetAnalyticsCollectionEnabled(bool enabled) { sbEnabled = enabled; }

		public static void LogEvent(string name)
		{
			if (sbEnabled)
				Debug.Log("[Analytics] " + name);
		}
	}
}
