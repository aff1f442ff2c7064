// Stands in for Firebase Analytics for Unity (Firebase, Firebase.Analytics). Nothing is sent to
// Firebase: logged events are kept in memory (FirebaseAnalytics.LoggedEvents) and written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		public string Name { get; private set; }
		public object Value { get; private set; }

		public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

		public override string ToString() { return Name + "=" + Convert.ToString(Value, CultureInfo.InvariantCulture); }
	}

	public static class FirebaseAnalytics
	{
		/// Every event logged, oldest first: its name and parameters.
		public static readonly List<KeyValuePair<string, Parameter[]>> LoggedEvents = new List<KeyValuePair<string, Parameter[]>>();

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			LoggedEvents.Add(new KeyValuePair<string, Parameter[]>(name, parameters));
			Debug.Log("[Firebase Analytics stand-in] " + name + " " + string.Join(", ", parameters.Select(p => p.ToString())));
		}
	}
}
