/*
 * Three arrangements; Compact, zero, is the default value.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	public enum Layout
	{
		Compact,
		Wide,
		Stacked
	}
}
