/*
 * Horizontal, Vertical or Both; Horizontal is zero and hence the default.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	public enum Orientation
	{
		Horizontal,
		Vertical,
		Both
	}
}
