// Stand-in for the analytics services: records the events it is given; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	public static class AnalyticsService
	{
		/// <summary>
		/// Names of the tracked events, in order.
		/// </summary>
		public static readonly List<string> Events = new List<string>();

		/// <summary>
		/// Parameters of each tracked event (same index as Events; null when none were given).
		/// </summary>
		public static readonly List<IDictionary<string, object>> Parameters = new List<IDictionary<string, object>>();

		public static void Track(string eventName, IDictionary<string, object> parameters = null)
		{
			Events.Add(eventName);
			Parameters.Add(parameters == null ? null : new Dictionary<string, object>(parameters));
			Debug.Log("Analytics: " + eventName + (parameters == null ? "" : " " + MiniJSON.Json.Serialize(parameters)));
		}
	}
}
