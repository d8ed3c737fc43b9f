// Stand-in for the Unity engine (UnityEngine.Social; UnityEngine.SocialPlatforms only named in `using`): Social.localUser, signed in locally as the platform game service would.
using System;

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>Not Unity API: who Authenticate signs in.</summary>
		public static string localUserId = "local-player", localUserName = "Player";
		public static LocalUser localUser { get; } = new LocalUser();
		/// <summary>Not Unity API (the platform plugin's sign-out): localUser is no longer authenticated.</summary>
		public static void SignOut() => localUser.authenticated = false;

		public sealed class LocalUser
		{
			Texture2D avatar;
			public bool authenticated { get; internal set; }
			public string id => authenticated ? localUserId : "0";
			public string userName => authenticated ? localUserName : "";
			public Texture2D image => authenticated ? avatar ??= new Texture2D(96, 96) { name = "avatar" } : null;
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}
	}
}
