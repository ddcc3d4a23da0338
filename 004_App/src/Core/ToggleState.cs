/*
 * Unknown is two, not zero; a default value reads Disabled.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	public enum ToggleState
	{
		Disabled,
		Enabled,
		Unknown
	}
}
