// Stand-in for Firebase Analytics (Firebase.Analytics): screens and events are only recorded in `logged`, nothing is sent.
using System.Collections.Generic;

namespace Firebase.Analytics
{
	public class Parameter
	{
		public string name;
		public object value;

		public Parameter(string name, string value) { this.name = name; this.value = value; }
		public Parameter(string name, long value) { this.name = name; this.value = value; }
	}

	public static class FirebaseAnalytics
	{
		// One line a call: "screen NAME" or "event NAME k=v ...".
		public static List<string> logged = new List<string>();

		public static void SetCurrentScreen(string screenName, string screenClass)
		{
			logged.Add("screen " + screenName);
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			string line = "event " + name;
			foreach (Parameter p in parameters)
				line += " " + p.name + "=" + p.value;
			logged.Add(line);
		}
	}
}
