/*
 * Four display modes; a zero, default value means Windowed.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	public enum ScreenMode
	{
		Windowed,
		Fullscreen,
		Borderless,
		Kiosk
	}
}
