/*
 * A timed item and tree node with title, caption, label and Phase.
 */
namespace NumberWords
{
	#region Namespaces
	using Core;
	#endregion
	
	internal interface IDescribedItem : ITimedItem, Core2.INode
	{
		#region Properties
		string Title();
		string Caption();
		string Label();
		Phase Descriptor();
		#endregion
	}
}
