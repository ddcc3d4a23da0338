/*
 * Reports which ControllerMode, keyboard or gesture, is currently selected.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal interface IProfileProvider
	{
		#region Properties
		ControllerMode CurrentProfile();
		#endregion
	}
}
