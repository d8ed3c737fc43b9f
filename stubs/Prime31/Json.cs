// Stand-in for Prime31's JSON helpers (Prime31.Json, Prime31.Utils), handing the work to Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Prime31
{
	public static class Json
	{
		// Newtonsoft's default compact text: the servers sign exactly this.
		public static string encode(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		// Objects become Dictionary<string, object>, arrays List<object>, integers long, reals double; strings stay strings.
		public static object decode(string json)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
				return Plain(JToken.ReadFrom(reader));
		}

		// A decoded object (a list inside a decoded answer) as a T.
		public static T decodeObject<T>(object jsonObject)
		{
			return JsonConvert.DeserializeObject<T>(encode(jsonObject));
		}

		private static object Plain(JToken token)
		{
			if (token is JObject obj)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (JProperty p in obj.Properties())
					d[p.Name] = Plain(p.Value);
				return d;
			}
			if (token is JArray arr)
			{
				List<object> l = new List<object>();
				foreach (JToken t in arr)
					l.Add(Plain(t));
				return l;
			}
			return ((JValue)token).Value;
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			UnityEngine.Debug.Log(Json.encode(obj));
		}
	}
}
