// Stand-in for Easy Save 2 (ES2): each key is a file of Newtonsoft JSON under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

public static class ES2
{
	private static string PathOf(string key)
	{
		return Path.Combine(UnityEngine.Application.persistentDataPath, key);
	}

	public static bool Exists(string key)
	{
		return File.Exists(PathOf(key));
	}

	public static void Save<T>(T value, string key)
	{
		Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
		File.WriteAllText(PathOf(key), JsonConvert.SerializeObject(value));
	}

	public static T Load<T>(string key)
	{
		return JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(key)));
	}

	public static List<T> LoadList<T>(string key)
	{
		return Load<List<T>>(key);
	}
}
