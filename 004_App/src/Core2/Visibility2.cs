/*
 * Two states; Hidden is zero, so an unset value is Hidden.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	internal enum Visibility2
	{
		Hidden,
		Shown
	}
}
