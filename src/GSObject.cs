using System;
using UnityEngine;

/// <summary>
/// The signed-in player as the game service knows them.
/// </summary>
[Serializable]
public class ServiceUserProfile
{
	public string id;
	public string name;
} // end public class

/// <summary>
/// A platform game service the player signs in to.
/// </summary>
public abstract class GSObject
{
	public Texture2D profilePhoto;
	public ServiceUserProfile profile;
	// False only while a sign-in is running.
	public bool isLoginFinished;

	public abstract void Init ();
	public abstract bool IsUserLoggedIn ();
	public abstract void Login ();
	public abstract void OnLoggedIn ();
	public abstract void Logout ();
} // end public abstract class
