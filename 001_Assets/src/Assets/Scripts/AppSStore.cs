/// <summary>
/// Where the game is sold; UIAbout and the host both start at NONE.
/// </summary>
public enum AppSStore
{
	NONE,
	Oculus,
	Steam,
	Unlocked,
	MacAppStore,
	iOSAppStore,
	Amazon,
	WindowsStore
}
