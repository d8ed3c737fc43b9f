using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class ServerTests
{
	/// <summary>
	/// Posts a signed form as the game does (a wrong token when badToken) and waits for the answer.
	/// </summary>
	static UnityWebRequest Post(string url, bool badToken = false)
	{
		ServerForm form = new ServerForm();
		form.AddField("bundle", GameManager.Instance.bundle);
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("data", form.GetForm());
		wwwForm.AddField("token", badToken ? "0" : form.GetToken(GameManager.Instance.serverSignature));
		UnityWebRequest request = UnityWebRequest.Post(url, wwwForm);
		request.Send();
		return request;
	}

	static bool Shown(string name)
	{
		return Host.Find(name).activeInHierarchy;
	}

	[Fact]
	public void WithTheServersStoppedEachStopsAtTheConnectionCheck()
	{
		Game.Start(servers: false);
		Engine.Run(2.5f);
		Assert.True(Game.Logged("[ADS] SUNUCUYA ERISIM YOK"));
		Assert.True(Game.Logged("[None] SUNUCUYA ERISIM YOK"));
		Assert.True(Game.Logged("[ServerSync] SUNUCUYA ERISIM YOK"));
		Assert.False(ES2.Exists(Db.lastAdCheck));
		Assert.False(Shown("MessageCount"));
		// Oyunlarimiz falls back to the message button.
		Assert.True(Shown("MesajButon"));
		Assert.False(Shown("OyunlarimizButon"));
		Assert.Equal("no_connection_msg", Game.Get<UILabel>("TopText").text);
	}

	[Fact]
	public void CheckWWErrorCatchesNoConnectionEmptyBodyAndServerErrors()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		UILabel topText = Game.Get<UILabel>("TopText");

		Assert.False(gm.CheckWWError(Post("http://messages.example/Message/server_msg.php")));
		Assert.False(Shown("TopMsgPanel"));

		UnityWebRequest serverError = Post("http://messages.example/Message/server_msg.php", true);
		// Oyunlarimiz leaves server errors out; AdManager shows no message.
		Assert.False(gm.CheckWWError(serverError, Custom.DebugType.ServerSync, false, false));
		Assert.True(gm.CheckWWError(serverError, Custom.DebugType.ADS, false, true));
		Assert.False(Shown("TopMsgPanel"));
		Assert.True(gm.CheckWWError(serverError));
		Assert.Equal("server_error_token_msg", topText.text);

		Assert.True(gm.CheckWWError(Post("http://game-server.example/Ads/none.php")));
		Assert.True(Game.Logged("SUNUCUDAN BOS CEVAP GELDI"));

		UnityWebRequest refused = Post("http://messages.example:81/Message/server_msg.php");
		Assert.True(gm.CheckWWError(refused));
		Assert.Equal("no_connection_msg", topText.text);
	}

	[Fact]
	public void HandshakeFailsOnABadTokenAMissingOrAnotherBundle()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		Assert.Null(gm.GetServerResponseObj("HATALI_TOKEN"));

		string text = Post("http://games.example/Ads/oyunlarimiz.php").downloadHandler.text;
		ServerResponse response = gm.GetServerResponseObj(text);
		Assert.True(gm.CheckServerHandshake(ref response));

		response.token = response.token.ToUpperInvariant();
		Assert.False(gm.CheckServerHandshake(ref response, Custom.DebugType.ServerSync));
		Assert.True(Game.Logged("[ServerSync] HATALI TOKEN GELDİ"));

		// Signed as the server signs, but without this app's bundle.
		foreach (string bundle in new[] { null, "com.example.other" })
		{
			response = gm.GetServerResponseObj(text);
			response.data.Remove("bundle");
			if (bundle != null)
				response.data["bundle"] = bundle;
			response.token = Custom.GetHashSha256(Json.encode(response.data) + gm.serverSignature);
			Assert.False(gm.CheckServerHandshake(ref response));
		}
		Assert.True(Game.Logged("BUNDLE BOŞ"));
		Assert.True(Game.Logged("BUNDLE HATALI"));
	}
}
