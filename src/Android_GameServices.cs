using UnityEngine;

/// <summary>
/// Google Play Games through Unity's Social API.
/// </summary>
public class Android_GameServices : GSObject
{
	public override void Init ()
	{
		// Nothing signs in until Login.
		isLoginFinished = true;
	} // end public override void

	public override bool IsUserLoggedIn ()
	{
		return Social.localUser.authenticated;
	} // end public override bool

	public override void Login ()
	{
		isLoginFinished = false;
		Social.localUser.Authenticate (success =>
		{
			isLoginFinished = true;
			if (success)
				OnLoggedIn ();
			else
				Custom.DebugLog ("GAME SERVICES GIRIS YAPILAMADI", Custom.DebugType.GameServices);
		});
	} // end public override void

	public override void OnLoggedIn ()
	{
		profile = new ServiceUserProfile ();
		profile.id = Social.localUser.id;
		profile.name = Social.localUser.userName;
		profilePhoto = Social.localUser.image;
	} // end public override void

	public override void Logout ()
	{
		Social.SignOut ();
		profile = null;
		profilePhoto = null;
	} // end public override void
} // end public class
