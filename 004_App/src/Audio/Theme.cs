/*
 * Three visual settings; default(Theme) is Forest, numbered zero.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal enum Theme
	{
		Forest,
		City,
		Space
	}
}
