/*
 * Eight poses and moves, numbered 0 to 7 in declared order, Stand first.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal enum Gesture
	{
		Stand,
		Sit,
		JumpGesture,
		SquatGesture,
		Reach,
		Swing,
		Kick,
		Clap
	}
}
