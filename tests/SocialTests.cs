using UnityEngine;
using Xunit;

public class SocialTests
{
	const SocialMediaName gs = SocialMediaName.GAME_SERVICES;

	[Fact]
	public void PlayerSignsInToGameServicesAndOut()
	{
		Social.SignOut();
		SocialManager social = new SocialManager();
		social.Init();
		Assert.True(social.isLoginFinished(gs));
		Assert.False(social.isLoggedIn(gs));
		social.Login(gs);
		Assert.True(social.isLoggedIn(gs));
		Assert.True(social.isLoginFinished(gs));
		Assert.Equal(Social.localUserId, social.serviceProfile(gs).id);
		Assert.Equal(Social.localUserName, social.serviceProfile(gs).name);
		Assert.NotNull(social.profilePhotoTemp(gs));
		social.Logout(gs);
		Assert.False(social.isLoggedIn(gs));
		Assert.Null(social.serviceProfile(gs));
		Assert.Null(social.profilePhotoTemp(gs));
	}

	[Fact]
	public void SignedInSessionIsTakenOverAndOtherMediaStayOut()
	{
		Social.SignOut();
		new SocialManager().Login(gs);
		SocialManager social = new SocialManager();
		social.Init();
		social.Login(gs);
		Assert.Equal(Social.localUserId, social.serviceProfile(gs).id);
		social.Login(SocialMediaName.FACEBOOK);
		Assert.False(social.isLoggedIn(SocialMediaName.FACEBOOK));
		Assert.True(social.isLoginFinished(SocialMediaName.FACEBOOK));
		social.Logout(SocialMediaName.FACEBOOK);
		Assert.True(social.isLoggedIn(gs));
	}
}
