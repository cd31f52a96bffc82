/// <summary>
/// Answer of a sign-in for online play (SocialController.logingame / login4online): status 1 with the
/// player's id and name, 0 when it failed.
/// </summary>
public delegate void onLoginFb(int status, string uid, string uname);
