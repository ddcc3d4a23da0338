/*
 * Five options; a default-initialized value is Addition, numbered zero.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal enum Category
	{
		Addition,
		Subtraction,
		Multiplication,
		Division,
		Mixed
	}
}
