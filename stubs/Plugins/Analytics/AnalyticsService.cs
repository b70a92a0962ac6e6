// Stand-in for the analytics services: logs the events it is given; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	public static class AnalyticsService
	{
		public static void Track(string eventName, IDictionary<string, object> parameters = null)
		{
			Debug.Log("Analytics: " + eventName + (parameters == null ? "" : " " + MiniJSON.Json.Serialize(parameters)));
		}
	}
}
