/*
 * Six body states, Standing being zero and the default.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	internal enum Pose
	{
		Standing,
		Sitting,
		Crouching,
		Lying,
		Jumping,
		Falling
	}
}
