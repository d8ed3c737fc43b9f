// Stand-in for the Unity engine (UnityEngine.SocialPlatforms): Social.localUser, signed in locally as the platform game service would.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
		string userName { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>Not Unity API: who Authenticate signs in.</summary>
		public static string localUserId = "local-player", localUserName = "Player";
		static readonly LocalUser user = new LocalUser();
		public static ILocalUser localUser => user;
		/// <summary>Not Unity API (the platform plugin's sign-out): localUser is no longer authenticated.</summary>
		public static void SignOut() => user.authenticated = false;

		sealed class LocalUser : ILocalUser
		{
			Texture2D avatar;
			public bool authenticated { get; set; }
			public string id => authenticated ? localUserId : "0";
			public string userName => authenticated ? localUserName : "";
			public Texture2D image => authenticated ? avatar ??= new Texture2D(96, 96) { name = "avatar" } : null;
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}
		}
	}
}
