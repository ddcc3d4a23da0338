/*
 * Event-handler delegate taking a sender and PageChangedArgs, returning nothing.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	internal delegate void ItemSelectedHandler(object sender, PageChangedArgs e);
}
