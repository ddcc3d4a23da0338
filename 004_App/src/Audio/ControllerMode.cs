/*
 * Two input modes; an unset field holds Keyboard, value zero.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal enum ControllerMode
	{
		Keyboard,
		Gesture
	}
}
