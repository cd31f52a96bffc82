/// <summary>
/// The sign-in the player chose in DialogNoticeControl's choose-login dialog (0 Play Games, 1 Facebook).
/// </summary>
public delegate void onChooseLogin(int type);
