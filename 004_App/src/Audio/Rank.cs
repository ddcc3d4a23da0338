/*
 * Three levels by value, Novice zero and lowest, Expert two and highest.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal enum Rank
	{
		Novice,
		Intermediate,
		Expert
	}
}
