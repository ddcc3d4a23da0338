/*
 * Three states numbered 0 to 2, Idle being the default.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal enum Status
	{
		Idle,
		Busy,
		Done
	}
}
