/*
 * Puts an Android game services object behind an interface keyed by media name. Only GAME_SERVICES
 * is handled. The profile getters ignore their argument and read gameServices. For other media,
 * isLoggedIn answers false, isLoginFinished answers true, and Login and Logout do nothing.
 */
using System;
using UnityEngine;
 
public enum SocialMediaName
{
    GAME_SERVICES,
    FACEBOOK,
    KAKAO,
    NAVER_CAFE,
}
 
public class SocialManager
{
    public GSObject gameServices = new Android_GameServices();
 
    // DATAS START
    public Texture2D profilePhotoTemp(SocialMediaName media)
    {
        return gameServices.profilePhoto;
    }
 
    public ServiceUserProfile serviceProfile(SocialMediaName media)
    {
            return gameServices.profile;
    }
    // DATAS END
 
 
 
    public void Init()
    {
        gameServices.Init();
    }
 
    public void OnSocialEnabled()
    {
    }
 
    public void OnSocialDisabled()
    {
    }
 
 
    public bool isLoggedIn(SocialMediaName _media)
    {
        if (_media == SocialMediaName.GAME_SERVICES)
            return isGSLoggedIn;
        return false;
    }
 
 
    /// <summary>
    /// Gives the same answer as isGSLoggedIn, asked of gameServices each time it is read.
    /// </summary>
    public bool isServiceLoggedIn
    {
        get
        {
            return isGSLoggedIn;
        }
    }
 
    public bool isGSLoggedIn
    {
        get
        {
            return gameServices.IsUserLoggedIn();
        }
    }
 
    /// <summary>
    /// When the user is already signed in, OnLoggedIn runs directly instead of a new sign-in
    /// starting.
    /// </summary>
    public void Login(SocialMediaName media, Action action = null)
    {
        if (media == SocialMediaName.GAME_SERVICES)
        {
            if (!gameServices.IsUserLoggedIn())
            {
                // If the user is not signed in start the sign in process.
                gameServices.Login();
            }
            else
            {
                gameServices.OnLoggedIn();
            }
        }
    }
 
    /// <summary>
    /// Other media report true, so a caller polling until login is finished does not wait on them.
    /// </summary>
    public bool isLoginFinished(SocialMediaName media)
    {
        if (media == SocialMediaName.GAME_SERVICES)
            return gameServices.isLoginFinished;
        return true;
    }
 
    public void Logout(SocialMediaName media)
    {
        if (media == SocialMediaName.GAME_SERVICES)
        {
            gameServices.Logout();
        }
    }
 
}
