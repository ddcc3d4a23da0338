/*
 * Two results; an unset Outcome reads as Win, value zero.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	public enum Outcome
	{
		Win,
		Lose
	}
}
