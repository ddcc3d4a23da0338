/*
 * Three speeds, zero to two; default(Speed) is Slow, not Normal.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	internal enum Speed
	{
		Slow,
		Normal,
		Fast
	}
}
