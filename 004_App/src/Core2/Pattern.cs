/*
 * Six ordinal members, First at zero through Sixth at five.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	internal enum Pattern
	{
		First,
		Second,
		Third,
		Fourth,
		Fifth,
		Sixth
	}
}
