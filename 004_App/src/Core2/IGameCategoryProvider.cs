/*
 * Returns the categories as an array of NumberWords.Grade.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	internal interface IGameCategoryProvider
	{
		#region Properties
		NumberWords.Grade[] GetCategories();
		#endregion
	}
}
