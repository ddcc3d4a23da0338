/*
 * Two-value switch whose default, zero-valued member is Off.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	public enum AudioState
	{
		Off,
		On
	}
}
