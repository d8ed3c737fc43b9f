// Stand-in for the game's servers: the signed HTTP endpoints (port 80) and the node TCP line server (port 8080).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class GameServers
{
	public const string signature = "SERVER_SIGNATURE_PLACEHOLDER";
	public const string hashSecret = "HASH_SECRET_PLACEHOLDER";
	public const string bundle = "com.example.racinggame";

	/// <summary>Each request received: "POST /path {data}", "GET /path" or "TCP {line}".</summary>
	public static readonly List<string> requests = new List<string>();
	/// <summary>Test switch: the data an endpoint answers instead of its data file, by file name ("ad_list").</summary>
	public static readonly Dictionary<string, string> answers = new Dictionary<string, string>();

	static HttpListener http;
	static TcpListener tcp;
	static readonly string dataDir = Path.Combine(AppContext.BaseDirectory, "data");

	public static void Main()
	{
		Start();
		Console.WriteLine("Game servers listening: HTTP on port 80, TCP on port 8080 (data from " + dataDir + ")");
		Thread.Sleep(Timeout.Infinite);
	}

	public static void Start()
	{
		if (http != null)
			return;
		http = new HttpListener();
		http.Prefixes.Add("http://*:80/");
		http.Start();
		tcp = new TcpListener(IPAddress.Loopback, 8080);
		tcp.Start();
		Run(ServeHttp, http);
		Run(ServeTcp, tcp);
	}

	/// <summary>Stops listening; TCP connections already open stay open.</summary>
	public static void Stop()
	{
		if (http == null)
			return;
		http.Close();
		tcp.Stop();
		http = null;
		tcp = null;
	}

	public static string Sha256Hex(string text)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}

	static void Run<T>(Action<T> loop, T arg)
	{
		new Thread(() => { try { loop(arg); } catch (Exception) { } }) { IsBackground = true }.Start();
	}

	static JObject Parse(string json)
	{
		return JObject.Load(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None });
	}

	static void Record(string line)
	{
		lock (requests)
			requests.Add(line);
	}

	static void ServeHttp(HttpListener listener)
	{
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				context.Response.StatusCode = 500;
			}
			context.Response.Close();
		}
	}

	static void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		string file = Path.Combine(dataDir, Path.GetFileName(path));
		byte[] body;
		if (context.Request.HttpMethod == "GET")
		{
			Record("GET " + path);
			if (!path.EndsWith(".png") || !File.Exists(file))
			{
				context.Response.StatusCode = 404;
				return;
			}
			context.Response.ContentType = "image/png";
			body = File.ReadAllBytes(file);
		}
		else
		{
			file = Path.ChangeExtension(file, ".json");
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&'))
			{
				string[] kv = pair.Split('=', 2);
				form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
			}
			form.TryGetValue("data", out string data);
			form.TryGetValue("token", out string token);
			Record("POST " + path + " " + data);
			if (!File.Exists(file))
			{
				context.Response.StatusCode = 404;
				return;
			}
			string text = "HATALI_TOKEN";
			if (data != null && token == Sha256Hex(data + signature))
			{
				JObject answer = Parse(answers.TryGetValue(Path.GetFileNameWithoutExtension(file), out string given) ? given : File.ReadAllText(file));
				answer["bundle"] = bundle;
				string json = JsonConvert.SerializeObject(answer);
				text = JsonConvert.SerializeObject(new JObject { ["data"] = answer, ["token"] = Sha256Hex(json + signature) });
			}
			context.Response.ContentType = "text/plain; charset=utf-8";
			body = Encoding.UTF8.GetBytes(text);
		}
		context.Response.OutputStream.Write(body, 0, body.Length);
	}

	static void ServeTcp(TcpListener listener)
	{
		while (true)
			Run(ServeClient, listener.AcceptTcpClient());
	}

	static void ServeClient(TcpClient client)
	{
		using (client)
		{
			StreamReader reader = new StreamReader(client.GetStream());
			StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				Record("TCP " + line);
				JObject answer;
				try
				{
					JObject msg = Parse(line);
					JToken data = msg["data"];
					if (data != null && (string)msg["hash"] == Sha256Hex(JsonConvert.SerializeObject(data) + hashSecret))
						answer = new JObject { ["process"] = data["process"], ["ok"] = true, ["money"] = data["money"] };
					else
						answer = new JObject { ["ok"] = false, ["error"] = "hash" };
				}
				catch (JsonException)
				{
					answer = new JObject { ["ok"] = false, ["error"] = "json" };
				}
				writer.WriteLine(JsonConvert.SerializeObject(answer));
			}
		}
	}
}
