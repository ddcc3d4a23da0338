/*
 * Seven stages from Idle, zero, to Exited, six; the default is Idle.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	public enum Phase
	{
		Idle,
		Active,
		Paused,
		Resumed,
		Completed,
		Failed,
		Exited
	}
}
