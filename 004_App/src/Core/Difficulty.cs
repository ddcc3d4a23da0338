/*
 * Three levels, from Easy at zero to Hard at two.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	internal enum Difficulty
	{
		Easy,
		Medium,
		Hard
	}
}
