/*
 * None is zero, so unset scores read None; Gold is three.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	public enum ScoreKind
	{
		None,
		Bronze,
		Silver,
		Gold
	}
}
