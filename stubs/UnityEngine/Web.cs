// Stand-in for the Unity engine (UnityEngine, UnityEngine.Networking): WWW, WWWForm and UnityWebRequest doing real HTTP, synchronously.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	static class Http
	{
		static readonly HttpClient client = new HttpClient();

		// The body, and an error text: a failed connection gives (empty, message, failed: true).
		internal static (byte[] body, string error, bool failed) Send(HttpRequestMessage request)
		{
			try
			{
				using HttpResponseMessage res = client.Send(request);
				var body = new MemoryStream();
				res.Content.ReadAsStream().CopyTo(body);
				string error = res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase;
				return (body.ToArray(), error, false);
			}
			catch (Exception e)
			{
				return (new byte[0], e.InnerException?.Message ?? e.Message, true);
			}
		}
	}

	/// <summary>The GET is done when the WWW is made; yielding it goes straight on.</summary>
	public class WWW : CustomYieldInstruction
	{
		readonly byte[] bytes;
		public string error { get; }
		public override bool keepWaiting => false;

		public WWW(string url)
		{
			(bytes, error, _) = Http.Send(new HttpRequestMessage(HttpMethod.Get, url));
		}

		// Sizes the texture from the PNG header; anything else gives Unity's 8x8 "?" image size.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
			texture.width = png ? bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19] : 8;
			texture.height = png ? bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23] : 8;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		WWWForm form;
		string url;
		/// <summary>True when the connection failed (not for an HTTP error status).</summary>
		public bool isError { get; private set; }
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest { url = uri, form = formData };

		/// <summary>Posts the form (application/x-www-form-urlencoded) and waits for the answer.</summary>
		public AsyncOperation Send()
		{
			(downloadHandler.data, error, isError) = Http.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) });
			return new AsyncOperation();
		}
	}

	public class DownloadHandler
	{
		internal byte[] data;
		public string text => Encoding.UTF8.GetString(data);
	}
}
