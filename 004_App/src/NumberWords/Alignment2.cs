/*
 * Four positions with explicit values 0 to 3, Top first.
 */
namespace NumberWords
{
	#region Namespaces
	#endregion
	
	public enum Alignment2
	{
		Top = 0,
		Bottom = 1,
		Start = 2,
		End = 3
	}
}
