/// <summary>
/// The app chosen on the home screen, passed to GraphicController.StartApps.
/// </summary>
public enum CURRENT_MENU_SELECTION
{
	PHONE,
	MESSAGE,
	CONTACTS,
	TODO,
	SETTINGS,
	FACEBOOK,
	TWITTER,
	STORE,
	PICTURES,
	MUSIC,
	CALC,
	GOOGLE,
	GMAIL,
	TELEGRAM,
	LAW,
	STANLEY
}
