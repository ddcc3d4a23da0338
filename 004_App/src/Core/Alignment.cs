/*
 * Horizontal placement choices; Left is zero and therefore the default.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	internal enum Alignment
	{
		Left,
		Center,
		Right
	}
}
