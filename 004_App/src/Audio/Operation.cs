/*
 * Nine kinds of math task, numbered 0 to 8, Add first.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	public enum Operation
	{
		Add,
		Subtract,
		Multiply,
		Divide,
		Compare,
		Round,
		Sequence,
		Place,
		Fraction
	}
}
